/*
 * Each test runs Program.Main end to end with scripted commands and saved preferences. It then
 * checks the captured console output and the static game state left behind. Status keeps the one
 * status line Program prints per command, and Find searches the shared static scene after the run.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests {
    static string Play(string commands, string prefs = "") {
        // Spaces separate preferences and semicolons separate commands, so "fly;escape" is two
        // commands. Empty prefs leave an empty file, hiding values saved by an earlier test.
        File.WriteAllText("PlayerPrefs.txt", prefs.Replace(' ', '\n'));
        var output = new StringWriter();
        Console.SetIn(new StringReader(commands.Replace(';', '\n')));
        Console.SetOut(output);
        Program.Main();
        return output.ToString();
    }

    static string[] Status(string output) => output.Split('\n').Where(line => line.StartsWith("Willie")).ToArray();

    static GameObject Find(string name) => GameObject.scene.Find(o => o.name == name);

    [Theory]
    [InlineData("musicToggle=on effectsToggle=yes", true, "on")]
    [InlineData("musicToggle=yes effectsToggle=off", false, "off")]
    public void GameStart(string prefs, bool music, string effects) {
        // These are non-default values, so the assertion shows that the run reset them.
        reference.flyCount = reference.areStuck = 5;
        reference.gamePaused = true;
        Assert.Equal(music, Play("", prefs).Contains("play music after"));
        Assert.Equal((effects, 0, 0, false, 1f), (reference.effectsToggle, reference.flyCount, reference.areStuck, reference.gamePaused, Time.timeScale));
    }

    [Fact]
    public void Hud() {
        string[] lines = Status(Play("fly;escape"));
        Assert.Contains("HUD Flies: 1, I I | paused False", lines[0]);
        Assert.Contains("HUD Flies: 1 | paused True", lines[1]);
    }

    [Theory]
    [InlineData("escape")]
    [InlineData("touch 450 770;release")]
    public void Pause(string pause) {
        // Status lines [^3] to [^1] follow the touch, the five frames and the second Escape, so
        // their equality means nothing changed while paused. The touch at (450, 770) lies 30
        // pixels below the top in GUI coordinates.
        string output = Play(pause + ";touch 100 100;frames 5;escape", "musicToggle=on");
        Assert.Equal(Status(output)[^3], Status(output)[^1]);
        Assert.Equal((true, 0f, new Vector3(0f, -0.3f, 0f)), (reference.gamePaused, Time.timeScale, Find("pausedScreen").transform.position));
        Assert.Contains("pause music", output);
    }

    [Theory]
    [InlineData("musicToggle=on", true)]
    [InlineData("", false)]
    public void Resume(string prefs, bool music) {
        string output = Play("escape;resume;escape", prefs);
        Assert.Contains("paused False timeScale 1 |", Status(output)[1]);
        // "play music\n" matches Play but not PlayDelayed's "play music after"; the final Escape
        // pauses again.
        Assert.Equal((music, true), (output.Contains("play music\n"), reference.gamePaused));
    }

    [Theory]
    [InlineData("touch 400 200", "0.12, -0.15) walking 4.5 ")]
    [InlineData("touch 0 800", "-0.18, 0.282) walking 7.7 ")]
    [InlineData("touch 480 0", "0.18, -0.282) walking 7.7 ")]
    [InlineData("touch 400 200;release;frames 300", "2, -2.5) ")]
    public void Steering(string commands, string status) {
        Assert.StartsWith("Willie (" + status, Status(Play(commands + ";frames 1"))[^1]);
    }

    [Theory]
    [InlineData("", true)]
    [InlineData("effectsToggle=off", false)]
    public void EatingAFly(string prefs, bool effects) {
        string output = Play("fly", prefs);
        Assert.Equal((1, -1, null), (reference.flyCount, reference.areStuck, Find("fly")));
        Assert.Equal(effects, output.Contains("play crunch"));
        Assert.Equal(effects, output.Contains("play buzz"));
    }

    [Fact]
    public void EnemiesAndAchievements() {
        string output = Play(string.Join(";", Enumerable.Repeat("fly", 150)));
        // These are the enemies expected after each fly, one per threshold reached, so 35 flies
        // give 2. The status side counts " enemy" in the scene list.
        var enemies = Enumerable.Range(1, 150).Select(flies => new[] { 10, 35, 60, 85, 110, 135 }.Count(count => count <= flies));
        Assert.Equal(enemies, Status(output).Select(line => line.Split(" enemy").Length - 1));
        Assert.Equal(new Vector3(0f, 9f, 0f), Find("enemy").transform.position);
        // Pairs each full-progress report with the Flies count on the next line, which is the
        // status of the same command.
        var achievements = Regex.Matches(output, @"ID_(\w+) 100\n.*Flies: (\d+),").Select(match => match.Groups[1] + "@" + match.Groups[2]);
        Assert.Equal("ENEMY_35@35 FLIES_50@50 ENEMY_85@85 FLIES_100@100 ENEMY_135@135 FLIES_150@150", string.Join(" ", achievements));
    }

    [Fact]
    public void Death() {
        // The first enemy leaves Willie dead at the origin, so the later touch, fly and enemy
        // change nothing and dying plays once.
        string output = Play("enemy;touch 400 200;frames 5;fly;enemy");
        Assert.Single(Regex.Matches(output, "play dying"));
        Assert.StartsWith("Willie (0, 0) walking 0 dead True gravity 1 ", Status(output)[^1]);
        Assert.Equal(0, reference.flyCount);
    }

    [Fact]
    public void Burp() {
        Assert.Single(Regex.Matches(Play("burp;frames 3"), "particles play"));
        Assert.False(playerControl.willieBurping);
    }

    [Theory]
    [InlineData("FlyHigh=1", "FlyHigh=2", true)]
    [InlineData("FlyHigh=2", "FlyHigh=2", false)]
    public void SavingOnUnload(string prefs, string best, bool reported) {
        Assert.Equal(reported, Play("fly;fly;quit", prefs).Contains("score 2 LEADERBOARD_ID_FLIES"));
        // Sorted because line order in the file depends on which key SetInt wrote last.
        Assert.Equal(new[] { "Flies=2", best }, File.ReadAllLines("PlayerPrefs.txt").Order());
    }

    [Fact]
    public void FlyBuzz() {
        // The leading enemy leaves Willie dead, so the flies stay in the scene in creation order,
        // which matches the order of their buzz lines.
        var buzzes = Regex.Matches(Play("enemy" + string.Concat(Enumerable.Repeat(";fly", 40))), "buzz.").Select(match => match.Value);
        Assert.Equal(GameObject.scene.Where(o => o.name == "fly").Select(fly => "buzz" + fly.GetComponent<stuckFly>().rnd), buzzes);
        Assert.Equal(4, buzzes.Distinct().Count());
    }
}
