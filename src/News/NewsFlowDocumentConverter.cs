/*
 * A one-way WPF value converter that turns XAML markup, given as a string or stream, into a styled
 * FlowDocument for the news view. After parsing, Convert applies fixed text styling. It then walks
 * the document's logical tree with GetVisuals to wire links and buttons so they open in the
 * browser, and forwards mouse-wheel events from embedded elements to the nearest enclosing
 * ScrollViewer. Input that is neither text nor a stream converts to null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Utils;

namespace Launcher.News
{
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Launcher.News"), ValueConversion(typeof(string), typeof(FlowDocument))]
    public class NewsFlowDocumentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            if (!(value is Stream || value is string)) return null;
            if (value is FlowDocument)
                return (FlowDocument)value;
            // Exactly one of str and stream is set here. The markup's root element must be a
            // FlowDocument, or the cast throws.
            var str = value as string;
            var stream = value as Stream;

            // ReSharper disable PossibleInvalidCastException
            var parsedDocument = stream == null
                ? (FlowDocument)XamlReader.Parse(str)
                : (FlowDocument)XamlReader.Load(stream);
            // ReSharper restore PossibleInvalidCastException

            parsedDocument.Background = Brushes.Transparent;
            // Light gray text on a transparent background, in the app's Purista font resource. If
            // that resource is missing, FontFamily is left null.
            parsedDocument.Foreground = new SolidColorBrush(Color.FromRgb(211, 211, 211));
            parsedDocument.FontFamily = Application.Current.Resources["PuristaFamily"] as FontFamily;
            parsedDocument.FontSize = 14;
            parsedDocument.LineHeight = 26;
            parsedDocument.MaxPageWidth = 800;
            parsedDocument.PagePadding = new Thickness(0);

            parsedDocument.IsOptimalParagraphEnabled = false;
            parsedDocument.IsHyphenationEnabled = false;

            // ReSharper disable once RedundantAssignment
            parsedDocument.ContextMenu = null;
            // Handlers are attached after parsing because they must go on the element instances
            // the reader created.
            SubscribeToAllHyperlinks(parsedDocument);

            FixMouseWheelOverImage(parsedDocument);

            return parsedDocument;
        }

        private void FixMouseWheelOverImage(FlowDocument flowDocument)
        {
            // Each list is materialized before subscribing. The second pass covers every framework
            // element in the logical tree, and that includes the images.
            var images = GetVisuals(flowDocument).OfType<Image>().ToList();
            var documents = GetVisuals(flowDocument).OfType<FrameworkElement>().ToList();
            foreach (var image in images)
            {
                image.MouseWheel += HandleImageOnMouseWheel;
            }
            foreach (var doc in documents)
            {
                doc.MouseWheel += HandleImageOnMouseWheel;
            }
        }

        /// <summary>
        /// Embedded elements would otherwise consume the wheel, so scrolling stops while the
        /// pointer is over them. This climbs from the sender's parent, using the logical parent and
        /// falling back to the visual parent. It re-raises the same event on the first ScrollViewer
        /// it meets, then stops.
        /// </summary>
        private void HandleImageOnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var eventFound = 0;
            DependencyObject parent = ((FrameworkElement)sender).Parent;
            do
            {
                var sv = parent as ScrollViewer;
                if (sv != null)
                {
                    eventFound++;
                    if (eventFound > 0)
                    {
                        sv.RaiseEvent(e);
                        break;
                    }
                }

                parent = LogicalTreeHelper.GetParent(parent) ?? VisualTreeHelper.GetParent(parent);
            } while (parent != null);
        }

        /// <summary>
        /// Only markup-to-document conversion is supported, so binding back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("Can't convert from FromDocument.");
        }

        /// <summary>
        /// Hyperlinks open their absolute URI, and buttons open the URL string stored in their Tag,
        /// both through the browser helper. Setting Handled stops the document's own navigation. A
        /// relative NavigateUri makes AbsoluteUri throw InvalidOperationException; that exception
        /// is swallowed, which leaves the click unhandled.
        /// </summary>
        private static void SubscribeToAllHyperlinks(FlowDocument flowDocument)
        {
            var links = GetVisuals(flowDocument)
                .OfType<Hyperlink>().ToList();
            foreach (var link in links)
            {
                link.Tag = link.NavigateUri;
                link.PreviewMouseDown += (sender, e) =>
                {
                    try
                    {
                        var hyperlink = (Hyperlink)sender;
                        if (!string.IsNullOrWhiteSpace(hyperlink.NavigateUri.AbsoluteUri))
                        {
                            BrowserUtils.TryOpenUrl(hyperlink.NavigateUri.AbsoluteUri);
                        }
                        e.Handled = true;
                    }
                    catch (InvalidOperationException)
                    {
                        // ignored
                    }

                };
            }

            var buttons = GetVisuals(flowDocument)
                .OfType<Button>().ToList();
            foreach (var link in buttons)
            {
                link.PreviewMouseDown += (sender, e) =>
                {
                    try
                    {
                        var button = (Button)sender;
                        if (!string.IsNullOrWhiteSpace((string)button.Tag))
                        {
                            BrowserUtils.TryOpenUrl((string)button.Tag);
                        }
                        e.Handled = true;
                    }
                    catch (InvalidOperationException)
                    {
                        // ignored
                    }
                };
            }
        }

        /// <summary>
        /// Depth-first, pre-order walk of the logical tree, not the visual tree. It yields every
        /// descendant below root but not root itself. Only DependencyObject children are followed,
        /// so plain text strings are skipped.
        /// </summary>
        private static IEnumerable<DependencyObject> GetVisuals(DependencyObject root)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                yield return child;
                foreach (var descendants in GetVisuals(child))
                    yield return descendants;
            }
        }
    }
}
