/*
 * Holds the visual theme state that views bind to: a background image, a background brush and the
 * theme's English name.
 */
using System.Windows.Media;
using Launcher.ViewModels;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
    class VisualThemeViewModel : ViewModel
    {
        readonly NotifyingProperty<ImageSource> BackgroundImageProperty = N.Create<ImageSource>("BackgroundImage");
        public ImageSource BackgroundImage { get { return GetValue<ImageSource>(BackgroundImageProperty); } set { SetValue(BackgroundImageProperty, value); } }

        readonly NotifyingProperty<Brush> BackgroundBrushProperty = N.Create<Brush>("BackgroundBrush");
        public Brush BackgroundBrush { get { return GetValue<Brush>(BackgroundBrushProperty);} set { SetValue(BackgroundBrushProperty, value);} }

        /// <summary>
        /// Unlike the other two values, which go through NotifyingProperty objects, this one is
        /// kept in a plain field and stored through SetValue(ref ...).
        /// </summary>
        private string _themeEnglishName;

        public string ThemeEnglishName
        {
            get { return _themeEnglishName; }
            set { SetValue(ref _themeEnglishName, value); }
        }
    }
}
