/*
 * Picks a DataTemplate by using the bound item itself as a resource key, searched from the
 * container element outward. It returns null when either the container or the item is missing.
 */
using System.Windows;
using System.Windows.Controls;

namespace Launcher.Components
{
    public class MainViewModeTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;

            if (element != null && item != null)
            {
                return element.FindResource(item) as DataTemplate;
            }

            return null;
        }
    }

    public class ModsStatusType
    {
    }
}
