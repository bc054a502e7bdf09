using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the program does, from fresh progress.
/// </summary>
static class Game
{
    public static void Start()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
        Scene.Load();
        Host.Step(1);
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
