// Engine stand-in: the player's stored settings, kept in a file beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        private static Dictionary<string, string> sValues;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (sValues == null)
                {
                    sValues = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return sValues;
            }
        }

        public static string GetString(string _key)
        {
            string _value;
            return Values.TryGetValue(_key, out _value) ? _value : "";
        }

        public static void SetString(string _key, string _value)
        {
            // Changes stay in memory until Save, and nothing writes them on exit as Unity does.
            Values[_key] = _value;
        }

        public static bool HasKey(string _key)
        {
            return Values.ContainsKey(_key);
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        internal static void DeleteAll()
        {
            sValues = null;
            File.Delete(FilePath);
        }
    }
}
