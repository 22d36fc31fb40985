/*
 * Keeps launcher settings in two string tables that the static constructor builds once: values
 * read from the appSettings object of a JSON file, and a table of built-in defaults. GetValue
 * turns dots in a key into underscores, then checks the loaded table before the defaults. SetValue
 * writes only to the loaded table in memory. The typed properties read the loaded table directly
 * and carry their own inline default, so they never consult the defaults table. Any failure while
 * loading leaves the loaded table empty, so lookups fall through to a default instead of throwing.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.Serialization.Json;

namespace Launcher.Configuration
{
    /// <summary>
    /// Provides easy access to launcher configuration values defined in .\Launcher\Config.json file.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Holds settings read from the file plus anything added through SetValue, with keys stored
        /// in the underscore form produced by GetName. It is never null once the static constructor
        /// finishes.
        /// </summary>
        private static readonly IDictionary<string, string> _keys;
        /// <summary>
        /// Holds defaults that only GetValue consults, when the loaded table has no usable entry.
        /// Each entry mirrors the inline default of the matching property.
        /// </summary>
        private static readonly IDictionary<string, string> _fallbackKeys;

        static Config()
        {

            // Any exception from reading or parsing, such as a missing file or malformed JSON, is
            // swallowed and leaves an empty table, so the launcher starts on defaults alone.
            try
            {
                // The relative path resolves against the process's current directory, not
                // necessarily the executable's folder.
                _keys = LoadSettings(@".\Launcher\Config.json", "appSettings");
            }
            catch
            {
                _keys = new Dictionary<string, string>();
            }

            try
            {
                // The table is brand new here, so each ContainsKey check below is false and each
                // Add runs exactly once.
                _fallbackKeys = new Dictionary<string, string>();
                if (!_fallbackKeys.ContainsKey("log4net_Config_Watch"))
                {
                    _fallbackKeys.Add("log4net_Config_Watch", "True");
                }
                if (!_fallbackKeys.ContainsKey("log4net_Config"))
                {
                    _fallbackKeys.Add("log4net_Config", @"Launcher\logger.xml");
                }
                if (!_fallbackKeys.ContainsKey("miniDumpDirName"))
                {
                    _fallbackKeys.Add("miniDumpDirName", "Arma 3 Launcher");
                }
                if (!_fallbackKeys.ContainsKey("TelviRixUrl"))
                {
                    _fallbackKeys.Add("TelviRixUrl", "http://www.vendor.example/");
                }
                if (!_fallbackKeys.ContainsKey("Arma3Url"))
                {
                    _fallbackKeys.Add("Arma3Url", "http://www.game.example/");
                }
                if (!_fallbackKeys.ContainsKey("WorkshopUrl"))
                {
                    _fallbackKeys.Add("WorkshopUrl", "http://steamcommunity.com/workshop/browse/?appid=107410");
                }
                if (!_fallbackKeys.ContainsKey("WorkshopWithAddonsUrl"))
                {
                    _fallbackKeys.Add("WorkshopWithAddonsUrl", "http://steamcommunity.com/workshop/browse?appid=107410&requiredtags[]=Addon");
                }
                if (!_fallbackKeys.ContainsKey("WorkshopWithModsUrl"))
                {
                    _fallbackKeys.Add("WorkshopWithModsUrl", "http://steamcommunity.com/workshop/browse?appid=107410&requiredtags[]=Mod");
                }
                if (!_fallbackKeys.ContainsKey("SupportUrl"))
                {
                    _fallbackKeys.Add("SupportUrl", "http://support.vendor.example/arma-3");
                }
                if (!_fallbackKeys.ContainsKey("BiSupportUrl"))
                {
                    _fallbackKeys.Add("BiSupportUrl", "http://support.vendor.example/");
                }
                if (!_fallbackKeys.ContainsKey("FeedbackUrl"))
                {
                    _fallbackKeys.Add("FeedbackUrl", "http://feedback.game.example");
                }
                if (!_fallbackKeys.ContainsKey("AddonWorkshopUrl"))
                {
                    _fallbackKeys.Add("AddonWorkshopUrl", "http://steamcommunity.com/sharedfiles/filedetails/?id={0}");
                }
                if (!_fallbackKeys.ContainsKey("CommunityWikiUrl"))
                {
                    _fallbackKeys.Add("CommunityWikiUrl", "https://community.vendor.example/");
                }
                if (!_fallbackKeys.ContainsKey("LauncherNewsUrl"))
                {
                    _fallbackKeys.Add("LauncherNewsUrl", "http://dev.game.example/loadDev?count=10&page={0}&absolute=1");
                }
                // When filled with string.Format, {0} takes the page and {1} the item count; the
                // plain LauncherNewsUrl entry above has the count written into the URL.
                if (!_fallbackKeys.ContainsKey("LauncherNewsUrlVariableCount"))
                {
                    _fallbackKeys.Add("LauncherNewsUrlVariableCount", "http://dev.game.example/loadDev?count={1}&page={0}&absolute=1");
                }
                if (!_fallbackKeys.ContainsKey("LauncherNewsPostUrl"))
                {
                    _fallbackKeys.Add("LauncherNewsPostUrl", "http://dev.game.example/post/{0}");
                }
                if (!_fallbackKeys.ContainsKey("PrerequirementsTroubleshootingUrl"))
                {
                    _fallbackKeys.Add("PrerequirementsTroubleshootingUrl", "http://game.example/launcher/troubleshooting");
                }
                if (!_fallbackKeys.ContainsKey("HwaBlockingFiles"))
                {
                    // The value is one semicolon-separated string of file names; splitting it is
                    // left to whoever reads it.
                    _fallbackKeys.Add("HwaBlockingFiles", "SweetFX_preset.txt;SweetFX_settings.txt;injector.ini");
                }
                if (!_fallbackKeys.ContainsKey("HwaBlockingDirectories"))
                {
                    _fallbackKeys.Add("HwaBlockingDirectories", "SweetFX");
                }
                if (!_fallbackKeys.ContainsKey("ClientSettingsProvider_ServiceUri"))
                {
                    _fallbackKeys.Add("ClientSettingsProvider_ServiceUri", "");
                }
                if (!_fallbackKeys.ContainsKey("battlEyeLogPath"))
                {
                    // The environment-variable token is stored unexpanded, and nothing in this
                    // class expands it.
                    _fallbackKeys.Add("battlEyeLogPath", @"%localappdata%\BattlEye\BELauncher.log");
                }
                if (!_fallbackKeys.ContainsKey("BattlEyeFaqUrl"))
                {
                    _fallbackKeys.Add("BattlEyeFaqUrl", "http://www.battleye.com/support/faq/");
                }
                if (!_fallbackKeys.ContainsKey("BattlEyeSupportUrl"))
                {
                    _fallbackKeys.Add("BattlEyeSupportUrl", "http://www.battleye.com/support/");
                }
                if (!_fallbackKeys.ContainsKey("UnusualProcessExitWebpage"))
                {
                    _fallbackKeys.Add("UnusualProcessExitWebpage", "https://community.vendor.example/wiki/Arma_3_Unusual_process_exit");
                }
                if (!_fallbackKeys.ContainsKey("AnalyticsWikiUrl"))
                {
                    _fallbackKeys.Add("AnalyticsWikiUrl", "https://community.vendor.example/wiki/Arma_3_Analytics");
                }
            }
            catch
            {
                _fallbackKeys = new Dictionary<string, string>();
            }

        }

        /// <summary>
        /// Looks only in the loaded table, using the key exactly as given with no dot conversion.
        /// Returns null for an absent key and also for a key stored with a null value.
        /// </summary>
        private static string GetValueCore(string key)
        {
            if (!_keys.ContainsKey(key))
            {
                return null;
            }
            return _keys[key];
        }

        /// <summary>
        /// Reads the whole file, turns the JSON into an XML tree with the platform's JSON reader,
        /// and copies each direct child of the named inner object as a name/value pair. Returns an
        /// empty table when innerObjectName is blank or the root has no such child. I/O and parse
        /// errors propagate to the caller.
        /// </summary>
        private static IDictionary<string, string> LoadSettings(string path, string innerObjectName)
        {
            string json = File.ReadAllText(path);

            var bytes = Encoding.UTF8.GetBytes(json);

            // Uses the default reader quotas; input that exceeds them makes the read throw, which
            // the static constructor turns into empty settings.
            var reader = JsonReaderWriterFactory.CreateJsonReader(bytes, new XmlDictionaryReaderQuotas());

            var dictionary = new Dictionary<string, string>();

            var root = XElement.Load(reader);
            // Example: for {"appSettings": {"Arma3Url": "x"}}, the root has a child named
            // appSettings whose single child Arma3Url has the value x.
            XElement appSettings = string.IsNullOrWhiteSpace(innerObjectName)? null : root.Element(innerObjectName);
            if (appSettings != null)
            {
                foreach (XElement settingNode in appSettings.Elements())
                {
                    // Dots in the member name become underscores, so "log4net.Config" and
                    // "log4net_Config" land on the same key.
                    string name = GetName(settingNode.Name.LocalName);

                    // When two members map to the same key, the later one in the file overwrites
                    // the earlier one.
                    if (!dictionary.ContainsKey(name))
                    {
                        // XElement.Value concatenates all descendant text, so a nested object or
                        // array yields its inner values run together rather than JSON.
                        dictionary.Add(name, settingNode.Value);
                    }
                    else
                    {
                        dictionary[name] = settingNode.Value;
                    }
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Example: with no file, GetValue("log4net.Config") becomes log4net_Config, misses the
        /// loaded table, and returns the default Launcher\logger.xml. A null key throws inside
        /// GetName.
        /// </summary>
        public static string GetValue(string key)
        {
            key = GetName(key);
            string value = GetValueCore(key);
            // A null stored through SetValue also counts as missing here, so the default shows
            // through.
            if (value == null)
            {
                if (!_fallbackKeys.ContainsKey(key))
                {
                    return null;
                }
                value = _fallbackKeys[key];
            }
            return value;
        }

        /// <summary>
        /// Changes only the in-memory table for the rest of the process; nothing here writes the
        /// value back to the file. The key is normalized the same way as in GetValue, so both
        /// accept dotted names.
        /// </summary>
        public static void SetValue(string key, string value)
        {
            key = GetName(key);
            if (!_keys.ContainsKey(key))
            {
                _keys.Add(key, value);
            }
            else
            {
                _keys[key] = value;
            }
        }

        private static string GetName(string name)
        {
            // This one mapping is shared by loading, GetValue and SetValue, which makes
            // "log4net.Config.Watch" and "log4net_Config_Watch" interchangeable there.
            return name.Replace(".", "_");
        }

        /// <summary>
        /// Like every typed property below, this reads the loaded table with the exact underscore
        /// key and falls back to its own literal, skipping GetName and the defaults table. Keep
        /// each literal equal to the matching defaults entry so both paths agree.
        /// </summary>
        public static string log4net_Config_Watch
        {
            get { return GetValueCore("log4net_Config_Watch") ?? "True"; }
        }

        public static string log4net_Config
        {
            get { return GetValueCore("log4net_Config") ?? @"Launcher\logger.xml"; }
        }

        public static string miniDumpDirName
        {
            get { return GetValueCore("miniDumpDirName") ?? "Arma 3 Launcher"; }
        }

        public static string TelviRixUrl
        {
            get { return GetValueCore("TelviRixUrl") ?? "http://www.vendor.example/"; }
        }

        public static string Arma3Url
        {
            get { return GetValueCore("Arma3Url") ?? "http://www.game.example/"; }
        }
        
        /// <summary>
        /// Gets the Steam Workshop URL.
        /// </summary>
        public static string WorkshopUrl
        {
            get { return GetValueCore("WorkshopUrl") ?? "http://steamcommunity.com/workshop/browse/?appid=107410"; }
        }

        /// <summary>
        /// Gets the Steam Workshop URL for Addons only.
        /// </summary>
        public static string WorkshopWithAddonsUrl
        {
            get { return GetValueCore("WorkshopWithAddonsUrl") ?? "http://steamcommunity.com/workshop/browse?appid=107410&requiredtags[]=Addon"; }
        }
        /// <summary>
        /// Gets the Steam Workshop URL for Mods only.
        /// </summary>
        public static string WorkshopWithModsUrl
        {
            get { return GetValueCore("WorkshopWithModsUrl") ?? "http://steamcommunity.com/workshop/browse?appid=107410&requiredtags[]=Mod"; }
        }

        /// <summary>
        /// Gets the Arma 3 support URL.
        /// </summary>
        public static string SupportUrl
        {
            get { return GetValueCore("SupportUrl") ?? "http://support.vendor.example/arma-3"; }
        }

        public static string BiSupportUrl
        {
            get { return GetValueCore("BiSupportUrl") ?? "http://support.vendor.example/"; }
        }

        public static string FeedbackUrl
        {
            get { return GetValueCore("FeedbackUrl") ?? "http://feedback.game.example"; }
        }

        /// <summary>
        /// When formatted, {0} fills the id query parameter.
        /// </summary>
        public static string AddonWorkshopUrl
        {
            get { return GetValueCore("AddonWorkshopUrl") ?? "http://steamcommunity.com/sharedfiles/filedetails/?id={0}"; }
        }

        public static string CommunityWikiUrl
        {
            get { return GetValueCore("CommunityWikiUrl") ?? "https://community.vendor.example/"; }
        }

        public static string LauncherNewsUrl
        {
            get { return GetValueCore("LauncherNewsUrl") ?? "http://dev.game.example/loadDev?count=10&page={0}&absolute=1"; }
        }

        public static string LauncherNewsUrlVariableCount
        {
            get { return GetValueCore("LauncherNewsUrlVariableCount") ?? "http://dev.game.example/loadDev?count={1}&page={0}&absolute=1"; }
        }
        public static string LauncherNewsPostUrl
        {
            get { return GetValueCore("LauncherNewsPostUrl") ?? "http://dev.game.example/post/{0}"; }
        }

        public static string PrerequirementsTroubleshootingUrl
        {
            get { return GetValueCore("PrerequirementsTroubleshootingUrl") ?? "http://game.example/launcher/troubleshooting"; }
        }

        public static string HwaBlockingFiles
        {
            get { return GetValueCore("HwaBlockingFiles") ?? "SweetFX_preset.txt;SweetFX_settings.txt;injector.ini"; }
        }

        public static string HwaBlockingDirectories
        {
            get { return GetValueCore("HwaBlockingDirectories") ?? "SweetFX"; }
        }

        public static string ClientSettingsProvider_ServiceUri
        {
            get { return GetValueCore("ClientSettingsProvider_ServiceUri") ?? ""; }
        }

        public static string battlEyeLogPath
        {
            // The backslashes are escaped in a regular string here, which gives the same value as
            // the verbatim literal in the defaults table.
            get { return GetValueCore("battlEyeLogPath") ?? "%localappdata%\\BattlEye\\BELauncher.log"; }
        }

        public static string BattlEyeFaqUrl
        {
            get { return GetValueCore("BattlEyeFaqUrl") ?? "http://www.battleye.com/support/faq/"; }
        }

        public static string BattlEyeSupportUrl
        {
            get { return GetValueCore("BattlEyeSupportUrl") ?? "http://www.battleye.com/support/"; }
        }

        public static string UnusualProcessExitWebpage
        {
            get { return GetValueCore("UnusualProcessExitWebpage") ?? "https://community.vendor.example/wiki/Arma_3_Unusual_process_exit"; }
        }

        public static string AnalyticsWikiUrl
        {
            get { return GetValueCore("AnalyticsWikiUrl") ?? "https://community.vendor.example/wiki/Arma_3_Analytics"; }
        }
    }
}
