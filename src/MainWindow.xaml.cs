/*
 * Builds and runs the launcher's main shell window: it shows the optional safe-mode prompts,
 * creates the launcher view model with its services, makes it the DataContext and forwards window
 * events, drag-and-drop data and title-bar clicks to it. Construction runs PreInit before the XAML
 * is loaded, Window_Initialized calls Init, and the Loaded handler awaits ViewLoadedAsync before
 * it wires taskbar progress, drop handling and load statistics. OnApplyTemplate finds the
 * navigation panel and two marker elements and gives each marker a one-keyframe storyboard.
 * AnimateMainNavigationSliders later retargets those storyboards whenever the hover or the active
 * page changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shell;
using System.Windows.Threading;
using Launcher.Controls;
using Launcher.News;
using Launcher.Properties;
using Launcher.Statistics.Events;
using Microsoft.Win32;
using SharedResources;
using H.NotifyIcon;
using Utils;
using Utils.IO;
using Utils.Messaging;

namespace Launcher
{
	using Launcher.ViewModels;

    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    [TemplatePart(Name = TitleBarPartName, Type = typeof(TitleBar))]
    [TemplatePart(Name = PermanentMenuSliderPartName, Type = typeof (FrameworkElement))]
    [TemplatePart(Name = HoverMenuSliderPartName, Type = typeof(FrameworkElement))]
    public partial class MainWindow : ResizeableWindowBase
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("ShellWindow");

        /// <summary>
        /// These names must match the TemplatePart attributes and the template. If a part is
        /// missing, GetTemplateChild returns null, the matching field stays null and the marker
        /// animation is skipped.
        /// </summary>
        private const string TitleBarPartName = "PART_TitleBar";
        private const string PermanentMenuSliderPartName = "PART_PermanentMenuSlider";
        private const string HoverMenuSliderPartName = "PART_HoverMenuSlider";
		/// <summary>
		/// Created once in the constructor and also used as the DataContext. Nearly every handler
		/// below forwards its work to this object.
		/// </summary>
		private readonly ILauncherViewModel _launcherViewModel;
		/// <summary>
		/// Created in the Loaded handler. It fires once, about five seconds later, because Callback
		/// stops it after the first tick.
		/// </summary>
		private DispatcherTimer _minimizeWorkingSetDelayedExecutionTimer;
        /// <summary>
        /// Taken from the window resources in Window_Initialized and collapsed at once.
        /// HandleTrayIconWindowStateChange shows it only while the window is minimized with
        /// MinimizeToTray on.
        /// </summary>
        private TaskbarIcon _taskbarIcon;
        /// <summary>
        /// Filled in OnApplyTemplate and filled again on load. AnimateMainNavigationSliders
        /// searches it for the hovered button and the active button.
        /// </summary>
        private IEnumerable<MainNavButton> _navigationButtons;
        private TitleBar _titleBar;
        /// <summary>
        /// The permanent marker follows the active page and the hover marker follows the mouse.
        /// Each marker has its own storyboard, and that storyboard holds exactly one spline
        /// keyframe that is retargeted on every move.
        /// </summary>
        private FrameworkElement _permanentSelectedPageMarker;
        private FrameworkElement _hoverSelectedPageMarker;
        private Storyboard _permanentSelectedPageMarkerStoryboard;
        private Storyboard _hoverSelectedPageMarkerStoryboard;
        /// <summary>
        /// The template panel whose first child holds the navigation buttons. When the hover marker
        /// first appears, its position is measured relative to this panel.
        /// </summary>
        private Panel _navigationButtonPanel;

		/// <summary>
		/// Assigned at the end of the constructor, outside the try block. It only restores a window
		/// that is currently minimized, and Restore_Click calls it from the tray menu handler.
		/// </summary>
		public ICommand RestoreFromTray { get; private set; }

		public static readonly DependencyProperty BackgroundImageMarginProperty = D.Register<Thickness, MainWindow>("BackgroundImageMargin");

		public Thickness BackgroundImageMargin
		{
			get { return (Thickness)GetValue(BackgroundImageMarginProperty); }
			set { SetValue(BackgroundImageMarginProperty, value); }
		}

		/// <summary>
		/// Set to true right after InitializeComponent. No other code in this class changes it.
		/// </summary>
		public static readonly DependencyProperty IsWithoutContentProperty = D.Register<bool, MainWindow>("IsWithoutContent");

		public bool IsWithoutContent
		{
			get { return (bool)GetValue(IsWithoutContentProperty); }
			set { SetValue(IsWithoutContentProperty, value); }
		}

		/// <summary>
		/// Turned on by HandlePreviewDragEnter when the dragged data has a supported format. It is
		/// turned off on drag leave and at the start of every drop.
		/// </summary>
		public static readonly DependencyProperty ShowDropPadProperty = DependencyProperty.Register("ShowDropPad", typeof(bool),
			typeof(MainWindow), new PropertyMetadata(false));

		public bool ShowDropPad
		{
			get { return (bool)GetValue(ShowDropPadProperty); }
			set { SetValue(ShowDropPadProperty, value); }
		}

		public static readonly DependencyProperty ShowOverlayProperty = DependencyProperty.Register("ShowOverlay", typeof(bool),
			typeof(MainWindow), new PropertyMetadata(false));

		public bool ShowOverlay
		{
			get { return (bool)GetValue(ShowOverlayProperty); }
			set { SetValue(ShowOverlayProperty, value); }
		}

        /// <summary>
        /// Constructs the window in a fixed order: safe-mode prompts, view model creation, PreInit,
        /// event wiring, DataContext, InitializeComponent, then navigation setup. Any exception is
        /// logged as fatal and rethrown, so a failed construction still reaches the caller.
        /// </summary>
        public MainWindow([NotNull]InitArgs param)
        {
            Logger.Debug("Constructing shell window...");
            // This check must come before HandleSafeMode, which reads param.ForceSafeMode.
            if (param == null) throw new ArgumentNullException("param");

            // Runs before the view model is built, so any reset or hardware-acceleration choice is
            // already saved in Settings.Default when AppSettings wraps it below. The resulting
            // UserDebugMode value is also passed to the view model.
            HandleSafeMode(param);

            try
            {
                Logger.Debug("Initializing view model...");

                // Known paths are rooted at the directory of the entry executable.
                var knownPaths = new KnownPathsService(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));

                // The numbered debug lines act as checkpoints: the last one in the log before a
                // fatal entry shows which step failed.
                Logger.Debug("1");

                var gameLocator = new GameLocator(new GameLocatorSettingsFactory());

                Logger.Debug("2");

                // This one statistics facade is shared by the news view model and the launcher
                // view model.
                var statisticsFacade = new Launcher.Statistics.StatisticsFacade();

                // Each DispatcherContext is captured from the current dispatcher, which is the UI
                // thread's, because the constructor runs on it.
                _launcherViewModel = new LauncherViewModel
                (
                    param,
                    UserDebugMode,
                    Utils.Threading.DispatcherContext.FromCurrentDispatcher(),
                    new GameExecutor(gameLocator),
                    new ApplicationLocator(),
                    new ProfileLoader(Utils.Threading.DispatcherContext.FromCurrentDispatcher()),
                    new NewsViewModel(new NewsCacheRepository(knownPaths), new DefaultLauncherNewsClientFactory(), Utils.Threading.DispatcherContext.FromCurrentDispatcher(), statisticsFacade),
                    knownPaths,
                    new RenderFacade(),
                    new LauncherHardConfigProvider(),
                    gameLocator,
                    new AppSettings(Settings.Default, PresetSettings.Default),
                    new Mediator(),
                    statisticsFacade
                );
                Logger.Debug("3");
                _launcherViewModel.PreInit();
                // Requests may arrive from other threads, so minimize and unminimize are
                // marshalled onto the UI dispatcher with Invoke.
                _launcherViewModel.RequestMinimize += (sender, args) => Dispatcher.Invoke(() => WindowState = WindowState.Minimized);
						        _launcherViewModel.RequestUnminimize += (sender, args) => Dispatcher.Invoke(() =>
						        {
							        // The check leaves a normal or maximized window untouched when
							        // an unminimize is requested.
							        if (WindowState == WindowState.Minimized)
							        {
								        Unminimize();
							        }
						        });
				        _launcherViewModel.RequestClose += (sender, args) => Close();

                Logger.Debug("4");
                // DataContext is assigned before InitializeComponent, so the XAML bindings resolve
                // against the view model as soon as they are created.
                DataContext = _launcherViewModel;

                Logger.Debug("Initializing components...");

                InitializeComponent();

                IsWithoutContent = true;

                StateChanged += HandleWindowStateChanged;
                Closed += HandleWindowClosed;
                Loaded += HandleWindowLoaded;
                // Activated and Deactivated share one handler. It reads the application's current
                // IsActive, so the same code handles both transitions.
                Application.Current.Activated += HandleAppActivated;
                Application.Current.Deactivated += HandleAppActivated;

                // Any later change of MainViewMode re-runs the marker animation with no sender.
                // The markers then fall back to whichever button is under the mouse, or else to
                // the active button.
                _launcherViewModel.SetupNavigation();
                _launcherViewModel.PropertyChanged += (o, eventArgs) =>
                {
                    if (eventArgs.PropertyName == "MainViewMode")
                    {
                        AnimateMainNavigationSliders(null);
                    }
                };
            }
            catch (Exception e)
            {
                Logger.Fatal(e);
                Logger.Fatal(e.InnerException);
                throw;
            }

            RestoreFromTray = new RelayCommand(() =>
            {
                if (WindowState == WindowState.Minimized)
                {
                    Unminimize();
                }
            });
        }

        /// <summary>
        /// Copies the application-wide active flag into the view model. The null check covers any
        /// event that arrives while the view model is unset.
        /// </summary>
        private void HandleAppActivated(object sender, EventArgs e)
        {
            if (_launcherViewModel != null)
            {
                _launcherViewModel.IsAppActive = ((ApplicationBase)Application.Current).IsActive;
            }
        }

        /// <summary>
        /// Placement is kept in the MainWindowPlacement2 user setting, and SavePlacementSettings
        /// writes it back.
        /// </summary>
        protected override WindowPlacementData LoadPlacementSettings()
        {
            return Settings.Default.MainWindowPlacement2;
        }

        protected override void SavePlacementSettings(WindowPlacementData placementData)
        {
            // The settings are saved to disk before the base class handles the same data.
            Settings.Default.MainWindowPlacement2 = placementData;
            Settings.Default.Save();

            base.SavePlacementSettings(placementData);
        }

        /// <summary>
        /// Async void Loaded handler. Failures of the file-not-found, file-load and general kinds
        /// are reported in a system dialog, and the process then exits with a matching
        /// LauncherExitCodes value, so a failed load never leaves a half-initialized window open.
        /// </summary>
        private async void HandleWindowLoaded(object sender, RoutedEventArgs args)
        {
            Logger.Debug("Window loaded.");

            try
            {
                // Debug mode can also be entered here if Ctrl+Shift are held while the window
                // loads. It forces software rendering, a black background and the minimum window
                // size at position 100,100.
                if (UserDebugMode || (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) && Keyboard.Modifiers.HasFlag(ModifierKeys.Control)))
                {
                    UserDebugMode = true;
                    RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                    Background = Brushes.Black;
                    Top = 100;
                    Left = 100;
                    Width = MinWidth;
                    Height = MinHeight;
                }

                // The buttons are collected again once the visual tree is loaded. Each
                // subscription is removed before it is added, so a button already wired by
                // OnApplyTemplate does not get the same event twice. MouseDown is added here as
                // well.
                _navigationButtons = GetMainNavigationButtons(_navigationButtonPanel).ToList();

                foreach (var button in _navigationButtons)
                {
                    button.MouseEnter -= ButtonOnMouseEnter;
                    button.MouseLeave -= ButtonOnMouseEnter;
                    button.MouseDown -= ButtonOnMouseEnter;
                    button.MouseEnter += ButtonOnMouseEnter;
                    button.MouseLeave += ButtonOnMouseEnter;
                    button.MouseDown += ButtonOnMouseEnter;
                }

                // ConfigureAwait(true) resumes on the UI thread. The code after it touches
                // TaskbarItemInfo, window properties and the drag events, which all need that
                // thread.
                await _launcherViewModel.ViewLoadedAsync().ConfigureAwait(true);

                // The taskbar progress and overlay are set up only when the COM probe in
                // TaskBarItemSafeToUse succeeded.
                if (TaskBarItemSafeToUse)
                {
                    TaskbarItemInfo = new TaskbarItemInfo();
                    _launcherViewModel.MainProgressBarViewModel.PropertyChanged += (o, eventArgs) =>
                    {
                        // CurrentProgress is divided by 100 to get the fraction that ProgressValue
                        // expects. For example, 45 becomes 0.45 and shows a Normal progress bar,
                        // while 0 sets the state to None and hides the bar.
                        var percent = _launcherViewModel.MainProgressBarViewModel.CurrentProgress / 100.0;
                        if (percent > 0 && percent < 100)
                        {
                            TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Normal;
                        }
                        else
                        {
                            TaskbarItemInfo.ProgressState = TaskbarItemProgressState.None;
                        }
                        TaskbarItemInfo.ProgressValue = percent;
                        // The overlay icon changes only when SummaryStatusKind is the property
                        // that changed. Busy, Corrupted and Waiting map to bitmap resources of the
                        // window, and every other kind removes the overlay.
                        if (eventArgs.PropertyName == "SummaryStatusKind")
                        {
                            switch (_launcherViewModel.MainProgressBarViewModel.SummaryStatusKind)
                            {
                                case MainProgressBarViewModel.StatusKind.Busy:
                                    var img = (BitmapImage) Resources["BusyIcon"];
                                    TaskbarItemInfo.Overlay = img;
                                    break;
                                case MainProgressBarViewModel.StatusKind.Corrupted:
                                    var img1 = (BitmapImage) Resources["CorruptedIcon"];
                                    TaskbarItemInfo.Overlay = img1;
                                    break;
                                case MainProgressBarViewModel.StatusKind.Waiting:
                                    var img2 = (BitmapImage) Resources["QueuedIcon"];
                                    TaskbarItemInfo.Overlay = img2;
                                    break;
                                default:
                                    TaskbarItemInfo.Overlay = null;
                                    break;
                            }
                        }
                    };
                }

                // This DispatcherTimer constructor overload starts the timer immediately, at
                // background priority. Callback then trims the working set once, about five
                // seconds after load.
                _minimizeWorkingSetDelayedExecutionTimer = new DispatcherTimer(TimeSpan.FromSeconds(5), DispatcherPriority.Background, Callback, Dispatcher.CurrentDispatcher);
                // The drag-and-drop handlers are attached only after the view model has finished
                // loading.
                Drop += HandleDrop;
                PreviewDragEnter += HandlePreviewDragEnter;
                PreviewDragLeave += (sender, eventArgs) => ShowDropPad = false;

                // The statistics event has its own try block, so any failure there is only a
                // warning and never reaches the fatal handlers below.
                try
                {
                    if (_launcherViewModel.Statistics != null)
                    {
                        var startParent = "";
                        // If there is no parent process, the parent name stays an empty string.
                        if (ParentProcessUtilities.GetParentProcess() != null)
                            startParent = ParentProcessUtilities.GetParentProcess().ProcessName ?? "";

                        // ToString("G") sends the enum member name. A missing registry release
                        // value is sent as 0, and a missing theme is sent as an empty name.
                        var evnt = LauncherViewLoaded.Create(
                            _launcherViewModel.MainViewMode.ToString("G"),
                            DpiScale.Width,
                            (float) WorkArea.Width,
                            (float) WorkArea.Height,
                            (float) Left,
                            (float) Top,
                            (float) ActualWidth,
                            (float) ActualHeight,
                            WindowState == WindowState.Maximized,
                            _launcherViewModel.IsSafeModeEnabled,
                            _launcherViewModel.IsWpfHardwareAccelerationDisabled,
                            startParent,
                            "",
                            DotNetVersion.GetDotNet45ReleaseVersionFromRegistry() ?? 0,
                            _launcherViewModel.ActiveTheme != null ? _launcherViewModel.ActiveTheme.ThemeEnglishName : "",
                            Settings.Default.MinimizeToTray);

                        _launcherViewModel.Statistics.QueueEvent(evnt);
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn(e);
                }
            }
            catch (FileNotFoundException e)
            {
                Logger.Fatal(e);
                if (e.HResult == -2147024770) // Could not load file or assembly \ or one of its dependencies. The specified module could not be found. 0x8007007E
                {
                    WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.LoadingFailed_FileNotFoundAssemblyMissing, (int)LauncherExitCodes.FileLoadErrorUnableLoadAssembly, e.FileName, Configuration.Config.PrerequirementsTroubleshootingUrl);
                    Environment.Exit((int)LauncherExitCodes.FileLoadErrorUnableLoadAssembly);
                }
                else
                {
                    WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.LoadingFailed_FileNotFound, (int)LauncherExitCodes.FileNotFound, e.FileName);
                    Environment.Exit((int)LauncherExitCodes.FileNotFound);
                }
            }
            catch (FileLoadException e)
            {
                Logger.Fatal(e);
                WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.LoadingFailed_FileLoadException, (int)LauncherExitCodes.FileLoadError, e.FileName);
                Environment.Exit((int)LauncherExitCodes.FileLoadError);
            }
            catch (Exception e)
            {
                Logger.Fatal(e);
                WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.LoadingFailed_GeneralError, (int)LauncherExitCodes.GeneralError);
                Environment.Exit((int)LauncherExitCodes.GeneralError);
            }
        }

        /// <summary>
        /// Runs on the timer's first tick. The finally block stops the timer even if the trim
        /// throws, so the trim is never repeated.
        /// </summary>
        private void Callback(object sender, EventArgs eventArgs)
        {
            try
            {
                MemoryUtils.MinimizeMemoryWorkingSet();
            }
            finally
            {
				if (_minimizeWorkingSetDelayedExecutionTimer != null)
				{
					_minimizeWorkingSetDelayedExecutionTimer.Stop();
				}
            }
        }

        /// <summary>
        /// Keeps the title bar's maximized flag in step with the window state, then updates the
        /// tray icon.
        /// </summary>
        private void HandleWindowStateChanged(object sender, EventArgs eventArgs)
        {
            if (_titleBar != null)
            {
                _titleBar.IsMaximized = WindowState == WindowState.Maximized;
            }

            HandleTrayIconWindowStateChange();
        }

        /// <summary>
        /// This only acts when MinimizeToTray is on and the tray icon resource exists. Minimizing
        /// swaps the taskbar button for the tray icon, and any other state swaps them back. With
        /// the setting off, this method changes nothing.
        /// </summary>
        private void HandleTrayIconWindowStateChange()
        {
            var minimizeToTrayIcon = Settings.Default.MinimizeToTray;

            if (minimizeToTrayIcon && _taskbarIcon != null)
            {
                if (WindowState == WindowState.Minimized)
                {
                    _taskbarIcon.Visibility = Visibility.Visible;
                    ShowInTaskbar = false;
                }
                else
                {
                    ShowInTaskbar = true;
                    _taskbarIcon.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Raises the minimum size on high-DPI screens, testing each axis on its own. For example,
        /// dpiScaleY 1.5 sets MinHeight to 500, while 1.25 keeps whatever the base set.
        /// </summary>
        protected override void UpdateWindowConstrains(double dpiScaleX, double dpiScaleY)
        {
            base.UpdateWindowConstrains(dpiScaleX, dpiScaleY);

            if (dpiScaleY >= 1.5)
            {
                MinHeight = 500;
            }

            if (dpiScaleX >= 1.5)
            {
                MinWidth = 900;
            }
        }

        /// <summary>
        /// UserDebugMode is OR-ed, so it is set by an earlier debug mode, by the ForceSafeMode
        /// argument, or by holding Ctrl+Shift at startup. After the intro message, two independent
        /// yes/no prompts follow. The reset runs first, so answering yes to both still ends with
        /// hardware acceleration disabled and saved.
        /// </summary>
        private void HandleSafeMode(InitArgs param)
        {
            UserDebugMode |= param.ForceSafeMode;
            UserDebugMode |= (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) && Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
            if (!UserDebugMode) return;

            Logger.Info("Entering safe mode.");

            WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.SafeMode_EnterMessage);

            var pleaseResetAllSettings = WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.SafeMode_ResetAllSettings);

            if (pleaseResetAllSettings == MessageBoxResult.Yes)
            {
                try
                {
                    // Reset restores the defaults, so IsUpgradeNeeded is set back to false
                    // explicitly before each settings object is saved.
                    Settings.Default.Reset();
                    Settings.Default.IsUpgradeNeeded = false;
                    Settings.Default.Save();
                    PresetSettings.Default.Reset();
                    PresetSettings.Default.IsUpgradeNeeded = false;
                    PresetSettings.Default.Save();
                    Logger.Info("Debug mode reset");
                    WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.SafeModeHelloMessage_ResetAllSettingsDone);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }

            var pleaseDisableHw = WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.SafeModeHelloMessage_DisableHwAcceleration);

            if (pleaseDisableHw == MessageBoxResult.Yes)
            {
                try
                {
                    Settings.Default.DisableHardwareAcceleration = true;
                    Settings.Default.Save();
                    Logger.Info("HW acceleration disabled.");
                    WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.SafeModeHelloMessage_DisableHwAccelerationSaved);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
        }

        /// <summary>
        /// Lets the view model shut down its work when the window closes.
        /// </summary>
        private void HandleWindowClosed(object sender, EventArgs e)
        {
            _launcherViewModel.Shutdown();
        }

        /// <summary>
        /// Calls the view model's Init, then looks up the tray icon and hides it. Any failure shows
        /// a general error dialog and ends the process with exit code -101.
        /// </summary>
        private void Window_Initialized(object sender, EventArgs e)
        {
            try
            {
                _launcherViewModel.Init();
                _taskbarIcon = (TaskbarIcon) FindResource("TaskbarIcon");
                if (_taskbarIcon != null)
                {
                    _taskbarIcon.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                Logger.FatalFormat("Launcher initialization failed due to unexpected exception:");
                Logger.Fatal(ex);

                WindowsMessageBoxHelper.ShowSystemDialog(MessageBoxTemplates.LoadingFailed_GeneralError, -101);
                Environment.Exit(-101);
            }
        }

        /// <summary>
        /// Finds the title bar, the navigation panel and both marker parts, and prepares a
        /// storyboard for each marker that exists. The buttons found here receive MouseEnter and
        /// MouseLeave; the Loaded handler later rewires them.
        /// </summary>
        public override void OnApplyTemplate()
        {
            Logger.Debug("Applying window template...");

            base.OnApplyTemplate();
            _titleBar = GetTemplateChild(TitleBarPartName) as TitleBar;
            if (_titleBar != null)
            {
                _titleBar.MouseRightButtonUp += TitleBar_OnMouseRightButtonUp;
            }

            _navigationButtonPanel = GetTemplateChild("PART_NavigationPanel") as Panel;
            if (_navigationButtonPanel != null)
            {
                _navigationButtons = GetMainNavigationButtons(_navigationButtonPanel).ToList();
            }

            foreach (var button in _navigationButtons)
            {
                button.MouseEnter += ButtonOnMouseEnter;
                button.MouseLeave += ButtonOnMouseEnter;
            }

            _permanentSelectedPageMarker = GetTemplateChild(PermanentMenuSliderPartName) as FrameworkElement;
            if (_permanentSelectedPageMarker != null)
            {
                _permanentSelectedPageMarkerStoryboard = new Storyboard();
                PrepareMenuMarkerStoryboard(_permanentSelectedPageMarker, _permanentSelectedPageMarkerStoryboard);
            }

            _hoverSelectedPageMarker = GetTemplateChild(HoverMenuSliderPartName) as FrameworkElement;
            if (_hoverSelectedPageMarker != null)
            {
                _hoverSelectedPageMarkerStoryboard = new Storyboard();
                PrepareMenuMarkerStoryboard(_hoverSelectedPageMarker, _hoverSelectedPageMarkerStoryboard);
            }
        }

        /// <summary>
        /// Gives the marker a TranslateTransform and a storyboard that animates its Y value through
        /// one spline keyframe, using the ease curve (0, 0.7, 0.7, 1). The storyboard is started
        /// here, so later moves only change the keyframe's Value and KeyTime and begin the same
        /// storyboard again.
        /// </summary>
        private static void PrepareMenuMarkerStoryboard(FrameworkElement marker, Storyboard storyboard)
        {
            marker.RenderTransform = new TranslateTransform();

            var keyFrame = new SplineDoubleKeyFrame
            {
                KeySpline = new KeySpline(0, 0.7, 0.7, 1),
            };

            var doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
            doubleAnimationUsingKeyFrames.KeyFrames.Add(keyFrame);
            Storyboard.SetTarget(doubleAnimationUsingKeyFrames, marker);
            Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath("(RenderTransform).(TranslateTransform.Y)"));
            storyboard.Children.Add(doubleAnimationUsingKeyFrames);

            marker.BeginStoryboard(storyboard);
        }

        /// <summary>
        /// Despite its name, this handler also receives MouseLeave and MouseDown. Each of them
        /// re-evaluates both markers.
        /// </summary>
        private void ButtonOnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
        {
            AnimateMainNavigationSliders(sender);
        }

		/// <summary>
		/// Only the descendants of the panel's first child are searched. An empty panel makes
		/// Children[0] throw.
		/// </summary>
		private static IEnumerable<MainNavButton> GetMainNavigationButtons(Panel panel)
		{
			var uiElement = panel.Children[0];
			return TreeHelpers.VisualDescendentsOfType<MainNavButton>(uiElement);
		}

        /// <summary>
        /// Returns early unless both markers and both storyboards exist. Single() relies on each
        /// storyboard holding exactly one animation with one keyframe. The hovered button is the
        /// sender if it is still under the mouse, or else any button under the mouse. With no
        /// button under the mouse, the hover marker hides and the active button is used instead.
        /// </summary>
        private void AnimateMainNavigationSliders(object sender)
        {
            if (_permanentSelectedPageMarker == null || _hoverSelectedPageMarker == null || _permanentSelectedPageMarkerStoryboard == null || _hoverSelectedPageMarkerStoryboard == null) return;

            var permanentSelectedPageMarkerKeyFrame = _permanentSelectedPageMarkerStoryboard.Children.OfType<DoubleAnimationUsingKeyFrames>().Single().KeyFrames.Cast<SplineDoubleKeyFrame>().Single();
            var hoverSelectedPageMarkerKeyFrame = _hoverSelectedPageMarkerStoryboard.Children.OfType<DoubleAnimationUsingKeyFrames>().Single().KeyFrames.Cast<SplineDoubleKeyFrame>().Single();

            Button hovered = sender as Button;
            if (hovered == null || !hovered.IsMouseOver)
            {
                hovered = _navigationButtons.FirstOrDefault(t => t.IsMouseOver);
            }


            var finalDestinationAfterAnimation = false;
            var permDestination = _navigationButtons.FirstOrDefault(t => t.IsActive);
            if (hovered == null)
            {
                hovered = permDestination;
                _hoverSelectedPageMarker.Visibility = Visibility.Hidden;
            }
            else // there is hovered element -- animate to it's location and move on to perm destination later
            {
                if (sender is Button)
                {
                    var b = sender as Button;

                    // When the hover marker is hidden, it jumps straight to the button: the
                    // transform and a zero-length keyframe are both set, so it never slides in
                    // from its old place. finalDestinationAfterAnimation then skips the 200 ms
                    // retarget below.
                    if (_hoverSelectedPageMarker.Visibility != Visibility.Visible)
                    {
                        var destination = b.TranslatePoint(new Point(), _navigationButtonPanel).Y;
                        ((TranslateTransform) _hoverSelectedPageMarker.RenderTransform).Y = destination;
                        hoverSelectedPageMarkerKeyFrame.Value = destination;
                        hoverSelectedPageMarkerKeyFrame.KeyTime = TimeSpan.FromMilliseconds(0);
                        _hoverSelectedPageMarker.BeginStoryboard(_hoverSelectedPageMarkerStoryboard);
                        finalDestinationAfterAnimation = true;
                        _hoverSelectedPageMarker.Visibility = Visibility.Visible;
                    }
                }
            }

            if (hovered == null) // still null? we have singe dot case
            {
                _permanentSelectedPageMarker.Visibility = Visibility.Hidden;
            }
            else
            {
                _permanentSelectedPageMarker.Visibility = Visibility.Visible;

                // Both offsets are measured from the button's parent StackPanel. For example, an
                // active button at Y 120 with the marker at 40 makes the marker slide from 40 to
                // 120 over 200 ms.
                if (permDestination != null)
                {
                    permanentSelectedPageMarkerKeyFrame.Value = permDestination.TranslatePoint(new Point(), TreeHelpers.FindParent<StackPanel>(permDestination)).Y;
                    permanentSelectedPageMarkerKeyFrame.KeyTime = TimeSpan.FromMilliseconds(200);
                }

                if (!finalDestinationAfterAnimation)
                {
                    hoverSelectedPageMarkerKeyFrame.Value = hovered.TranslatePoint(new Point(), TreeHelpers.FindParent<StackPanel>(hovered)).Y;
                    hoverSelectedPageMarkerKeyFrame.KeyTime = TimeSpan.FromMilliseconds(200);
                }

                _permanentSelectedPageMarker.BeginStoryboard(_permanentSelectedPageMarkerStoryboard);
                _hoverSelectedPageMarker.BeginStoryboard(_hoverSelectedPageMarkerStoryboard);
            }
        }

        private void Restore_Click(object sender, RoutedEventArgs e)
        {
            RestoreFromTray.Execute(null);
        }

        private void ExitTrayMenu_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Combines the window's "Parameters" resource and the command parameter, read as a preset,
        /// into one argument. Each `as` cast yields null if its type does not match.
        /// </summary>
        private void CommandBinding_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var presetsParameters = new PlayArmaWithPresetParameter(Resources["Parameters"] as CustomControls.Parameters, e.Parameter as PresetViewModel);
            _launcherViewModel.PlayArmaWithPreset.Execute(presetsParameters);
        }

        /// <summary>
        /// Chooses what to import in a fixed order: URL data first, then plain text, then dropped
        /// files. Text that starts with "http" is downloaded. Downloaded content, like a dropped
        /// .htm/.html/.txt file, becomes a preset import when it parses to a named preset, and a
        /// mod-list import otherwise. Every failure is only logged.
        /// </summary>
        private async void HandleDrop(object sender, DragEventArgs e)
        {
			ShowDropPad = false;

            try
            {
                var formats = e.Data.GetFormats(true);

                string fileDragData = null;
                if (formats.Contains("UniformResourceLocator"))
                {
                    fileDragData = new StreamReader(e.Data.GetData("UniformResourceLocator") as Stream).ReadToEnd();
                }
                else if (formats.Contains("Text"))
                {
                    fileDragData = e.Data.GetData("Text") as string;
                }

                // Text read from a stream can carry '\0' padding. NUL characters are trimmed
                // first, then whitespace, so a padded link still matches "http" below.
                fileDragData = (fileDragData ?? "").Trim(new[] { '\0' }).Trim();

                // The case-insensitive "http" prefix also matches https links.
                if (!string.IsNullOrWhiteSpace(fileDragData) && fileDragData.StartsWith("http", StringComparison.InvariantCultureIgnoreCase))
                {
                    var client = new WebClient();

                    try
                    {
                        var content = await client.DownloadStringTaskAsync(fileDragData);
                        var presetTransferInfo = _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer.TryLoadPresetFromFile(content);
                        if (presetTransferInfo != null && !string.IsNullOrWhiteSpace(presetTransferInfo.PresetName))
                        {
                            await _launcherViewModel.PresetsViewModel.ImportPresetAsync(presetTransferInfo);
                        }
                        else
                        {
                            await _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer.ImportListOfModsFromTextAsync(content);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(fileDragData))
                {
                    try
                    {
                        await _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer.ImportListOfModsFromTextAsync(fileDragData);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                }
                else if (formats.Contains(DataFormats.FileDrop))
                {
                    // Missing FileDrop data becomes an empty array, so the helpers below simply
                    // find nothing.
                    var files = ((string[])e.Data.GetData(DataFormats.FileDrop)) ?? new string[0];

                    var modListFile = GetModListFile(files);
                    if (modListFile != null)
                    {
                        try
                        {
                            fileDragData = File.ReadAllText(modListFile);
                            var presetTransferInfo = _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer.TryLoadPresetFromFile(fileDragData);

                            if (presetTransferInfo != null && !string.IsNullOrWhiteSpace(presetTransferInfo.PresetName))
                            {
                                await _launcherViewModel.PresetsViewModel.ImportPresetAsync(presetTransferInfo);
                            }
                            else
                            {
                                await _launcherViewModel.ExtensionManagementViewModel.ExtensionListSharer.ImportListOfModsFromTextAsync(fileDragData);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                        }

                        // A mod-list file ends the drop, so any other dropped files are ignored.
                        return;
                    }

                    var files3 = GetMissionFiles(files).ToList();

                    if (files3.Count > 0)
                    {
                        // Only the first mission found is offered. Cancel aborts, while Yes and No
                        // both store it as the mission file setting, and only Yes starts the game.
                        var result = ModernMessageBox.Show(MessageBoxTemplates.RunEditorMission, files3.First());

                        if (result == MessageBoxResult.Cancel) return;

                        Settings.Default.MissionFile = true;
                        Settings.Default.MissionFileValue = files3.First();
                        if (result == MessageBoxResult.Yes)
                        {
                            await Dispatcher.InvokeAsync(() => _launcherViewModel.PlayGame.Execute(Resources["Parameters"] as CustomControls.Parameters));
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        // The set ignores case, so folder paths that differ only in case are added
                        // once. A folder whose existence check throws is skipped.
                        var existingDirectories = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);

                        foreach (var folder in files)
                        {
                            try
                            {
                                if (Directory.Exists(folder))
                                {
                                    existingDirectories.Add(folder);
                                }
                            }
                            catch (Exception)
                            {
                                // ignored
                            }
                        }

                        if (existingDirectories.Any())
                        {
                            e.Handled = true;
                            await Dispatcher.InvokeAsync(() => _launcherViewModel.ExtensionManagementViewModel.AddLocalMod.Execute(existingDirectories.ToArray()));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Lazily yields the dropped files with the .sqm or .biedi extension first, then the
        /// mission.sqm inside each dropped folder that has one.
        /// </summary>
        private static IEnumerable<string> GetMissionFiles(string[] files)
        {
            foreach (var value in files.Where(f => !string.IsNullOrWhiteSpace(f) && File.Exists(f) && FileSystemUtils.MatchExtension(f, ".sqm", ".biedi")))
            {
                yield return value;
            }

            foreach (var value in files)
            {
                if (!Directory.Exists(value)) continue;

                var sqm = Path.Combine(value, "mission.sqm");
                if (!File.Exists(sqm)) continue;

                yield return sqm;
            }
        }

        /// <summary>
        /// Returns the first existing dropped file with a mod-list extension, or null if none
        /// exists.
        /// </summary>
        private static string GetModListFile(string[] files)
        {
            return files.Where(f => !string.IsNullOrWhiteSpace(f) && File.Exists(f) && FileSystemUtils.MatchExtension(f, ".htm", ".html", ".txt")).FirstOrDefault();
        }

        /// <summary>
        /// Accepts file, text, Unicode text or URL data with the Link effect and shows the drop
        /// pad. Any other data is refused, and the pad stays hidden.
        /// </summary>
        private void HandlePreviewDragEnter(object sender, DragEventArgs e)
        {

            string[] formats = e.Data.GetFormats(true);

            var containsEverything = formats.Contains(DataFormats.FileDrop)
                                     || formats.Contains(DataFormats.Text)
                                     || formats.Contains(DataFormats.UnicodeText)
                                     || formats.Contains("UniformResourceLocator")
                ;

            e.Effects = containsEverything ? DragDropEffects.Link : DragDropEffects.None;
            e.Handled = true;

            ShowDropPad = containsEverything;
        }

        private void TitleBar_OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // GetPosition gives coordinates relative to the window. Adding Left and Top turns them
            // into the screen point where the system menu opens.
            SystemCommands.ShowSystemMenu(this, new Point(Left + e.GetPosition(this).X, Top + e.GetPosition(this).Y));
        }

        /// <summary>
        /// Null means the probe has not run yet. After the first read, the cached result is
        /// returned without probing again.
        /// </summary>
        private static bool? TaskBarItemSafeToUseBackingField;
        public static bool TaskBarItemSafeToUse
        {
            get
            {
                if (!TaskBarItemSafeToUseBackingField.HasValue)
                {
                    // Creates the COM class for this CLSID. Any exception, from a missing type or
                    // a failed creation, makes the result false.
                    try
                    {
                        var m = new Guid("56FDF344-FD6D-11D0-958A-006097C9A090");
                        var t = Type.GetTypeFromCLSID(m);

                        Activator.CreateInstance(t);

                        TaskBarItemSafeToUseBackingField = true;
                    }
                    catch (Exception)
                    {
                        TaskBarItemSafeToUseBackingField = false;
                    }
                }

                return TaskBarItemSafeToUseBackingField.Value;
            }
        }
    }
}
