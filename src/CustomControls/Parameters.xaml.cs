/*
 * Builds the game's launch command line from the Parameter objects stored in this control's
 * resources. It also fills two lists for the page: memory-allocator DLLs found in the game folder
 * and a fixed set of worlds. Both lists are rebuilt each time the control is loaded. A Ctrl+F or
 * Ctrl+E shortcut on the main window, along with focus and mouse handlers on the templated filter
 * box, moves keyboard focus into that box and selects its text. ToString joins every used
 * parameter with spaces, and the command-line provider methods return that same text whatever
 * platform is asked for.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Launcher;
using Launcher.Controls;
using Launcher.ViewModels;
using log4net;
using Utils;

namespace CustomControls {
    /// <summary>
    /// Interaction logic for Parameters.xaml
    /// </summary>
    public partial class Parameters : ILegacyGameParametersProvider {
        /// <summary>
        /// Found by name in the applied template. It stays null if the template has no FilterBox
        /// called "FilterRight", and the shortcut and focus handlers then do nothing.
        /// </summary>
        private FilterBox _filterBox;

        /// <summary>
        /// Key is the DLL file name without extension, value is the display text; after a
        /// successful reload the "system" entry comes first.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, string>> MallocDlls { get; private set; }
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public ObservableCollection<KeyValuePair<string, string>> Worlds { get; private set; }

        /// <summary>
        /// Maps known allocator file names, ignoring case, to display text; the text is produced by
        /// invoking the stored function at lookup time.
        /// </summary>
        private static readonly IDictionary<string, Func<string>> DefaultAllocators = new Dictionary<string, Func<string>>(StringComparer.InvariantCultureIgnoreCase) {
            {"tbb3malloc_bi", () => "Intel TBB 3 allocator (tbb3malloc_bi)"},
            {"tbb4malloc_bi", () => "Intel TBB 4 allocator (tbb4malloc_bi) (Default)"},
            {"jemalloc_bi", () => "JEMalloc allocator (jemalloc_bi)"},
            {"tcmalloc_bi", () => "TCMalloc allocator (tcmalloc_bi)"},
            {"nedmalloc_bi", () => "NedMalloc allocator (nedmalloc_bi)"},
        };


        public Parameters() {
            InitializeComponent();
            MallocDlls = new ObservableCollection<KeyValuePair<string, string>>();
            Worlds = new ObservableCollection<KeyValuePair<string, string>>();

            // The handler is attached to the main window rather than to this control, so the
            // shortcut works wherever focus is; OnKeyDown checks IsVisible so it only acts while
            // this page is shown.
            if (Application.Current != null && Application.Current.MainWindow != null) {
                Application.Current.MainWindow.KeyDown += OnKeyDown;
            }

            // Filling is deferred to Loaded because ReloadMallocs reads the game folder from
            // DataContext.
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs) {
            ReloadMallocs();
            ReloadWorlds();
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            _filterBox = Template.FindName("FilterRight", this) as FilterBox;

            if (_filterBox != null) {
                _filterBox.GotKeyboardFocus += FilterBoxOnGotFocus;
                _filterBox.PreviewMouseLeftButtonDown += SelectivelyIgnoreMouseButton;
            }

        }

        private void OnKeyDown(object sender, KeyEventArgs e) {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
                if (e.Key == Key.F || e.Key == Key.E) {
                    if (IsVisible && _filterBox != null && _filterBox.IsVisible) {
                        _filterBox.Focus();
                        _filterBox.SelectAll();
                    }
                }
            }
        }


        private void FilterBoxOnGotFocus(object sender, RoutedEventArgs e) {
            FilterBox filterbox = sender as FilterBox;
            if (filterbox != null) {
                filterbox.SelectAll();
            }
        }

        /// <summary>
        /// A click on an unfocused filter box is swallowed and turned into a focus call, so the
        /// select-all done on focus is not undone by the click placing the caret.
        /// </summary>
        private void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e) {
            FilterBox filterbox = sender as FilterBox;
            if (filterbox != null) {
                if (!filterbox.IsKeyboardFocusWithin) {
                    e.Handled = true;
                    filterbox.Focus();
                }
            }
        }

        private void ReloadWorlds() {
            try {
                Worlds.Clear();
                Worlds.Add(new KeyValuePair<string, string>("stratis", "Stratis Island"));
                Worlds.Add(new KeyValuePair<string, string>("altis", "Altis Island"));
                Worlds.Add(new KeyValuePair<string, string>("VR", "Virtual Reality"));
                Worlds.Add(new KeyValuePair<string, string>("empty", "Empty world"));
            } catch (Exception e) {
                Logger.Warn(e);
            }
        }

        private void ReloadMallocs() {
            try {
                // A DataContext that is not a LauncherViewModel throws here; the catch logs it,
                // and the list keeps its previous contents because Clear has not run yet.
                string gameFolder = ((LauncherViewModel)DataContext).GameFolder;
                string mallocsFolder = Path.Combine(gameFolder, "dll");
                MallocDlls.Clear();
                MallocDlls.Add(new KeyValuePair<string, string>("system", "Windows allocator (system)"));
                if (Directory.Exists(mallocsFolder)) {
                    // Only top-level .dll files are taken, and names ending in "_x64" in any case
                    // are skipped, e.g. "jemalloc_bi_x64.dll" is dropped while "jemalloc_bi.dll"
                    // is kept.
                    var files = from t in Directory.GetFiles(mallocsFolder, "*.dll", SearchOption.TopDirectoryOnly)
                                where !Path.GetFileNameWithoutExtension(t).EndsWith("_x64", StringComparison.InvariantCultureIgnoreCase)
                                select new KeyValuePair<string, string>(Path.GetFileNameWithoutExtension(t), GetMallocDisplayName(t));
                    // Found DLLs are ordered by display text, not file name, and placed after the
                    // "system" entry.
                    MallocDlls.AddRange(from t in files orderby t.Value select t);
                }
            } catch (Exception e) {
                Logger.Warn(e);
            }
        }

        private static string GetMallocDisplayName(string filename) {
            string shortName = Path.GetFileNameWithoutExtension(filename);
            // Unknown names fall back to the bare file name, so "custom.dll" is shown as "custom".
            return !DefaultAllocators.ContainsKey(shortName) ? shortName : DefaultAllocators[shortName]();
        }

        /// <summary>
        /// Lets the control be used wherever a string is expected, yielding the same joined
        /// command-line text as ToString.
        /// </summary>
        public static implicit operator string(Parameters par) {
            return par.ToString();
        }


        public override string ToString() {
            try {
                // Only Parameter values among this control's resources are used, in the
                // dictionary's enumeration order; identical strings appear once. Any exception
                // makes the whole result an empty string.
                var valstr = Resources.Values.OfType<Parameter>().Where(Filter).Select(t => t.ToString()).Distinct();
                return string.Join(" ", valstr);
            } catch (Exception) {
                return "";
            }
        }

        /// <summary>
        /// Keeps a parameter only when it is non-null and marked IsUsed.
        /// </summary>
        private static bool Filter(Parameter parameter) {
            if (parameter == null) return false;                
            if (!parameter.IsUsed) return false;

            return true;
        }

        /// <summary>
        /// The parameters here are the same on every platform.
        /// </summary>
        public string GetCommandLine(GamePlatform platform) {
            return ToString();
        }

        /// <summary>
        /// The stored platform, as the parameters page reads it: "win32" or a 32-bit OS means
        /// 32-bit.
        /// </summary>
        public GamePlatform GetCurrentPlatform() {
            // For example, a stored "win64" on a 32-bit OS still yields Windows32; only a
            // non-"win32" setting on a 64-bit OS yields Windows64.
            return Launcher.Properties.Settings.Default.Platform == "win32" || !Environment.Is64BitOperatingSystem ? GamePlatform.Windows32 : GamePlatform.Windows64;
        }


    }
}
