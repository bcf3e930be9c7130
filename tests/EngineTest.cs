using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, PlayerPrefs in a file of the test run's own, the static
/// services of the game (Dependencies, GlobalEvents, the shared drag count) emptied, and a main
/// camera at the origin (1024x768 screen, orthographic size 5).
/// </summary>
public abstract class EngineTest : IDisposable
{
    /// <summary>The port the ads-configuration stand-in listens on in tests; the game's fixed ads
    /// host is reached through it as through a proxy.</summary>
    protected const int AdsServerPort = 18787;

    protected readonly List<string> logs = new List<string>();

    static EngineTest()
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + AdsServerPort);
    }
    protected readonly Camera camera;

    protected EngineTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json"));
        Host.PrintLogs = false;
        Host.Reset();
        Host.SetScreenSize(1024, 768);
        PlayerPrefs.DeleteAll();
        SetStatic(typeof(Dependencies), "dependencies", Activator.CreateInstance(typeof(Dependencies).GetField("dependencies", BindingFlags.NonPublic | BindingFlags.Static).FieldType));
        SetStatic(typeof(GlobalEvents), "eventDispacher", new EventDispatcher());
        SetStatic(typeof(Draggable), "numDragging", 0);
        Application.logMessageReceived += OnLog;
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);
        camera = cam.AddComponent<Camera>();
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        logs.Add(type == LogType.Log ? condition : type + ": " + condition);
    }

    protected static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).SetValue(null, value);
    }

    /// <summary>The screen pixel over a world point.</summary>
    protected Vector2 ScreenAt(float x, float y)
    {
        return camera.WorldToScreenPoint(new Vector3(x, y, 0));
    }

    /// <summary>A scene object at a world point with a box collider of the given size.</summary>
    protected static GameObject Box(string name, float x, float y, float size = 1)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return go;
    }

    /// <summary>Adds a component whose serialized fields are set before its Awake, as a scene does.</summary>
    protected static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        bool active = go.activeSelf;
        go.SetActive(false);
        T component = go.AddComponent<T>();
        foreach (var (field, value) in fields) Host.Set(component, field, value);
        go.SetActive(active);
        return component;
    }
}
