/*
 * A Button with three extra dependency properties, for a badge flag, a badge count and an active
 * state, defaulting to false and zero. It adds no behavior; its template decides how the badge and
 * active state look. Nothing ties ShowBadge to BadgeValue, so a count of zero can still show a
 * badge.
 */
using System.Windows;
using System.Windows.Controls;

namespace Launcher.Controls
{
    public class MainNavButton : Button
    {
        public static readonly DependencyProperty ShowBadgeProperty = DependencyProperty.Register(
            "ShowBadge", typeof (bool), typeof (MainNavButton), new PropertyMetadata(default(bool)));

        public static readonly DependencyProperty BadgeValueProperty = DependencyProperty.Register(
            "BadgeValue", typeof (int), typeof (MainNavButton), new PropertyMetadata(default(int)));

        public bool ShowBadge
        {
            get { return (bool)GetValue(ShowBadgeProperty); }
            set { SetValue(ShowBadgeProperty, value); }
        }

        public int BadgeValue
        {
            get { return (int)GetValue(BadgeValueProperty); }
            set { SetValue(BadgeValueProperty, value); }
        }

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive", typeof (bool), typeof (MainNavButton), new PropertyMetadata(default(bool)));

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
    }
}
