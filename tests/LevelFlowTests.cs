/*
 * Drives the flow between levels: the Gunner is killed, the player climbs the stairs and the
 * LevelEnd summary is read, then Return leads to the next level or to Victory. On Victory a kick
 * at the phone fades to EndGame and Return goes to Title. Climb and Answer are shared steps that
 * teleport the player and wait on the clock.
 */
using UnityEngine;
using Xunit;

public class LevelFlowTests
{
    [Fact]
    public void TheStairsEndEachLevelWithItsSummaryAndTheLastLeadsToVictory()
    {
        Play.Level();
        Play.Find<Enemy>("Gunner").Health.TakeDamage(2);
        Climb();
        Assert.Contains("scene: LevelEnd", Play.State);
        Assert.Contains("\"LEVEL 1\"", Play.State);
        // Play.Level waits one second, Climb one more before the teleport and two after, so the
        // timer text may read 00:02 or 00:03.
        Assert.Matches("\"00:0[2-3]\\.\\d\\d\"", Play.State);
        // One of the level's two goons died.
        Assert.Contains("\"1/2\"", Play.State);

        Play.Type("press Return", "wait 1");
        Assert.Contains("scene: Level2", Play.State);
        Climb();
        Assert.Contains("\"LEVEL 2\"", Play.State);
        // The second level's summary counts only its own kills, here none of two.
        Assert.Contains("\"0/2\"", Play.State);

        Play.Type("press Return", "wait 1");
        Assert.Contains("scene: Victory", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void KickingThePhoneFadesToTheRunsTotalsAndReturnGoesBackToTheTitleWithThemCleared()
    {
        Play.Level();
        Play.Find<Enemy>("Gunner").Health.TakeDamage(2);
        // Completing the level and loading Victory directly skips the stairs; the Gunner's kill
        // still reaches the run totals shown after the phone.
        GameManager.Instance.CompleteLevel();
        GameManager.LoadVictoryLevel();
        Play.Type("wait 1");
        Answer();
        Assert.Contains("\"1/2\"", Play.State);

        Play.Type("press Return", "wait 0.5");
        Assert.Contains("scene: Title", Play.State);
        // The way back to the title clears the static run totals.
        Assert.Equal(0, GameManager.TotalGoons);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void WithNoMusicTheKickedPhoneStillEndsTheGame()
    {
        Play.Title();
        GameManager.LoadVictoryLevel();
        // M is pressed before the phone is answered, and the state then holds no CombatMusic
        // sound.
        Play.Type("wait 1", "press M");
        Answer();
        Assert.DoesNotContain("sound: CombatMusic", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    private static void Climb()
    {
        Play.Type("wait 1");
        // Teleports to (5, 2, 28.5) at the top of the stairs; the two-second wait lets the level
        // end.
        Play.Player.Movement.Teleport(new Vector3(5f, 2f, 28.5f), Quaternion.identity);
        Play.Type("wait 2");
    }

    private static void Answer()
    {
        Play.Player.Movement.Teleport(new Vector3(5f, 0f, 5f), Quaternion.identity);
        Play.Type("press F", "wait 0.8");
        // Within 0.8 s of the kick the fade passes half with no damage flash; two more seconds
        // reach EndGame.
        Assert.Matches("hud: damage 0.00 fade 0\\.[5-9]", Play.State);
        Play.Type("wait 2");
        Assert.Contains("scene: EndGame", Play.State);
    }
}
