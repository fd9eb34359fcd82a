using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A persistent folder of the test's own; Start() launches the game there the host's way; quits and cleans up afterwards.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "spinner-tests", Guid.NewGuid().ToString("N"));
    protected readonly StringWriter output = new StringWriter();
    protected GameHost host;

    /// <summary>Starts (or restarts) the game on this test's persistent folder.</summary>
    protected void Start()
    {
        if (Engine.Running) Engine.Quit();
        host = new GameHost(data, output);
    }

    /// <summary>Writes the PlayerPrefs file that the next start reads (lines `key\ti\tvalue` or `key\ts\tvalue`).</summary>
    protected void Seed(string prefs)
    {
        Directory.CreateDirectory(data);
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), prefs);
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) host.Run(command);
    }

    protected string Show()
    {
        return GameHost.Show();
    }

    public void Dispose()
    {
        Engine.Quit();
        BillingStub.PaidForTests = false;
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }
}
