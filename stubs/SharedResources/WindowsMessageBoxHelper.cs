// Stand-in for the maker's SharedResources library (not available).
// Holds WindowsMessageBoxHelper: shows a MessageBoxTemplate with the system message box,
// for early start-up and failure paths where WPF windows may not work.

using System;
using System.Windows;

namespace SharedResources
{
    public static class WindowsMessageBoxHelper
    {
        /// <summary>
        /// Shows the template with System.Windows.MessageBox; <paramref name="args"/> fill the
        /// text's placeholders. A missing template (resources not loaded) shows the arguments only.
        /// </summary>
        public static MessageBoxResult ShowSystemDialog(MessageBoxTemplate template, params object[] args)
        {
            string caption;
            string text;
            MessageBoxButton buttons;

            if (template != null)
            {
                caption = template.Caption ?? string.Empty;
                text = template.FormatText(args);
                buttons = template.Buttons;
            }
            else
            {
                caption = AppDomain.CurrentDomain.FriendlyName;
                text = args == null ? string.Empty : string.Join(Environment.NewLine, args);
                buttons = MessageBoxButton.OK;
            }

            return MessageBox.Show(text, caption, buttons);
        }
    }
}
