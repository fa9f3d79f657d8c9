// Engine stand-in: level loading (applied by the host at the end of the frame) and facts about the
// machine the game runs on.
using System.Globalization;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        public static RuntimePlatform platform
        {
            // Fixed at LinuxPlayer, unlike Unity, which reports the real platform.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Maps only English and German; every other language gives Unknown.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en":
                        return SystemLanguage.English;
                    case "de":
                        return SystemLanguage.German;
                    default:
                        return SystemLanguage.Unknown;
                }
            }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static void LoadLevel(string _name)
        {
            EngineHost.RequestLevel(_name);
        }

        public static AsyncOperation LoadLevelAsync(string _name)
        {
            return EngineHost.RequestLevel(_name);
        }
    }
}
