/*
 * A ValueParameter variant that registers an int ParameterValue dependency property, default 0,
 * with no CLR wrapper property.
 */
namespace Launcher.Controls
{
    using System.Windows;

    using CustomControls;

    public class BitToogleValueParameter : ValueParameter
    {
        public static readonly DependencyProperty ParameterValueProperty =
            DependencyProperty.Register("ParameterValue", typeof(int), typeof(BitToogleValueParameter), new PropertyMetadata(0));
    }
}
