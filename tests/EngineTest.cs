using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps static state (UnitZ, NotificationCenter, PlayerPrefs): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh run of the player with no saved game.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Host.Reset();
        Host.Scenes.Clear();
        PlayerPrefs.DeleteAll();
    }

    public void Dispose() => Host.Reset();

    /// <summary>An inactive object with the given scripts; SetActive(true) wakes them once their fields are set.</summary>
    protected static GameObject Inactive(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (var type in components)
            go.AddComponent(type);
        return go;
    }

    protected static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.parent = parent.transform;
        return go;
    }

    protected static string Printed(Action action)
    {
        var old = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return text.ToString();
    }
}
