/*
 * Keeps one audio object alive across scenes that builds an AudioSource for each configured Sound
 * in Awake. Other scripts find it with FindObjectOfType and then play or pause a sound by its
 * name.
 */
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    public static AudioManager instance;

    void Awake()
    {
        // Only the first instance is kept across scene loads; a later duplicate destroys its own
        // object and stops.
        if(instance == null)
        {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        // Each Sound gets its own AudioSource on this object, so several clips can play at once.
        // Settings are copied only here, so later edits to a Sound's fields do not reach its
        // source.
        foreach(Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void Play(string name)
    {
        // Lookup is by exact name and the first match wins; an unknown name only logs a warning.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + name + " not found!");
            return;
        }

        s.source.Play();
    }

    public void Pause(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + name + " not found!");
            return;
        }

        s.source.Pause();
    }
}
