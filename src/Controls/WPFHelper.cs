/*
 * Static WPF helpers that fetch the application's main window, walk up to an element's parent
 * across the visual, 3D and content trees, and build a TextBlock from inline XAML markup. The
 * TextBlock builder wraps the text in a TextBlock element carrying the presentation namespace and
 * parses it as XML with external resolution turned off. It then loads the result through
 * XamlReader and falls back to a plain-text TextBlock on any error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Xml;

namespace Launcher.Controls
{
    public static class WPFHelper
    {
        public static Window GetMainWindow()
        {
            // Application.Current is null when no Application object exists in the process, hence
            // the check.
            Application current = Application.Current;

            if (current != null)
            {
                return current.MainWindow;
            }

            return null;
        }

        /// <summary>
        /// A more reliable way to get a parent rather than VisualTreeHelper's standard implementation.
        /// </summary>
        /// <param name="child"></param>
        /// <returns></returns>
        public static DependencyObject GetParentObject(DependencyObject child)
        {
            if (child == null)
            {
                return null;
            }

            // Visuals use the visual tree; content elements such as a Run have no visual parent,
            // so they go through the content tree first and then the logical parent.
            if (child is Visual || child is Visual3D)
            {
                return VisualTreeHelper.GetParent(child);
            }

            //handle ContentElement's parent.            
            var contentElement = child as ContentElement;
            if (contentElement != null)
            {
                var parent = ContentOperations.GetParent(contentElement);

                if (parent != null)
                {
                    return parent;
                }

                var fce = contentElement as FrameworkContentElement;
                return fce != null ? fce.Parent : null;
            }

            //also try searching for parent in framework elements (such as DockPanel, etc).
            var element = child as FrameworkElement;
            return element != null ? element.Parent : null;
        }

        public static TextBlock CreateTextBlock(string text)
        {
            try
            {
                using (var xr = GetTextBlockXaml(text))
                {
                    return XamlReader.Load(xr) as TextBlock;
                }
            }
            catch (Exception)
            {
                // Example: "a < b" is not well-formed XML, so parsing throws and the result shows
                // the literal text instead.
                return new TextBlock { Text = text };
            }
        }

        private static XmlReader GetTextBlockXaml(string text)
        {
            string textblockXaml = "<TextBlock xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'>" + text + "</TextBlock>";
            var doc = new XmlDocument();
            // A null resolver keeps the XmlDocument from fetching external DTDs or entities
            // referenced by the text.
            doc.XmlResolver = null;
            doc.LoadXml(textblockXaml);
            return new XmlNodeReader(doc);
        }

    }
}
