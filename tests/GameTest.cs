// Shared by the game's tests: each test keeps its save in a folder of its own, and the game starts as the host
// starts it (the host's scene, MainContextRoot waking first).
using System;
using System.IO;
using Host;
using TMPro;
using UnityEngine;

public abstract class GameTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "GameTest-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    protected static void Start()
    {
        EngineHost.Reset();
        HostScene.Load();
        EngineHost.Frame();
    }

    protected static T Get<T>() => ((MainContext)UnityEngine.Object.FindObjectOfType<MainContextRoot>().context).injectionBinder.GetInstance<T>();

    protected static string Text(string name) => GameObject.Find(name).GetComponent<TMP_Text>().text;
}
