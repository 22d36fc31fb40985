/*
 * Holds an icon geometry and a label as bindable, stylable dependency properties for a templated
 * control that draws nothing by itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Launcher.Views.Servers.Controls
{
    /// <summary>
    /// Content placed between the element's XAML tags is assigned to Label, typed object so it can
    /// hold text or any element.
    /// </summary>
    [System.Windows.Markup.ContentProperty("Label")]
    public class ActionSelectorItem : Control
    {
        public static readonly DependencyProperty IconGeometryProperty =
            DependencyProperty.Register("IconGeometry", typeof (Geometry), typeof (ActionSelectorItem), new PropertyMetadata(null));

        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof (object), typeof (ActionSelectorItem), new PropertyMetadata(null));

        public Geometry IconGeometry
        {
            get { return (Geometry) GetValue(IconGeometryProperty); }
            set { SetValue(IconGeometryProperty, value); }
        }

        public object Label
        {
            get { return GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
    }
}
