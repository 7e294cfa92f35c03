using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from empty PlayerPrefs and the example's scenes, and reads what is printed.
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        // Saved progress is cleared so no test sees another's balance, unlocks or flags.
        PlayerPrefs.DeleteAll();
        // Redirected before the scenes build, so anything printed at startup is captured too.
        Console.SetOut(output);
        Program.BuildScenes();
    }

    protected static T Find<T>(string name)
    {
        return Program.Find(name).GetComponent<T>();
    }

    // The object's button, as the player taps it.
    protected static void Tap(string name, string method, object value = null)
    {
        Program.Find(name).SendMessage(method, value);
    }
}
