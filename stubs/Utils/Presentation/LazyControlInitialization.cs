// Stand-in for the maker's Utils library (not available): runs a XAML control's generated
// InitializeComponent for controls whose constructors don't call it themselves.
namespace Utils.Presentation
{
    using System;
    using System.Windows;
    using System.Windows.Markup;

    public static class LazyControlInitialization
    {
        public static void ForceInitialize(FrameworkElement control)
        {
            ForceInitialize(control, null, null);
        }

        /// <summary>
        /// Initializes the control now, then hooks the handlers given: initialized runs at once,
        /// loaded on the control's Loaded event.
        /// </summary>
        public static void ForceInitialize(FrameworkElement control, Action initialized, RoutedEventHandler loaded)
        {
            var connector = control as IComponentConnector;
            if (connector != null)
            {
                connector.InitializeComponent();
            }

            if (initialized != null)
            {
                initialized();
            }

            if (loaded != null)
            {
                control.Loaded += loaded;
            }
        }
    }
}
