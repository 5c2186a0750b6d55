// The start: registers the scenes the game config names, loads the title, runs typed commands as input and frames,
// and reports what the screen would show. Used by Program.Main and by the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    private const string Usage = "commands: wait S | press KEY | hold KEY S | look DX DY | click NAME | slide NAME V | state | quit";

    /// <summary>
    /// Wires output and scene logging, registers every scene the game config names, then loads the
    /// title scene.
    /// </summary>
    public static void Start(TextWriter output)
    {
        Engine.Reset();
        // A fixed seed of 0 makes the same commands give the same report on every run.
        UnityEngine.Random.InitState(0);
        // Output and the scene handler are hooked before any load, so the title's "scene:" line is
        // reported too.
        Engine.Out = output;
        Engine.SceneLoaded += name => output.WriteLine("scene: " + name);
        GameConfig config = ScriptableObjectSingleton<GameConfig>.Instance;
        Engine.RegisterScene(config.TitleScreen.SceneName, Screens.BuildTitle);
        Engine.RegisterScene(config.LevelEndScreen.SceneName, Screens.BuildLevelEnd);
        Engine.RegisterScene(config.VictoryLevel.SceneName, Level.BuildVictory);
        Engine.RegisterScene(config.EndGameScreen.SceneName, Screens.BuildEndGame);
        foreach (SceneReference level in config.Levels)
        {
            // Copied into a local so each builder lambda keeps that level's own scene name.
            string name = level.SceneName;
            Engine.RegisterScene(name, () => Level.Build(name));
        }
        Engine.LoadSceneNow(config.TitleScreen.SceneName);
    }

    /// <summary>Runs one typed command; false when the program should stop.</summary>
    public static bool Execute(string line)
    {
        // Runs of spaces count as one separator; an empty or blank line does nothing and keeps the
        // program running.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        string command = words[0].ToLowerInvariant();
        // Any line whose first word is quit stops the program, whatever follows it.
        if (command == "quit")
        {
            Engine.Out.WriteLine("quit");
            return false;
        }
        // Run returns false for an unknown command or for a wrong count or unparsable arguments;
        // the usage line is printed and the program goes on.
        if (!Run(command, words))
        {
            Engine.Out.WriteLine(Usage);
        }
        // Checked after every command, so a command that makes the game request a quit also stops
        // the loop.
        if (Engine.QuitRequested)
        {
            Engine.Out.WriteLine("quit");
            return false;
        }
        return true;
    }

    private static bool Run(string command, string[] words)
    {
        KeyCode key;
        float a, b;
        switch (command)
        {
            case "wait" when words.Length == 2 && Number(words[1], out a):
                Engine.Run(a);
                return true;
            // Down for one frame and up for the next, so the press and the release land in
            // separate frames.
            case "press" when words.Length == 2 && Key(words[1], out key):
                Input.SetKey(key, true);
                Engine.Step();
                Input.SetKey(key, false);
                Engine.Step();
                return true;
            // The key stays down for S seconds of frames, then one released frame follows.
            case "hold" when words.Length == 3 && Key(words[1], out key) && Number(words[2], out a):
                Input.SetKey(key, true);
                Engine.Run(a);
                Input.SetKey(key, false);
                Engine.Step();
                return true;
            case "look" when words.Length == 3 && Number(words[1], out a) && Number(words[2], out b):
                Input.MoveMouse(a, b);
                Engine.Step();
                return true;
            case "click" when words.Length == 2:
                Button button = Find<Button>(words[1]);
                // A missing button, or one whose Click returns false, is reported rather than
                // treated as a usage error, so true is still returned.
                if (button == null || !button.Click())
                {
                    Engine.Out.WriteLine("no button " + words[1]);
                    return true;
                }
                Engine.Step();
                return true;
            case "slide" when words.Length == 3 && Number(words[2], out a):
                Slider slider = Find<Slider>(words[1]);
                if (slider == null)
                {
                    Engine.Out.WriteLine("no slider " + words[1]);
                    return true;
                }
                // The value is set directly, then one frame runs.
                slider.value = a;
                Engine.Step();
                return true;
            case "state" when words.Length == 1:
                Engine.Out.Write(State());
                return true;
            default:
                return false;
        }
    }

    private static bool Number(string word, out float value)
    {
        // Invariant culture, so "0.5" parses the same whatever the machine's locale.
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    private static bool Key(string word, out KeyCode key)
    {
        // Enum.TryParse also accepts numbers and comma lists. Rejecting a leading digit rules out
        // input like "32", and IsDefined rejects combinations and undefined values such as "-1".
        // The word is never empty because Split dropped empty entries.
        return Enum.TryParse(word, true, out key) && !char.IsDigit(word[0]) && Enum.IsDefined(key);
    }

    /// <summary>
    /// Matches the GameObject name exactly. With several matches, the first that FindObjectsOfType
    /// returns wins; null means none was found.
    /// </summary>
    private static T Find<T>(string name) where T : Component
    {
        foreach (T component in UnityEngine.Object.FindObjectsOfType<T>())
        {
            if (component.gameObject.name == name)
            {
                return component;
            }
        }
        return null;
    }

    /// <summary>What the screen would show, one line an item.</summary>
    public static string State()
    {
        StringBuilder report = new StringBuilder();
        // '\n' rather than Environment.NewLine keeps the report identical on every platform.
        void Line(string text) => report.Append(text).Append('\n');

        Line("scene: " + SceneManager.GetActiveScene().name);
        foreach (TMP_Text text in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
        {
            // Only text that would be seen is listed: active, non-empty and not fully transparent.
            // Newlines are escaped so each item stays on one line.
            if (text.isActiveAndEnabled && !string.IsNullOrEmpty(text.text) && text.alpha > 0f)
            {
                Line("text: " + text.gameObject.name + " \"" + text.text.Replace("\n", "\\n") + "\"");
            }
        }
        foreach (VTextInterface text in UnityEngine.Object.FindObjectsOfType<VTextInterface>())
        {
            if (!string.IsNullOrEmpty(text.RenderText))
            {
                Line("text: " + text.gameObject.name + " \"" + text.RenderText.Replace("\n", "\\n") + "\"");
            }
        }

        HUD hud = UnityEngine.Object.FindObjectOfType<HUD>();
        if (hud != null)
        {
            // The overlay alphas come from HUD's private fields by name; renaming those fields
            // makes Field throw here.
            Line("hud: damage " + F(Field<Image>(hud, "_damageOverlay").color.a) + " fade " + F(Field<Image>(hud, "_fadeOverlay").color.a));
        }
        if (PauseMenu.HasInstance)
        {
            Line("pause: " + (PauseMenu.Instance.IsShowing ? "shown" : "hidden"));
        }
        Line("settings: sfx " + F(GameSettings.SFXVolume) + " music " + F(GameSettings.MusicVolume)
            + " sensitivity " + F(GameSettings.MouseSensitivity) + " invert " + GameSettings.InvertMouse);

        // LocalPlayer is read only when a PlayerManager exists in the scene.
        Player player = UnityEngine.Object.FindObjectOfType<PlayerManager>() != null ? PlayerManager.LocalPlayer : null;
        if (player != null)
        {
            Vector3 angles = player.Camera.transform.eulerAngles;
            Weapon weapon = player.Weapon;
            // Euler x comes back in 0 to 360, and values above 180 are shown as negative, so 350
            // reads as pitch -10. "(Clone)" is stripped so a spawned weapon reads as its prefab
            // name.
            Line("player: pos " + V(player.transform.position) + " yaw " + N(angles.y) + " pitch " + N(angles.x > 180f ? angles.x - 360f : angles.x)
                + " health " + N(player.Health.CurrentHealth)
                + " weapon " + (weapon != null ? weapon.gameObject.name.Replace("(Clone)", "") : "none")
                + " ammo " + (weapon != null && weapon.AmmoStorage != null ? weapon.AmmoStorage.CurrentAmmo.ToString() : "-"));
        }
        foreach (Enemy enemy in UnityEngine.Object.FindObjectsOfType<Enemy>())
        {
            // Indexed by AlertLevel's int value, so this list must follow that enum's order and
            // count.
            string[] levels = { "NotAlerted", "Curious", "Alerted" };
            EnemyState state = Field<EnemyState>(enemy, "_currentState");
            Line("enemy: " + enemy.gameObject.name + " pos " + V(enemy.transform.position) + " health " + N(enemy.Health.CurrentHealth)
                + " alert " + levels[(int)enemy.AlertLevel] + " state " + (state != null ? state.GetType().Name : "none"));
        }
        foreach (Door door in UnityEngine.Object.FindObjectsOfType<Door>())
        {
            // Breaking is the only thing that removes the door's body.
            Line("door: " + door.gameObject.name + " exploded " + door.HasExploded + " broken " + (door.HasExploded && door.Body == null));
        }

        // Rooms are grouped by shared network in first-seen order; rooms with no network are left
        // out. Rooms A and B on one network and C on another give "A, B | C".
        List<RoomNetwork> networks = new List<RoomNetwork>();
        List<string> members = new List<string>();
        foreach (Room room in UnityEngine.Object.FindObjectsOfType<Room>())
        {
            if (room.Network == null)
            {
                continue;
            }
            int index = networks.IndexOf(room.Network);
            if (index < 0)
            {
                networks.Add(room.Network);
                members.Add(room.gameObject.name);
            }
            else
            {
                members[index] += ", " + room.gameObject.name;
            }
        }
        if (members.Count > 0)
        {
            Line("networks: " + string.Join(" | ", members));
        }

        // Music's fields are static, so the target is null and the type is given.
        EffectSoundInstance music = Field<EffectSoundInstance>(null, "_music", typeof(Music));
        EffectSoundInstance idle = Field<EffectSoundInstance>(null, "_idleMusic", typeof(Music));
        if (music != null && idle != null)
        {
            Line("music: music " + F(music.VolumeMultiplier) + " idle " + F(idle.VolumeMultiplier));
        }
        // Printed only when both mixer parameters can be read.
        if (Kit.Mixer.GetFloat("SFXVolume", out float sfx) && Kit.Mixer.GetFloat("MusicVolume", out float musicVolume))
        {
            Line("mixer: sfx " + F(sfx) + " music " + F(musicVolume));
        }
        foreach (AudioSource source in AudioSource.Playing)
        {
            Line("sound: " + (source.clip != null ? source.clip.name : source.gameObject.name) + (source.loop ? " loop" : ""));
        }
        return report.ToString();
    }

    /// <summary>A private field with no public reader (static when target is null).</summary>
    private static T Field<T>(object target, string name, Type type = null)
    {
        // Static lookup when target is null. The type must then be given, or target.GetType()
        // throws.
        BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
        // Walks up the base types because GetField does not return private fields declared on a
        // base class; the most derived match wins.
        for (type ??= target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, flags | BindingFlags.DeclaredOnly);
            if (field != null)
            {
                return (T)field.GetValue(target);
            }
        }
        throw new ArgumentException("no field " + name);
    }

    private static string F(float value)
    {
        // Rounded to two places. Adding 0f turns -0 into 0, so -0.001 prints "0.00", not "-0.00".
        return ((float)Math.Round(value, 2) + 0f).ToString("0.00", CultureInfo.InvariantCulture);
    }

    private static string N(float value)
    {
        // Same rounding, but trailing zeros are dropped: 90 prints "90" and 1.5 prints "1.5".
        return (Mathf.Round(value * 100f) / 100f + 0f).ToString("0.##", CultureInfo.InvariantCulture);
    }

    private static string V(Vector3 value)
    {
        return "(" + F(value.x) + ", " + F(value.y) + ", " + F(value.z) + ")";
    }
}
