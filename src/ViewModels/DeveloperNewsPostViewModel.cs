/*
 * Turns a developer news post DTO into bindable view state, cleaning its excerpt and mapping its
 * type string to a report type. Expanding the post starts an STA worker thread that converts the
 * HTML content to a XAML stream. Meanwhile the UI side waits on a reset event without blocking,
 * then parses that stream into a FlowDocument, styles it and wires hyperlinks, buttons and
 * mouse-wheel forwarding. FlowDocumentContent and the event are the only state the two threads
 * share. Collapsing drops the document so the next expansion builds it again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;
using HTMLConverter;
using Launcher.Components;
using Launcher.News;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using StringComparer = System.StringComparer;
using Strings = Launcher.Strings;
using XamlReader = System.Windows.Markup.XamlReader;

namespace Launcher.ViewModels
{
    [DataContract]
    public class DeveloperNewsPostViewModel : ViewModel
    {
        /// <summary>
        /// True once a FlowDocument has been built for the current content. Together with IsLoading
        /// it keeps a second load from starting; collapsing and UpdateFromDto clear it.
        /// </summary>
        private bool _isLoaded;

        private readonly NotifyingProperty _flowDocumentContentProperty = new NotifyingProperty("FlowDocumentContent", typeof(Stream), null);
        private readonly NotifyingProperty _flowDocumentProperty = new NotifyingProperty("FlowDocument", typeof(FlowDocument), null);
        private readonly NotifyingProperty _isExpandedProperty = new NotifyingProperty("IsExpanded", typeof(bool), false);
        private readonly NotifyingProperty _isLoadingProperty = new NotifyingProperty("IsLoading", typeof(bool), false);
        private readonly NotifyingProperty _isNewProperty = new NotifyingProperty("IsNew", typeof(bool), false);

        /// <summary>
        /// Case-insensitive lookup from the DTO's type string, so "SitRep" and "SITREP" both map to
        /// ReportType.SitRep.
        /// </summary>
        private static readonly Dictionary<string, ReportType> ReportMapping = new Dictionary<string, ReportType>(StringComparer.InvariantCultureIgnoreCase)
        {
            {"sitrep", Launcher.ViewModels.ReportType.SitRep},
            {"techrep", Launcher.ViewModels.ReportType.TechRep},
            {"spotrep", Launcher.ViewModels.ReportType.SpotRep},
            {"oprep", Launcher.ViewModels.ReportType.OpRep}
        };

        [DataMember]
        [UsedInXaml]
        public int Id { get; set; }

        [UsedInXaml, DataMember]
        public string Title { get; set; }

        [DataMember]
        [UsedInXaml]
        public string Excerpt { get; set; }

        [UsedInXaml, DataMember]
        public string Content { get; set; }

        [DataMember]
        [UsedInXaml]
        public string PublicDate { get; set; }

        [UsedInXaml, DataMember]
        public DateTime PublicDateDate { get; set; }

        [UsedInXaml, DataMember]
        public string Author { get; set; }

        [UsedInXaml, DataMember]
        public string Url { get; set; }

        [DataMember]
        [UsedInXaml]
        public ReportType? ReportType { get; set; }

        // --- Custom or derived properties ---

        [UsedInXaml]
        public bool IsNew
        {
            get { return (bool)base.GetValue(_isNewProperty); }
            set { SetValue(_isNewProperty, value, false); }
        }

        [UsedInXaml]
        public string ReportedBy
        {
            // Built on each read from the current Author and PublicDate strings.
            get { return String.Format("reported by {0} on {1}", Author, PublicDate); }
        }

        [UsedInXaml]
        [DataMember]
        public Stream FlowDocumentContent
        {
            // Written by the worker in Start as a MemoryStream rewound to position 0, then read to
            // its end on the UI side. Each load runs Start again, which replaces the stream before
            // it is read.
            get { return (Stream)base.GetValue(_flowDocumentContentProperty); }
            set { SetValue(_flowDocumentContentProperty, value, true); }
        }

        [UsedInXaml]
        public FlowDocument FlowDocument
        {
            get { return (FlowDocument)base.GetValue(_flowDocumentProperty); }
            set { SetValue(_flowDocumentProperty, value, true); }
        }

        [UsedInXaml]
        public ICommand OpenWebUrl { get; private set; }

        public DeveloperNewsPostDto Source { get; set; }

        [UsedInXaml]
        public bool IsExpanded
        {
            get { return (bool)base.GetValue(_isExpandedProperty); }
            set
            {
                // The value is stored before loading or unloading, so bindings see the new
                // expanded state while the content is still being built.
                SetValue(_isExpandedProperty, value, true);

                if (value)
                {
                    // Do a several things in a background thread upon expanding an item
                    //  - Convert the Post's HTML content to XAML content => HTMLConverter.HtmlToXamlConverter
                    //  - Create and configure a FlowDocument to show the XAML content
                    //  - Parse it, then embed it in the UI

                    InitializeContentOfFlowDocument();

                    // Opening a post counts as reading it, so the new marker clears.
                    IsNew = false;
                }
                else
                {
                    // Unload it when collapsed to free RAM
                    FlowDocument = null;
                    // Cleared together with the document so the next expansion passes the guard in
                    // InitializeContentOfFlowDocument and rebuilds it.
                    _isLoaded = false;
                }
            }
        }

        [UsedInXaml]
        public bool IsLoading
        {
            get { return (bool)base.GetValue(_isLoadingProperty); }
            set { SetValue(_isLoadingProperty, value, true); }
        }

        private DeveloperNewsPostViewModel()
        {
            // The constructor is private, so outside code gets instances through FromDto. The
            // command opens the post's Url through the launcher's browser helper, then marks the
            // post as read.
            OpenWebUrl = new RelayCommand(() =>
            {
                LauncherWebBrowserHelper.Default.TryOpenUrl(Url, "Open in web browser", "Post", Title);
                IsNew = false;
            });
        }

        /// <summary>
        /// async void, so control returns to the IsExpanded setter at the first await. Any
        /// exception is caught here, and the catch only logs it and clears IsLoading.
        /// </summary>
        private async void InitializeContentOfFlowDocument()
        {
            try
            {
                // Skips the work when a document is already built or a load is in flight, so
                // repeated expansion never starts a second worker.
                if (!_isLoaded && !IsLoading)
                {
                    IsLoading = true;

                    var manualEvent = new ManualResetEventSlim(false);

                    // The HTML-to-XAML conversion runs on its own STA thread. It is a background
                    // thread, so the process can exit without waiting for it.
                    var workerThread = new Thread(Start) { IsBackground = true };
                    workerThread.SetApartmentState(ApartmentState.STA);
                    workerThread.Start(Tuple.Create(this, manualEvent));

                    // Waits for the worker's signal on a pool thread instead of blocking the
                    // caller. When started from the UI thread, the code after this await resumes
                    // there, so the FlowDocument is created on the thread that shows it.
                    await System.Threading.Tasks.Task.Run(() => manualEvent.Wait());

                    // If the worker could not produce a stream, FlowDocumentContent can still be
                    // null here. The StreamReader then throws, and the catch below clears
                    // IsLoading.
                    var flowDocument = (FlowDocument)XamlReader.Parse(new StreamReader(FlowDocumentContent).ReadToEnd());

                    // Set default stuff
                    flowDocument.Background = Brushes.Transparent;
                    // Styling is applied to the document root after parsing, so it is set in code
                    // rather than taken from the converted markup.
                    flowDocument.Foreground = new SolidColorBrush(Color.FromRgb(211, 211, 211));
                    // Resolved from application resources. The as cast yields null when the key
                    // does not hold a FontFamily.
                    flowDocument.FontFamily = Application.Current.Resources["PuristaFamily"] as FontFamily;
                    flowDocument.FontSize = 14;
                    flowDocument.LineHeight = 26;
                    flowDocument.MaxPageWidth = 800;
                    flowDocument.PagePadding = new Thickness(0);
                    flowDocument.IsOptimalParagraphEnabled = false;
                    flowDocument.IsHyphenationEnabled = false;
                    flowDocument.ContextMenu = null; // disable selection options

                    // Both walks need the parsed element tree, so they run after XamlReader.Parse
                    // and before the document is handed to bindings.
                    SubscribeToAllHyperlinks(flowDocument);
                    FixMouseWheelOverImage(flowDocument);

                    // The document is published first; only then are _isLoaded set and IsLoading
                    // cleared, so the guard rejects new loads until the document is in place.
                    FlowDocument = flowDocument;
                    _isLoaded = true;
                    IsLoading = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                IsLoading = false;
            }
        }

        /// <summary>
        /// Worker-thread body; state carries this view model and the event to signal. It converts
        /// Content from HTML to XAML, re-serialises that through XDocument without formatting into
        /// a MemoryStream, and stores it as FlowDocumentContent. The event is set whether or not
        /// conversion succeeded, so the awaiting side always resumes.
        /// </summary>
        private void Start(object state)
        {
            var tuple = (Tuple<DeveloperNewsPostViewModel, ManualResetEventSlim>)state;
            var instance = tuple.Item1;

            try
            {
                var xaml = HtmlToXamlConverter.ConvertHtmlToXaml(instance.Content, true);

                var nsUrl = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
                XNamespace.Get(nsUrl);
                var document = XDocument.Parse(xaml);

                var stream = new MemoryStream();
                document.Save(stream, SaveOptions.DisableFormatting);
                // Save leaves the position at the end, so the stream is rewound to let the UI side
                // read it from the first byte.
                stream.Position = 0;

                instance.FlowDocumentContent = stream;
            }
            catch (Exception ex)
            {
            }

            // Shuts down the dispatcher that belongs to this worker thread; CurrentDispatcher
            // creates one if the thread has none.
            Dispatcher.CurrentDispatcher.InvokeShutdown();

            // Signalled only after FlowDocumentContent is written, so the resumed UI code sees the
            // new stream.
            tuple.Item2.Set();
        }

        /// <summary>
        /// Creates a view model and fills it from the DTO in one step.
        /// </summary>
        public static DeveloperNewsPostViewModel FromDto(DeveloperNewsPostDto post)
        {
            var viewModel = new DeveloperNewsPostViewModel();
            viewModel.UpdateFromDto(post);

            return viewModel;
        }

        public void UpdateFromDto(DeveloperNewsPostDto post)
        {
            Id = post.Id;
            Title = post.Title;
            Content = post.Content;
            Excerpt = ExcerptDecoder(post);
            PublicDate = post.PublicDate;
            Author = post.Author;
            Url = post.Url;
            ReportType = GetReportType(post.Type);
            Source = post;

            // PublicDate must match "yyyy-MM-dd HH:mm:ss" exactly under the invariant culture. Any
            // other shape throws FormatException to the caller, after the fields above have
            // already been assigned.
            PublicDateDate = DateTime.ParseExact(post.PublicDate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

            // New content invalidates any earlier build, so the next expansion converts again. A
            // FlowDocument already on screen stays until collapse.
            _isLoaded = false;
        }

        /// <summary>
        /// Has two fallbacks. If decoding fails, the stripped text is returned; if stripping fails,
        /// the raw excerpt is returned. Decoding turns an entity such as &amp;amp; into &amp;.
        /// </summary>
        private static string ExcerptDecoder(DeveloperNewsPostDto post)
        {
            // Removes HTML-tags from Excerpt.
            try
            {
                var stripped = HtmlStripper.StripHtml(post.Excerpt);

                // Decode to convert HtmlEncoded symbols back to UTF-8
                try
                {
                    return Utils.Web.WebUtility.HtmlDecode(stripped);
                }
                catch (Exception ex)
                {
                }

                return stripped;
            }
            catch (Exception ex)
            {
                // If an exception is thrown return the original value
                return post.Excerpt;
            }
        }

        private static ReportType? GetReportType(string type)
        {
            ReportType result;
            // Unmatched types yield default(ReportType), the enum's zero value, through the
            // conditional.
            return ReportMapping.TryGetValue(type, out result) ? result : default(ReportType);
        }

        /// <summary>
        /// Attaches the wheel-forwarding handler to Image elements and to every FrameworkElement in
        /// the document's logical tree. GetVisuals is lazy, so the tree is walked once per list.
        /// </summary>
        private void FixMouseWheelOverImage(FlowDocument flowDocument)
        {
            var images = GetVisuals(flowDocument).OfType<Image>().ToList();
            var visuals = GetVisuals(flowDocument).OfType<FrameworkElement>().ToList();

            foreach (var image in images)
            {
                image.MouseWheel += HandleImageOnMouseWheel;
            }

            foreach (var visual in visuals)
            {
                visual.MouseWheel += HandleImageOnMouseWheel;
            }
        }

        /// <summary>
        /// Walks up from the sender's parent, taking the logical parent and falling back to the
        /// visual parent. It re-raises the same wheel event on the first ScrollViewer it meets and
        /// stops there; if it reaches the top without finding one, nothing is raised.
        /// </summary>
        private void HandleImageOnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var level = 0;
            var parent = ((FrameworkElement)sender).Parent;

            do
            {
                var frameworkElement = parent as ScrollViewer;
                if (frameworkElement != null)
                {
                    level++;

                    if (level > 0)
                    {
                        frameworkElement.RaiseEvent(e);

                        break;
                    }
                }

                parent = LogicalTreeHelper.GetParent(parent) ?? VisualTreeHelper.GetParent(parent);
            } while (parent != null);
        }

        /// <summary>
        /// Clicks are intercepted in PreviewMouseDown and sent to the launcher's browser helper,
        /// and Handled is set so the element does nothing more. AbsoluteUri throws
        /// InvalidOperationException for a relative URI; the catch absorbs that, leaving the event
        /// unhandled.
        /// </summary>
        private void SubscribeToAllHyperlinks(FlowDocument flowDocument)
        {
            var hyperLinks = GetVisuals(flowDocument).OfType<Hyperlink>().ToList();

            foreach (var hyperlink in hyperLinks)
            {
                hyperlink.Tag = hyperlink.NavigateUri;
                hyperlink.PreviewMouseDown += (sender, e) =>
                {
                    try {
                        // Normal hyperlink
                        var dependencyObject = (Hyperlink) sender;

                        if (!String.IsNullOrWhiteSpace(dependencyObject.NavigateUri.AbsoluteUri))
                        {
                            // The label joins the text of the link's Run inlines, so runs "Patch "
                            // and "notes" give "Patch notes"; a null text counts as empty.
                            var text = dependencyObject.Inlines.OfType<Run>().Select(t => t.Text ?? "");
                            LauncherWebBrowserHelper.Default.TryOpenUrl(dependencyObject.NavigateUri.AbsoluteUri, string.Join("", text), "Post", Title);
                        }

                        e.Handled = true;
                    }
                    catch (InvalidOperationException)
                    {
                    }
                };
            }

            // XAML buttons
            var buttons = GetVisuals(flowDocument).OfType<Button>().ToList();

            foreach (var button in buttons)
            {
                // Buttons carry their target URL as a string in Tag. An empty or whitespace Tag
                // opens nothing but still marks the click handled.
                button.PreviewMouseDown += (sender, e) =>
                {
                    try
                    {
                        var dependencyObject = (Button)sender;

                        if (!String.IsNullOrWhiteSpace((string) dependencyObject.Tag))
                        {
                            LauncherWebBrowserHelper.Default.TryOpenUrl((string) dependencyObject.Tag, "(btn)", "Post", Title);
                        }
                        e.Handled = true;
                    }
                    catch (InvalidOperationException)
                    {
                    }
                };
            }
        }

        /// <summary>
        /// Walks the logical tree depth-first, yielding each child before its descendants. It skips
        /// children that are not DependencyObjects, such as plain strings. Because it is a lazy
        /// iterator, each enumeration walks the tree again.
        /// </summary>
        private static IEnumerable<DependencyObject> GetVisuals(DependencyObject root)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                yield return child;
                foreach (var descendants in GetVisuals(child))
                {
                    yield return descendants;
                }
            }
        }
    }
}
