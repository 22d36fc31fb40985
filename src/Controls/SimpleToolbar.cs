/*
 * An ItemsControl with one extra flag, LastItemFills, which defaults to false. It adds no layout
 * logic, so a template or panel must read the flag.
 */
using System.Windows;
using System.Windows.Controls;

namespace Launcher.Controls
{
    public class SimpleToolbar : ItemsControl
    {
        public static readonly DependencyProperty LastItemFillsProperty = DependencyProperty.Register(
            "LastItemFills", typeof (bool), typeof (SimpleToolbar), new PropertyMetadata(default(bool)));

        public bool LastItemFills
        {
            get { return (bool) GetValue(LastItemFillsProperty); }
            set { SetValue(LastItemFillsProperty, value); }
        }
    }
}
