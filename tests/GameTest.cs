using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh launch of example/ with a fresh save folder.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        LoadScreenMgr.defaultScreen = string.Empty;
        Console.SetOut(output);
        Program.Launch(save, Path.Combine(AppContext.BaseDirectory, "scenario"));
    }

    /// <summary>Runs typed commands; returns what they printed.</summary>
    protected string Play(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines) Program.Run(line);
        return output.ToString().Substring(start);
    }

    protected string Show(string path) { return Play("show " + path); }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(save, true);
    }
}
