/*
 * Drives the dashboard banner rotation. It builds a fixed set of banners, each with an optional
 * list of DLC app ids, and hides a banner once any of its ids is subscribed. PreInitialize uses
 * the subscribed ids cached in Misc.json in the app data folder, so a filtered list can show
 * before Steam is queried. Initialize then asks Steam directly, rebuilds and saves that cache, and
 * replaces the shown banners. Both pick the current banner by weighted random choice, and
 * OpenCurrentBanner opens the current banner's target URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Input;
using log4net;
using Newtonsoft.Json;
using SharedResources;
using Utils;

namespace Launcher.ViewModels.Shell.Banners
{
    internal class BannersViewModel
    {
        #region [Fields]

        private const string CacheFileName = "Misc.json";
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        private readonly IList<BannerViewModel> _allBanners;
        private readonly IKnownPathsService _knownPathService;
        private readonly Steam.ILauncherSteamFacade _steamFacade;
        /// <summary>
        /// The seed is the millisecond part of the current time, so it is a value from 0 to 999.
        /// </summary>
        private readonly RandomSelector _randomSelector = new RandomSelector(DateTime.Now.Millisecond);

        /// <summary>
        /// Starts empty so filtering and Save work even when no cache file exists; Preload may
        /// replace it.
        /// </summary>
        private MiscData _miscCacheData = new MiscData();
        
        #endregion

        #region [Properties]

        public ObservableCollection<BannerViewModel> Banners { get; private set; }

        public ICommand OpenCurrentBanner { get; private set; }

        public ICollectionView BannersView { get; private set; }

        #endregion

        #region [Ctor]

        public BannersViewModel(Steam.ILauncherSteamFacade steamFacade, IKnownPathsService knownPathService)
        {
            _steamFacade = steamFacade;
            _knownPathService = knownPathService;

            // Kept as the unfiltered source list; Banners only ever receives subsets of these same
            // instances.
            _allBanners = BuildDefaultBannersList().ToList();

            Banners = new ObservableCollection<BannerViewModel>(_allBanners);

            BannersView = CollectionViewSource.GetDefaultView(Banners);

            OpenCurrentBanner = new RelayCommand(
                () =>
                    {
                        // Does nothing when the view has no current item.
                        var banner = BannersView.CurrentItem as BannerViewModel;

                        if (banner != null)
                            LauncherWebBrowserHelper.Default.TryOpenUrl(banner.TargetUrl, "[Banner]", "Dashboard", "Banner");
                    });
        }

        #endregion

        #region [Public Methods]

        /// <summary>
        /// Must run before Initialize so that the cached ids are loaded; any cache from an earlier
        /// run is read here through Preload.
        /// </summary>
        public void PreInitialize()
        {
            Preload();
            var firstBanners = new List<BannerViewModel>();
            // With no cache or no cached ids, the filter is skipped and the fallback below shows
            // every banner.
            if (_miscCacheData != null && _miscCacheData.SubscribedAppIds != null && _miscCacheData.SubscribedAppIds.Count > 0)
            {
                foreach (var b in _allBanners)
                    if (b.ForDlc == null || b.ForDlc.Length == 0)
                        firstBanners.Add(b);
                    else if (!_miscCacheData.SubscribedAppIds.Intersect(b.ForDlc.Select(t => (uint)t)).Any())
                        firstBanners.Add(b);
            }

            // If filtering hid every banner, all banners are shown rather than an empty rotation.
            if (firstBanners.Count == 0)
                firstBanners.AddRange(_allBanners);

            // This can only be reached when the built-in list itself is empty.
            if (firstBanners.Count == 0)
                return;
            
            Banners.SetRange(firstBanners);

            // Every banner in the filtered list is a candidate, weighted by its Weight.
            var newActive = _randomSelector.SelectRandom(firstBanners.ToDictionary(t => (object) t, t => t.Weight));
            BannersView.MoveCurrentTo(newActive);
        }

        /// <summary>
        /// A missing file leaves the current data in place, and a read or parse error is logged and
        /// also leaves it unchanged.
        /// </summary>
        public void Preload()
        {
            try
            {
                string cacheFile = GetCacheFilePath();
                if (File.Exists(cacheFile))
                    _miscCacheData = JsonConvert.DeserializeObject<MiscData>(File.ReadAllText(cacheFile));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Writes the same path that GetCacheFilePath builds; failures are logged, and the
        /// in-memory data is kept.
        /// </summary>
        private void Save()
        {
            try
            {
                var path = Path.Combine(_knownPathService.AppDataFolderPath, CacheFileName);
                var data = JsonConvert.SerializeObject(_miscCacheData);
                File.WriteAllText(path, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private string GetCacheFilePath()
        {
            return Path.Combine(_knownPathService.AppDataFolderPath, CacheFileName);
        }

        /// <summary>
        /// Needs Steam to be both online and running; otherwise all banners are shown and the cache
        /// is neither read nor written.
        /// </summary>
        public void Initialize()
        {
            var availableBanners = new List<BannerViewModel>();
            bool steamClientIsRunning = _steamFacade.IsOnline && _steamFacade.IsSteamClientRunning;
            
            if (steamClientIsRunning)
            {
                try
                {
                    foreach (var b in _allBanners)
                        if (b.ForDlc == null || b.ForDlc.Length == 0)
                            availableBanners.Add(b);
                        else if (!b.ForDlc.Any(t => _steamFacade.IsAppSubscribed((uint) t)))
                            availableBanners.Add(b);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    // If any subscription check throws, the filter is abandoned and every banner
                    // is shown.
                    availableBanners = _allBanners.ToList();
                }

                try
                {
                    // The cache is cleared before refilling so ids no longer subscribed do not
                    // linger; only ids defined in SteamDlcAppIds are recorded.
                    _miscCacheData.SubscribedAppIds.Clear();
                    foreach (Steam.SteamDlcAppIds dlcApp in Enum.GetValues(typeof(Steam.SteamDlcAppIds)).Cast<Steam.SteamDlcAppIds>())
                        if (_steamFacade.IsAppSubscribed((uint)dlcApp))
                            _miscCacheData.SubscribedAppIds.Add((uint)dlcApp);
                    Save();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            else
                availableBanners = _allBanners.ToList();

            // Replaces the rotation with the allowed banners, and changes the current banner only
            // when it is no longer allowed. This avoids replacing a banner the player is already
            // looking at.
            var currentBanner = BannersView.CurrentItem;
            if (availableBanners.Any())
            {
                Banners.SetRange(availableBanners);

                // Contains compares by reference, which matches because both lists hold the same
                // instances from _allBanners.
                if (availableBanners.Contains(currentBanner))
                    BannersView.MoveCurrentTo(currentBanner);
                else
                {
                    var newActive = _randomSelector.SelectRandom(availableBanners.ToDictionary(t => (object)t, t => t.Weight));
                    BannersView.MoveCurrentTo(newActive);
                }
            }
        }

        #endregion

        #region [Private Methods]

        /// <summary>
        /// The images are loaded as pack URIs from this assembly, each banner weighs 100 so the
        /// random pick is uniform, and banners without ForDlc are never filtered.
        /// </summary>
        private static IEnumerable<BannerViewModel> BuildDefaultBannersList()
        {
            return
                new[]
                    {
                        new BannerViewModel
                            {
                                TopLayerLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/1_apex/overlay_left.png").ToString(),
                                TopLayerRight = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/1_apex/overlay_right.png").ToString(),
                                BackgroundLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/1_apex/background_left.jpg").ToString(),
                                TargetUrl = "https://www.game.example/apex",
                                Weight = 100,
                                ForDlc = new[]{ 395180 }
                            },
                        new BannerViewModel
                            {
                                // http://steamcommunity.com/workshop/browse/?appid=107410&requiredtags[]=Mod
                                TopLayerLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/2_workshop/overlay_left.png").ToString(),
                                TopLayerRight = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/2_workshop/overlay_right.png").ToString(),
                                BackgroundLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/2_workshop/background_left.jpg").ToString(),
                                TargetUrl = "http://steamcommunity.com/workshop/browse/?appid=107410&requiredtags[]=Mod",
                                Weight = 100
                            },
                        new BannerViewModel
                            {
                                TopLayerLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/3_jets/overlay_left.png").ToString(),
                                TopLayerRight = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/3_jets/overlay_right.png").ToString(),
                                BackgroundLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/3_jets/background_left.jpg").ToString(),
                                TargetUrl = "https://www.game.example/dlc/jets",
                                Weight = 100,
                                ForDlc = new []{ 
                                              601670,
                                              612480
                                        }
                            },
                        new BannerViewModel
                            {
                                TopLayerLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/6_low/overlay_left.png").ToString(),
                                TopLayerRight = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/6_low/overlay_right.png").ToString(),
                                BackgroundLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/6_low/background_left.jpg").ToString(),
                                TargetUrl = "https://www.game.example/dlc/lawsofwar",
                                Weight = 100,
                                ForDlc = new [] { 
                                              571710,
                                              612480
                                        }
                            },
                        new BannerViewModel
                            {
                                TopLayerLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/7_heli/overlay_left.png").ToString(),
                                TopLayerRight = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/7_heli/overlay_right.png").ToString(),
                                BackgroundLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/7_heli/background_left.jpg").ToString(),
                                TargetUrl = "https://www.game.example/dlc/helicopters",
                                Weight = 100,
                                ForDlc = new[]{
                                              304380,
                                              304400
                                        }
                            },
                        new BannerViewModel
                            {
                                TopLayerLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/8_mark/overlay_left.png").ToString(),
                                TopLayerRight = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/8_mark/overlay_right.png").ToString(),
                                BackgroundLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/8_mark/background_left.jpg").ToString(),
                                TargetUrl = "https://www.game.example/dlc/marksmen",
                                Weight = 100,
                                ForDlc = new [] {
                                              332350,
                                              304400
                                              }
                            },
                        new BannerViewModel
                            {
                                TopLayerLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/9_mops/overlay_left.png").ToString(),
                                TopLayerRight = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/9_mops/overlay_right.png").ToString(),
                                BackgroundLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/9_mops/background_left.jpg").ToString(),
                                TargetUrl = "http://smarturl.it/A3xAMO",
                                Weight = 100
                            },
                        new BannerViewModel
                            {
                                TopLayerLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/10_mops/overlay_left.png").ToString(),
                                TopLayerRight = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/10_mops/overlay_right.png").ToString(),
                                BackgroundLeft = GetAssemblyImageUrl("/Themes/DefaultStyle/Images/Banners/10_mops/background_left.jpg").ToString(),
                                TargetUrl = "http://smarturl.it/A3xAMO",
                                Weight = 100
                            }
                    };
        }

        private static Uri GetAssemblyImageUrl(string path)
        {
            const string relativePictureUrlFormat = "pack://application:,,,/{0};component{1}";
            return new Uri(string.Format(relativePictureUrlFormat, Assembly.GetExecutingAssembly().GetName().Name, path), UriKind.Absolute);
        }
        
        #endregion

        #region [Base Classes]

        /// <summary>
        /// Picks a key with probability proportional to its integer weight.
        /// </summary>
        internal class RandomSelector
        {
            #region Import

            private readonly Random _rng;
            #endregion

            #region Constructor

            public RandomSelector()
            {
                _rng = new Random();
            }

            public RandomSelector(int seed)
            {
                _rng = new Random(seed);
            }

            #endregion

            #region Operations

            public object SelectRandom(IDictionary<object, int> values)
            {
                int sum = values.Sum(value => value.Value);
                // The draw falls in [0, sum); with three weights of 100 the sum is 300, and a draw
                // of 150 lands in the second key's range [100, 200).
                int rnd = _rng.Next(sum);
                int currentSum = 0;
                foreach (var value in values)
                {
                    // Each key owns the half-open range from its running total up to that total
                    // plus its weight, so a key with weight 0 is never chosen here.
                    if (rnd >= currentSum && rnd < currentSum + value.Value)
                        return value.Key;
                    currentSum += value.Value;
                }

                return values.LastOrDefault();
            }
            #endregion
        }

        /// <summary>
        /// The serialized shape of Misc.json: the list of subscribed DLC app ids, created empty by
        /// the constructor.
        /// </summary>
        internal class MiscData
        {
            public List<uint> SubscribedAppIds { get; private set; }
            
            public MiscData()
            {
                SubscribedAppIds = new List<uint>();
            }
        }

        #endregion
    }

    /// <summary>
    /// Describes one banner: image layers, the URL it opens, its relative weight in the random
    /// pick, and the DLC app ids that hide it once subscribed.
    /// </summary>
    public class BannerViewModel
    {
        public string TopLayerLeft { get; set; }

        public string TopLayerRight { get; set; }

        public string TopLayerCenter { get; set; }

        public string BackgroundLeft { get; set; }

        public string BackgroundRight { get; set; }

        public string BackgroundCenter { get; set; }

        /// <summary>
        /// Created empty by the constructor and exposed with a private setter, so callers add to
        /// this set rather than replace it.
        /// </summary>
        public ISet<IBannerRule> Rules { get; private set; }

        public string TargetUrl { get; set; }

        public int Weight { get; set; }

        /// <summary>
        /// Kept as int and cast to uint when compared with Steam app ids; null or empty means the
        /// banner is always eligible.
        /// </summary>
        public int[] ForDlc { get; set; }

        public BannerViewModel()
        {
            Rules = new HashSet<IBannerRule>();
        }

    }
}
