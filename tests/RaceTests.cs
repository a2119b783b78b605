/*
 * Plays Level1 in free ride, time trial and race modes, moving trucks straight to checkpoints and
 * waypoints with drive and advancing the clock with wait. It checks lap counting, saved records
 * and ranks, truck resets, wheel steering and torque, the level's instructions and the credits
 * slideshow. Between commands, some tests reach into the scene through Part and GameObject.Find to
 * move a truck or read a script's fields. Run fails any test that writes to Console.Error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>From the other main menu, which saves the mode; the countdown is 5 seconds.</summary>
    static void StartRace(string mode, bool countdown = true)
    {
        Start("MainMenu");
        Run("click " + mode);
        // Waiting 5.1 seconds leaves the race just past the countdown.
        if (countdown) Run("wait 5.1");
    }

    /// <summary>Drives the truck through its first pass of checkpoint 0, then the laps.</summary>
    static string Laps(string truck, int laps)
    {
        string printed = Run("drive " + truck + " Checkpoint0");
        // Each lap is Checkpoint1, Checkpoint2, a 0.2 second wait and Checkpoint0. For laps = 3,
        // that makes ten drives counting the first one.
        for (int i = 0; i < laps; i++) printed += Run("drive " + truck + " Checkpoint1", "drive " + truck + " Checkpoint2", "wait 0.2", "drive " + truck + " Checkpoint0");
        return printed + Run("show");
    }

    [Fact]
    public void FreeRide()
    {
        Start();
        Run("click Play", "click Free Ride", "click Level1");
        // In free ride the manager refers to no checkpoint object. Once the empty list is removed,
        // no Checkpoint name remains, and the checkpoint slots hold three nulls.
        Assert.DoesNotContain("Checkpoint", Run("inspect RaceManager").Replace("checkpoints = []", ""));
        Assert.Contains("checkpoints = [null, null, null]", Run("inspect RaceManager"));
        // At the default skill the AI wheels get 40 torque, while after Hard they get 50.
        Assert.Equal("40", Field("AITruck2FrontLeftWheel", "motorTorque"));
        // Free ride shows no lap times.
        Assert.DoesNotContain("Times", Run("wait 1", "show"));

        // Stuck for 5 seconds, the truck is reset and heads for the waypoint nearest to it.
        Part<Transform>("AITruck1").position = new Vector3(-40, 0, 100);
        // With the 1 second already waited above, a truck stuck for 4.8 seconds still heads for
        // Waypoint0; at 5.0 seconds the reset makes it head for Waypoint3.
        Run("wait 3.8");
        Assert.Equal("Waypoint0", Field("AITruck1", "next"));
        Run("wait 0.2");
        Assert.Equal("Waypoint3", Field("AITruck1", "next"));
    }

    [Fact]
    public void TimeTrialCountsCheckpointsInOrderAndSavesRecords()
    {
        StartRace("Time Trial", false);
        // Time trial puts no AI trucks in the scene.
        Assert.Null(GameObject.Find("AITruck1"));
        List<string> floaties = new List<string>();
        // Eleven half-second steps cover 5.5 seconds. Each floating text is kept once, in the
        // order it first appears.
        for (int i = 0; i < 11; i++)
            foreach (Match m in Regex.Matches(Run("wait 0.5", "show"), "TextMesh \"(.*)\""))
                if (!floaties.Contains(m.Groups[1].Value)) floaties.Add(m.Groups[1].Value);
        Assert.Equal(new[] { "4", "3", "2", "1", "RACE!" }, floaties);

        // The checkpoint to reach is green, and a passed one turns grey.
        Assert.Equal("color RGBA(0, 1, 0, 1)", Field("Checkpoint0", "material"));
        // Checkpoints count only in order, so reaching Checkpoint1 first leaves the target at 0.
        Run("drive PlayerTruck Checkpoint1");
        Assert.Equal("0", Field("PlayerTruck", "targetCheckpoint"));
        Run("drive PlayerTruck Checkpoint0");
        Assert.Equal("0", Field("PlayerTruck", "currentLap"));
        Assert.Equal("color RGBA(0.5, 0.5, 0.5, 1)", Field("Checkpoint0", "material"));
        Assert.Equal("color RGBA(0, 1, 0, 1)", Field("Checkpoint1", "material"));
        Assert.Contains("Label \"Lap 2: 0:00.00\"", Run("show"));
        // Laps first drives to Checkpoint0 again, which does not count because the target is now
        // Checkpoint1, and then completes one lap, so currentLap becomes 1.
        Assert.Contains("Label \"Lap 2: 0:00.", Laps("PlayerTruck", 1));
        Assert.Equal("1", Field("PlayerTruck", "currentLap"));

        // Two more laps end the race after three. The results appear, records are saved under
        // BestLap7 and BestTime7-3, and the player truck is removed.
        string results = Laps("PlayerTruck", 2);
        Assert.Contains("Box \"Race Results:\"", results);
        Assert.Matches("Total Race Time: .*     NEW RECORD!", results);
        Assert.NotEqual("", Pref("BestLap7"));
        Assert.NotEqual("", Pref("BestTime7-3"));
        Assert.Null(GameObject.Find("PlayerTruck"));

        // The arrows move the focus on the results screen before the pad press that returns to the
        // menu.
        Assert.Contains("Loaded scene 0 \"menuScene\"", Run("key RightArrow", "key LeftArrow", "key RightArrow", "key Joystick1Button14"));
    }

    [Fact]
    public void RecordsStandUntilBeaten()
    {
        StartRace("Time Trial");
        Laps("PlayerTruck", 3);
        string bestTime = Pref("BestTime7-3"), bestLap = Pref("BestLap7");
        Assert.Contains("Loaded scene 7", Run("click Race Again"));
        // The reloaded level lists the saved best time, formatted by RaceManager.FormatTime from
        // the float that the pref holds.
        Assert.Contains("    " + Part<RaceManager>("RaceManager").FormatTime(float.Parse(bestTime)), Run("show"));
        // The 2 second wait after the first pass makes this run slower, so neither record changes.
        Run("wait 5.1", "drive PlayerTruck Checkpoint0", "wait 2");
        string results = Laps("PlayerTruck", 3);
        Assert.DoesNotContain("NEW RECORD", results);
        Assert.Equal(bestTime, Pref("BestTime7-3"));
        Assert.Equal(bestLap, Pref("BestLap7"));
    }

    [Fact]
    public void RaceLinesUpTheTrucksAndRanksThePlayer()
    {
        StartRace("Race", false);
        // Field reads the line naming position, which also carries the rotation. The AI trucks
        // line up 15 units on either side of the origin.
        Assert.Equal("(15, 0, 0), rotation = (0, 0, 0, 1)", Field("AITruck1", "position"));
        Assert.Equal("(-15, 0, 0), rotation = (0, 0, 0, 1)", Field("AITruck2", "position"));
        // The AI script stays disabled until the 5 second countdown ends: it is still disabled at
        // 4.9 seconds and enabled at 5.1.
        Assert.Contains("AIcar_Script (disabled)", Run("wait 4.9", "inspect AITruck2"));
        Assert.DoesNotContain("(disabled)", Run("wait 0.2", "inspect AITruck2"));

        // One AI truck ahead by two checkpoints puts the player second.
        Run("drive AITruck1 Checkpoint0", "drive AITruck1 Checkpoint1");
        Assert.Contains("Label \"SecondPlace\"", Run("show"));
        Laps("AITruck2", 3);
        Laps("AITruck1", 3);
        Assert.Contains("Label \"ThirdPlace\"", Run("show"));
        Assert.Contains("Race Results:  Third Place!", Laps("PlayerTruck", 3));
        // Third place saves rank 3. A later first place saves 1, and a second place after that
        // leaves 1, so the best rank stands.
        Assert.Equal("3", Pref("BestRank7-s0-3"));

        Run("click Race Again", "wait 5.1");
        Assert.Contains("Race Results:  First Place!", Laps("PlayerTruck", 3));
        Assert.Equal("1", Pref("BestRank7-s0-3"));
        Run("click Race Again", "wait 5.1");
        Laps("AITruck1", 3);
        Assert.Contains("Race Results:  Second Place!", Laps("PlayerTruck", 3));
        Assert.Equal("1", Pref("BestRank7-s0-3"));
    }

    [Fact]
    public void ResetPutsTheTruckBackAtItsLastCheckpoint()
    {
        StartRace("Time Trial");
        // The quaternion (0, 1, 0, 0) is a half turn about the y axis.
        Part<Transform>("PlayerTruck").rotation = new Quaternion(0, 1, 0, 0);
        // Before any checkpoint, the reset puts the truck at (40, 0, 80) and keeps the rotation
        // set above. After Checkpoint1, it goes to (40, 0, 100) with identity rotation.
        Run("drive PlayerTruck Waypoint1", "click Reset Truck");
        Assert.Equal("(40, 0, 80), rotation = (0, 1, 0, 0)", Field("PlayerTruck", "position"));
        Run("drive PlayerTruck Checkpoint0", "drive PlayerTruck Checkpoint1", "drive PlayerTruck Waypoint2", "click Reset Truck");
        Assert.Equal("(40, 0, 100), rotation = (0, 0, 0, 1)", Field("PlayerTruck", "position"));
        // Joystick1Button13 resets the truck the same way as the button.
        Run("drive PlayerTruck Waypoint2", "key Joystick1Button13");
        Assert.Equal("(40, 0, 100), rotation = (0, 0, 0, 1)", Field("PlayerTruck", "position"));

        Start("MainMenu");
        // With a pro pad, the Reset Truck button is not drawn, the truck starts at the origin, and
        // Button13 puts it at (0, 0, 120).
        Run("pad pro", "click Time Trial", "wait 5.1");
        Assert.DoesNotContain("Reset Truck", Run("show"));
        Assert.Equal("(0, 0, 0), rotation = (0, 0, 0, 1)", Field("PlayerTruck", "position"));
        Run("drive PlayerTruck Waypoint2", "key Joystick1Button13");
        Assert.Equal("(0, 0, 120), rotation = (0, 0, 0, 1)", Field("PlayerTruck", "position"));
    }

    [Fact]
    public void PlayerTruckDrivesAsTheMenusSet()
    {
        StartRace("Time Trial", false);
        // During the countdown, half axes give no steer and no torque. At 5.1 seconds the front
        // wheels steer 10 and the back wheels get 25 torque, while the back wheels do not steer.
        Run("axis Horizontal 0.5", "axis Vertical 0.5", "wait 4.8");
        Assert.Equal(0, Steer("FrontLeftWheel"));
        Assert.Equal("0", Field("BackLeftWheel", "motorTorque"));
        Run("wait 0.3");
        Assert.Equal(10, Steer("FrontRightWheel"));
        Assert.Equal(0, Steer("BackRightWheel"));
        Assert.Equal("25", Field("BackLeftWheel", "motorTorque"));

        Start();
        // A saved SteeringSensitivity of 30 with these P1 axes gives a steer of -30 and 50 front
        // torque. The plain Vertical axis at -0.2 then gives -50 on the back wheels.
        Run("click Customize Truck", "slide SteeringSensitivity 30", "click Save and Exit", "click Play", "click Free Ride", "click Level1", "axis P1 Horizontal -0.5", "axis P1 Vertical -0.3");
        Assert.Equal(-30, Steer("FrontLeftWheel"));
        Assert.Equal("50", Field("FrontLeftWheel", "motorTorque"));
        Run("axis Vertical -0.2");
        Assert.Equal("-50", Field("BackRightWheel", "motorTorque"));
    }

    [Fact]
    public void AiTruckSteersForItsWaypointAndMovesOn()
    {
        Start();
        Run("click Hard", "click Play", "click Free Ride", "click Level1");
        Assert.Equal("Waypoint0", Field("AITruck1", "next"));
        // Hard skill gives 50 torque, and the truck starts with a positive steer toward Waypoint0.
        Assert.Equal("50", Field("AITruck1BackLeftWheel", "motorTorque"));
        Assert.True(Steer("AITruck1FrontLeftWheel") > 0);

        Run("drive AITruck1 Waypoint0");
        Assert.Equal("Waypoint1", Field("AITruck1", "next"));
        Vector3 destination = Part<AIcar_Script>("AITruck1").destination;
        // The destination can lie off the waypoint, so the check allows up to 5 units but requires
        // it on the ground, at y = 0.
        Assert.True((destination - new Vector3(40, 0, 80)).magnitude <= 5);
        Assert.Equal(0, destination.y);
        Assert.True(Steer("AITruck1FrontRightWheel") > 0);

        Run("drive AITruck1 Waypoint1");
        Assert.Equal("Waypoint2", Field("AITruck1", "next"));
        Assert.True(Steer("AITruck1FrontRightWheel") < 0);
        // Skipping ahead to Waypoint3 does not move the truck past Waypoint2.
        Run("drive AITruck1 Waypoint3");
        Assert.Equal("Waypoint2", Field("AITruck1", "next"));
    }

    [Fact]
    public void InstructionsAndEscape()
    {
        Start("Level1");
        string screen = Run("show");
        Assert.Contains("Label \"RC4187\"", screen);
        Assert.Contains("Label \"WASD or ARROW keys or XBOX 360 controller.\"", screen);
        // Escape leaves the level for menuScene.
        Assert.Contains("Loaded scene 0 \"menuScene\"", Run("key Escape"));
    }

    [Fact]
    public void CreditsFadeSkipAndReturnToTheMenu()
    {
        Start("Credits");
        // Cumulative times for the run below: Credits1 at 2.9 seconds and Credits2 at 3.1. After
        // Space, Credits2 is still shown at 4.0 and Credits3 at 4.2. After Mouse0, Credits3 is
        // still shown at 6.7, and the menu loads by 7.2.
        Assert.Contains("DrawTexture \"Credits1\"", Run("wait 2.9", "show"));
        Assert.Contains("DrawTexture \"Credits2\"", Run("wait 0.2", "show"));
        Assert.Contains("DrawTexture \"Credits2\"", Run("key Space", "wait 0.9", "show"));
        Assert.Contains("DrawTexture \"Credits3\"", Run("wait 0.2", "show"));
        Assert.Contains("DrawTexture \"Credits3\"", Run("wait 1.5", "key Mouse0", "wait 1", "show"));
        Assert.Contains("Loaded scene 0 \"menuScene\"", Run("wait 0.5"));

        Start("Credits");
        // At fadeSpeed 2, Credits2 already shows 0.3 seconds after Space and Credits3 at 0.6,
        // where the default still showed Credits2 0.9 seconds after Space.
        Part<Slideshow>("Credits").fadeSpeed = 2;
        Run("wait 3.1", "key Space", "wait 0.3");
        Assert.Contains("DrawTexture \"Credits2\"", Run("show"));
        Assert.Contains("DrawTexture \"Credits3\"", Run("wait 0.3", "show"));
    }
}
