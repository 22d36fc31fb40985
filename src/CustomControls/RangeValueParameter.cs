/*
 * Extends ValueParameter with three bindable integers, Min, Max and Increment, as dependency
 * properties defaulting to 0, 0 and 1. Each value is stored exactly as set, and this class does
 * not relate them to each other or to the parameter's value.
 */
using System.Windows;

namespace CustomControls
{
    public class RangeValueParameter : ValueParameter {
        /// <summary>
        /// Lower bound, default 0.
        /// </summary>
        public static readonly DependencyProperty MinProperty =
            DependencyProperty.Register("Min",
                typeof (int),
                typeof (RangeValueParameter),
                new PropertyMetadata(0));

        public int Min {
            get { return (int) GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }


        /// <summary>
        /// Upper bound; also defaults to 0, so an unset range is 0 to 0.
        /// </summary>
        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register("Max",
                typeof (int),
                typeof (RangeValueParameter),
                new PropertyMetadata(0));

        public int Max {
            get { return (int) GetValue(MaxProperty); }
            set {
                SetValue(MaxProperty, value);
            }
        }

        /// <summary>
        /// Step size, defaulting to 1 so stepping moves by one unit unless set.
        /// </summary>
        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register("Increment",
                typeof (int),
                typeof (RangeValueParameter),
                new PropertyMetadata(1));

        public int Increment {
            get { return (int) GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        #region Constructors

        /// <summary>
        /// Parameterless constructor, so the parameter can be declared in XAML resources.
        /// </summary>
        public RangeValueParameter() {

        }

        #endregion
    }
}
