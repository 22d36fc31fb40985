/*
 * A Button subclass that adds a title, a description, an icon and an icon width as dependency
 * properties, so each can be set, styled or bound in XAML; the Localizability attributes mark the
 * two texts for translation and leave the icon settings out.
 */
using System.Windows;
using System.Windows.Controls;

namespace Launcher.Controls
{
    using System.Windows.Media;

    public class CommandButton : Button
    {
        /// <summary>
        /// Registered with CommandButton as owner; the strings and Icon default to null, and
        /// IconWidth defaults to 0.0.
        /// </summary>
        public static readonly DependencyProperty MainInstructionProperty = DependencyProperty.Register(
            "MainInstruction", typeof (string), typeof (CommandButton), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
            "Description", typeof (string), typeof (CommandButton), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(CommandButton), new PropertyMetadata(default(ImageSource)));

        public static readonly DependencyProperty IconWidthProperty = DependencyProperty.Register("IconWidth", typeof(double), typeof(CommandButton), new PropertyMetadata(default(double)));

        /// <summary>
        /// Use this for button titles
        /// </summary>
        [Localizability(LocalizationCategory.Button, Modifiability = Modifiability.Modifiable,
            Readability = Readability.Readable)]
        public string MainInstruction
        {
            // The wrappers only forward to GetValue/SetValue. XAML bindings and styles set the
            // dependency property directly, so code added to a setter would be skipped.
            get { return (string) GetValue(MainInstructionProperty); }
            set { SetValue(MainInstructionProperty, value); }
        }

        /// <summary>
        /// Use this for descriptions
        /// </summary>
        [Localizability(LocalizationCategory.Text, Modifiability = Modifiability.Modifiable,
            Readability = Readability.Readable)]
        public string Description
        {
            get { return (string) GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Use this for icons whose localization can be skipped.
        /// </summary>
        [Localizability(LocalizationCategory.Ignore)]
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Marked Ignore like Icon, so localization tools skip the width.
        /// </summary>
        [Localizability(LocalizationCategory.Ignore)]
        public double IconWidth
        {
            get { return (double)GetValue(IconWidthProperty); }
            set { SetValue(IconWidthProperty, value); }
        }
    }
}
