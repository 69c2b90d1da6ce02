/*
 * Keeps a fixed pool of AudioSources on its own GameObject for sound effects. Start adds 15 pooled
 * sources plus gunSoundSource. playSound and playSoundLoop take the first source that is not
 * playing. stopSound stops every playing source whose clip name matches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class SoundRes : MonoBehaviour
{

    private AudioSource gunSoundSource;
    private List<AudioSource> SoundSourceList = new List<AudioSource>();

    void Start()
    {
        // The pool size is fixed at 15, and when all sources are busy a request is dropped without
        // error. The 0.5 volume is replaced on each play.
        for (int i = 0; i < 15; i++)
        {
            AudioSource audioSource = this.gameObject.AddComponent<AudioSource>();
            audioSource.clip = null;
            audioSource.volume = 0.5f;
            audioSource.loop = false;
            SoundSourceList.Add(audioSource);
        }


        gunSoundSource = this.gameObject.AddComponent<AudioSource>();
        gunSoundSource.clip = null;
        gunSoundSource.volume = 0.5f;
        gunSoundSource.loop = false;
    }

    //播放音效
    public void playSound(AudioClip ac, float volume)
    {
        AudioSource audioSource = getAS_idle();
        if (audioSource != null)
        {
            audioSource.clip = ac;
            audioSource.volume = volume;
            audioSource.loop = false;
            audioSource.Play();
        }
    }

    public void stopSound(string name)
    {
        for (int i = 0; i < SoundSourceList.Count; i++)
        {
            AudioSource aus = SoundSourceList[i];
            if (aus.isPlaying)
            {
                if (aus.clip.name.Equals(name))
                {
                    aus.Stop();
                }
            }
        }
    }

    public void playSoundLoop(AudioClip ac, float volume)
    {
        AudioSource audioSource = getAS_idle();
        if (audioSource != null)
        {
            audioSource.clip = ac;
            audioSource.volume = volume;
            // A looping source never stops on its own, so it stays out of the pool until stopSound
            // matches its clip name.
            audioSource.loop = true;
            audioSource.Play();
        }
    }

    private AudioSource getAS_idle()
    {
        // Returns the first idle source in list order. With sources 0 to 2 playing it returns
        // index 3; with all 15 playing, or before Start fills the list, it returns null.
        for (int i = 0; i < SoundSourceList.Count; i++)
        {
            AudioSource aus = SoundSourceList[i];
            if (!aus.isPlaying)
            {
                return aus;
            }
        }
        return null;
    }
}
