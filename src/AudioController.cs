using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays sound effects and music by clip name, kept across scene loads. Here playing prints the
/// clip's name; nothing plays while its kind is muted.
/// </summary>
public class AudioController : MonoBehaviour
{
    // A music's clip is named as its member.
    public enum MusicEnum
    {
        mainmenubg,
        gamebg,
        globalattackbg,
        raidbg
    }

    public static AudioController instance;

    public List<AudioClip> soundEffects = new List<AudioClip>();
    public List<AudioClip> musics = new List<AudioClip>();
    private AudioClip currentMusic;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySoundEffect(string name)
    {
        AudioClip clip = soundEffects.Find(c => c.name == name);
        if (clip != null && !DocumentObject.instance.document.isMuteSound)
        {
            print("sound: " + clip.name);
        }
    }

    /// <summary>
    /// The music is remembered even while muted, so unmuting plays it.
    /// </summary>
    public void PlayMusic(MusicEnum music)
    {
        currentMusic = musics.Find(c => c.name == music.ToString());
        PlayCurrentMusic();
    }

    public void MuteMusic(bool mute)
    {
        DocumentObject.instance.document.isMuteMusic = mute;
        DocumentObject.instance.document.Save();
        PlayCurrentMusic();
    }

    public void MuteSound(bool mute)
    {
        DocumentObject.instance.document.isMuteSound = mute;
        DocumentObject.instance.document.Save();
    }

    void PlayCurrentMusic()
    {
        if (currentMusic != null && !DocumentObject.instance.document.isMuteMusic)
        {
            print("music: " + currentMusic.name);
        }
    }
}
