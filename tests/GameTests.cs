using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    static string Play(string commands, string prefs = "") {
        File.WriteAllText("PlayerPrefs.txt", prefs);
        var output = new StringWriter();
        Console.SetIn(new StringReader(commands));
        Console.SetOut(output);
        Program.Main();
        return output.ToString();
    }

    [Fact]
    public void FliesEatenAreCountedAndSaved() {
        string output = Play("fly\nfly\nquit\n");
        Assert.Contains("Flies: 2", output);
        Assert.Contains("score 2 LEADERBOARD_ID_FLIES", output);
        Assert.Contains("FlyHigh=2", File.ReadAllText("PlayerPrefs.txt"));
    }
}
