using UnityEngine;

/// <summary>
/// Plays its scene's music on start. Start is public so the raid's end can bring the music back.
/// </summary>
public class SenseMusicObject : MonoBehaviour
{
    public AudioController.MusicEnum music;

    public void Start()
    {
        AudioController.instance.PlayMusic(music);
    }
}
