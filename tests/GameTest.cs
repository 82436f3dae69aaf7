using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes with its commands, from a fresh engine and empty PlayerPrefs.</summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
    }

    /// <summary>Starts the program anew, as after a restart; PlayerPrefs stay.</summary>
    protected static void Start(NetworkReachability network = NetworkReachability.ReachableViaLocalAreaNetwork)
    {
        Runner.Reset();
        Application.internetReachability = network;
        Scenes.Add();
        Runner.Start();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Play(params string[] commands)
    {
        int from = output.ToString().Length;
        foreach (var command in commands) Program.Do(command);
        return output.ToString().Substring(from);
    }

    protected string Printed
    {
        get { return output.ToString(); }
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Label(string name)
    {
        return Get<Text>(name).text;
    }

    protected static string Sprite(string name)
    {
        return Get<Image>(name).sprite.name;
    }
}
