/*
 * A templated control whose entire state is dependency properties: a unit view model, a selection
 * flag, several text fields, two images, a server flag and two commands. It has no logic of its
 * own, so a style or template must bind these values to visuals and wire the commands to input.
 * Every property defaults to null or false and has no change callback, coercion or validation, so
 * whatever is set passes straight through.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Launcher.ViewModels.Units;

namespace Launcher.Controls.Dashboard
{
    public class UnitTile : Control
    {
        /// <summary>
        /// The view model sits beside the separate Unit* text properties, and nothing here keeps
        /// them in step, so each must be bound or set on its own.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            "ViewModel", typeof (UnitViewModel), typeof (UnitTile), new PropertyMetadata(default(UnitViewModel)));

        /// <summary>
        /// Registered with plain PropertyMetadata, so bindings to it are one-way by default; a
        /// two-way binding must ask for Mode=TwoWay explicitly, and the same holds for every
        /// property here.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            "IsSelected", typeof (bool), typeof (UnitTile), new PropertyMetadata(default(bool)));
        public static readonly DependencyProperty UnitIdProperty = DependencyProperty.Register(
            "UnitId", typeof (string), typeof (UnitTile), new PropertyMetadata(default(string)));
        public static readonly DependencyProperty UnitNameProperty = DependencyProperty.Register(
            "UnitName", typeof (string), typeof (UnitTile), new PropertyMetadata(default(string)));
        public static readonly DependencyProperty UnitUrlProperty = DependencyProperty.Register(
            "UnitUrl", typeof(string), typeof(UnitTile), new PropertyMetadata(default(string)));
        /// <summary>
        /// Logo and Header are both ImageSource and may be null, so the template has to cope with a
        /// missing image.
        /// </summary>
        public static readonly DependencyProperty LogoProperty = DependencyProperty.Register(
            "Logo", typeof (ImageSource), typeof (UnitTile), new PropertyMetadata(default(ImageSource)));
        /// <summary>
        /// The size is text rather than a number, so any formatting of it happens before it is set.
        /// </summary>
        public static readonly DependencyProperty UnitSizeProperty = DependencyProperty.Register(
            "UnitSize", typeof(string), typeof(UnitTile), new PropertyMetadata(default(string)));
        public static readonly DependencyProperty HasServersProperty = DependencyProperty.Register(
            "HasServers", typeof(bool), typeof(UnitTile), new PropertyMetadata(default(bool)));
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof (ImageSource), typeof (UnitTile), new PropertyMetadata(default(ImageSource)));
        /// <summary>
        /// The commands are only stored; the control never executes them, so a template element
        /// such as a button must bind to them for them to run.
        /// </summary>
        public static readonly DependencyProperty ToggleSelectedProperty = DependencyProperty.Register(
            "ToggleSelected", typeof (ICommand), typeof (UnitTile), new PropertyMetadata(default(ICommand)));
        public static readonly DependencyProperty FindUnitCommandProperty = DependencyProperty.Register(
            "FindUnitCommand", typeof (ICommand), typeof (UnitTile), new PropertyMetadata(default(ICommand)));

        /// <summary>
        /// The CLR wrappers only call GetValue and SetValue; bindings and styles bypass them, so
        /// logic added to these accessors would not run for values set from XAML.
        /// </summary>
        public UnitViewModel ViewModel
        {
            get { return (UnitViewModel) GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool) GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public string UnitId
        {
            get { return (string) GetValue(UnitIdProperty); }
            set { SetValue(UnitIdProperty, value); }
        }

        public string UnitName
        {
            get { return (string) GetValue(UnitNameProperty); }
            set { SetValue(UnitNameProperty, value); }
        }

        public string UnitUrl
        {
            get { return (string)GetValue(UnitUrlProperty); }
            set { SetValue(UnitUrlProperty, value); }
        }

        public ImageSource Logo
        {
            get { return (ImageSource) GetValue(LogoProperty); }
            set { SetValue(LogoProperty, value); }
        }

        public string UnitSize
        {
            get { return (string)GetValue(UnitSizeProperty); }
            set { SetValue(UnitSizeProperty, value); }
        }
        public bool HasServers
        {
            get { return (bool)GetValue(HasServersProperty); }
            set { SetValue(HasServersProperty, value); }
        }

        public ImageSource Header
        {
            get { return (ImageSource) GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public ICommand ToggleSelected
        {
            get { return (ICommand) GetValue(ToggleSelectedProperty); }
            set { SetValue(ToggleSelectedProperty, value); }
        }

        public ICommand FindUnitCommand
        {
            get { return (ICommand) GetValue(FindUnitCommandProperty); }
            set { SetValue(FindUnitCommandProperty, value); }
        }
    }
}
