namespace Launcher.Steam.Servers
{
    using System;
    using System.Globalization;

    /// <summary>
    /// The game tags of a server list entry. Each value is null when the server did not send it.
    /// </summary>
    public class ServerGameTags
    {
        public bool? BattlEye { get; set; }

        /// <summary>
        /// Major version times 100 plus minor version.
        /// </summary>
        public int? Version { get; set; }

        public int? Build { get; set; }

        public bool? Lock { get; set; }

        public bool? Dedicated { get; set; }

        /// <summary>
        /// The number of the session state.
        /// </summary>
        public int? ServerState { get; set; }

        /// <summary>
        /// Minutes.
        /// </summary>
        public int? TimeRemaining { get; set; }

        public int? AllowedFilePatching { get; set; }

        public bool? VerifySignatures { get; set; }

        public bool? EqualModRequired { get; set; }

        public int? GlobalHash { get; set; }

        /// <summary>
        /// 'w' Windows, 'l' Linux, 'm' macOS.
        /// </summary>
        public char? Platform { get; set; }

        /// <summary>
        /// The class name of the game mode.
        /// </summary>
        public string GameType { get; set; }

        /// <summary>
        /// Reads comma-separated "name=value" entries: battleye, version, build, lock, dedicated,
        /// state, timeleft, filepatching, verifysignatures, equalmods, hash, platform, type (names
        /// ignore case; true/false or 1/0 for flags). Unknown names and unreadable values are
        /// skipped.
        /// </summary>
        public static ServerGameTags Parse(string tags)
        {
            var result = new ServerGameTags();
            if (string.IsNullOrEmpty(tags))
            {
                return result;
            }
            foreach (string entry in tags.Split(','))
            {
                int separator = entry.IndexOf('=');
                if (separator < 0)
                {
                    continue;
                }
                string name = entry.Substring(0, separator).Trim().ToLowerInvariant();
                string value = entry.Substring(separator + 1).Trim();
                switch (name)
                {
                    case "battleye":
                        result.BattlEye = ParseBool(value);
                        break;
                    case "version":
                        result.Version = ParseInt(value);
                        break;
                    case "build":
                        result.Build = ParseInt(value);
                        break;
                    case "lock":
                        result.Lock = ParseBool(value);
                        break;
                    case "dedicated":
                        result.Dedicated = ParseBool(value);
                        break;
                    case "state":
                        result.ServerState = ParseInt(value);
                        break;
                    case "timeleft":
                        result.TimeRemaining = ParseInt(value);
                        break;
                    case "filepatching":
                        result.AllowedFilePatching = ParseInt(value);
                        break;
                    case "verifysignatures":
                        result.VerifySignatures = ParseBool(value);
                        break;
                    case "equalmods":
                        result.EqualModRequired = ParseBool(value);
                        break;
                    case "hash":
                        result.GlobalHash = ParseInt(value);
                        break;
                    case "platform":
                        result.Platform = value.Length == 1 ? value[0] : (char?) null;
                        break;
                    case "type":
                        result.GameType = value;
                        break;
                }
            }
            return result;
        }

        internal static bool? ParseBool(string value)
        {
            if (value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (value == "0" || string.Equals(value, "false", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            return null;
        }

        internal static int? ParseInt(string value)
        {
            int result;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result)
                ? result
                : (int?) null;
        }
    }
}
