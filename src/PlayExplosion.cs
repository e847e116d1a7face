/*
 * Spawns explosionPrefab as a child each time a timer fires, plays explosionAudio and optionally
 * broadcasts a Messenger event. Enabling schedules a single spawn after delay, or with loop set, a
 * spawn every loopTime seconds. Disabling cancels the schedule.
 */
using UnityEngine;

public class PlayExplosion : MonoBehaviour
{
    public float delay = 0f;
    public GameObject explosionPrefab;
    public bool loop;
    public AudioClip explosionAudio;
    public float loopTime = 2.0f;
    public string animationMessengerName = string.Empty;

    void OnEnable()
    {
        if (!loop)
        {
            // One spawn, delay seconds after each enable.
            Invoke("InstalateExplosionPrefab", delay);
        }
        else
        {
            InvokeRepeating("InstalateExplosionPrefab", delay, loopTime);
        }
    }

    void OnDisable()
    {
        // Invokes outlive a disable, so the schedule is dropped here and set again on enable.
        CancelInvoke("InstalateExplosionPrefab");
    }

    void InstalateExplosionPrefab()
    {
        GameObject go = (GameObject)Instantiate(explosionPrefab);
        go.transform.parent = this.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        NGUITools.PlaySound(explosionAudio);
        // An empty name skips the broadcast.
        if (animationMessengerName != null && animationMessengerName.Length >0)
        Messenger.Broadcast(animationMessengerName);
    }
}
