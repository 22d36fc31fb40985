// Stand-in for the maker's SharedResources library (not available).
// Holds WatermarkService: attached properties that show a hint (watermark) over a control,
// e.g. an empty text box, through an adorner.

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace SharedResources
{
    /// <summary>
    /// <c>sr:WatermarkService.Watermark</c> is the hint; it is drawn over the element while
    /// <c>sr:WatermarkService.Show</c> is true (FilterBox sets Show from its text box's text).
    /// </summary>
    public static class WatermarkService
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.RegisterAttached(
            "Watermark", typeof(object), typeof(WatermarkService), new PropertyMetadata(null, OnChanged));

        public static readonly DependencyProperty ShowProperty = DependencyProperty.RegisterAttached(
            "Show", typeof(bool), typeof(WatermarkService), new PropertyMetadata(false, OnChanged));

        public static object GetWatermark(DependencyObject element)
        {
            return element.GetValue(WatermarkProperty);
        }

        public static void SetWatermark(DependencyObject element, object value)
        {
            element.SetValue(WatermarkProperty, value);
        }

        public static bool GetShow(DependencyObject element)
        {
            return (bool)element.GetValue(ShowProperty);
        }

        public static void SetShow(DependencyObject element, bool value)
        {
            element.SetValue(ShowProperty, value);
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element)
            {
                Update(element);
            }
        }

        private static void OnElementLoaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            element.Loaded -= OnElementLoaded;
            Update(element);
        }

        private static void Update(FrameworkElement element)
        {
            var layer = AdornerLayer.GetAdornerLayer(element);
            if (layer == null)
            {
                // Not in a visual tree with an adorner layer yet: try again once loaded.
                element.Loaded -= OnElementLoaded;
                element.Loaded += OnElementLoaded;
                return;
            }

            var adorners = layer.GetAdorners(element);
            if (adorners != null)
            {
                foreach (var adorner in adorners)
                {
                    if (adorner is WatermarkAdorner)
                    {
                        layer.Remove(adorner);
                    }
                }
            }

            var watermark = GetWatermark(element);
            if (GetShow(element) && watermark != null)
            {
                layer.Add(new WatermarkAdorner(element, watermark));
            }
        }

        /// <summary>Draws the watermark content over the adorned element, ignoring the mouse.</summary>
        private sealed class WatermarkAdorner : Adorner
        {
            private readonly ContentPresenter _presenter;

            public WatermarkAdorner(FrameworkElement adornedElement, object watermark)
                : base(adornedElement)
            {
                IsHitTestVisible = false;

                var control = adornedElement as Control;
                _presenter = new ContentPresenter
                {
                    Content = watermark,
                    Opacity = 0.5,
                    VerticalAlignment = VerticalAlignment.Center,
                    // Roughly where a text box draws its text.
                    Margin = control != null
                        ? new Thickness(control.Padding.Left + control.BorderThickness.Left + 2, 0, 0, 0)
                        : new Thickness(2, 0, 0, 0)
                };
                AddVisualChild(_presenter);
            }

            protected override int VisualChildrenCount => 1;

            protected override Visual GetVisualChild(int index)
            {
                return _presenter;
            }

            protected override Size MeasureOverride(Size constraint)
            {
                _presenter.Measure(AdornedElement.RenderSize);
                return AdornedElement.RenderSize;
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                _presenter.Arrange(new Rect(finalSize));
                return finalSize;
            }
        }
    }
}
