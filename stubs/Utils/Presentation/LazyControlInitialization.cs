// Stand-in for the maker's Utils library (not available): LazyControlInitialization, which
// controls call instead of InitializeComponent.
namespace Utils.Presentation
{
    using System.Windows;
    using System.Windows.Markup;

    public static class LazyControlInitialization
    {
        /// <summary>
        /// Loads the control's XAML now, then, when given, runs the initialized handler and
        /// subscribes the loaded handler.
        /// </summary>
        public static void ForceInitialize(FrameworkElement control, RoutedEventHandler initializedHandler = null, RoutedEventHandler loadedHandler = null)
        {
            var connector = control as IComponentConnector;
            if (connector != null)
            {
                connector.InitializeComponent();
            }

            if (initializedHandler != null)
            {
                initializedHandler(control, new RoutedEventArgs());
            }

            if (loadedHandler != null)
            {
                control.Loaded += loadedHandler;
            }
        }
    }
}
