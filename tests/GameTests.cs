/*
 * Each test builds the example's scene afresh, plays it with the same input lines the program
 * reads, and checks values picked out of the status line that Host.Run returns, now and then
 * reading a component directly. The constructor silences standard error and clears every static
 * instance field before the host is built, so no test sees objects from an earlier one. Play keeps
 * only the last line's status, and Field and Number read one named value from it. NewGame and
 * PlayUntil chain these helpers into the longer plays the tests share.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's scene, time and input are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene and plays it through the example's own line reader.
public class GameTests
{
    readonly Host host;
    /// <summary>
    /// The result of the last line played; it is null when that line gave none, and Field then
    /// throws from Regex.Match.
    /// </summary>
    string status;

    public GameTests()
    {
        // Unreadable lines and Debug.Log both go to standard error; the jump test swaps in a
        // StringWriter to read the log.
        Console.SetError(TextWriter.Null);
        // What a new process would start without: the scripts' static instances.
        foreach (var field in typeof(GameManager).Assembly.GetTypes().Select(t => t.GetField("instance")).Where(f => f != null))
            field.SetValue(null, null);
        host = new Host();
    }

    /// <summary>
    /// Read through GameManager.instance, so it is valid only once the host has built the scene.
    /// </summary>
    GameObject Player => GameManager.instance.Player;

    void Play(params string[] lines)
    {
        foreach (var line in lines)
            status = host.Run(line);
    }

    /// <summary>
    /// The lazy match stops before the next " word=" or at the end, so "countdown=t - 117
    /// rocket=3.21" gives "t - 117" despite its spaces; a name that is absent gives an empty
    /// string.
    /// </summary>
    string Field(string name) => Regex.Match(status, $@"\b{name}=(.*?)(?= \w+=|$)").Groups[1].Value;
    /// <summary>
    /// An empty or non-numeric field, such as run=True, throws a FormatException here.
    /// </summary>
    float Number(string name) => float.Parse(Field(name), CultureInfo.InvariantCulture);

    /// <summary>
    /// 400,300 is the new-game button, and 7.1 s is Math.Round(7.1 * 60) = 426 frames.
    /// </summary>
    void NewGame() => Play("click 400 300", "wait 7.1");

    // Plays the line until the condition holds, within a bound.
    void PlayUntil(string line, Func<bool> condition)
    {
        // The condition is checked before each try, so one that already holds plays nothing; after
        // 2000 tries the assert fails and shows the last status.
        for (int i = 0; i < 2000 && !condition(); i++)
            Play(line);
        Assert.True(condition(), status);
    }

    [Fact]
    public void StartsOnTheStartScreenWithTheMenuMusic()
    {
        Play("wait 1");
        Assert.Equal("startScreen", Field("state"));
        Assert.Equal("StartScreen", Field("screen"));
        Assert.Equal("menu", Field("music"));
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(GameManager)));
    }

    [Fact]
    public void MenuShowsTheButtonUnderThePointerAndQuitEnds()
    {
        // The camera at 0,10,-10 turns this pointer into a ray from 400,310, inside the newghover
        // box at 400,310 that is 200 by 40.
        Play("mouse 400 300");
        Assert.Equal("newgame", Field("menu"));
        Play("mouse 400 250");
        Assert.Equal("continue", Field("menu"));
        Play("mouse 400 200");
        Assert.Equal("quit", Field("menu"));
        // The ray from 100,110 meets no button box, so the default image shows.
        Play("mouse 100 100");
        Assert.Equal("default", Field("menu"));
        Play("click 400 200");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void NewGamePlaysTheIntroThenCountsDownFrom120()
    {
        Play("click 400 300");
        Assert.Equal("restart", Field("state"));
        Play("wait 1");
        Assert.Equal("intro", Field("state"));
        Assert.Equal("IntroScreen", Field("screen"));
        // The intro's animation waits for 15 smashed keys.
        Assert.Equal(0, Number("intro"));
        // Fourteen presses of one key, each with its own release frame, still leave the intro's
        // animation stopped.
        Play("repeat 14 keys A");
        Assert.Equal(0, Number("intro"));
        Play("keys A");
        Assert.Equal(1, Number("intro"));
        Play("wait 5.6");
        Assert.Equal("mainGameLoop", Field("state"));
        Assert.Equal("GameScreen", Field("screen"));
        Assert.Equal("game", Field("music"));
        Assert.Equal("t - 120", Field("countdown"));
        Play("wait 3");
        Assert.Equal("t - 117", Field("countdown"));
    }

    [Fact]
    public void PauseAndContinueKeepTheRunnerAndTheCountdown()
    {
        NewGame();
        // Each "keys A K" takes three frames: A, then K, then the release.
        Play("repeat 20 keys A K", "wait 1.5");
        float z = Number("z");
        string countdown = Field("countdown");
        // This point hits no button; during a game, a click there pauses.
        Play("click 100 100");
        Assert.Equal("pause", Field("state"));
        Assert.Equal("StartScreen", Field("screen"));
        Assert.Equal("none", Field("music"));
        // Five paused seconds, then a click at 400,250 on continue; z and the countdown must not
        // have moved.
        Play("wait 5", "click 400 250");
        Assert.Equal("mainGameLoop", Field("state"));
        Assert.Equal(z, Number("z"));
        Assert.Equal(countdown, Field("countdown"));
        Play("wait 2.5");
        // Substring(4) takes the number after "t - ", so "t - 100" expects "t - 98".
        Assert.Equal($"t - {int.Parse(countdown.Substring(4)) - 2}", Field("countdown"));
    }

    [Fact]
    public void TimeOutLosesThenTheMenuAndANewGameSkipsTheIntro()
    {
        NewGame();
        Play("wait 119");
        Assert.Equal("mainGameLoop", Field("state"));
        // The 120th second ends the game as lost, and timeLeft is already back at 120.
        Play("wait 1");
        Assert.Equal("gameOver", Field("state"));
        Assert.Equal("GameLostScreen", Field("screen"));
        Assert.Equal("end", Field("music"));
        Assert.Equal(120, GameManager.instance.m_countdown.GetComponent<CountDown>().timeLeft);
        Play("wait 6");
        Assert.Equal("startScreen", Field("state"));
        Assert.Equal("menu", Field("music"));
        // Only 0.1 s after new game, the main loop is running again, because the second game has
        // no intro.
        Play("click 400 300", "wait 0.1");
        Assert.Equal("mainGameLoop", Field("state"));
    }

    [Fact]
    public void SteadyMashingReachesTheFinishAndRestartStartsOver()
    {
        NewGame();
        // One lane right, past the obstacles in the middle lane.
        Play("keys A S D F", "wait 0.5");
        // Each try plays ten alternating pairs, 30 frames, until the state leaves the main loop.
        PlayUntil("repeat 10 keys A K", () => Field("state") != "mainGameLoop");
        Assert.Equal("gameWon", Field("state"));
        Assert.Equal("GameWonScreen", Field("screen"));
        Assert.Equal("end", Field("music"));
        // At the finish z of 2142.51, the rocket formula tested at the end gives -5.29 + 8.5 =
        // 3.21.
        Assert.InRange(Number("rocket"), 3.2f, 3.3f);
        Play("wait 7");
        Assert.Equal("mainGameLoop", Field("state"));
        // The greedy match runs from lane= to the last " run=True", covering lane, position and
        // speed after the restart.
        Assert.Equal("lane=0 x=0.00 y=0.00 z=0.00 speed=0.00 run=True", Regex.Match(status, "lane=.* run=True").Value);
        Assert.Equal(120, GameManager.instance.m_countdown.GetComponent<CountDown>().timeLeft);
    }

    [Fact]
    public void AlternatingHalvesRunUpToTheMaximumAndOneHalfOrNoneSlowsDown()
    {
        NewGame();
        Play("repeat 30 keys A K");
        // Thirty alternating pairs reach the maximum of 30 that Host sets.
        Assert.Equal(30, Number("speed"));
        float z = Number("z");
        Play("keys A K");
        Assert.True(Number("z") > z);
        Play("wait 1.5");
        Assert.Equal(0, Number("speed"));
        // "K K" presses only one half, so even with keys pressed, the speed falls back to 0.
        Play("repeat 10 keys A K", "repeat 30 keys K K");
        Assert.Equal(0, Number("speed"));
    }

    [Fact]
    public void ASweepChangesOneLaneWithinTheFive()
    {
        NewGame();
        Play("keys A S D F", "wait 0.5");
        Assert.Equal(1, Number("lane"));
        // Lanes lie 2 apart in x: lane 1 is at x=2, lane 2 at x=4, lane -2 at x=-4.
        Assert.Equal(2, Number("x"));
        // Without a rest between them, two sweeps change one lane.
        Play("keys A S D F", "keys A S D F", "wait 0.5");
        Assert.Equal(2, Number("lane"));
        Play("keys A S D F", "wait 0.5");
        // Lane 2 is the right edge, so a further sweep right leaves it there.
        Assert.Equal(2, Number("lane"));
        Assert.Equal(4, Number("x"));
        // Five sweeps left from lane 2 stop at -2 after four.
        for (int i = 0; i < 5; i++)
            Play("keys F D S A", "wait 0.5");
        Assert.Equal(-2, Number("lane"));
        Assert.Equal(-4, Number("x"));
        // More presses without a rest than the keystroke buffer holds; a sweep after a rest still counts.
        Play("repeat 10001 keys A", "wait 0.5", "keys A S D F", "wait 0.5");
        Assert.Equal(-1, Number("lane"));
    }

    [Fact]
    public void SpaceJumpsOnceAndKeepsAFloorSpeedInTheAir()
    {
        NewGame();
        var log = new StringWriter();
        Console.SetError(log);
        // After two pairs, Space must log JUMP exactly once and hold the speed at 9 while in the
        // air.
        Play("repeat 2 keys A K", "keys Space");
        Assert.Single(log.ToString().Split('\n'), line => line.Trim() == "JUMP");
        Assert.True(Number("y") > 0);
        Assert.Equal(9, Number("speed"));
        Play("wait 0.3");
        float y = Number("y");
        // A second Space in the air does not lift again: 0.3 s into the jump, y is already
        // falling.
        Play("keys Space");
        Assert.True(Number("y") < y);
        Play("wait 1");
        Assert.Equal(0, Number("y"));
    }

    [Fact]
    public void StickyHoldsTheRunnerUntilMashedFree()
    {
        NewGame();
        // The sticky box at z 100 in the middle lane stops the run.
        PlayUntil("keys A K", () => Field("run") == "False");
        Assert.Equal("hit", Field("anim"));
        float z = Number("z");
        // While stuck, a sweep neither changes lane nor moves z.
        Play("keys A S D F", "wait 0.5");
        Assert.Equal(0, Number("lane"));
        Assert.Equal(z, Number("z"));
        Assert.Equal("struggle", Field("anim"));
        Play("repeat 20 keys A K");
        Assert.Equal("True", Field("run"));
        Assert.True(Number("z") > z);
    }

    [Fact]
    public void StaticStopsTheRunnerUntilALaneChange()
    {
        NewGame();
        // The static box at z 160 shows as z past 150 with speed 0.
        PlayUntil("keys A K", () => Number("z") > 150 && Number("speed") == 0);
        float z = Number("z");
        Play("repeat 10 keys A K");
        Assert.Equal(z, Number("z"));
        Play("wait 0.5", "keys A S D F", "wait 0.5", "repeat 10 keys A K");
        Assert.True(Number("z") > z);
    }

    [Fact]
    public void TheRunnerWalksDashesAndJumps()
    {
        NewGame();
        var animator = Player.GetComponentInChildren<Animator>();
        var sprite = animator.transform;
        Play("repeat 10 keys A K");
        Assert.Equal("Walk", Field("anim"));
        // The animator follows the speed of the frame before: one step of acceleration behind.
        Assert.Equal(Number("speed") / 30, animator.speed, 1.0 / 30);
        Play("wait 1", "keys A S D F");
        Assert.Equal("dash", Field("anim"));
        // A dash right flips the sprite to localScale.x -1, and a dash left back to 1.
        Assert.Equal(-1, sprite.localScale.x);
        Play("wait 0.5", "keys F D S A");
        Assert.Equal("dash", Field("anim"));
        Assert.Equal(1, sprite.localScale.x);
        Play("wait 0.5", "keys Space", "wait 0.1");
        Assert.Equal("Jump", Field("anim"));
    }

    [Fact]
    public void TheRocketRisesWithTheRunner()
    {
        NewGame();
        Assert.Equal(-5.29f, Number("rocket"));
        Play("repeat 30 keys A K");
        // At half the track, z 1071.255, this expects -5.29 + 4.25 = -1.04, rounded to two places
        // as the status prints it.
        Assert.Equal(Math.Round(-5.29 + 8.5 * Number("z") / 2142.51, 2), Number("rocket"), 2);
    }
}
