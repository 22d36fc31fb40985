/*
 * Chooses a DataTemplate for a MissingDependencyBatchSubscribeViewModel by looking up a resource
 * whose key is the item's ViewName followed by "Template".
 */
using System.Windows;
using System.Windows.Controls;

namespace Launcher.ViewModels
{
    public class MissingDependencyTemplateSelector: DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;
         
            // For any other item type, or a container that is not a FrameworkElement, it returns
            // null and no selected template applies.
            if (element == null || !(item is MissingDependencyBatchSubscribeViewModel)) return null;

            var metadata = (MissingDependencyBatchSubscribeViewModel) item;
      
            // For example, ViewName "X" looks up key "XTemplate". FindResource searches up the
            // element tree and throws if the key is absent.
            return element.FindResource(metadata.ViewName+"Template") as DataTemplate;
        }
    }
}
