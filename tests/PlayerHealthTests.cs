/*
 * Checks the player's health: the damage flash and the refill after two seconds without damage,
 * restarting after death, and god mode. Each test reads the state text or counts scene lines in
 * the output.
 */
using System.Text.RegularExpressions;
using Xunit;

public class PlayerHealthTests
{
    [Fact]
    public void AHitFlashesAndHealthRefillsAfterTwoSecondsWithoutDamage()
    {
        Play.Level();
        Play.Player.Health.TakeDamage(30);
        Play.Type("wait 1.9");
        // 1.9 s after 30 damage, health is still 70 and the flash at half; 0.2 s later, past two
        // seconds, health is back to 100.
        Assert.Contains("hud: damage 0.50", Play.State);
        Assert.Contains("health 70 ", Play.State);

        Play.Type("wait 0.2");
        Assert.Contains("health 100 ", Play.State);
        Play.Type("wait 1");
        Assert.Contains("hud: damage 0.00", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void AfterDeathOnlyAClickAfterASecondRestartsTheLevel()
    {
        Play.Level();
        Play.Player.Health.TakeDamage(1000);
        Play.Type("press Mouse0");
        // Counting scene lines in the output shows a click right after death does not reload,
        // while one a second later does.
        Assert.Single(Regex.Matches(Play.Output.ToString(), "scene: Level1"));

        Play.Type("wait 1", "press Mouse0", "wait 0.1");
        Assert.Equal(2, Regex.Matches(Play.Output.ToString(), "scene: Level1").Count);
        Assert.Contains("health 100 ", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void GodModeIgnoresDamage()
    {
        Play.Level();
        Play.Type("press G");
        Play.Player.Health.TakeDamage(1000);
        Play.Type("wait 0.1");
        // After G, 1000 damage leaves no flash and full health.
        Assert.Contains("hud: damage 0.00", Play.State);
        Assert.Contains("health 100 ", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }
}
