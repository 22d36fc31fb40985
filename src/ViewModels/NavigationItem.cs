using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
    /// <summary>
    /// One entry of the main window's navigation: the page it opens, its name, whether it is the
    /// current page, and a badge count (unread news).
    /// </summary>
    internal class NavigationItem : ViewModel
    {
        private string _displayName;
        private MainViewMode _mainViewMode;
        private bool _isActive;
        private int _badgeValue;

        public string DisplayName
        {
            get { return _displayName; }
            set { SetValue(ref _displayName, value); }
        }

        public MainViewMode MainViewMode
        {
            get { return _mainViewMode; }
            set { SetValue(ref _mainViewMode, value); }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set { SetValue(ref _isActive, value); }
        }

        public int BadgeValue
        {
            get { return _badgeValue; }
            set { SetValue(ref _badgeValue, value); }
        }
    }
}
