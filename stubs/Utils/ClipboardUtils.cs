// Stand-in for the maker's Utils library (not available): ClipboardUtils, which puts text on the
// clipboard, retrying while another program holds it.
namespace Utils
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows;
    using log4net;

    public static class ClipboardUtils
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ClipboardUtils));

        /// <summary>Sets the text, retrying a few times if the clipboard is busy; false on failure.</summary>
        public static bool SetTextToClipboardSafe(string text)
        {
            for (int attempt = 0; attempt < 5; attempt++)
            {
                try
                {
                    Clipboard.SetDataObject(text ?? string.Empty, true);
                    return true;
                }
                catch (COMException ex)
                {
                    Logger.Debug("Clipboard busy, retrying.", ex);
                    Thread.Sleep(50);
                }
                catch (Exception ex)
                {
                    Logger.Warn("Unable to set clipboard text.", ex);
                    return false;
                }
            }
            return false;
        }

        /// <summary>Single attempt at setting the text; false on failure.</summary>
        public static bool TrySetText(string text)
        {
            try
            {
                Clipboard.SetText(text ?? string.Empty);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Warn("Unable to set clipboard text.", ex);
                return false;
            }
        }
    }
}
