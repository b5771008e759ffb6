/*
 * Checks gameplay end to end. Each test loads a scene with Program.Start, advances it with
 * Program.Step command strings, and asserts on the text Step returns and on scene objects found by
 * name. Because the engine state is global, each test starts its own scene before building or
 * finding objects. Several tests read Time.timeScale afterwards to see whether play stopped or
 * resumed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is global, as in the engine: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void DiedShowsGameOverWithTheRankOfCarsLeftAndStopsTime()
    {
        Program.Start("MainMenu");
        // Three objects are tagged Car, which is the count the expected rank "#3" reflects.
        for (int i = 0; i < 3; i++) new GameObject("Car" + i).tag = "Car";
        var gameOver = new GameObject("GameOver");
        Text rank = new GameObject("Rank").AddComponent<Text>();
        rank.transform.parent = gameOver.transform;
        // The screen starts hidden, so the first assertion shows that Died activated it.
        gameOver.SetActive(false);
        new GameObject("GameManager").AddComponent<PauseMenu>();
        Death_Win deathWin = new GameObject("Player").AddComponent<Death_Win>();
        deathWin.gameOverScreen = gameOver;

        deathWin.Died();

        Assert.True(gameOver.activeSelf);
        Assert.Equal("#3", rank.text);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndExitQuits()
    {
        // Clicks are fed one per line as console input, and the output is captured so the scene
        // lines can be checked.
        Console.SetIn(new StringReader("click LoadHowToPlay\nclick LoadMenu\nclick LoadBR\nclick ExitGame\nclick LoadMenu\n"));
        var output = new StringWriter();
        Console.SetOut(output);

        Program.Main(new string[0]);

        string[] lines = output.ToString().Split('\n');
        // Only lines containing " t=" are kept, each reduced to its first word.
        Assert.Equal(new[] { "HowToPlay", "MainMenu", "BattleRoyale", "BattleRoyale" },
            lines.Where(l => l.Contains(" t=")).Select(l => l.Split(' ')[0]));
        Assert.Contains("Car 0.00 0.50 -20.00 0.00", lines);
    }

    [Fact]
    public void CancelPausesOnceAPressAndCancelAgainResumes()
    {
        Program.Start("BattleRoyale");
        Program.Step("10");

        // The returned text is kept so the next step can be compared with it.
        string paused = Program.Step("3 Cancel");

        Assert.Contains("PauseMenu: 1.00", paused);
        // Fifty more frames give identical text, which shows that time stays frozen while paused.
        Assert.Equal(paused, Program.Step("50"));
        Assert.DoesNotContain("PauseMenu", Program.Step("Cancel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void JumpThrowsTheCarForwardOnceABoostDelayAndTheBarRefillsOverIt()
    {
        Program.Start("BattleRoyale");
        Program.Step("5");
        Rigidbody body = GameObject.Find("Car").GetComponent<Rigidbody>();
        Image bar = GameObject.Find("BoostBar_Fill").GetComponent<Image>();

        Program.Step("Jump");
        float boosted = body.velocity.z;
        Assert.True(boosted > 10);
        Assert.True(bar.fillAmount < 0.05f);

        // The bar has not fully refilled after 100 frames, so this Jump must not boost again.
        Program.Step("100 Jump");
        Assert.True(body.velocity.z < boosted / 2);
        Assert.InRange(bar.fillAmount, 0.6f, 0.7f);

        // Sixty more frames complete the refill.
        Program.Step("60");
        Assert.True(bar.fillAmount > 0.99f);
    }

    [Fact]
    public void CameraAndMinimapFollowTheCar()
    {
        Program.Start("BattleRoyale");

        Program.Step("300 Vertical=1");

        Vector3 car = GameObject.Find("Car").transform.position;
        Vector3 camera = GameObject.Find("Camera").transform.position, map = GameObject.Find("MinimapCamera").transform.position;
        Assert.True(car.z > 20);
        Assert.InRange(car.z - camera.z, 1, 30);
        Assert.True(camera.y > car.y);
        Assert.Equal((car.x, car.z, 100f), (map.x, map.z, map.y));
    }

    [Fact]
    public void PlayerCountFollowsTheCarsAndTheLastCarWinsAndStopsTime()
    {
        Program.Start("BattleRoyale");
        // The count starts at four: the player's car plus Enemy1 to Enemy3.
        Assert.Contains("PlayerCount: 4", Program.Step(""));

        // Unity defers Destroy to the end of the frame, so the count is read only after further
        // steps.
        Object.Destroy(GameObject.Find("Enemy1"));
        Assert.Contains("PlayerCount: 3", Program.Step("2"));
        Assert.DoesNotContain("Win", Program.Screen());

        Object.Destroy(GameObject.Find("Enemy2"));
        Object.Destroy(GameObject.Find("Enemy3"));
        string screen = Program.Step("2");

        Assert.Contains("PlayerCount: 1", screen);
        Assert.Contains("Win: 1.00", screen);
        Assert.Equal(0, Time.timeScale);
    }
}
