using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds game objects in the test process as the scene does: inactive, serialized fields set, then
/// woken. Every such test runs in this one collection, each with a fresh data folder.
/// </summary>
[CollectionDefinition("InProcess", DisableParallelization = true)]
public class InProcess
{
    public static string FreshData()
    {
        string folder = Directory.CreateTempSubdirectory("rules").FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        return folder;
    }

    public static T Make<T>(params object[] fields) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            MainScene.Set(component, (string)fields[i], fields[i + 1]);
        }
        go.SetActive(true);
        return component;
    }

    // Everything the game prints while the action runs.
    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
