using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GarlavioStart;
using UnityEngine;
using Xunit;

// The engine stand-in and the game hold static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, fresh static state and an empty data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "garlavio-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Every log line of the run (Debug, CLog, sounds, ads, analytics, purchases).
    /// </summary>
    protected readonly List<string> Logs = new List<string>();

    protected GameTest()
    {
        ResetStatics();
        Environment.SetEnvironmentVariable("GARLAVIO_DATA", DataPath);
        UnityEngine.Random.InitState(7);
        Application.logMessageReceived += (message, stack, type) => Logs.Add(type == LogType.Log ? message : type + ": " + message);
    }

    /// <summary>
    /// Writes savedGame.gd as Table does: the snapshot count, then 16 levels per snapshot with the
    /// second index fastest; -1 marks an empty tile.
    /// </summary>
    protected void WriteSave(params int[][,] snapshots)
    {
        Directory.CreateDirectory(DataPath);
        using (var writer = new BinaryWriter(File.Create(Path.Combine(DataPath, "savedGame.gd"))))
        {
            writer.Write(snapshots.Length);
            foreach (int[,] levels in snapshots)
                foreach (int level in levels) writer.Write(level < 0 ? -999999 : level);
        }
    }

    static Dictionary<FieldInfo, object> initial;

    /// <summary>
    /// Puts every static field of the game and the stand-ins back to its value in a new process:
    /// the first call records those values, later ones restore them, with fresh empty objects in
    /// place of the recorded collections and objects.
    /// </summary>
    protected static void ResetStatics()
    {
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (Assembly assembly in new[] { typeof(GameManager).Assembly, typeof(EngineHost).Assembly })
                foreach (Type type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
        }
        foreach (var pair in initial)
        {
            object value = pair.Value;
            if (value is Array array) value = array.Clone();
            else if (value != null && !(value is string) && !(value is Delegate) && !value.GetType().IsValueType)
                value = Activator.CreateInstance(value.GetType(), true);
            pair.Key.SetValue(null, value);
        }
    }

    protected static void StartGame()
    {
        GameScene.Build();
        EngineHost.Run(Host.SettleSeconds);
    }

    /// <summary>
    /// A second launch on the same data folder, as after quitting.
    /// </summary>
    protected static void Relaunch()
    {
        Application.Quit();
        ResetStatics();
        StartGame();
    }

    protected static T Find<T>(string name) { return Host.Find(name).GetComponent<T>(); }

    protected static string Text(string name) { return Find<UnityEngine.UI.Text>(name).text; }

    protected static int[,] Board()
    {
        var levels = new int[4, 4];
        for (int a = 0; a < 4; a++)
            for (int b = 0; b < 4; b++)
                levels[a, b] = Table.tiles[a, b].block == null ? -1 : Table.tiles[a, b].block.level;
        return levels;
    }

    protected static int Blocks() { return Board().Cast<int>().Count(l => l >= 0); }

    public void Dispose()
    {
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
    }
}
