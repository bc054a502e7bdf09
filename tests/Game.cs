using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the program does, from fresh progress, and reads the scene.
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

    /// <summary>Quits and starts again with the saved progress, as a new process would.</summary>
    public static void Restart()
    {
        Host.Clear();
        AudioController.MusicPlaying = false;
        AudioController.Volume.Clear();
        Scene.Load();
        Host.Step(1);
    }

    public static CarData Car(int index)
    {
        return Resources.LoadAll<CarData>("CarData")[index];
    }

    /// <summary>Items of one kind (0 coin, 2 traffic, 3 boost) every 5 units in the car's lane.</summary>
    public static void Only(int item)
    {
        ItemGen itemGen = Find<ItemGen>("ItemGen");
        itemGen.Items = new[] { itemGen.Items[item] };
        itemGen.Lanes = new[] { 0f };
        itemGen.Spacing = 5;
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static Vector3 Position
    {
        get { return GameObject.FindGameObjectWithTag("Player").transform.position; }
    }

    public static GameObject[] Active(string name)
    {
        return ((GameObject[])Object.FindObjectsOfType(typeof(GameObject))).Where(g => g.name == name).ToArray();
    }
}
