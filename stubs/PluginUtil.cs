// Stand-in for the native device plug-in bridge, written for this project.
using System;
using System.Globalization;
using System.IO;

// The app name and the Android TV flag come from settings; the memory figures come from this
// process and machine.
public static class PluginUtil
{
    // Defaults to the environment variable PLUGIN_APP_NAME, else "".
    public static string AppliName { get; set; }

    // Whether the device's launcher lists the app in the leanback (Android TV) category.
    public static bool LeanbackLauncherCategory { get; set; }

    static PluginUtil()
    {
        ResetDefaults();
    }

    internal static void ResetDefaults()
    {
        AppliName = Environment.GetEnvironmentVariable("PLUGIN_APP_NAME") ?? string.Empty;
        LeanbackLauncherCategory = false;
    }

    public static string GetAppliName()
    {
        return AppliName;
    }

    public static bool hasLeanbackLauncherCategory()
    {
        return LeanbackLauncherCategory;
    }

    // Bytes of memory this process occupies (its resident set).
    public static long GetPssHeapTotalSize()
    {
        using (System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess())
        {
            return process.WorkingSet64;
        }
    }

    // Bytes of memory still available: the machine's available memory where the system reports
    // it, else what the garbage collector may still use beyond this process.
    public static long GetHeapAvailableSize()
    {
        long available = ReadMemAvailableBytes();
        if (available > 0)
        {
            return available;
        }
        long limit = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
        return Math.Max(0, limit - GetPssHeapTotalSize());
    }

    static long ReadMemAvailableBytes()
    {
        try
        {
            if (!File.Exists("/proc/meminfo"))
            {
                return 0;
            }
            foreach (string line in File.ReadLines("/proc/meminfo"))
            {
                if (line.StartsWith("MemAvailable:"))
                {
                    string[] parts = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    return long.Parse(parts[1], CultureInfo.InvariantCulture) * 1024;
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
