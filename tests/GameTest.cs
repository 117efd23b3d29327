using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh launch of example/ with a fresh save folder.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    string scenario = Path.Combine(AppContext.BaseDirectory, "scenario");

    protected GameTest()
    {
        Console.SetOut(output);
        Relaunch();
    }

    protected void Relaunch(string screen = "")
    {
        LoadScreenMgr.defaultScreen = screen;
        Program.Launch(save, scenario);
    }

    /// <summary>Every chapter plays these tab-separated rows from now on.</summary>
    protected void Scenario(params string[] rows)
    {
        scenario = Path.Combine(save, "scenario");
        Directory.CreateDirectory(scenario);
        File.WriteAllLines(Path.Combine(scenario, "chapter.tsv"), new[] { "Command\tArg1\tArg2\tArg3\tArg4\tArg5\tArg6\tText" }.Concat(rows));
    }

    /// <summary>Runs typed commands; returns what they printed.</summary>
    protected string Play(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines) Program.Run(line);
        return output.ToString().Substring(start);
    }

    protected string Show(string path) { return Play("show " + path); }
    protected static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
    protected static object Call(object target, string method) { return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, null); }

    /// <summary>A saved profile, then a new launch on the home screen.</summary>
    protected void Home(bool male = true)
    {
        ES2.Save("taro", "playerName");
        ES2.Save(male ? 1 : 0, "isMale");
        PlayerPrefs.SetInt("isMale", male ? 1 : 0);
        Relaunch();
        Play("click Canvas/TitleScreen/Start");
    }

    protected static void AllChaptersHappy()
    {
        foreach (string wa in new[] { "11", "12", "21", "22", "31", "32", "41", "42", "51", "52" }) PlayerPrefs.SetInt("score" + wa, 270);
    }

    protected string Chapter(string wa = "11", int tab = 1)
    {
        return Play("click Canvas/05_Home/Chapters/Tab" + tab, "click Canvas/05_Home/Chapters/Wa" + wa, "wait 1");
    }

    /// <summary>"Start over", then through the chat to the first question.</summary>
    protected string StartOver()
    {
        return Play("click Canvas/Selection/Choice2", "wait 0.3", "click", "wait 0.1", "click", "wait 0.1", "click", "wait 0.1", "click", "wait 1.5");
    }

    /// <summary>Answers the question shown, then waits past the story that leads to the next one.</summary>
    protected string Answer(int choice) { return Play("click Canvas/Selection/Choice" + choice, "wait 2"); }

    public void Dispose()
    {
        Console.SetOut(console);
        Time.timeScale = 1;
        Directory.Delete(save, true);
    }
}
