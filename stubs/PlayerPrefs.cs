// Stand-in for the engine's PlayerPrefs: numbers kept in a JSON file beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unlike the engine's PlayerPrefs, there are no string, HasKey or Delete members, and values
    /// reach disk only through Save, never automatically on quit.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> _values;

        /// <summary>host-facing: the file the settings live in; tests point it at their own.</summary>
        public static string FilePath
        {
            get => _filePath;
            set
            {
                _filePath = value;
                _values = null;
            }
        }

        private static string _filePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(_filePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(_filePath))
                        : new Dictionary<string, JsonElement>();
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement value) && value.TryGetInt32(out int number) ? number : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.Number ? value.GetSingle() : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static void Save()
        {
            File.WriteAllText(_filePath, JsonSerializer.Serialize(Values));
        }
    }
}
