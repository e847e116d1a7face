// Stand-in for NGUI's UITweener: Play(forward) runs the factor 0..1 over duration in real time,
// then sends callWhenFinished (with the tweener) to eventReceiver.
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public float tweenFactor;

    bool playing;
    bool forward = true;
    float lastTime;

    public void Play(bool forward)
    {
        this.forward = forward;
        playing = true;
        lastTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        if (!playing) return;
        float now = Time.realtimeSinceStartup;
        float step = duration > 0f ? (now - lastTime) / duration : 1f;
        lastTime = now;
        tweenFactor = Mathf.Clamp(tweenFactor + (forward ? step : -step), 0f, 1f);
        // The factor reaches OnUpdate unshaped and play stops at the end, while NGUI's UITweener
        // applies its curve and can loop.
        OnUpdate(tweenFactor);
        if (tweenFactor != (forward ? 1f : 0f)) return;
        playing = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void OnUpdate(float factor)
    {
    }
}
