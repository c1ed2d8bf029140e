using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state and the player's statics are global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a new game in the example host and drives it with its typed commands and frames.
/// </summary>
static class Play
{
    static Host host;

    public static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public static void Start(params string[] commands)
    {
        typeof(PlayerController).GetField("current_lives", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, PlayerController.maximum_lives);
        PlayerController.total_points = 0;
        PlayerController.current_score = 0;
        host = new Host(TextWriter.Null);
        Do(commands);
    }

    // A new game on the start screen, then straight into that scene.
    public static void Stage(string scene, params string[] commands)
    {
        Start("click LoadScene " + scene, "run 1");
        Do(commands);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            host.Execute(command);
        }
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static Rigidbody2D Body(string name)
    {
        return Find(name).GetComponent<Rigidbody2D>();
    }

    public static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    // Frames one at a time until an object of that name is there.
    public static GameObject RunUntil(string name)
    {
        for (int frame = 0; frame < 600 && !Find(name); frame++)
        {
            Engine.RunFrame(Host.Frame);
        }
        return Find(name);
    }
}
