/*
 * Two sources are made in Awake, one looping for music and one for one-shot sounds. The toggles
 * read PlayerPrefs on every check, and a key never set reads 0, so music and sound stay off until
 * MusicOn or SoundOn is called. MusicOff also stops the playing track, while SoundOff only blocks
 * later sounds.
 */
using System.Linq;
using Rooster;
using UnityEngine;

/// <summary>
/// Plays the scene's clips by name: music loops on one source, sounds play once on another. The
/// music and sound toggles are kept in PlayerPrefs.
/// </summary>
public class SoundManager : SingletonGame<SoundManager>
{
    public AudioClip[] clips;

    private AudioSource music;
    private AudioSource sound;

    private void Awake()
    {
        music = gameObject.AddComponent<AudioSource>();
        music.loop = true;
        sound = gameObject.AddComponent<AudioSource>();
    }

    public bool IsMusicOn
    {
        get { return PlayerPrefs.GetInt("music_on") == 1; }
    }

    public bool IsSoundOn
    {
        get { return PlayerPrefs.GetInt("sound_on") == 1; }
    }

    public void MusicOn()
    {
        PlayerPrefs.SetInt("music_on", 1);
    }

    public void MusicOff()
    {
        PlayerPrefs.SetInt("music_on", 0);
        StopAllMusic();
    }

    public void SoundOn()
    {
        PlayerPrefs.SetInt("sound_on", 1);
    }

    public void SoundOff()
    {
        PlayerPrefs.SetInt("sound_on", 0);
    }

    public void PlayMusic(string name)
    {
        if (!IsMusicOn)
        {
            return;
        }
        // clips must be set first. A name missing from it makes First throw rather than skip the
        // track.
        music.clip = clips.First(c => c.name == name);
        music.Play();
    }

    public void StopAllMusic()
    {
        music.Stop();
    }

    public void PlaySound(string name)
    {
        if (IsSoundOn)
        {
            sound.PlayOneShot(clips.First(c => c.name == name));
        }
    }
}
