/*
 * Drives the game through Play.Read with typed command scripts, capturing everything written to
 * the console, then checks the resulting objects through tag and name lookups. The constructor
 * resets the static values that outlive a scene (time scale, pause flag, quit flag, held keys) and
 * reopens the Menu scene through Play.Begin. Each scenario clicks PlayGame to lay out the Game
 * scene, advances frames, and asserts on sprites, counters, velocities, the timer and the active
 * scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: tests in one class run one at a time, each as a fresh process.
public class GameTests
{
    public GameTests()
    {
        Time.timeScale = 1f;
        PauseMenu.GameIsPaused = false;
        Application.quitRequested = false;
        Input.held.Clear();
        Play.Begin();
    }

    static string Type(string lines)
    {
        var output = new StringWriter();
        // Redirects all console output, including the status lines and Debug.Log, into this
        // writer.
        Console.SetOut(output);
        Play.Read(new StringReader(lines));
        return output.ToString();
    }

    static T Get<T>(string tag, int index = 0)
    {
        // Indexes count only active tagged objects in creation order, so Person 0, 1 and 2 are the
        // people at x = -2, 0 and 2.
        return GameObject.FindGameObjectsWithTag(tag)[index].GetComponent<T>();
    }

    static string Sprite(string tag, int index = 0)
    {
        return Get<SpriteRenderer>(tag, index).sprite.name;
    }

    static string Timer()
    {
        return GameObject.Find("Timer").GetComponent<TextMesh>().text;
    }

    [Fact]
    public void MenuPlaysAndQuits()
    {
        // The Menu scene has no Resume method and Z is not a KeyCode, so both lines print only an
        // error; the PlayGame click opens Game within its own frame, so its status line starts
        // with "Game |".
        Assert.StartsWith("Can't read: click Resume\nCan't read: 2 Z\nGame |", Type("click Resume\n2 Z\nclick PlayGame"));
        // Begin returns to Menu, because the previous script left the Game scene open.
        Play.Begin();
        Assert.Equal("QUIT\nMenu\n", Type("click ExitGame\n1 D"));
    }

    [Fact]
    public void PlayersMarkPeopleForFiveSeconds()
    {
        Type("click PlayGame\n8 D");
        var manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Assert.Equal("vacc", Sprite("Person"));
        Assert.Equal((1, 1), (manager.totalVacc, manager.numOfVacc));
        Assert.Equal("l1", Sprite("Player1"));
        Type("12 J");
        Assert.Equal(("vacc", "inf", 1), (Sprite("Person", 1), Sprite("Person", 2), manager.totalInf));
        Type("12");
        Assert.Equal(("vacc", 1), (Sprite("Person", 1), manager.totalInf));
        // At timeScale 1 each frame is 1/60 s, so 300 frames are the five seconds after which the
        // marks are expected to wear off.
        Type("300");
        Assert.Equal(("neu", 0, "default"), (Sprite("Person"), manager.numOfVacc, Sprite("Player1")));
    }

    [Fact]
    public void RoundEndsAndRestarts()
    {
        // 1200 frames are 20 s, the full countdown that starts at "20".
        Type("click PlayGame\n8 D\n1 A\n1200");
        Assert.Equal(("1 Victims Saved", 0f), (GameObject.Find("GameOver").GetComponent<Text>().text, Time.timeScale));
        Type("click Restart\n60");
        // 60 frames after the restart are one second, so the countdown reads 19.
        Assert.Equal("19", Timer());
        Type("1200\nclick MainMenu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Type("click PlayGame\n60");
        Assert.Equal("19", Timer());
    }

    [Fact]
    public void ShoveAndPullFlingTheRival()
    {
        Type("click PlayGame\n1 Q\n5 J");
        Player1 one = Get<Player1>("Player1");
        Player2 two = Get<Player2>("Player2");
        Assert.Equal(one.pushForce, two.rb.velocity.x, 3);
        Type("20 J\n1 Q");
        Assert.Equal(-two.hSpeed, two.rb.velocity.x, 3);
        Type("1 U");
        Assert.Equal(two.pullForce, one.rb.velocity.x, 3);
    }

    [Fact]
    public void LadderClimbsAndPlatformJumps()
    {
        Type("click PlayGame\n1 Space");
        Player1 one = Get<Player1>("Player1");
        Assert.Equal(one.jumpForce, one.rb.velocity.y);
        Type("12 A W");
        Assert.Equal(one.vSpeed, one.rb.velocity.y);
        Type("1 Space");
        Assert.Equal(one.vSpeed, one.rb.velocity.y);
    }

    [Fact]
    public void PauseStopsTheCountdown()
    {
        Type("click PlayGame\n1");
        var manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Assert.Equal("20", Timer());
        Type("60\n1 Escape");
        Assert.Equal("19", Timer());
        Assert.NotNull(GameObject.Find("PauseMenu"));
        var timer = manager.timer;
        Type("60");
        // deltaTime is timeScale/60, so while paused with timeScale 0, sixty frames add no time.
        Assert.Equal(timer, manager.timer);
        Type("1 Escape\n1");
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.True(manager.timer < timer);
        Type("1 Escape\nclick LoadMenu");
        // timeScale lives in a static field, so leaving through the pause menu is expected to set
        // it back to 1 for the next round.
        Assert.Equal(("Menu", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
        Type("click PlayGame\n1 Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseMenu"));
    }
}
