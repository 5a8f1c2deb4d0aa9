using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Example;

// The stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

    /// <summary>
    /// xUnit creates a new instance for each test, so each test starts from a scene rebuilt by
    /// Build.
    /// </summary>
    public GameTests() => Engine.Load(Build);

    static Rigidbody2D Body => Birdy.GetComponent<Rigidbody2D>();

    [Fact]
    public void StartsAtZeroWithThePanelHiddenAndTheStripsScaled()
    {
        Assert.StartsWith("score 0,", Run(""));
        Assert.False(Example.Game.restartPanel.activeSelf);
        // 10 × 800 / 600 ≈ 13.33. The height of 10 is twice the camera's orthographicSize of 5.
        var width = 10F * Screen.width / Screen.height;
        Assert.Equal(new Vector3(width, 10, 0), Find("Background").transform.localScale);
        Assert.Equal(new Vector3(width, 1.875F, 0), Find("Ground").transform.localScale);
    }

    [Fact]
    public void BackgroundScrolls() => Assert.EndsWith("background 0.1", Run("wait 1"));

    [Fact]
    public void FirstPipeComesAfterTwoSecondsAtTheRightEdge()
    {
        Run("wait 1.9");
        // Up to ten more frames allow the first spawn to land just after 1.9 seconds.
        for (var frame = 0; frame < 10 && !AllPipes().Any(); frame++) Run("");
        var position = Assert.Single(AllPipes()).transform.position;
        Assert.Equal((10.6F, -1F), (position.x, position.z));
        Assert.InRange(position.y, -1F, 3F);
    }

    [Fact]
    public void PipesMoveLeftAndDestroyThemselvesAtTheDestroyer()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        Run("wait 3");
        var pipe = Assert.Single(AllPipes()).transform;
        var x = pipe.position.x;
        Run("wait 1");
        // Fifty frames move the pipe left by 5 units, which is 0.1 per frame.
        Assert.Equal(x - 5, pipe.position.x, 0.001F);
        Run("wait 2.3");
        Assert.DoesNotContain(pipe.gameObject, AllPipes());
        // Both lines must appear next to each other in this order. Frame sends the pipe's trigger
        // before the Destroyer's collision.
        Assert.Contains("Collided\nDestroy!", log.ToString());
    }

    [Fact]
    public void FlyingThroughAGapScores()
    {
        Run("wait 2.1");
        Assert.StartsWith("score 1,", Run("pass"));
    }

    [Fact]
    public void HittingAPipeEndsTheGameAndStoresABeatenHighscore()
    {
        // The highscore may have been stored by an earlier test, so scoring one more than it
        // always beats it.
        var score = PlayerPrefs.GetInt("Highscore") + 1;
        Run("wait 2.1");
        for (var i = 0; i < score; i++) Run("pass");
        Assert.Equal($"game over: score {score}, highscore {score}", Run("hit"));
        Assert.Equal("", Example.Game.scoretxt.text);
    }

    [Fact]
    public void SpaceOrTheRestartButtonStartsAFreshGameAndALowerScoreKeepsTheHighscore()
    {
        Run("wait 2.1");
        Run("pass");
        Run("hit");
        var highscore = PlayerPrefs.GetInt("Highscore");
        // The first frame of the space command ends with the reload. The second frame runs once in
        // the new scene, which explains the background offset of 0.002 and the empty pipe list.
        Assert.Equal("score 0, pipes [], velocity 0, background 0.002", Run("space"));
        Run("wait 2.1");
        Assert.Equal($"game over: score 0, highscore {highscore}", Run("hit"));
        Assert.StartsWith("score 0, pipes [],", Run("restart"));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Console.SetIn(new StringReader("quit\nspace\n"));
        Main();
        // Main stops after quit without reading the second line.
        Assert.Equal("space", Console.ReadLine()); // left unread
    }

    [Fact]
    public void SpaceJumpsOncePerPressWhileClicksAlwaysJump()
    {
        // keyUp is never set, so the key still counts as held.
        Input.keyDown = KeyCode.Space; // pressed and held
        Engine.Frame();
        Assert.Equal(5, Body.velocity.y);
        Body.velocity = Vector2.zero;
        Assert.Contains("velocity 5,", Run("click"));
        Body.velocity = Vector2.zero;
        Assert.Contains("velocity 0,", Run("space")); // pressed again before the release
        Assert.Contains("velocity 5,", Run("space"));
    }

    [Fact]
    public void SpawnIntervalShortensDownToOneSecond()
    {
        // 9000 frames is 180 seconds. A pipe shows x 10.6 only on its spawn frame, since it then
        // moves 0.1 per frame.
        var spawns = Enumerable.Range(0, 9000).Where(_ => Run("").Contains("(10.6,")).ToList();
        // The frame gap times 0.02 gives the gap in seconds.
        var gaps = spawns.Zip(spawns.Skip(1), (a, b) => (b - a) * Time.deltaTime).ToList();
        Assert.Equal(1.99F, gaps[0], 0.03F);
        Assert.All(gaps.TakeLast(10), gap => Assert.Equal(1F, gap, 0.03F));
    }

    [Fact]
    public void NothingMovesOrJumpsAfterGameOver()
    {
        Run("wait 2.1");
        Run("hit");
        Run("click");
        // The hit ends the game, and the click afterwards must not make Birdy jump.
        var position = Assert.Single(AllPipes()).transform.position;
        var material = Find("Background").GetComponent<Renderer>().material;
        var offset = material.GetTextureOffset("_MainTex");
        Run("wait 3");
        Assert.Equal(position, Assert.Single(AllPipes()).transform.position);
        Assert.Equal(offset, material.GetTextureOffset("_MainTex"));
        Assert.Equal(0, Body.velocity.y);
    }
}
