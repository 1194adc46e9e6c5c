/*
 * Plays clips picked by name from one list on a music source and a sound source. Music on or off
 * is kept as the music source's mute, sound on or off as a flag checked before each sound. Awake
 * loads both states from PlayerPrefs, and SaveAudioData writes them back as 1 or 0. The sources
 * must therefore be assigned before Awake runs.
 */
using UnityEngine;

public class WUU_AudioManager : MonoBehaviour {
    public static WUU_AudioManager instance;

    public AudioSource musicSource;
    public AudioSource soundSource;
    public AudioClip[] clips;
    private bool isSoundOpen;

    void Awake() {
        instance = this;
        // Music and sound start as last saved, and on when nothing was.
        SetMusicState(PlayerPrefs.GetFloat("music", 1) == 1);
        SetSoundState(PlayerPrefs.GetFloat("sound", 1) == 1);
    }

    private AudioClip findClip(string name) {
        // A name not in clips gives a null clip.
        return System.Array.Find(clips, clip => clip.name == name);
    }

    public void PlayBGM(string name) {
        musicSource.clip = findClip(name);
        musicSource.loop = true;
        musicSource.Play();
    }

    public void PlaySound(string name) {
        // With sound off, the source's clip is left as it was, not cleared.
        if (isSoundOpen) {
            soundSource.clip = findClip(name);
            soundSource.Play();
        }
    }

    public void SetMusicVolume(float volume) {
        musicSource.volume = volume;
    }

    public void SetSoundVolume(float volume) {
        soundSource.volume = volume;
    }

    public bool GetMusicIsOpen() {
        return !musicSource.mute;
    }

    public void SetMusicState(bool isOpen) {
        musicSource.mute = !isOpen;
    }

    public void SetSoundState(bool isOpen) {
        isSoundOpen = isOpen;
    }

    public void SaveAudioData() {
        PlayerPrefs.SetFloat("music", GetMusicIsOpen() ? 1 : 0);
        PlayerPrefs.SetFloat("sound", isSoundOpen ? 1 : 0);
    }
}
