/*
 * Keeps a server-list filter in two synchronized forms: a space-separated text query of `key`,
 * `key:value` and bare words, and a set of typed properties each tagged with a filter name.
 * Editing the text parses it through FromString, which resets every tagged property to its default
 * and reapplies the tokens. Changing a property runs Update to sync the token list, then rebuilds
 * the text from ToString and parses it again. The `_disableUpdate` flag stops that reparse from
 * running the property-change path again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Launcher.Steam;
using Launcher.Steam.Servers;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels.Servers {
    /// <summary>
    /// Pairs a Steam app id with a display name.
    /// </summary>
    class DlcRecord {
        public uint SteamAppId { get; set; }
        public string DisplayName { get; set; }

        public static DlcRecord Create(uint steamAppId, string displayName) {
            return new DlcRecord { SteamAppId = steamAppId, DisplayName = displayName };
        }

        public static DlcRecord Create(SteamDlcAppIds steamAppId, string displayName) {
            return new DlcRecord { SteamAppId = (uint)steamAppId, DisplayName = displayName };
        }

        /// <summary>
        /// The display name is the enum member's name, so SteamDlcAppIds values must be named as
        /// they should appear.
        /// </summary>
        public static DlcRecord Create(SteamDlcAppIds steamAppId) {
            return new DlcRecord { SteamAppId = (uint)steamAppId, DisplayName = steamAppId.ToString() };
        }
    }

    /// <summary>
    /// Property setters go through the overridden SetValue, so each real change rewrites FilterText
    /// and raises FilterStringUpdated.
    /// </summary>
    public class ServersFilterViewModel : ViewModel {
        public event EventHandler FilterStringUpdated;

        /// <summary>
        /// Holds the unknown keys from the last parse, space-joined and trimmed. The auto-setter
        /// raises no notification; FromString raises one itself.
        /// </summary>
        public string FreeText { get; set; }

        /// <summary>
        /// The getter splits both the stored text and the canonical ToString output into tokens,
        /// drops quotes and compares them in order, ignoring case. If they match, the user's own
        /// spelling is returned, e.g. "Joinable   map:Altis" survives unchanged against "joinable
        /// map:Altis". Otherwise the canonical form wins.
        /// </summary>
        public string FilterText {
            get {
                var tmp = ToString();
                var a = SplitRegex.Split(_filterText ?? "")
                                      .Select(t => t.Replace("\"", ""))
                                      .Where(t => !string.IsNullOrWhiteSpace(t)).ToArray();
                var b = SplitRegex.Split(tmp ?? "")
                                      .Select(t => t.Replace("\"", ""))
                                      .Where(t => !string.IsNullOrWhiteSpace(t)).ToArray();
                bool same = a.SequenceEqual(b, StringComparer.InvariantCultureIgnoreCase);
                if (same) {
                    return _filterText;
                } else {
                    return tmp;
                }
            }
            // The input must not be null, because Regex.Split throws on null. FromString raises
            // FilterStringUpdated once, and OnFilterStringUpdated raises it again here.
            set {
                _filterText = value;
                FromString(_filterText);

                foreach (var item in Metadata) {
                    NotifyPropertyChanged(item.Value.PropertyInfo.Name);
                }

                OnFilterStringUpdated();

                NotifyPropertyChanged("FilterText");
            }
        }

        [Filter("type")]
        public GameType? GameType { get { return _gameType; } set { SetValue(ref _gameType, value); } }

        [Filter("server")]
        public string ServerName { get { return _serverName; } set { SetValue(ref _serverName, value); } }

        [Filter("map")]
        public string MapName { get { return _mapName; } set { SetValue(ref _mapName, value); } }

        [Filter("mission")]
        public string MissionName { get { return _missionName; } set { SetValue(ref _missionName, value); } }

        [Filter("battleye")]
        public bool? BattlEye { get { return _battlEye; } set { SetValue(ref _battlEye, value); } }

        [Filter("ping")]
        public int? Ping { get { return _ping; } set { SetValue(ref _ping, value); } }

        /// <summary>
        /// Has no Filter attribute, so it never enters Metadata or the text form. Its setter still
        /// rebuilds the filter text through SetValue.
        /// </summary>
        public int? CustomPing { get { return _customPing; } set { SetValue(ref _customPing, value); } }

        [Filter("minplayers")]
        public int? MinPlayers { get { return _minPlayers; } set { SetValue(ref _minPlayers, value); } }

        [Filter("maxplayers")]
        public int? MaxPlayers { get { return _maxPlayers; } set { SetValue(ref _maxPlayers, value); } }

        /// <summary>
        /// A flag stands as a bare key in the text. Its presence sets it to true, and any value
        /// after a colon is ignored.
        /// </summary>
        [Flag]
        [Filter("joinable")]
        public bool ShowOnlyServersCanConnect { get { return _showOnlyServersCanConnect; } set { SetValue(ref _showOnlyServersCanConnect, value); } }

        [Flag]
        [Filter("official")]
        public bool ShowOfficialServersOnly { get { return _showOfficialServersOnly; } set { SetValue(ref _showOfficialServersOnly, value); } }

        [Flag]
        [Filter("nopassworded")]
        public bool HidePasswordedServers { get { return _hidePasswordedServers; } set { SetValue(ref _hidePasswordedServers, value); } }
        
        [Filter("nofull")]
        [Flag]
        public bool HideFullServers { get { return _hideFullServers; } set { SetValue(ref _hideFullServers, value); } }

        [Filter("noempty")]
        [Flag]
        public bool HideEmptyServers { get { return _hideEmptyServers; } set { SetValue(ref _hideEmptyServers, value); } }

        [Filter("nomonetized")]
        [Flag]
        public bool HideMonetizedServers { get { return _hideMonetizedServers; } set { SetValue(ref _hideMonetizedServers, value); } }

        [Filter("difficulty")]
        public Difficulty? Difficulty { get { return _difficulty; } set { SetValue(ref _difficulty, value); } }

        [Filter("ailevel")]
        public AiLevel? AiLevel { get { return _aiLevel; } set { SetValue(ref _aiLevel, value); } }

        [Filter("flightmodel")]
        public HelicopterFlightModel? HelicoperFlightModel { get { return _helicoperFlightModel; } set { SetValue(ref _helicoperFlightModel, value); } }

        [Filter("3pv")]
        public bool? ThirdPersonCameraEnabled { get { return _thirdPersonCameraEnabled; } set { SetValue(ref _thirdPersonCameraEnabled, value); } }

        [Filter("crosshair")]
        public bool? WeaponCrosshairEnabled { get { return _weaponCrosshairEnabled; } set { SetValue(ref _weaponCrosshairEnabled, value); } }

        private static readonly ILog Logger = LogManager.GetLogger("ServersFilterViewModel");
        /// <summary>
        /// Tokens of the current filter in the order they were parsed. Tokens added by Update go at
        /// the end. ToString prints this list.
        /// </summary>
        private readonly List<Pair> _currentFilter = new List<Pair>();

        /// <summary>
        /// Splits on whitespace runs followed by an even number of quotes up to the end, so spaces
        /// inside quotes do not split. `server:"My Server" joinable` gives two tokens.
        /// ExplicitCapture keeps the group out of Split's output.
        /// </summary>
        private static readonly Regex SplitRegex = new Regex(@"\s+(?=([^\""]*\""[^\""]*\"")*[^\""]*$)", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        /// <summary>
        /// Set while FromString assigns properties through reflection. While it is set, SetValue
        /// skips Update and the text rebuild.
        /// </summary>
        bool _disableUpdate;
        private bool? _battlEye;
        private int? _customPing;
        private GameType? _gameType;
        private bool _hideEmptyServers;
        private bool _hideFullServers;
        private bool _hideMonetizedServers;
        private bool _hidePasswordedServers;
        private string _mapName;
        private int? _maxPlayers;
        private int? _minPlayers;
        private string _missionName;
        private int? _ping;
        private string _serverName;
        private bool _showOfficialServersOnly;
        private bool _showOnlyServersCanConnect;
        private string _filterText;
        private Difficulty? _difficulty;
        private AiLevel? _aiLevel;
        private HelicopterFlightModel? _helicoperFlightModel;
        private bool? _thirdPersonCameraEnabled;
        private bool? _weaponCrosshairEnabled;

        /// <summary>
        /// Maps filter names to their properties, with case-insensitive lookup, so "MAP:x" matches
        /// "map". It is static and filled once by the type initializer.
        /// </summary>
        private static readonly IDictionary<string, MetadataRow> Metadata = new Dictionary<string, MetadataRow>(StringComparer.InvariantCultureIgnoreCase);
        
        public ServersFilterViewModel() {
        }

        /// <summary>
        /// Reflected facts for one filter property. DefaultValue is what the parse and Reset
        /// restore.
        /// </summary>
        class MetadataRow {
            public object DefaultValue { get; set; }
            public PropertyInfo PropertyInfo { get; set;}
            public bool IsFlag { get; set; }
        }

        /// <summary>
        /// Collects every public instance property that carries a Filter attribute.
        /// </summary>
        static ServersFilterViewModel() {
            var z = typeof(ServersFilterViewModel);
            var items = from t in z.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        let filterAttribute = t.GetCustomAttribute<FilterAttribute>()
                        let defaultAttribute = t.GetCustomAttribute<DefaultValueAttribute>()
                        let flagAttribute = t.GetCustomAttribute<FlagAttribute>()
                        where filterAttribute != null
                        select new { PropertyInfo = t, FilterAttribute = filterAttribute, 
                            DefaultValueAttribute = defaultAttribute, FlagAttribute = flagAttribute };

            foreach (var item in items) {
                // A Flag attribute on a property that is not a plain bool is ignored, and the
                // property is parsed as a valued key.
                var metaItem = new MetadataRow {PropertyInfo = item.PropertyInfo, IsFlag = item.PropertyInfo.PropertyType == typeof(bool) && item.FlagAttribute != null};
                if (item.DefaultValueAttribute != null) {
                    metaItem.DefaultValue = item.DefaultValueAttribute.Value;
                } else if (metaItem.PropertyInfo.PropertyType.IsValueType) {
                    metaItem.DefaultValue = Activator.CreateInstance(metaItem.PropertyInfo.PropertyType);
                }
                // Two properties with the same filter name would make Add throw, and the type
                // initializer would fail.
                Metadata.Add(item.FilterAttribute.Name, metaItem);
            }
        }

        /// <summary>
        /// One token of the filter. HasValue is false when the token had no colon, and ToString
        /// then prints only the key.
        /// </summary>
        class Pair : IPair {
            public string Key { get; set; }
            public string Value { get; set; }
            public bool HasValue { get; set;}

            public Pair(string key) {
                Key = key;
                HasValue = false;
            }

            public Pair(string key, [CanBeNull] string value) {
                Key = key;
                Value = value;
                HasValue = value != null;
            }

            public override string ToString() {
                if (!HasValue) {
                    return Key;
                }
                return Key + ":" + QuoteValue(Value);
            }

            /// <summary>
            /// Only a space triggers quoting, so `server:My Server` becomes `server:"My Server"`.
            /// </summary>
            private string QuoteValue(string value) {
                if (value.IndexOf(' ') > -1) {
                    return "\"" + value + "\"";
                }
                return value;
            }
        }

        /// <summary>
        /// Rebuilds all filter state from text. An empty input splits into one empty token, which
        /// is stored as an empty unknown key and adds only whitespace to FreeText.
        /// </summary>
        public void FromString(string input) {
            try {
                _disableUpdate = true;

                // Leading whitespace yields an empty first token, which is handled like any
                // unknown key.
                var parts = SplitRegex.Split(input);
                FreeText = "";
                _currentFilter.Clear();

                // Each tagged property is reset first, so keys missing from the input fall back to
                // their defaults.
                foreach (var item in Metadata) {
                    item.Value.PropertyInfo.SetValue(this, item.Value.DefaultValue);
                }

                foreach (var part in parts) {
                    // The limit of 2 splits at the first colon only. `mission:a:b` gives key
                    // `mission` and value `a:b`.
                    var parts2 = part.Split(new []{':'}, 2);
                    var key = parts2[0];

                    var hasSomething = parts2.Length > 1;
                    // Quotes are trimmed only at the ends of the value. A token with no colon has
                    // a null value.
                    var value = hasSomething ? parts2[1].Trim('\"') : null;

                    if (Metadata.ContainsKey(key)) {
                        var metaItem = Metadata[key];
                        if (metaItem.IsFlag) {
                            metaItem.PropertyInfo.SetValue(this, true);
                            _currentFilter.Add(new Pair(key));
                        } else {
                            var tc = GetTypeConverter(metaItem);
                            try {
                                metaItem.PropertyInfo.SetValue(this, tc.ConvertFromString(value));
                            } catch (Exception ex) {
                                // An unconvertible value leaves the property at its default.
                                Logger.Warn("Cannot convert filter value for key " + key, ex);
                            }
                            // The raw value is kept even when conversion failed, so the text
                            // round-trips as typed.
                            _currentFilter.Add(new Pair(key, value));
                        }

                    } else {
                        // Unknown keys stay in the token list, but only the key text goes to
                        // FreeText. For `foo:bar`, FreeText gets "foo".
                        _currentFilter.Add(new Pair(key, value));
                        FreeText += " " + key;
                    }
                }
            } finally {
                // Runs even if parsing throws, so the flag is always cleared and listeners are
                // still notified.
                FreeText = (FreeText ?? "").Trim();
                _disableUpdate = false;
                NotifyPropertyChanged("FreeText");
                FilterStringUpdated.Raise(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Plain and nullable bools get dedicated converters. Every other type uses the standard
        /// TypeDescriptor converter, such as EnumConverter or NullableConverter.
        /// </summary>
        private static TypeConverter GetTypeConverter(MetadataRow mi) {
            TypeConverter tc;
            if (mi.PropertyInfo.PropertyType == typeof (bool)) {
                tc = new SpecialBooleanConverter();
            } else if (mi.PropertyInfo.PropertyType == typeof(bool?)) {
                tc = new SpecialNullableBooleanConverter();
            } else {
                tc = TypeDescriptor.GetConverter(mi.PropertyInfo.PropertyType);
            }
            return tc;
        }

        /// <summary>
        /// Syncs the token list to the property values. With cleanup, keys whose property is back
        /// at its default are dropped. Without it, they keep their old text.
        /// </summary>
        public void Update(bool cleanup=false) {
            foreach (var metaItem in Metadata) {
                // Only the first token with a matching key is synced.
                var key = _currentFilter.FirstOrDefault(t => String.Equals(t.Key, metaItem.Key, StringComparison.InvariantCultureIgnoreCase));
                var value = metaItem.Value.PropertyInfo.GetValue(this, null);
                if (key != null) {
                    // key exists in filter, must sync value
                    if (metaItem.Value.IsFlag && value is bool) {
                        if (!(bool)value) {
                            // flag is cleared, removing from filter
                            _currentFilter.Remove(key);
                        }
                    } else {
                        // Values are compared boxed with Equals, so null matches a nullable
                        // default, but an empty string does not match a null string default.
                        if (!Equals(value, metaItem.Value.DefaultValue)) {
                            var converter = GetTypeConverter(metaItem.Value);
                            key.Value = converter.ConvertToString(value);
                        } else if (cleanup) {
                            // default value, removing from filter, if needed
                            _currentFilter.Remove(key);
                        }
                    }
                } else {
                    // key does not exist in filter, must sync if needed
                    if (!Equals(value, metaItem.Value.DefaultValue)) {
                        // value is not default, adding to filter
                        var converter = GetTypeConverter(metaItem.Value);
                        // A flag that turned true is added here with its converted text, but Form
                        // prints only its key. A null conversion result makes a key-only Pair.
                        _currentFilter.Add(new Pair(metaItem.Key, converter.ConvertToString(value)));
                    }
                }
            }
        }

        interface IPair {
            string Key { get; set; }
            string ToString();
        }

        /// <summary>
        /// Output order follows _currentFilter, so reparsing keeps the user's token order.
        /// </summary>
        public override string ToString() {
            return string.Join(" ", _currentFilter.Select(Form));
        }

        /// <summary>
        /// Flags print as their bare key whatever value the Pair holds. Unknown keys keep any value
        /// they had.
        /// </summary>
        private string Form(Pair arg) {
            if (Metadata.ContainsKey(arg.Key)) {
                var metaItem = Metadata[arg.Key];
                if (metaItem.IsFlag) {
                    return arg.Key;
                } else {
                    return arg.ToString();
                }
            } else {
                return arg.ToString();
            }
        }

        /// <summary>
        /// A true result means the base setter reported a change. For example, setting
        /// HideFullServers on an empty filter adds `nofull`, and the text becomes "nofull". The
        /// FilterText setter then parses that text back into the properties.
        /// </summary>
        protected override bool SetValue<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            if (_disableUpdate) {
                return base.SetValue(ref field, value, propertyName);
            }
            var res = base.SetValue(ref field, value, propertyName);
            if (res) {
                Update(true);
                FilterText = ToString();
            }
            return res;
        }

        /// <summary>
        /// Raises a FilterText notification along with the event, so bound text fields refresh.
        /// </summary>
        protected virtual void OnFilterStringUpdated() {
            NotifyPropertyChanged("FilterText");
            var handler = FilterStringUpdated;
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Each assignment goes through the property setters with `_disableUpdate` cleared, so
        /// every changed property rebuilds the text once before the final clear.
        /// </summary>
        public void Reset() {
            foreach (var item in Metadata) {
                item.Value.PropertyInfo.SetValue(this, item.Value.DefaultValue);
            }
            // Parsing the empty string clears the token list and FreeText, then notifies
            // listeners.
            FilterText = "";
        }
    }
}
