/*
 * Plays the first level through Play and checks how the two enemies react, read from the host's
 * state text. A door explosion makes the Gunner investigate and then attack. A player shot kills
 * the Gunner, after which the Brute closes in and swings.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void TheDoorsNoiseSendsTheGunnerToInvestigateThenItSeesThePlayerAndShoots()
    {
        Play.Level();
        // Two damage takes the Brute out first, so the Gunner is the one enemy whose reaction to
        // the door is checked.
        Play.Find<Enemy>("Brute").Health.TakeDamage(2);
        Play.Find<Door>("Door").Explode(Vector3.forward);
        Play.Type("wait 0.1");
        Assert.Matches("enemy: Gunner .* alert Curious state InvestigateState", Play.State);

        // Six seconds gives the Gunner time to fire: a positive LastDamageTime shows the player
        // was hit, alongside a positive Accuracy.
        Play.Type("wait 6");
        Assert.Matches("enemy: Gunner .* alert Alerted state GunAttackState", Play.State);
        Assert.True(Play.Find<Enemy>("Gunner").Accuracy > 0f);
        Assert.True(Play.Player.Health.LastDamageTime > 0f);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void AShotKillsTheGunnerAndCountsThenTheBruteWalksUpAndSwings()
    {
        Play.Level();
        Play.Player.Movement.Teleport(new Vector3(3f, 0f, 13f), Quaternion.identity);
        Play.Type("press Mouse0");
        Assert.Matches("enemy: Gunner .* state DeadState", Play.State);
        // GoonsKilled is a static count that starts at zero after Play.Level, so 1 is this single
        // kill.
        Assert.Equal(1, GameManager.GoonsKilled);

        Play.Type("wait 2");
        Enemy brute = Play.Find<Enemy>("Brute");
        Assert.Matches("enemy: Brute .* alert Alerted state MeleeAttackState", Play.State);
        Assert.True(Vector3.Distance(brute.transform.position, Play.Player.transform.position) < 2f);
        // The player starts at 100 health, as the title test shows, so 66 fixes the Brute's damage
        // over these two seconds at 34.
        Assert.Equal(66f, Play.Player.Health.CurrentHealth);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }
}
