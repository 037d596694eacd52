// Stand-in for Master Audio, the game's sound mixer (an audio device). It plays nothing: each
// request is printed, so whoever runs the game reads the sounds it would hear.
using System;

public static class MasterAudio
{
    public static PlaySoundResult PlaySound(string soundName, float volume = 1f)
    {
        Console.WriteLine($"sound {soundName} plays");
        return new PlaySoundResult { ActingVariation = new SoundVariation(soundName) };
    }

    public static void StopMixer()
    {
        Console.WriteLine("sound mixer stops");
    }
}

public class PlaySoundResult
{
    public SoundVariation ActingVariation { get; internal set; }
}

/// <summary>The sound that a PlaySound call started.</summary>
public class SoundVariation
{
    private readonly string soundName;
    private bool paused;
    private bool stopped;

    internal SoundVariation(string soundName)
    {
        this.soundName = soundName;
    }

    /// <summary>Pausing or stopping a sound that already is does nothing.</summary>
    public void Pause()
    {
        if (!paused && !stopped)
        {
            paused = true;
            Console.WriteLine($"sound {soundName} pauses");
        }
    }

    public void Stop(bool stopEndDetection)
    {
        if (!stopped)
        {
            stopped = true;
            Console.WriteLine($"sound {soundName} stops");
        }
    }
}
