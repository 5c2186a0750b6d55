/*
 * Checks walking, jumping, looking, landing and falling. Each test moves the player with typed
 * commands or a teleport, then reads its transform, its movement component or the state text.
 */
using UnityEngine;
using Xunit;

public class MovementTests
{
    [Fact]
    public void WWalksForwardAndSpaceJumpsAndLandsAgain()
    {
        Play.Level();
        Play.Type("hold W 0.5");
        Vector3 walked = Play.Player.transform.position;
        // The player starts at z 2, as the title test shows, so half a second of W ends between z
        // 4 and 6.
        Assert.InRange(walked.z, 4f, 6f);
        Assert.Equal(5f, walked.x, 2);

        Play.Type("press Space", "wait 0.2");
        Assert.InRange(Play.Player.transform.position.y, 0.5f, 1.5f);
        Assert.True(Play.Player.Movement.Velocity.y > 0f);

        Play.Type("wait 1");
        Assert.Equal(0f, Play.Player.transform.position.y, 1);
        Assert.True(Play.Player.Movement.IsGrounded);

        Play.Type("hold W 2");
        // Two seconds of W ends at z 9.4 to two decimals, a stop rather than the pace the first
        // half-second set.
        Assert.Equal(9.4f, Play.Player.transform.position.z, 2);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void LookTurnsByTheSensitivityAndInvertFlipsThePitch()
    {
        Play.Level();
        Play.Type("look 10 10", "wait 0.5");
        // At the default sensitivity a 10 by 10 mouse move turns 13.6 degrees both ways, and
        // up-mouse gives negative pitch.
        Assert.Contains("yaw 13.6 pitch -13.6 ", Play.State);

        Play.Type("press Escape", "slide MouseSensitivity 1", "click InvertMouse", "press Escape");
        Assert.Contains("settings: sfx 1.00 music 1.00 sensitivity 1.00 invert True", Play.State);

        Play.Type("look 10 10", "wait 0.5");
        // At sensitivity 1 the same move turns 36 degrees: yaw 13.6 + 36 = 49.6, and with invert
        // the pitch runs the other way, -13.6 + 36 = 22.4.
        Assert.Contains("yaw 49.6 pitch 22.4 ", Play.State);

        Play.Type("look 0 50", "wait 0.5");
        // A further 50 of pitch input stops at 90 degrees.
        Assert.Contains("yaw 49.6 pitch 90 ", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void SteppingOffTheFirstStairLandsWithASound()
    {
        Play.Level();
        // Teleported onto the first stair at y 0.25, the player steps off during 0.35 s of D; the
        // landing sound comes only in the next 0.1 s.
        Play.Player.Movement.Teleport(new Vector3(5f, 0.25f, 22.15f), Quaternion.identity);
        Play.Type("wait 0.5", "hold D 0.35");
        Assert.DoesNotContain("sound: Landing", Play.State);

        Play.Type("wait 0.1");
        Assert.Contains("sound: Landing", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void FallingBelowMinusTwentyKillsThePlayer()
    {
        Play.Level();
        // At y -19 the player is above the -20 limit and keeps 100 health; a second of falling
        // takes it below and health drops to 0.
        Play.Player.Movement.Teleport(new Vector3(5f, -19f, 5f), Quaternion.identity);
        Play.Type("wait 0.05");
        Assert.Equal(100f, Play.Player.Health.CurrentHealth);

        Play.Type("wait 1");
        Assert.True(Play.Player.transform.position.y < -20f);
        Assert.Equal(0f, Play.Player.Health.CurrentHealth);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }
}
