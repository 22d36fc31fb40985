/*
 * Declares a row control for one server entry that exposes name, map, mission, ping, player
 * counts, status flags, unit branding, DLC and expansion state, and join and favourite commands as
 * dependency properties. It holds no logic: callers set or bind values, and a style keyed by this
 * type supplies the visuals. Each CLR property only wraps its registered property, so readers see
 * the registered default until a value is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Launcher.ViewModels.Servers;

namespace Launcher.Views.Servers.Controls
{
    public class FullRowCustomControl : Control
    {
        /// <summary>
        /// Each registration's string must match its wrapper's name, because XAML and bindings
        /// resolve the property by that registered name, not by the C# member.
        /// </summary>
        public static readonly DependencyProperty IsRequiredDlcMissingProperty = DependencyProperty.Register("IsRequiredDlcMissing", typeof (bool), typeof (FullRowCustomControl), new PropertyMetadata(false));

        /// <summary>
        /// Command properties default to null, so nothing runs from the row until a caller sets
        /// one.
        /// </summary>
        public static readonly DependencyProperty GetDlcsCommandProperty = DependencyProperty.Register("GetDlcsCommand", typeof (ICommand), typeof (FullRowCustomControl), new PropertyMetadata(null));

        /// <summary>
        /// Boolean flags default to false, so an unset row reads as unlocked, not passworded,
        /// without BattlEye and not a favourite.
        /// </summary>
        public static readonly DependencyProperty IsLockedProperty = DependencyProperty.Register("IsLocked", typeof (bool), typeof (FullRowCustomControl), new PropertyMetadata(false));

        public static readonly DependencyProperty IsBattlEyeEnabledProperty = DependencyProperty.Register("IsBattlEyeEnabled", typeof (bool), typeof (FullRowCustomControl), new PropertyMetadata(false));

        public static readonly DependencyProperty IsFavoriteProperty = DependencyProperty.Register("IsFavorite", typeof (bool), typeof (FullRowCustomControl), new PropertyMetadata(false));

        public static readonly DependencyProperty IsPasswordedProperty = DependencyProperty.Register("IsPassworded", typeof (bool), typeof (FullRowCustomControl), new PropertyMetadata(false));

        /// <summary>
        /// Text properties default to null rather than an empty string, so an unset name reads as
        /// null.
        /// </summary>
        public static readonly DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof (string), typeof (FullRowCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty MapNameProperty = DependencyProperty.Register("MapName", typeof (string), typeof (FullRowCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty MissionNameProperty = DependencyProperty.Register("MissionName", typeof (string), typeof (FullRowCustomControl), new PropertyMetadata(null));

        /// <summary>
        /// Numeric values default to 0, so an unset row reports 0 ping and 0 of 0 players; no
        /// validation callback is registered, so negative values are stored as given.
        /// </summary>
        public static readonly DependencyProperty PingProperty = DependencyProperty.Register("Ping", typeof (int), typeof (FullRowCustomControl), new PropertyMetadata(0));

        public static readonly DependencyProperty CurrentPlayersProperty = DependencyProperty.Register("CurrentPlayers", typeof (int), typeof (FullRowCustomControl), new PropertyMetadata(0));

        public static readonly DependencyProperty MaxPlayersProperty = DependencyProperty.Register("MaxPlayers", typeof (int), typeof (FullRowCustomControl), new PropertyMetadata(0));

        /// <summary>
        /// Defaults to GameType.Unknown so an unset row still holds a valid enum value.
        /// </summary>
        public static readonly DependencyProperty GameTypeProperty = DependencyProperty.Register("GameType", typeof (GameType), typeof (FullRowCustomControl), new PropertyMetadata(GameType.Unknown));

        public static readonly DependencyProperty JoinCommandProperty = DependencyProperty.Register("JoinCommand", typeof (ICommand), typeof (FullRowCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ToogleFavoritesCommandProperty = DependencyProperty.Register("ToogleFavoritesCommand", typeof (ICommand), typeof (FullRowCustomControl), new PropertyMetadata(null));

        /// <summary>
        /// Typed as the IServerState interface, so any implementation can be assigned; the default
        /// is null.
        /// </summary>
        public static readonly DependencyProperty ServerStateProperty = DependencyProperty.Register("ServerState", typeof (IServerState), typeof (FullRowCustomControl), new PropertyMetadata(null));

        /// <summary>
        /// HasAssociatedUnit, UnitIcon and IsUnitLogoVisible have no callbacks linking them, so
        /// setting one never changes another and callers keep them consistent.
        /// </summary>
        public static readonly DependencyProperty HasAssociatedUnitProperty = DependencyProperty.Register("HasAssociatedUnit", typeof (bool), typeof (FullRowCustomControl), new PropertyMetadata(false));

        public static readonly DependencyProperty UnitIconProperty = DependencyProperty.Register("UnitIcon", typeof (ImageSource), typeof (FullRowCustomControl), new PropertyMetadata(null));

        public static readonly DependencyProperty IsUnitLogoVisibleProperty = DependencyProperty.Register("IsUnitLogoVisible", typeof (bool), typeof (FullRowCustomControl), new PropertyMetadata(false));

        /// <summary>
        /// RequiresExpansion and IsRequiredExpansionMissing are likewise separate flags with no
        /// coercion between them.
        /// </summary>
        public static readonly DependencyProperty RequiresExpansionProperty = DependencyProperty.Register("RequiresExpansion", typeof (bool), typeof (FullRowCustomControl), new PropertyMetadata(false));

        public static readonly DependencyProperty IsRequiredExpansionMissingProperty = DependencyProperty.Register("IsRequiredExpansionMissing", typeof (bool), typeof (FullRowCustomControl), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to ServerJoinButtonMode.Join, so a row with no mode set uses the join mode.
        /// </summary>
        public static readonly DependencyProperty ServerJoinButtonModeProperty = DependencyProperty.Register("ServerJoinButtonMode", typeof (ServerJoinButtonMode), typeof (FullRowCustomControl), new PropertyMetadata(ServerJoinButtonMode.Join));

        /// <summary>
        /// Runs once before the type is first used, replacing the inherited default style key so
        /// WPF looks up a style keyed by FullRowCustomControl instead of Control.
        /// </summary>
        static FullRowCustomControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (FullRowCustomControl), new FrameworkPropertyMetadata(typeof (FullRowCustomControl)));
        }

        /// <summary>
        /// Wrappers only forward to GetValue and SetValue because XAML and bindings set the
        /// dependency property directly and would skip any extra code here. Casts to value types
        /// never meet null, since an unset property returns its registered default.
        /// </summary>
        public bool IsRequiredDlcMissing
        {
            get { return (bool) GetValue(IsRequiredDlcMissingProperty); }
            set { SetValue(IsRequiredDlcMissingProperty, value); }
        }

        public ICommand GetDlcsCommand
        {
            get { return (ICommand) GetValue(GetDlcsCommandProperty); }
            set { SetValue(GetDlcsCommandProperty, value); }
        }

        public bool IsLocked
        {
            get { return (bool) GetValue(IsLockedProperty); }
            set { SetValue(IsLockedProperty, value); }
        }

        public bool IsBattlEyeEnabled
        {
            get { return (bool) GetValue(IsBattlEyeEnabledProperty); }
            set { SetValue(IsBattlEyeEnabledProperty, value); }
        }

        public bool IsFavorite
        {
            get { return (bool) GetValue(IsFavoriteProperty); }
            set { SetValue(IsFavoriteProperty, value); }
        }

        public bool IsPassworded
        {
            get { return (bool) GetValue(IsPasswordedProperty); }
            set { SetValue(IsPasswordedProperty, value); }
        }

        public string ServerName
        {
            get { return (string) GetValue(ServerNameProperty); }
            set { SetValue(ServerNameProperty, value); }
        }

        public string MapName
        {
            get { return (string) GetValue(MapNameProperty); }
            set { SetValue(MapNameProperty, value); }
        }

        public string MissionName
        {
            get { return (string) GetValue(MissionNameProperty); }
            set { SetValue(MissionNameProperty, value); }
        }

        /// <summary>
        /// Example: before any assignment Ping returns 0, the registered default, unboxed by the
        /// cast.
        /// </summary>
        public int Ping
        {
            get { return (int) GetValue(PingProperty); }
            set { SetValue(PingProperty, value); }
        }

        public int CurrentPlayers
        {
            get { return (int) GetValue(CurrentPlayersProperty); }
            set { SetValue(CurrentPlayersProperty, value); }
        }

        public int MaxPlayers
        {
            get { return (int) GetValue(MaxPlayersProperty); }
            set { SetValue(MaxPlayersProperty, value); }
        }

        public GameType GameType
        {
            get { return (GameType) GetValue(GameTypeProperty); }
            set { SetValue(GameTypeProperty, value); }
        }

        public ICommand JoinCommand
        {
            get { return (ICommand) GetValue(JoinCommandProperty); }
            set { SetValue(JoinCommandProperty, value); }
        }

        public ICommand ToogleFavoritesCommand
        {
            get { return (ICommand) GetValue(ToogleFavoritesCommandProperty); }
            set { SetValue(ToogleFavoritesCommandProperty, value); }
        }

        /// <summary>
        /// Returns null until a state is assigned, so readers must check before use.
        /// </summary>
        public IServerState ServerState
        {
            get { return (IServerState) GetValue(ServerStateProperty); }
            set { SetValue(ServerStateProperty, value); }
        }

        public bool HasAssociatedUnit
        {
            get { return (bool) GetValue(HasAssociatedUnitProperty); }
            set { SetValue(HasAssociatedUnitProperty, value); }
        }

        public ImageSource UnitIcon
        {
            get { return (ImageSource) GetValue(UnitIconProperty); }
            set { SetValue(UnitIconProperty, value); }
        }

        public bool IsUnitLogoVisible
        {
            get { return (bool) GetValue(IsUnitLogoVisibleProperty); }
            set { SetValue(IsUnitLogoVisibleProperty, value); }
        }

        public bool RequiresExpansion
        {
            get { return (bool) GetValue(RequiresExpansionProperty); }
            set { SetValue(RequiresExpansionProperty, value); }
        }

        public bool IsRequiredExpansionMissing
        {
            get { return (bool) GetValue(IsRequiredExpansionMissingProperty); }
            set { SetValue(IsRequiredExpansionMissingProperty, value); }
        }

        /// <summary>
        /// Like the other wrappers, this one reads the registered default, Join, until a value is
        /// set.
        /// </summary>
        public ServerJoinButtonMode ServerJoinButtonMode
        {
            get { return (ServerJoinButtonMode) GetValue(ServerJoinButtonModeProperty); }
            set { SetValue(ServerJoinButtonModeProperty, value); }
        }
    }
}
