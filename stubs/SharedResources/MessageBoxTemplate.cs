// Stand-in for the maker's SharedResources library (not available).
// Holds MessageBoxTemplate: caption, text and buttons of a message box, declared as a XAML
// resource and shown by ModernMessageBox or WindowsMessageBoxHelper.

using System;
using System.Windows;
using System.Windows.Markup;

namespace SharedResources
{
    /// <summary>
    /// A message box declared in resources, e.g.
    /// <c>&lt;sr:MessageBoxTemplate x:Key="SBRestartGame" Caption="..." Buttons="YesNo" Text="... {0} ..."/&gt;</c>.
    /// Text may hold string.Format placeholders filled from the Show arguments.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class MessageBoxTemplate
    {
        public string Caption { get; set; }

        public string Text { get; set; }

        public MessageBoxButton Buttons { get; set; } = MessageBoxButton.OK;

        /// <summary>Text with {0}, {1}... replaced by <paramref name="args"/>.</summary>
        internal string FormatText(object[] args)
        {
            var text = Text ?? string.Empty;
            if (args == null || args.Length == 0)
            {
                return text;
            }

            try
            {
                return string.Format(text, args);
            }
            catch (FormatException)
            {
                // Text without valid placeholders: show the arguments after it.
                return text + Environment.NewLine + string.Join(Environment.NewLine, args);
            }
        }
    }
}
