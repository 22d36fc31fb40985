/*
 * An ItemsControl that wraps every item, including UI elements, in a new ContentControl, so each
 * item gets a uniform templatable container.
 */
using System.Windows;
using System.Windows.Controls;

namespace Launcher.Controls
{
    public class CustomItemsControl : ItemsControl
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ContentControl();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return false;
        }
    }
}
