// Stand-in for the maker's SteamLayerWrap assembly, which wraps the Steam client (a host program
// that is not rebuilt here). This file holds the stand-in's state: a folder on this machine named by
// the STEAM_STANDIN_DIR environment variable (default %LOCALAPPDATA%\SteamStandIn), with
// subscribed.txt, items/<id>/ folders, optional items/<id>.json metadata, servers.json,
// favorites.txt and one-value files (language.txt, branch.txt, build-id.txt, client.txt and the
// statistics flags). Every answer of the stand-in is computed from these files.
namespace SteamLayerWrap
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using Newtonsoft.Json;

    /// <summary>Reads and writes the stand-in's state folder.</summary>
    internal sealed class StandInState
    {
        public const string DirectoryVariable = "STEAM_STANDIN_DIR";

        private readonly object _lock = new object();

        public StandInState(string directory)
        {
            RootDirectory = directory;
        }

        public string RootDirectory { get; private set; }

        public string ItemsDirectory
        {
            get { return Path.Combine(RootDirectory, "items"); }
        }

        private string SubscribedFile
        {
            get { return Path.Combine(RootDirectory, "subscribed.txt"); }
        }

        private string ServersFile
        {
            get { return Path.Combine(RootDirectory, "servers.json"); }
        }

        private string FavoritesFile
        {
            get { return Path.Combine(RootDirectory, "favorites.txt"); }
        }

        private string AddonTagsFile
        {
            get { return Path.Combine(RootDirectory, "addon-tags.txt"); }
        }

        /// <summary>The folder named by STEAM_STANDIN_DIR, or %LOCALAPPDATA%\SteamStandIn.</summary>
        public static StandInState FromEnvironment()
        {
            string dir = Environment.GetEnvironmentVariable(DirectoryVariable);
            if (string.IsNullOrWhiteSpace(dir))
            {
                dir = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "SteamStandIn");
            }
            return new StandInState(Path.GetFullPath(dir));
        }

        /// <summary>Creates the state folder and its items folder; false when that fails.</summary>
        public bool TryCreate()
        {
            try
            {
                Directory.CreateDirectory(RootDirectory);
                Directory.CreateDirectory(ItemsDirectory);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region subscriptions

        public List<ulong> ReadSubscribed()
        {
            lock (_lock)
            {
                var result = new List<ulong>();
                if (!File.Exists(SubscribedFile))
                {
                    return result;
                }
                foreach (string line in File.ReadAllLines(SubscribedFile))
                {
                    ulong id;
                    if (ulong.TryParse(line.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out id)
                        && !result.Contains(id))
                    {
                        result.Add(id);
                    }
                }
                return result;
            }
        }

        public bool IsSubscribed(ulong id)
        {
            return ReadSubscribed().Contains(id);
        }

        /// <summary>Adds or removes one id in subscribed.txt.</summary>
        public void SetSubscribed(ulong id, bool subscribed)
        {
            lock (_lock)
            {
                List<ulong> ids = ReadSubscribed();
                if (subscribed == ids.Contains(id))
                {
                    return;
                }
                if (subscribed)
                {
                    ids.Add(id);
                }
                else
                {
                    ids.Remove(id);
                }
                Directory.CreateDirectory(RootDirectory);
                File.WriteAllLines(SubscribedFile,
                    ids.Select(t => t.ToString(CultureInfo.InvariantCulture)).ToArray());
            }
        }

        #endregion

        #region items

        public string GetItemFolder(ulong id)
        {
            return Path.Combine(ItemsDirectory, id.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>An item is present when items/&lt;id&gt;/ exists.</summary>
        public bool IsPresent(ulong id)
        {
            return id != 0 && Directory.Exists(GetItemFolder(id));
        }

        public List<ulong> GetPresentItemIds()
        {
            var result = new List<ulong>();
            if (!Directory.Exists(ItemsDirectory))
            {
                return result;
            }
            foreach (string dir in Directory.GetDirectories(ItemsDirectory))
            {
                ulong id;
                if (ulong.TryParse(Path.GetFileName(dir), NumberStyles.None, CultureInfo.InvariantCulture, out id)
                    && id != 0)
                {
                    result.Add(id);
                }
            }
            result.Sort();
            return result;
        }

        /// <summary>Sum of the sizes of all files under items/&lt;id&gt;/.</summary>
        public ulong GetItemSize(ulong id)
        {
            if (!IsPresent(id))
            {
                return 0;
            }
            ulong size = 0;
            foreach (string file in Directory.GetFiles(GetItemFolder(id), "*", SearchOption.AllDirectories))
            {
                size += (ulong) new FileInfo(file).Length;
            }
            return size;
        }

        /// <summary>items/&lt;id&gt;.json, or null when it is absent or unreadable.</summary>
        public ItemMetadata ReadMetadata(ulong id)
        {
            string path = Path.Combine(ItemsDirectory, id.ToString(CultureInfo.InvariantCulture) + ".json");
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                return JsonConvert.DeserializeObject<ItemMetadata>(File.ReadAllText(path));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Details of a present item, computed from its folder and metadata file.</summary>
        public SteamFileInfoWrap BuildFileInfo(ulong id, uint appId)
        {
            ItemMetadata meta = ReadMetadata(id) ?? new ItemMetadata();
            var folder = new DirectoryInfo(GetItemFolder(id));
            DateTime updated = folder.LastWriteTimeUtc;
            foreach (FileInfo file in folder.GetFiles("*", SearchOption.AllDirectories))
            {
                if (file.LastWriteTimeUtc > updated)
                {
                    updated = file.LastWriteTimeUtc;
                }
            }
            return new SteamFileInfoWrap
            {
                PublishedId = id,
                Title = meta.Title ?? id.ToString(CultureInfo.InvariantCulture),
                Description = meta.Description ?? string.Empty,
                Author = meta.Author,
                AuthorId = meta.AuthorId,
                IsLegacyItem = meta.Legacy,
                Filename = meta.Filename ?? string.Empty,
                FileHandle = id,
                PrevfileHandle = 0,
                FileSize = GetItemSize(id),
                TimeCreated = meta.TimeCreated ?? ToUnixTime(folder.CreationTimeUtc),
                TimeUpdated = meta.TimeUpdated ?? ToUnixTime(updated),
                ChildrenIds = meta.Children != null ? new List<ulong>(meta.Children) : new List<ulong>(),
                Tags = meta.Tags != null ? new List<string>(meta.Tags) : new List<string>(),
                KeyValueStore = meta.KeyValueTags != null
                    ? new List<KeyValuePair<string, string>>(meta.KeyValueTags)
                    : null,
                CreatorAppId = appId,
                Visibility = 0
            };
        }

        /// <summary>The author name given in any item's metadata for this user id, or null.</summary>
        public string FindAuthorName(ulong userId)
        {
            foreach (ulong id in GetPresentItemIds())
            {
                ItemMetadata meta = ReadMetadata(id);
                if (meta != null && meta.AuthorId == userId && !string.IsNullOrEmpty(meta.Author))
                {
                    return meta.Author;
                }
            }
            return null;
        }

        /// <summary>Lines of addon-tags.txt; empty when the file is absent.</summary>
        public List<string> ReadAddonTags()
        {
            if (!File.Exists(AddonTagsFile))
            {
                return new List<string>();
            }
            return File.ReadAllLines(AddonTagsFile)
                .Select(t => t.Trim())
                .Where(t => t.Length > 0)
                .ToList();
        }

        private static uint ToUnixTime(DateTime utc)
        {
            double seconds = (utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            return seconds <= 0 ? 0u : (uint) seconds;
        }

        #endregion

        #region servers

        /// <summary>The entries of servers.json; an empty list when it is absent or unreadable.</summary>
        public List<ServerEntry> ReadServers()
        {
            if (!File.Exists(ServersFile))
            {
                return new List<ServerEntry>();
            }
            try
            {
                return JsonConvert.DeserializeObject<List<ServerEntry>>(File.ReadAllText(ServersFile))
                    ?? new List<ServerEntry>();
            }
            catch (Exception)
            {
                return new List<ServerEntry>();
            }
        }

        /// <summary>Lines "address:queryPort" of favorites.txt.</summary>
        public HashSet<string> ReadFavorites()
        {
            lock (_lock)
            {
                if (!File.Exists(FavoritesFile))
                {
                    return new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                }
                return new HashSet<string>(
                    File.ReadAllLines(FavoritesFile).Select(t => t.Trim()).Where(t => t.Length > 0),
                    StringComparer.OrdinalIgnoreCase);
            }
        }

        public void SetFavorite(string key, bool favorite)
        {
            lock (_lock)
            {
                HashSet<string> favorites = ReadFavorites();
                bool changed = favorite ? favorites.Add(key) : favorites.Remove(key);
                if (!changed)
                {
                    return;
                }
                Directory.CreateDirectory(RootDirectory);
                File.WriteAllLines(FavoritesFile, favorites.OrderBy(t => t).ToArray());
            }
        }

        public static string FavoriteKey(uint ip, int queryPort)
        {
            return IpToString(ip) + ":" + queryPort.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Dotted address to a number with the first byte highest (1.2.3.4 is 0x01020304).</summary>
        public static uint ParseIp(string address)
        {
            IPAddress parsed;
            if (address == null || !IPAddress.TryParse(address.Trim(), out parsed))
            {
                return 0;
            }
            byte[] b = parsed.GetAddressBytes();
            if (b.Length != 4)
            {
                return 0;
            }
            return ((uint) b[0] << 24) | ((uint) b[1] << 16) | ((uint) b[2] << 8) | b[3];
        }

        public static string IpToString(uint ip)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}",
                (ip >> 24) & 0xFF, (ip >> 16) & 0xFF, (ip >> 8) & 0xFF, ip & 0xFF);
        }

        #endregion

        #region one-value files

        /// <summary>The first line of a file of the state folder, trimmed; fallback when it is absent or empty.</summary>
        public string ReadValue(string fileName, string fallback)
        {
            string path = Path.Combine(RootDirectory, fileName);
            string value = File.Exists(path) ? File.ReadLines(path).Select(t => t.Trim()).FirstOrDefault() : null;
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        /// <summary>"true" or "false" on the first line of a file of the state folder; fallback otherwise.</summary>
        public bool ReadFlag(string fileName, bool fallback)
        {
            bool value;
            return bool.TryParse(ReadValue(fileName, null), out value) ? value : fallback;
        }

        public void WriteFlag(string fileName, bool value)
        {
            lock (_lock)
            {
                Directory.CreateDirectory(RootDirectory);
                File.WriteAllText(Path.Combine(RootDirectory, fileName), value ? "true" : "false");
            }
        }

        /// <summary>client.txt: "stopped" (not running), "offline" (running, not online); else running and online.</summary>
        public SteamStatusWrap ReadClientStatus()
        {
            string status = ReadValue("client.txt", "online").ToLowerInvariant();
            return new SteamStatusWrap(status != "stopped", status != "stopped" && status != "offline");
        }

        #endregion
    }

    /// <summary>The optional items/&lt;id&gt;.json file. Every field may be left out.</summary>
    internal sealed class ItemMetadata
    {
        [JsonProperty("title")] public string Title { get; set; }
        [JsonProperty("description")] public string Description { get; set; }
        [JsonProperty("author")] public string Author { get; set; }
        [JsonProperty("authorId")] public ulong AuthorId { get; set; }
        [JsonProperty("timeCreated")] public uint? TimeCreated { get; set; }
        [JsonProperty("timeUpdated")] public uint? TimeUpdated { get; set; }
        [JsonProperty("children")] public List<ulong> Children { get; set; }
        [JsonProperty("tags")] public List<string> Tags { get; set; }
        [JsonProperty("legacy")] public bool Legacy { get; set; }
        [JsonProperty("filename")] public string Filename { get; set; }
        [JsonProperty("keyValueTags")] public List<KeyValuePair<string, string>> KeyValueTags { get; set; }
    }

    /// <summary>One entry of servers.json.</summary>
    internal sealed class ServerEntry
    {
        [JsonProperty("address")] public string Address { get; set; }
        [JsonProperty("gamePort")] public int GamePort { get; set; }
        [JsonProperty("queryPort")] public int? QueryPort { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("map")] public string Map { get; set; }
        [JsonProperty("mission")] public string Mission { get; set; }
        [JsonProperty("gameDir")] public string GameDir { get; set; }
        [JsonProperty("players")] public int Players { get; set; }
        [JsonProperty("maxPlayers")] public int MaxPlayers { get; set; }
        [JsonProperty("ping")] public int Ping { get; set; }
        [JsonProperty("password")] public bool Password { get; set; }
        [JsonProperty("version")] public string Version { get; set; }
        [JsonProperty("gameTags")] public string GameTags { get; set; }
        [JsonProperty("lists")] public List<string> Lists { get; set; }
        [JsonProperty("rules")] public Dictionary<string, string> Rules { get; set; }

        public uint Ip
        {
            get { return StandInState.ParseIp(Address); }
        }

        /// <summary>queryPort, or gamePort + 1 when it is left out.</summary>
        public int EffectiveQueryPort
        {
            get { return QueryPort ?? GamePort + 1; }
        }

        public bool IsInList(string list)
        {
            return Lists != null && Lists.Any(t => string.Equals(t, list, StringComparison.OrdinalIgnoreCase));
        }
    }
}
