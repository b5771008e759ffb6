/*
 * Plays the scenes through Program as the command line would: Start loads a scene and resets time,
 * time scale and frames per step, then Step runs frames with held input and returns the printed
 * screen. The tests check that screen text, and they also read or set positions, velocities and
 * component fields directly between steps. Each frame lasts 0.02 s at one frame per physics step,
 * so N frames are N × 0.02 s of game time. Engine, input and time are static, so each test begins
 * with Program.Start.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests
{
    [Fact]
    public void VerticalDrivesOnTheGroundAndHorizontalSteersAboveMinTurnSpeedReversedWhenReversing()
    {
        Program.Start("BattleRoyale");
        Transform car = GameObject.Find("Car").transform;
        Rigidbody body = car.GetComponent<Rigidbody>();
        // One frame from rest: the car is still below minTurnSpeed, so steering must leave the yaw
        // at 0.
        Program.Step("Vertical=1 Horizontal=1");
        Assert.Equal(0, car.eulerAngles.y);

        // 50 frames are 1 s of driving; z above -18 means the car moved more than 2 units from its
        // start at -20, and x staying 0 means it went straight along z.
        Program.Step("50 Vertical=1");
        Assert.True(car.position.z > -18);
        Assert.Equal(0, car.position.x);

        Program.Step("25 Vertical=1 Horizontal=1");
        Assert.InRange(car.eulerAngles.y, 5, 90);

        // 150 frames of reverse input make the car move backward, after which Horizontal=1 must
        // lower the yaw instead of raising it.
        Program.Step("150 Vertical=-1");
        float yaw = car.eulerAngles.y;
        Program.Step("25 Vertical=-1 Horizontal=1");
        Assert.InRange(yaw - car.eulerAngles.y, 5, 90);

        // Lifted to y 20, the car is off the ground, so Vertical must add no horizontal speed;
        // gravity changes only y.
        car.position = new Vector3(0, 20, 0);
        body.velocity = Vector3.zero;
        Program.Step("Vertical=1");
        Assert.Equal((0f, 0f), (body.velocity.x, body.velocity.z));
    }

    [Fact]
    public void LeavingTheZoneCountsDownBackInsideHidesItAndStayingOutEliminates()
    {
        Program.Start("BattleRoyale");
        // The first frame runs every Start method before the test moves anything.
        Program.Step("");
        Transform car = GameObject.Find("Car").transform, zone = GameObject.Find("BlueZone").transform;
        GameObject enemy = GameObject.Find("Enemy1");
        // The corner lies far outside the zone, which starts 200 wide; maxSurviveTime 1 lets this
        // enemy be eliminated within the next 101 frames.
        enemy.transform.position = new Vector3(-190, 0.5f, -190);
        enemy.GetComponent<OutsideZone>().maxSurviveTime = 1;
        car.position = new Vector3(150, 0.5f, 150);

        string screen = Program.Step("");
        // UI lines print in creation order, so TimeLeft sits between its parent GetInTheZone and
        // BlueOverlay.
        Assert.Contains("GetInTheZone: 1.00\nTimeLeft: 10\nBlueOverlay: 1.00", screen);
        // 101 frames are 2.02 s, taking the 10 s countdown down to 8.
        Assert.Contains("TimeLeft: 8\n", Program.Step("101"));
        Assert.True(enemy == null);

        car.position = new Vector3(zone.position.x, 0.5f, zone.position.z);
        screen = Program.Step("");
        Assert.DoesNotContain("GetInTheZone", screen);
        Assert.DoesNotContain("BlueOverlay", screen);

        car.position = new Vector3(150, 0.5f, 150);
        screen = Program.Step("510");
        // With Enemy1 gone and 510 frames (10.2 s) outside, the player is out; the expected rank
        // is #3, and the zone warning must be hidden with the game over.
        Assert.Contains("GameOver: 1.00\nRank: #3", screen);
        Assert.DoesNotContain("GetInTheZone", screen);
    }

    [Fact]
    public void TheZoneCountsDownToEachShrinkAndShrinksAStageAtATimeWhenLoadedLate()
    {
        Program.Start("MainMenu");
        // 2000 frames are 40 s in the menu, so Time.time is already large when the battle scene
        // loads.
        Program.Step("2000");
        Program.Step("click LoadBR");
        Transform zone = GameObject.Find("BlueZone").transform;
        Text countdown = GameObject.Find("TimeTillShrink").GetComponent<Text>();
        Image bar = GameObject.Find("ShrinkBar").GetComponent<Image>();
        int shrinks = 0;

        // Capped at 6500 frames (130 s), stopping once two shrinks are seen.
        for (int frame = 0; frame < 6500 && shrinks < 2; frame++)
        {
            float fillBefore = bar.fillAmount;
            Program.Step("");
            Assert.Matches("^00:[0-9][0-9]$", countdown.text);
            // The bar emptying must coincide with the countdown reading 00:00.
            if (bar.fillAmount == 0 && fillBefore != 0) Assert.Equal("00:00", countdown.text);
            // When the bar refills the zone has finished a stage: width 160 after the first, 120
            // after the second, to three decimals.
            if (bar.fillAmount >= 1 && fillBefore < 1) Assert.Equal(200 - 40 * ++shrinks, zone.localScale.x, 3);
        }

        Assert.Equal(2, shrinks);
        Assert.Contains(zone.GetComponent<BlueZoneSize>().endPosObjects,
            end => end.transform.position.x == zone.position.x && end.transform.position.z == zone.position.z);
    }

    [Fact]
    public void EnemiesTurnTowardAndDriveAtCarsInTheZoneAndBoost()
    {
        Program.Start("BattleRoyale");
        Program.Step("");
        // Destroying Enemy3 leaves one chaser and one enemy frozen far outside the zone.
        Object.Destroy(GameObject.Find("Enemy3"));
        EnemyMovement outside = GameObject.Find("Enemy1").GetComponent<EnemyMovement>();
        outside.transform.position = new Vector3(-190, 0.5f, -190);
        outside.minSpeed = outside.maxSpeed = outside.boostSpeed = 0;
        EnemyMovement movement = GameObject.Find("Enemy2").GetComponent<EnemyMovement>();
        movement.minSpeed = movement.maxSpeed = 12;
        Program.Step("310");
        Transform player = GameObject.Find("Car").transform, chaser = movement.transform;
        Rigidbody body = chaser.GetComponent<Rigidbody>();
        // The chaser restarts at rest 60 units up z, about 80 units from the player near z -20.
        chaser.position = new Vector3(0, 0.5f, 60);
        body.velocity = Vector3.zero;
        int boosts = 0;

        for (int frame = 0; frame < 450; frame++)
        {
            Vector3 velocity = body.velocity, toPlayer = player.position - chaser.position;
            Program.Step("");
            Vector3 forward = chaser.forward;
            // On every frame the chaser's forward must stay within about 8 degrees (cos 0.99) of
            // the flat direction to the player.
            Assert.True(forward.x * toPlayer.x + forward.z * toPlayer.z > 0.99f * MathF.Sqrt(toPlayer.x * toPlayer.x + toPlayer.z * toPlayer.z));
            if (frame == 100) Assert.True(toPlayer.magnitude < 75);
            // A speed change above 5 in one frame counts as a boost.
            if ((body.velocity - velocity).magnitude > 5) boosts++;
        }

        Assert.True(boosts > 0);

        movement.boostSpeed = 0;
        // At framesPerStep 2, Step("2") runs two 0.01 s frames with one physics step on the
        // second; the speed must match one 0.02 s frame at framesPerStep 1, so the drive must
        // follow the physics step, not the frame.
        float SpeedAfterOneStep(int framesPerStep)
        {
            Engine.framesPerStep = framesPerStep;
            chaser.position = new Vector3(0, 0.5f, 60);
            body.velocity = Vector3.zero;
            Program.Step(framesPerStep.ToString());
            return new Vector3(body.velocity.x, 0, body.velocity.z).magnitude;
        }
        Assert.Equal(SpeedAfterOneStep(1), SpeedAfterOneStep(2), 3);
    }

    [Fact]
    public void DrivingThroughAPickupGivesARocketAndHidesItUntilRespawnAndAnEnemyUsesItUp()
    {
        Program.Start("BattleRoyale");
        GameObject pickup = GameObject.Find("RocketPickup");
        MeshRenderer mesh = pickup.GetComponent<MeshRenderer>();

        // The car drives at the pickup 10 units ahead until the pickup's mesh is hidden.
        for (int frame = 0; frame < 100 && mesh.enabled; frame++) Program.Step("Vertical=1");
        Assert.Contains("RocketAmount: 1\n", Program.Screen());
        float pickedAt = Time.time;
        for (int frame = 0; frame < 1000 && !mesh.enabled; frame++) Program.Step("");
        // Respawn is expected 10 s after pickup and at most 0.05 s later, about two frames.
        Assert.InRange(Time.time - pickedAt, 10, 10.05f);

        Transform enemy = GameObject.Find("Enemy1").transform;
        enemy.position = new Vector3(0, 0.5f, -100);
        Program.Step("");
        enemy.position = pickup.transform.position;
        Program.Step("");
        // The enemy driving into the respawned pickup hides it again, while the player's count
        // stays at 1.
        Assert.False(mesh.enabled);
        Assert.Contains("RocketAmount: 1\n", Program.Screen());
    }

    [Fact]
    public void LeftShiftFiresOneRocketThatClimbsFallsAndBlastsTheCarsWhereItLands()
    {
        var output = new StringWriter();
        // PlayClipAtPoint writes to the console, so capturing it lets the test see the explosion
        // sound.
        Console.SetOut(output);
        Program.Start("BattleRoyale");
        // With no rockets, LeftShift fires nothing and no clone appears.
        Assert.Contains("RocketAmount: 0\n", Program.Step("LeftShift"));
        Assert.Null(GameObject.Find("Rocket(Clone)"));
        Transform car = GameObject.Find("Car").transform, enemy = GameObject.Find("Enemy2").transform;
        car.GetComponent<CarWeapons>().PickupRocket();
        car.GetComponent<CarWeapons>().PickupRocket();

        // Steps the fired rocket until it is gone and returns the highest it flew.
        float Fly(int frames, Action beforeEachFrame)
        {
            GameObject rocket = GameObject.Find("Rocket(Clone)");
            float top = 0;
            for (int frame = 0; frame < frames && rocket != null; frame++)
            {
                beforeEachFrame();
                Program.Step("");
                top = Math.Max(top, rocket.transform.position.y);
            }
            return top;
        }

        // Program.Step first calls Input.Hold() with no tokens, so this line's first frame sees
        // LeftShift newly pressed and the next two see it only held; one rocket fires, taking the
        // count from 2 to 1.
        Assert.Contains("RocketAmount: 1\n", Program.Step("3 LeftShift"));
        // Each frame the enemy is pinned one unit beside the spot 8 units ahead of the car, where
        // the rocket is expected to land.
        float top = Fly(500, () => enemy.position = new Vector3(1, 0.5f, -12));
        Assert.True(top > 10);
        Assert.True(enemy == null);
        Assert.Contains("sound Explosion at ", output.ToString());
        Assert.DoesNotContain("GameOver", Program.Screen());

        Program.Step("LeftShift");
        // Holding the player on that spot makes the blast end its game.
        Fly(500, () => car.position = new Vector3(0, 0.5f, -12));
        Assert.Contains("GameOver: 1.00\nRank: #3", Program.Screen());

        Program.Start("BattleRoyale");
        Engine.framesPerStep = 2;
        GameObject.Find("Car").GetComponent<CarWeapons>().PickupRocket();
        Program.Step("LeftShift");
        // At two frames per physics step the rocket needs twice the frames, hence the cap of 1000.
        float topAtTwiceTheFrames = Fly(1000, () => { });
        // The climb may end a physics step sooner or later, and no more than that.
        Assert.InRange(topAtTwiceTheFrames, top - 2, top + 2);
    }

    [Fact]
    public void FallingOntoTheDeathNetDestroysAnEnemyAndEndsThePlayersGame()
    {
        Program.Start("BattleRoyale");
        Program.Step("");
        GameObject enemy = GameObject.Find("Enemy1");
        enemy.transform.position = new Vector3(210, 0.5f, 0);
        // x 210 is past the ground's edge at 200; 300 frames are 6 s, time to fall to the net at y
        // -30.
        Program.Step("300");
        Assert.True(enemy == null);

        GameObject.Find("Car").transform.position = new Vector3(-210, 0.5f, 0);
        string screen = Program.Step("300");

        Assert.Contains("GameOver: 1.00\nRank: #3", screen);
        // The game over is expected to set timeScale to 0, which stops FixedUpdate and physics in
        // Engine.Frame.
        Assert.Equal(0, Time.timeScale);
    }
}
