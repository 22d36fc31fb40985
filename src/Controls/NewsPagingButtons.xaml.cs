/*
 * Code-behind for a row of news paging buttons. It exposes three navigation commands (first,
 * previous, next) and the current page number as dependency properties, so a view model can bind
 * them and the XAML markup can route button presses to the commands. The class holds no paging
 * logic of its own; the page state lives wherever the bound commands and page number come from.
 */
using System.Windows;
using System.Windows.Input;

namespace Launcher.Controls
{
    /// <summary>
    /// Interaction logic for NewsPagingButtons.xaml
    /// </summary>
    public partial class NewsPagingButtons
    {
        /// <summary>
        /// Null by default; until a command is bound, the matching button has nothing to execute.
        /// </summary>
        public static readonly DependencyProperty GoToFirstPageCommandProperty = DependencyProperty.Register("GoToFirstPageCommand", typeof(ICommand), typeof(NewsPagingButtons), new PropertyMetadata(null));

        public ICommand GoToFirstPageCommand
        {
            get { return (ICommand)GetValue(GoToFirstPageCommandProperty); }
            set { SetValue(GoToFirstPageCommandProperty, value); }
        }

        public static readonly DependencyProperty GoToPreviousPageCommandProperty = DependencyProperty.Register("GoToPreviousPageCommand", typeof(ICommand), typeof(NewsPagingButtons), new PropertyMetadata(null));

        public ICommand GoToPreviousPageCommand
        {
            get { return (ICommand)GetValue(GoToPreviousPageCommandProperty); }
            set { SetValue(GoToPreviousPageCommandProperty, value); }
        }

        public static readonly DependencyProperty GoToNextPageCommandProperty = DependencyProperty.Register("GoToNextPageCommand", typeof(ICommand), typeof(NewsPagingButtons), new PropertyMetadata(null));

        public ICommand GoToNextPageCommand
        {
            get { return (ICommand)GetValue(GoToNextPageCommandProperty); }
            set { SetValue(GoToNextPageCommandProperty, value); }
        }

        /// <summary>
        /// The default is boxed as an int to match the registered type; WPF rejects a default of
        /// another type, such as a double 0.0, when the property is registered.
        /// </summary>
        public static readonly DependencyProperty CurrentPageProperty = DependencyProperty.Register("CurrentPage", typeof(int), typeof(NewsPagingButtons), new PropertyMetadata((int)0));

        public int CurrentPage
        {
            get { return (int)GetValue(CurrentPageProperty); }
            set { SetValue(CurrentPageProperty, value); }
        }

        public NewsPagingButtons()
        {
            InitializeComponent();
        }
    }
}
