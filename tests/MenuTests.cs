/*
 * Checks the pause menu, Restart and Quit, the infinite-ammo key, the tutorial prompts and the
 * HUD. Input is typed through Play, and each test reads the state text, or counts objects in the
 * scene. Every test starts from Play.Title, which gives it a fresh settings file and no prompts
 * seen.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ThePauseMenusSettingsApplyAndAreSavedWhenEscapeResumes()
    {
        Play.Level();
        Play.Type("press Escape");
        Assert.Contains("pause: shown", Play.State);

        // The mixer values match 20·log10 of each volume: 0.5 gives -6.02 dB and 0.25 gives -12.04
        // dB.
        Play.Type("slide SFXVolume 0.5", "slide MusicVolume 0.25", "slide MouseSensitivity 0.75", "click InvertMouse");
        Assert.Contains("text: InvertMouseLabel \"INVERT MOUSE: ON\"", Play.State);
        Assert.Contains("mixer: sfx -6.02 music -12.04", Play.State);

        Play.Type("press Escape");
        Assert.Contains("pause: hidden", Play.State);
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        // Each setting read back here must equal what its slider or toggle set while paused.
        Assert.Equal(0.5f, GameSettings.SFXVolume);
        Assert.Equal(0.25f, GameSettings.MusicVolume);
        Assert.Equal(0.75f, GameSettings.MouseSensitivity);
        Assert.True(GameSettings.InvertMouse);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void RestartReloadsTheLevelAndQuitGoesToTheTitle()
    {
        Play.Level();
        Play.Type("press Escape", "click Restart", "wait 1");
        // Carriage returns are stripped so \n matches on any platform; the pattern needs two
        // Level1 scene lines, the first load and the restart.
        Assert.Matches("scene: Level1\\n(.*\\n)*scene: Level1", Play.Output.ToString().Replace("\r", ""));
        Assert.Contains("pause: hidden", Play.State);

        Play.Type("press Escape", "click Quit", "wait 0.1");
        Assert.Contains("scene: Title", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void WithInfiniteAmmoAShotLeavesTheMagazineFull()
    {
        Play.Level();
        // After I, the shot is still fired, as the pistol sound shows, yet the count stays at a
        // full 8.
        Play.Type("press I", "press Mouse0");
        Assert.Contains("sound: PistolFire", Play.State);
        Assert.Contains("weapon Pistol ammo 8", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void PromptsShowInTurnAndClearWhenThePlayerShootsThrowsAndKicks()
    {
        Play.Level();
        Assert.Contains("text: Tutorial \"Left click to shoot\"", Play.State);
        // Eight presses 0.3 s apart empty the eight-round pistol, and the prompt moves on to
        // throwing.
        for (int i = 0; i < 8; i++)
        {
            Play.Type("press Mouse0", "wait 0.3");
        }
        Assert.Contains("text: Tutorial \"Out of ammo! Right click to throw your weapon\"", Play.State);

        Play.Type("press Mouse1");
        Assert.DoesNotContain("text: Tutorial", Play.State);

        // Standing at (5, 0, 9) brings up the kick prompt within 0.1 s.
        Play.Player.Movement.Teleport(new Vector3(5f, 0f, 9f), Quaternion.identity);
        Play.Type("wait 0.1");
        Assert.Contains("text: Tutorial \"Press F to kick\"", Play.State);
        Play.Type("press F", "wait 0.5");
        Assert.Contains("door: Door exploded True", Play.State);
        Assert.DoesNotContain("text: Tutorial", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void ADismissedPromptIsNeverShownAgain()
    {
        Play.Level();
        Play.Type("press Mouse0");
        Assert.DoesNotContain("text: Tutorial", Play.State);

        // Asking directly for a prompt the player has already dismissed shows nothing.
        TutorialManager.ShowTutorial(TutorialPrompt.Shooting);
        Assert.DoesNotContain("text: Tutorial", Play.State);
    }

    [Fact]
    public void TheHudCountsRoundsRunsTheTimerAndFades()
    {
        Play.Title();
        Play.Type("press Return");
        // Return opens the level fully faded, and after a second the fade is clear.
        Assert.Contains("fade 1.00", Play.State);
        Play.Type("wait 1");
        Assert.Contains("fade 0.00", Play.State);
        // The HUD holds one AmmoCounterBullet per round in the magazine, so 8 becomes 7 after one
        // shot.
        Assert.Equal(8, Object.FindObjectsOfType<AmmoCounterBullet>().Length);
        Assert.Contains("text: Timer \"00:01.", Play.State);

        Play.Type("press Mouse0", "wait 1");
        Assert.Equal(7, Object.FindObjectsOfType<AmmoCounterBullet>().Length);
        Assert.Contains("text: Timer \"00:02.", Play.State);

        // Within 0.1 s of arriving at this spot the HUD fade is at half.
        Play.Player.Movement.Teleport(new Vector3(5f, 1f, 25f), Quaternion.identity);
        Play.Type("wait 0.1");
        Assert.Contains("fade 0.50", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }
}
