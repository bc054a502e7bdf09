// Stand-in for the audio toolkit's AudioController: plays nothing, and keeps whether music plays
// and each category's volume and pause, readable.
using System.Collections.Generic;

public static class AudioController
{
    public static bool MusicPlaying;
    public static readonly Dictionary<string, float> Volume = new Dictionary<string, float>();
    public static readonly HashSet<string> Paused = new HashSet<string>();

    public static void Play(string audioID) { }

    public static void PlayMusicPlaylist() { MusicPlaying = true; }

    public static void StopMusic() { MusicPlaying = false; }

    public static void SetCategoryVolume(string category, float volume) { Volume[category] = volume; }

    public static void PauseCategory(string category, float fadeOut) { Paused.Add(category); }

    public static void StopCategory(string category, float fadeOut) { }
}
