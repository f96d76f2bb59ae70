/*
 * Each instance reads the whole file once into in-memory sections and keeps sections and keys in
 * first-seen order. Every change then rewrites the full file from memory. Because New reads the
 * file again each time, an instance sees only what was saved before it was created.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace EldaNiaServices
{
    /// <summary>
    /// The plug-in's settings: one plain UTF-8 INI file in Config.YJ_SettingPath. Every change is
    /// written to the file at once.
    /// </summary>
    public class IniFile
    {
        readonly string path;
        readonly Dictionary<string, List<KeyValuePair<string, string>>> sections = new Dictionary<string, List<KeyValuePair<string, string>>>();
        /// <summary>
        /// Sections in the order first seen, whether from the file or from a lookup. Save writes
        /// them in this order.
        /// </summary>
        readonly List<string> order = new List<string>();

        IniFile(string path)
        {
            this.path = path;
            if (!File.Exists(path))
                return;
            // Keys that come before any header go into the "" section. Save writes that section
            // without a header.
            string section = "";
            foreach (var raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = raw.Trim();
                // Lines with no '=', or with '=' first (an empty key), are dropped. A key that
                // repeats in a section keeps its first position and takes the last value.
                int i = line.IndexOf('=');
                // Headers are checked first, so "[a=b]" names a section rather than setting a key.
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2);
                else if (i > 0)
                    Set(section, line.Substring(0, i).Trim(), line.Substring(i + 1).Trim());
            }
        }

        public static IniFile New() => new IniFile(Config.YJ_SettingPath + "YJ_Setting.ini");

        /// <summary>The value, or "" when the key is absent.</summary>
        public string GetIniValue(string section, string key) => Section(section).FirstOrDefault(p => p.Key == key).Value ?? "";

        public void SetIniValue(string section, string key, string value)
        {
            Set(section, key, value ?? "");
            Save();
        }

        /// <summary>A copy of the section's pairs, so keys may be deleted while it is walked.</summary>
        public List<KeyValuePair<string, string>> GetKeys(string section) => Section(section).ToList();

        public void DeleteKey(string section, string key)
        {
            Section(section).RemoveAll(p => p.Key == key);
            Save();
        }

        List<KeyValuePair<string, string>> Section(string name)
        {
            // Looking up a missing section creates it empty. Save skips empty sections, so a read
            // adds nothing to the file.
            if (!sections.TryGetValue(name, out var pairs))
            {
                sections[name] = pairs = new List<KeyValuePair<string, string>>();
                order.Add(name);
            }
            return pairs;
        }

        void Set(string section, string key, string value)
        {
            var pairs = Section(section);
            int i = pairs.FindIndex(p => p.Key == key);
            if (i < 0)
                pairs.Add(new KeyValuePair<string, string>(key, value));
            else
                pairs[i] = new KeyValuePair<string, string>(key, value);
        }

        void Save()
        {
            var text = new StringBuilder();
            // Also skips a section whose last key DeleteKey removed, so its header disappears from
            // the file.
            foreach (var name in order.Where(n => sections[n].Count > 0))
            {
                if (name != "")
                    text.AppendLine("[" + name + "]");
                foreach (var pair in sections[name])
                    text.AppendLine(pair.Key + "=" + pair.Value);
            }
            // Creates the settings folder, so the first save works in a new folder.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text.ToString(), Encoding.UTF8);
        }
    }
}
