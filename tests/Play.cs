/*
 * Base fixture for every test class. It resets saved data and starts the menu before each test,
 * and wraps scene loading, simulated time, object lookup and console capture in short helpers.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a first launch in the main menu, as the example starts.
/// </summary>
public abstract class Play
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this wipe and restart runs before each one;
    /// parallel runs are disabled because this state is shared.
    /// </summary>
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Scenes.Start();
    }

    protected static void Gameplay(int mode, string scene = "SpiderWebGamePlay")
    {
        MainMenuHandler.missionNum = mode;
        Scenes.Open(scene);
    }

    protected static void Wait(float seconds) => Scenes.Wait(seconds);
    protected static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// GameObject.Find returns only active objects, so this means active in the hierarchy.
    /// </summary>
    protected static bool Shown(string name) => Find(name) != null;
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static int Coins => PlayerPrefs.GetInt("Coins");

    /// <summary>
    /// The previous writer is restored in finally, so a failing action does not leave the console
    /// redirected.
    /// </summary>
    protected static string Printed(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
