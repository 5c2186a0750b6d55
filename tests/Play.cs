using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>Starts the host as a player would and types commands into it.</summary>
public static class Play
{
    public static StringWriter Output { get; private set; }

    public static string State => Host.State();

    public static Player Player => PlayerManager.LocalPlayer;

    /// <summary>A fresh start at the title, with its own settings file and no tutorial prompts seen yet.</summary>
    public static void Title()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".json");
        typeof(TutorialManager).GetField("_hasShown", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // The run totals are static and only the way back to the title clears them: a fresh start has none.
        foreach (string total in new[] { "_totalGoons", "_totalMaxGoons", "_totalTime" })
        {
            FieldInfo field = typeof(GameManager).GetField(total, BindingFlags.Static | BindingFlags.NonPublic);
            field.SetValue(null, System.Convert.ChangeType(0, field.FieldType));
        }
        Output = new StringWriter();
        Host.Start(Output);
    }

    /// <summary>Starts the game from the title and waits a second into Level1.</summary>
    public static void Level()
    {
        Title();
        Type("press Return", "wait 1");
    }

    public static void Type(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
    }

    public static T Find<T>(string name) where T : Component
    {
        foreach (T found in Object.FindObjectsOfType<T>())
        {
            if (found.name == name)
            {
                return found;
            }
        }
        return null;
    }
}
