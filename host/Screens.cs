// The non-level scenes, built in code as their scene files would be: the title screen, and the level end and end game
// summaries with their texts, sounds and appear objects. Placeholder art only.
using TMPro;
using UnityEngine;

public static class Screens
{
    public static void BuildTitle()
    {
        GameObject screen = Kit.Make("TitleScreen");
        TextMeshProUGUI prompt = Text("ClickPrompt", screen.transform, "Click to start");
        Kit.Add<TitleScreen>(screen, "_clickPrmopt", prompt, "_gameStartSound", Kit.Sound("GameStart"), "_mixer", Kit.Mixer);
    }

    public static void BuildLevelEnd()
    {
        GameObject screen = Kit.Make("LevelEndScreen");
        TextMeshProUGUI title = Text("LevelText", screen.transform, "");
        LevelEndScreen component = Summary<LevelEndScreen>(screen, title.transform);
        Kit.Set(component, "_levelText", title);
    }

    public static void BuildEndGame()
    {
        GameObject screen = Kit.Make("EndGameScreen");
        TextMeshProUGUI title = Text("Title", screen.transform, "GAME COMPLETE");
        Summary<EndGameScreen>(screen, title.transform);
    }

    /// <summary>The fields the two summary screens share: time and goon rows and a pulsing continue prompt that appear in turn.</summary>
    private static T Summary<T>(GameObject screen, Transform title) where T : MonoBehaviour
    {
        GameObject time = Text("Time", screen.transform, "TIME").gameObject;
        GameObject goons = Text("Goons", screen.transform, "GOONS").gameObject;
        TextMeshProUGUI prompt = Text("Continue", screen.transform, "Press Return to continue");
        Kit.Add<TextPulse>(prompt.gameObject, "_pulseColour", new Color(1f, 0.2f, 0.2f), "_puslseSpeed", 4f);
        return Kit.Add<T>(screen,
            "_timeValueText", Text("TimeValue", time.transform, ""),
            "_goonValueText", Text("GoonValue", goons.transform, ""),
            "_startSound", Kit.Sound("ScreenStart"),
            "_appearSound", Kit.Sound("Appear", 0.2f),
            "_appearObjects", new[] { time, goons, prompt.gameObject },
            "_appearDelay", 0.2f,
            "_appearInterval", 0.2f,
            "_title", title,
            "_titleAppearDuration", 0.5f,
            "_titleCurve", EasingType.BackOut);
    }

    private static TextMeshProUGUI Text(string name, Transform parent, string text)
    {
        TextMeshProUGUI component = Kit.Make(name, parent).AddComponent<TextMeshProUGUI>();
        component.text = text;
        return component;
    }
}
