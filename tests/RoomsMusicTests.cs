/*
 * Explodes the door and kills both enemies, then follows the room networks and the blend of combat
 * and idle music through the state text over the next few seconds.
 */
using UnityEngine;
using Xunit;

public class RoomsMusicTests
{
    [Fact]
    public void TheDoorJoinsTheNetworksAndOpensCombatMusicThatCalmsTwoSecondsAfterTheRoomsClear()
    {
        Play.Level();
        // Before the door blows, Room A stands alone and Rooms B and C share a network, with only
        // idle music playing.
        Assert.Contains("networks: Room A | Room B, Room C", Play.State);
        Assert.Contains("music: music 0.00 idle 1.00", Play.State);

        Play.Find<Door>("Door").Explode(Vector3.forward);
        Play.Type("wait 0.1");
        Assert.Contains("networks: Room A, Room B, Room C", Play.State);
        Assert.Contains("music: music 1.00 idle 0.00", Play.State);

        Play.Find<Enemy>("Gunner").Health.TakeDamage(2);
        Play.Find<Enemy>("Brute").Health.TakeDamage(2);
        // 1.9 s after both deaths the music is still full; by 2.9 s both tracks sit partway, and
        // by 4.1 s idle is full again.
        Play.Type("wait 1.9");
        Assert.Contains("music: music 1.00 idle 0.00", Play.State);

        Play.Type("wait 1");
        Assert.Matches(@"music: music 0\.[1-9]\d idle 0\.[1-9]\d", Play.State);

        Play.Type("wait 1.2");
        Assert.Contains("music: music 0.00 idle 1.00", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }
}
