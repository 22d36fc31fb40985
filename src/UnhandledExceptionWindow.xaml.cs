/*
 * Shows an unhandled error to the user together with a block of environment details, and ends the
 * application however the window is left. Assigning ErrorMessage rebuilds the text box content, so
 * InitializeComponent must run first, as the constructor does. One button copies the full text to
 * the clipboard. The other button and closing the window both shut the app down with exit code 1.
 */
using System;
using System.Text;
using System.Windows;
using Utils;

namespace Launcher
{
    /// <summary>
    /// Interaction logic for UnhandledExceptionWindow.xaml
    /// </summary>
    public partial class UnhandledExceptionWindow : Window
    {
        private string _errorMessage;

        #region Properties
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                SetErrorText(_errorMessage);
            }
        }
        #endregion


        private void SetErrorText(string errorMessage)
        {
            // The message is followed by a line break, then one line per value.
            var sb = new StringBuilder(errorMessage);
            sb.AppendLine();
            AddValue(sb, "App Version", System.Windows.Application.Current.GetVersion());
            AddValue(sb, "CLR Version", Environment.Version);
            AddValue(sb, "OS Version", Environment.OSVersion);
            AddValue(sb, "Is 64b Operating System", Environment.Is64BitOperatingSystem);
            AddValue(sb, "System Directory", Environment.SystemDirectory);
            AddValue(sb, "Has ShutdownStarted", Environment.HasShutdownStarted);
            AddValue(sb, "Processor Count", Environment.ProcessorCount);
            AddValue(sb, "Machine Name", Environment.MachineName);

            ErrorMessageTextBox.Text = sb.ToString();
        }

        private static void AddValue(StringBuilder sb, string key, object value)
        {
            // The key and its colon are left-aligned in a 30-character column, so 'CLR Version:'
            // is padded to 30 characters before its value.
            sb.AppendFormat("{0,-30} {1}", key + ":", value)
                .AppendLine();
        }

        #region Constructor

        public UnhandledExceptionWindow()
        {
            InitializeComponent();
        }

        public UnhandledExceptionWindow(string errorMessage)
        {
            InitializeComponent();
            ErrorMessage = errorMessage;
        }

        #endregion

        #region UI Actions

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Copies the box's current text, including the environment lines.
            Clipboard.SetData(DataFormats.UnicodeText, ErrorMessageTextBox.Text);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Quit();
        }

        #endregion
        private static void Quit()
        {
            Application.Current.Shutdown(1);
        }

        private void UnhandledExceptionWindow_OnClosed(object sender, EventArgs e)
        {
            Quit();
        }
    }
}
