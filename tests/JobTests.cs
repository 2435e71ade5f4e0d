/*
 * Drives the example's Program.Run commands against its four scenes and checks what the scripts
 * did through object scales, positions and names, the lines the engine logs, and the scripts'
 * static progress fields. The constructor, which xUnit runs anew for each test, re-registers the
 * builders, routes the log into events and resets those statics, so each test starts from a fresh
 * game. Every test then calls Engine.Load itself, so the frame counts in its assertions count from
 * that load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job of shared/JOBS.md, driven through the example's scenes and commands, then
/// the rules that the jobs rest on.
/// </summary>
public class JobTests
{
    readonly List<string> events = new List<string>();

    public JobTests()
    {
        Program.Register();
        Engine.log = events.Add;
        // A fresh game, as a game over leaves it.
        PlayerController.x = 2;
        PlayerController.y = 0;
        PlayerController.r1 = PlayerController.r2 = PlayerController.r3 = null;
        GameController.next = 0;
    }

    static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    static void RunUntil(Func<bool> done)
    {
        // The loop stops after 2000 frames, 40 seconds at a 0.02 step, without failing, so the
        // assertion after each call is what reports a condition that never came.
        for (var i = 0; i < 2000 && !done(); i++) Run("frames 1");
    }

    static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// The list is a snapshot, so later frames don't change a result a test holds; the prefix lets
    /// "Memory" cover Memory1 to Memory7, and also copies whose names gain "(Clone)".
    /// </summary>
    static IEnumerable<GameObject> Named(string prefix) => Engine.scene.Where(g => g.name.StartsWith(prefix)).ToList();

    static GameController Game => Find("Main Camera").GetComponent<GameController>();

    static PlayerController Player => Find("Player").GetComponent<PlayerController>();

    static void AssertScale(GameObject g, float x, float y, float z)
    {
        var s = g.transform.localScale;
        // Both sides are rounded to two places because float sums such as 3 + 0.1 are not exact.
        Assert.Equal((Math.Round(x, 2), Math.Round(y, 2), Math.Round(z, 2)), (Math.Round(s.x, 2), Math.Round(s.y, 2), Math.Round(s.z, 2)));
    }

    // Waits for the next ritual's runes and gives their keys, left to right.
    static string WaitForRunes()
    {
        RunUntil(() => Named("Rune").Any());
        // r.name[4] is the digit after "Rune", so "Rune3(Clone)" gives '3' - '1' = 2, which picks
        // D; sorting by x puts the keys in screen order.
        return string.Concat(Named("Rune").OrderBy(r => r.transform.position.x).Select(r => "ASDFGHJ"[r.name[4] - '1']));
    }

    static void Type(string keys)
    {
        foreach (var key in keys) Run("key " + key);
    }

    [Theory]
    [InlineData(0, "PlayButton", 3f, "scene 1")]
    [InlineData(0, "CreditsButton", 3.5f, "scene 2")]
    [InlineData(0, "ExitButton", 3.3f, "quit")]
    [InlineData(2, "BackButton", 3f, "scene 0")]
    [InlineData(3, "RestartButton", 3.9f, "scene 1")]
    [InlineData(3, "MenuButton", 3f, "scene 0")]
    public void ButtonGrowsOnHoverAndActsOnClick(int scene, string name, float width, string result)
    {
        // Hover takes PlayButton's scale from (3, 1, 1) to (3.1, 1.1, 1) and its label's x and y
        // from 0.05 to 0.06; leave puts both back.
        Engine.Load(scene);
        var label = Find(name + "Label");
        Run("hover " + name);
        AssertScale(Find(name), width + .1f, 1.1f, 1);
        if (label != null) AssertScale(label, .06f, .06f, .05f);
        Run("leave " + name);
        AssertScale(Find(name), width, 1, 1);
        if (label != null) AssertScale(label, .05f, .05f, .05f);
        // Only the click's lines remain: the sound, logged while the handler runs, then the scene
        // line or "quit".
        events.Clear();
        Run("click " + name);
        Assert.Equal(new[] { "sound " + name, result }, events);
    }

    [Theory]
    [InlineData(0, "Title", 1f, 3.45f, true)]
    [InlineData(2, "CreditsText", -1.5f, 2.15f, true)]
    [InlineData(3, "GameOverText", 1f, 3.45f, false)]
    public void TextBobsBetweenItsBounds(int scene, string name, float low, float high, bool clickReverses)
    {
        Engine.Load(scene);
        var heights = new List<float>();
        for (var i = 0; i < 600; i++)
        {
            Run("frames 1");
            heights.Add(Find(name).transform.position.y);
        }
        // At 0.01 a frame, the title climbs from 2 to 3.45 in 145 frames and falls to 1 in 245
        // more, well within 600 frames; the ranges allow a step past a bound.
        Assert.Equal(.01, heights[1] - heights[0], 4);
        Assert.InRange(heights.Max(), high, high + .02f);
        Assert.InRange(heights.Min(), low - .02f, low);
        if (!clickReverses) return;
        Run("click " + name);
        // The left side is the negated last step and the right side is the step taken in the
        // click's frame, so they match only if the click reversed the direction.
        Assert.Equal(heights[^2] - heights[^1], Find(name).transform.position.y - heights[^1], 4);
    }

    [Fact]
    public void BackgroundTileScrollsAndPlacesOneSuccessor()
    {
        Engine.Load(1);
        Run("frames 51");
        var first = Named("Back").Single();
        Assert.Equal(10, first.transform.position.x, 3);
        RunUntil(() => Named("Back").Count() > 1);
        Assert.InRange(first.transform.position.x, -11.05f, -11);
        Assert.Equal(28.8, Named("Back").Last().transform.position.x, 1);
        RunUntil(() => Named("Back").Count() != 2);
        Assert.InRange(first.transform.position.x, -28.85f, -28.8f);
        // Object's == treats a destroyed object as null, so this shows the first tile was
        // destroyed while the test still holds its reference.
        Assert.True(first == null);
        Assert.Single(Named("Back"));
    }

    [Fact]
    public void BarriersComeOnTheFrameTimer()
    {
        Engine.Load(1);
        Run("frames 1");
        var barrier = Named("Barrier").Single().transform.position;
        Assert.Equal((10f, -2.6f), (barrier.x, barrier.y));
        Assert.Equal(0, GameController.next);
        // The first barrier brings no runes; the next comes on frame 602 with three, and Single
        // shows the first is gone by then.
        Run("frames 600");
        Assert.Empty(Named("Rune"));
        Run("frames 1");
        Assert.Equal(10f, Named("Barrier").Single().transform.position.x);
        Assert.Equal(3, Named("Rune").Count());
    }

    [Fact]
    public void TypingTheRunesArmsTheJump()
    {
        Engine.Load(1);
        var keys = WaitForRunes();
        Assert.Equal("AAA", keys);
        Assert.All(Named("Rune"), r => Assert.Equal(3f, r.transform.position.y));
        Type(keys);
        Assert.Single(Named("Good"));
        Assert.Empty(Named("Rune"));
        Assert.True(Player.correct);
        Assert.Equal(1, PlayerController.y);
        // The same keys again, with the runes gone, are no second success.
        Type(keys);
        Assert.Single(Named("Good"));
        Assert.Equal(1, PlayerController.y);
    }

    [Fact]
    public void WrongSequenceShowsWrongAndKeysWithoutRunesShowNothing()
    {
        Engine.Load(1);
        Type("ASD");
        Assert.Empty(Named("Good"));
        Assert.Empty(Named("Wrong"));
        WaitForRunes();
        Type("SSS");
        Assert.Single(Named("Wrong"));
        Assert.Equal(3, Named("Rune").Count());
        Assert.False(Player.correct);
        Assert.Equal(0, PlayerController.y);
    }

    [Fact]
    public void ProgressStopsAtTwelveAndShowsMemorySevenOnce()
    {
        PlayerController.y = 11;
        Engine.Load(1);
        Type(WaitForRunes());
        Assert.Equal(12, PlayerController.y);
        Run("frames 151");
        Assert.Single(Named("Memory7"));
        Type(WaitForRunes());
        Assert.Equal(12, PlayerController.y);
        for (var i = 0; i < 200; i++)
        {
            Run("frames 1");
            Assert.Empty(Named("Memory"));
        }
    }

    [Fact]
    public void MemoriesAndPopUpsComeAndGoOnTime()
    {
        // With y at 1, Memory1 appears on frame 201, is still shown on frame 341 and is gone by
        // 361. After a success, Good lasts 45 frames but not 55, and Memory2 comes 145 to 155
        // frames after it.
        PlayerController.y = 1;
        Engine.Load(1);
        Run("frames 200");
        Assert.Empty(Named("Memory"));
        Run("frames 1");
        Assert.Single(Named("Memory1"));
        Run("frames 140");
        Assert.Single(Named("Memory1"));
        Run("frames 20");
        Assert.Empty(Named("Memory"));
        Type(WaitForRunes());
        Run("frames 45");
        Assert.Single(Named("Good"));
        Run("frames 10");
        Assert.Empty(Named("Good"));
        Run("frames 90");
        Assert.Empty(Named("Memory"));
        Run("frames 10");
        Assert.Single(Named("Memory2"));
    }

    [Fact]
    public void ArmedPlayerJumpsAndEnemyJumpsAtTheTrigger()
    {
        Engine.Load(1);
        Type(WaitForRunes());
        var player = Find("Player");
        var enemy = Find("Enemy1");
        // Clearing first makes the wait end on the trigger that the jump itself sets.
        player.GetComponent<Animator>().triggers.Clear();
        RunUntil(() => player.GetComponent<Animator>().triggers.Any());
        Assert.Equal(new[] { "Jump" }, player.GetComponent<Animator>().triggers);
        Assert.Equal(12, player.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.False(Player.correct);
        RunUntil(() => enemy.GetComponent<Animator>().triggers.Any());
        Assert.Equal(new[] { "Jump" }, enemy.GetComponent<Animator>().triggers);
        Assert.Equal(10, enemy.GetComponent<Rigidbody2D>().velocity.y, 3);
        Run("frames 100");
        Assert.Equal(4, Game.hp);
    }

    [Fact]
    public void PassingABarrierAddsAPoint()
    {
        Engine.Load(1);
        Type(WaitForRunes());
        Run("frames 200");
        Assert.Equal("Score: 1", Find("ScoreText").GetComponent<Text>().text);
    }

    [Fact]
    public void TouchingABarrierCostsALife()
    {
        Engine.Load(1);
        RunUntil(() => Game.hp < 5);
        Assert.Equal(new[] { "Blink" }, Find("Player").GetComponent<Animator>().triggers);
        Assert.Empty(Named("Barrier"));
        Assert.Equal("Score: 0", Find("ScoreText").GetComponent<Text>().text);
    }

    [Fact]
    public void EachHitHidesAnIconUntilGameOverResetsProgress()
    {
        // Values other than the defaults show that the game over, not the constructor, resets
        // progress to x 2 and y 0.
        PlayerController.x = 3;
        PlayerController.y = 6;
        Engine.Load(1);
        // The reference outlives the load of scene 3, so an hp of 0 can still be read after the
        // game over.
        var game = Game;
        var icons = Enumerable.Range(1, 4).Select(i => Find("HP" + i)).ToArray();
        for (var hp = 4; hp >= 0; hp--)
        {
            RunUntil(() => game.hp == hp);
            for (var i = 0; i < 4; i++)
                if (i < hp) AssertScale(icons[i], .05f, .05f, 1);
                else AssertScale(icons[i], 0, 0, 0);
            Assert.Empty(Named("Rune"));
            Assert.Equal(hp == 0 ? 3 : 1, Engine.level);
        }
        Assert.Equal((2, 0), (PlayerController.x, PlayerController.y));
    }

    [Fact]
    public void EscapeGoesToTheMenuKeepingProgress()
    {
        PlayerController.y = 4;
        Engine.Load(1);
        events.Clear();
        Run("key Escape");
        Assert.Equal(new[] { "scene 0" }, events);
        Assert.Equal((2, 4), (PlayerController.x, PlayerController.y));
    }
}
