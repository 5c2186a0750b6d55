/*
 * Checks the kick against the door, an enemy and the crate. Each test moves the player with typed
 * commands or a teleport and then reads the host's state text.
 */
using UnityEngine;
using Xunit;

public class KickTests
{
    [Fact]
    public void AKickBlowsTheDoorOutAndASecondKickBreaksIt()
    {
        Play.Level();
        // One second of walking forward brings the player into kick range of the door before F.
        Play.Type("hold W 1", "press F", "wait 0.4");
        // The kick's sweep outlasts the 0.2 s before a door can break, yet the same kick leaves it whole.
        Assert.Contains("door: Door exploded True broken False", Play.State);

        Play.Type("wait 0.3");
        Vector3 body = Play.Find<Door>("Door").Body.position;
        // The second kick is made from 1.2 m short of wherever the first kick left the door's
        // body, so it lands however far the door flew.
        Play.Player.Movement.Teleport(new Vector3(body.x, 0f, body.z - 1.2f), Quaternion.identity);
        Play.Type("press F", "wait 0.2");
        Assert.Contains("door: Door exploded True broken True", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void AnEmptyHandedKickKillsTheEnemyAndTakesItsWeapon()
    {
        Play.Level();
        // Mouse1 throws the held pistol first, so the kick comes empty-handed; the Gunner's own
        // gun object then becomes the player's weapon with 8 rounds.
        Play.Type("press Mouse1", "wait 0.5");
        Play.Player.Movement.Teleport(new Vector3(3f, 0f, 15.8f), Quaternion.identity);
        Weapon gun = Play.Find<Enemy>("Gunner").Weapon;
        Play.Type("press F", "wait 0.2");

        Assert.True(Play.Find<Enemy>("Gunner").Health.IsDead);
        Assert.Same(gun, Play.Player.Weapon);
        Assert.Contains("weapon Pistol ammo 8", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void AKickPushesTheCrate()
    {
        Play.Level();
        Play.Player.Movement.Teleport(new Vector3(2.5f, 0f, 7.2f), Quaternion.identity);
        Play.Type("look 0 -33", "wait 0.3");
        // Looking 33 degrees down from this spot, the crate rests at z 8.5 to two decimals; after
        // E it must be past 8.8.
        Assert.Equal(8.5f, Play.Find<Rigidbody>("Crate").position.z, 2);

        Play.Type("press E", "wait 0.3");
        Assert.True(Play.Find<Rigidbody>("Crate").position.z > 8.8f);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }
}
