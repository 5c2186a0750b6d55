/*
 * Checks the title screen: the click prompt appears after five seconds, Return starts Level1 with
 * the player's starting state, and Escape quits.
 */
using Xunit;

public class TitleTests
{
    [Fact]
    public void ThePromptShowsAfterFiveSecondsAndReturnStartsTheFirstLevel()
    {
        Play.Title();
        Play.Type("wait 4");
        Assert.DoesNotContain("ClickPrompt", Play.State);

        Play.Type("wait 2");
        Assert.Contains("text: ClickPrompt", Play.State);

        Play.Type("press Return", "state");
        Assert.Contains("scene: Level1", Play.Output.ToString());
        Assert.Contains("player: pos (5.00, 0.00, 2.00) yaw 0 pitch 0 health 100 weapon Pistol ammo 8", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void EscapeQuits()
    {
        Play.Title();
        // Execute returns false once Escape has quit the host, and the output ends with the quit
        // line.
        Assert.False(Host.Execute("press Escape"));
        Assert.EndsWith("quit\n", Play.Output.ToString().Replace("\r", ""));
    }
}
