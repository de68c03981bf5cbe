using System;
using System.Collections.Generic;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide player, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the scene through the example, with a fresh PlayerPrefs folder, and drives it
/// with the commands a player types.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> output = new List<string>();
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "trap-tests-" + Guid.NewGuid().ToString("N"));
    protected Host host;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
        Engine.Output = output.Add;
        host = Host.Launch();
    }

    protected void Relaunch()
    {
        host = Host.Launch();
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            host.Run(line);
            Assert.DoesNotContain(output, l => l.StartsWith("[error]"));
        }
    }

    protected static GameObject Find(string name)
    {
        return Host.Find(name);
    }

    protected static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    protected static PlayerManager Player { get { return GameManager.instance.player.GetComponent<PlayerManager>(); } }

    /// <summary>A hazard kills the player; the time for the level to restart (or an ad) passes,
    /// and the player resumes from the pause that follows an ad.</summary>
    protected void Die()
    {
        Run("touch Saw Obstacle", "wait 2", "leave Saw");
        if (Find("Pause").activeSelf)
            Run("tap UIManager ResumeGame");
    }

    protected bool Printed(string text)
    {
        return output.Exists(l => l.Contains(text));
    }

    public void Dispose()
    {
        Engine.Output = Console.WriteLine;
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
    }
}
