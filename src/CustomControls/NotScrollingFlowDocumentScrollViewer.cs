/*
 * Shows a FlowDocument without scrollbars and without consuming mouse-wheel input, so it can sit
 * inside an outer scrolling container. Size changes restart a half-second timer. Only when
 * resizing pauses does the tick schedule UpdatePageWidth at idle priority, which sets the page
 * width to the viewer width capped at 800.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace CustomControls
{
    public class NotScrollingFlowDocumentScrollViewer : FlowDocumentScrollViewer
    {
        private const int ViewerContentWidthDifference = 20;
        private const int MinWidthUpdateTreshold = 100;

        static NotScrollingFlowDocumentScrollViewer()
        {
            DocumentProperty.OverrideMetadata(typeof(NotScrollingFlowDocumentScrollViewer), new FrameworkPropertyMetadata(OnDocumentChanged));
        }

        public NotScrollingFlowDocumentScrollViewer()
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            SizeChanged += OnSizeChanged;

            _timer.Interval = TimeSpan.FromSeconds(0.5);
            _timer.Tick += TimerOnTick;
        }

        private readonly DispatcherTimer _timer = new DispatcherTimer(DispatcherPriority.ContextIdle);

        private void TimerOnTick(object sender, EventArgs eventArgs)
        {
            // The update is queued at ApplicationIdle and the timer stopped, so each burst of
            // resizing produces a single width update.
            Dispatcher.InvokeAsync(() =>
            {
                if (Document != null) UpdatePageWidth(Document, this);
            }, DispatcherPriority.ApplicationIdle);
            _timer.Stop();
        }

        private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Set the document page width to a reasonably optimal value.
        /// </summary>
        private static void UpdatePageWidth(FlowDocument doc, NotScrollingFlowDocumentScrollViewer viewer)
        {
            // Widths of 100 or less are ignored, which also skips the zero width a viewer has
            // before its first layout.
            if (viewer.ActualWidth <= MinWidthUpdateTreshold) return;
            // Minimum and maximum both become min(width, 800): at 650 the page is exactly 650
            // wide, at 1200 it is held at 800.
            doc.MinPageWidth = Math.Min(Math.Max(0, (viewer.ActualWidth)), 800);
            doc.MaxPageWidth = Math.Min(800, viewer.ActualWidth);
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            _timer.Stop();
            // Restarting on every size change pushes the tick back, so it fires only half a second
            // after the last change.
            _timer.Start();
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // The base handler is not called, so this viewer does not scroll itself and the
            // unhandled event keeps bubbling to parent elements.
            e.Handled = false;
        }
    }
}
