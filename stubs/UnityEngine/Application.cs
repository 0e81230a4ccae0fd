// Stand-in for the Unity engine, written for this project: build target, screen and device.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Holds only some of Unity's targets, numbered by their order here, so their numbers differ
    /// from the fixed values Unity gives them.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXEditor,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer,
        WSAPlayerX86,
        WSAPlayerX64,
        WSAPlayerARM
    }

    /// <summary>
    /// Unity's enum lists many more languages, so Unknown and the others carry different numbers
    /// here than in Unity.
    /// </summary>
    public enum SystemLanguage
    {
        Chinese,
        English,
        French,
        German,
        Italian,
        Japanese,
        Korean,
        Spanish,
        Thai,
        ChineseSimplified,
        ChineseTraditional,
        Unknown
    }

    /// <summary>
    /// Every property here can be set, and ResetDefaults puts back the start values; in Unity these
    /// properties are read-only.
    /// </summary>
    public static class Application
    {
        // Defaults to LinuxPlayer; set it to play as another target (e.g. RuntimePlatform.Android).
        public static RuntimePlatform platform { get; set; }

        // Defaults to the current directory.
        public static string persistentDataPath { get; set; }

        public static bool isEditor { get; set; }

        // Defaults to the language of the current UI culture.
        public static SystemLanguage systemLanguage { get; set; }

        static Application()
        {
            ResetDefaults();
        }

        internal static void ResetDefaults()
        {
            platform = RuntimePlatform.LinuxPlayer;
            persistentDataPath = Directory.GetCurrentDirectory();
            isEditor = false;
            systemLanguage = LanguageOf(CultureInfo.CurrentUICulture);
        }

        static SystemLanguage LanguageOf(CultureInfo culture)
        {
            switch (culture.TwoLetterISOLanguageName)
            {
                case "ja": return SystemLanguage.Japanese;
                case "en": return SystemLanguage.English;
                case "ko": return SystemLanguage.Korean;
                case "fr": return SystemLanguage.French;
                case "de": return SystemLanguage.German;
                case "es": return SystemLanguage.Spanish;
                case "it": return SystemLanguage.Italian;
                case "th": return SystemLanguage.Thai;
                case "zh":
                    string name = culture.Name;
                    if (name.Contains("Hant") || name.EndsWith("TW") || name.EndsWith("HK") || name.EndsWith("MO"))
                    {
                        return SystemLanguage.ChineseTraditional;
                    }
                    return SystemLanguage.ChineseSimplified;
                default: return SystemLanguage.Unknown;
            }
        }
    }

    /// <summary>
    /// Width and height are plain settable numbers, not the real window size that Unity's read-only
    /// properties report.
    /// </summary>
    public static class Screen
    {
        // Pixels; 1280x720 unless the host sets them.
        public static int width { get; set; }
        public static int height { get; set; }

        static Screen()
        {
            ResetDefaults();
        }

        internal static void ResetDefaults()
        {
            width = 1280;
            height = 720;
        }
    }

    public static class SystemInfo
    {
        // Defaults to this machine's name.
        public static string deviceModel { get; set; }

        // Physical memory of this machine in megabytes.
        public static int systemMemorySize
        {
            get
            {
                long kilobytes = ReadMemTotalKilobytes();
                if (kilobytes > 0)
                {
                    return (int)(kilobytes / 1024);
                }
                return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
            }
        }

        static SystemInfo()
        {
            ResetDefaults();
        }

        internal static void ResetDefaults()
        {
            deviceModel = Environment.MachineName;
        }

        static long ReadMemTotalKilobytes()
        {
            try
            {
                if (!File.Exists("/proc/meminfo"))
                {
                    return 0;
                }
                foreach (string line in File.ReadLines("/proc/meminfo"))
                {
                    if (line.StartsWith("MemTotal:"))
                    {
                        string[] parts = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        return long.Parse(parts[1], CultureInfo.InvariantCulture);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return 0;
        }
    }
}
