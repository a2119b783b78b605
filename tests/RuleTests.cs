/*
 * Checks RaceManager's time text, its ranking of the three trucks and its ground distance to a
 * checkpoint line. Each test reaches a race through the shared Race helper. Ranking tests set lap,
 * checkpoint, target and position fields directly on the trucks, then call DetermineRanks and read
 * each racer's position.
 */
using UnityEngine;
using Xunit;

/// <summary>The race's rules, on the RaceManager of a race in Level1.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Every test reaches its race from MainMenu by clicking Race and waiting 5.1 s, then takes the
    /// RaceManager part.
    /// </summary>
    static RaceManager Race()
    {
        Start("MainMenu");
        Run("click Race", "wait 5.1");
        return Part<RaceManager>("RaceManager");
    }

    [Fact]
    public void FormatTime()
    {
        RaceManager manager = Race();
        // 83.456 s is 1 minute and 23.456 s, shown rounded to two decimals; seconds are padded to
        // two digits and minutes are not, as 0:05.07 shows.
        Assert.Equal("1:23.46", manager.FormatTime(83.456f));
        Assert.Equal("0:05.07", manager.FormatTime(5.07f));
        Assert.Equal("10:00.00", manager.FormatTime(600));
        Assert.Equal("--:--.--", manager.FormatTime(Mathf.Infinity));
    }

    [Fact]
    public void RacersRankByLapThenCheckpointsThenNearness()
    {
        RaceManager manager = Race();
        RaceParticipant player = Part<RaceParticipant>("PlayerTruck"), first = Part<RaceParticipant>("AITruck1"), second = Part<RaceParticipant>("AITruck2");
        // Laps outrank checkpoints: one finished lap puts the player ahead of first's checkpoint
        // 2.
        player.currentLap = 1;
        first.lastCheckpoint = 2;
        manager.DetermineRanks();
        Assert.Equal(new[] { 1, 2, 3 }, new[] { player.position, first.position, second.position });

        player.currentLap = 0;
        player.lastCheckpoint = 1;
        manager.DetermineRanks();
        Assert.Equal(new[] { 2, 1, 3 }, new[] { player.position, first.position, second.position });

        // Past checkpoint 0 with no lap done: the same last checkpoint, a later target.
        first.lastCheckpoint = player.lastCheckpoint = 0;
        second.targetCheckpoint = 1;
        manager.DetermineRanks();
        Assert.Equal(1, second.position);

        // Nearest to the target checkpoint's line (x -10 to 10 at z 50) leads; a tie ranks the other ahead.
        second.targetCheckpoint = 0;
        player.transform.position = new Vector3(30, 0, 46);
        first.transform.position = new Vector3(0, 0, 45);
        second.transform.position = new Vector3(0, 0, 60);
        manager.DetermineRanks();
        // Squared ground distances to the line: player 20²+4²=416 to the end at x 10, first 5²=25,
        // second 10²=100, giving 3, 1, 2.
        Assert.Equal(new[] { 3, 1, 2 }, new[] { player.position, first.position, second.position });
        second.transform.position = new Vector3(5, 0, 55);
        // At (5,0,55) second is also 25 away, a tie; IsRacerAhead is asked directly, without
        // reranking.
        Assert.False(manager.IsRacerAhead(first, second) || manager.IsRacerAhead(second, first));
    }

    [Fact]
    public void DistanceToACheckpointLineIsOnTheGround()
    {
        RaceManager manager = Race();
        Vector3 left = new Vector3(-10, 0, 0), right = new Vector3(10, 0, 0);
        // Height 7 is ignored, so only z 3 counts: 3²=9.
        Assert.Equal(9, manager.DistanceSquaredFromPointToSegment(new Vector3(2, 7, 3), left, right));
        // Past an end the nearest point is that end: (13,4) to (10,0) gives 3²+4²=25, and the same
        // on the left.
        Assert.Equal(25, manager.DistanceSquaredFromPointToSegment(new Vector3(13, 0, 4), left, right));
        Assert.Equal(25, manager.DistanceSquaredFromPointToSegment(new Vector3(-13, 0, -4), left, right));
        // A zero-length segment gives the squared distance to its single point.
        Assert.Equal(25, manager.DistanceSquaredFromPointToSegment(new Vector3(3, 0, 4), Vector3.zero, Vector3.zero));
    }
}
