using System.Linq;
using UnityEngine;

/// <summary>
/// Sound effects by name: one AudioSource a sound, on an object kept across scene loads.
/// </summary>
public static class Audio
{
    private static GameObject speaker;

    public static void Play(string sound)
    {
        Source(sound).Play();
    }

    /// <summary>
    /// Clips are not streamed, so starting one without waiting for it is the same as Play.
    /// </summary>
    public static void PlayAsync(string sound)
    {
        Play(sound);
    }

    /// <summary>
    /// Stops the named sound, or every sound when sound is null.
    /// </summary>
    public static void Stop(string sound)
    {
        if (speaker == null)
            return;
        foreach (var source in speaker.GetComponents<AudioSource>())
        {
            if (sound == null || source.clip.name == sound)
                source.Stop();
        }
    }

    private static AudioSource Source(string sound)
    {
        if (speaker == null)
        {
            speaker = new GameObject("Audio");
            Object.DontDestroyOnLoad(speaker);
        }
        var source = speaker.GetComponents<AudioSource>().FirstOrDefault(s => s.clip.name == sound);
        if (source == null)
        {
            source = speaker.AddComponent<AudioSource>();
            source.clip = new AudioClip(sound);
        }
        return source;
    }
}
