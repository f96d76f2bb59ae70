using System;
using System.IO;

namespace EldaNiaServices
{
    /// <summary>
    /// The plug-in's folders and default presets. Settable, so a run or a test can point them at a
    /// folder of its own.
    /// </summary>
    public static class Config
    {
        /// <summary>The plug-in's own folder, ending in a separator: lib\ and the settings file live here.</summary>
        public static string YJ_SettingPath = Path.GetDirectoryName(typeof(Config).Assembly.Location) + Path.DirectorySeparatorChar;

        /// <summary>The folder whose python/abc_login.py opens the login page.</summary>
        public static string EldaNiaCloudPath = YJ_SettingPath + "EldaNiaCloud";

        /// <summary>The host's own folder, for the free-space check.</summary>
        public static string MaxDir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Default width presets of the render helper: integers.</summary>
        public static string[] btn_w_names = { "800", "1200", "1600", "2000", "3000", "4000" };

        /// <summary>Default size presets of the render helper: WIDTHxHEIGHT.</summary>
        public static string[] btn_wh_names = { "1280x720", "1920x1080", "3840x2160" };
    }
}
