/*
 * Code-behind for an error panel in the news area. It exposes two bindable inputs, a message
 * string and a retry command, both null by default, for its XAML markup to display and invoke.
 */
using System.Windows;
using System.Windows.Input;

namespace Launcher.Controls
{
    /// <summary>
    /// Interaction logic for NewsErrorMessage.xaml
    /// </summary>
    public partial class NewsErrorMessage
    {
        /// <summary>
        /// Registered as a dependency property so a view model command can be bound in. The class
        /// itself never executes it.
        /// </summary>
        public static readonly DependencyProperty TryAgainCommandProperty = DependencyProperty.Register("TryAgainCommand", typeof(ICommand), typeof(NewsErrorMessage), new PropertyMetadata(null));

        public ICommand TryAgainCommand
        {
            get { return (ICommand)GetValue(TryAgainCommandProperty); }
            set { SetValue(TryAgainCommandProperty, value); }
        }

        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(NewsErrorMessage), new PropertyMetadata(null));

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public NewsErrorMessage()
        {
            InitializeComponent();
        }
    }
}
