using System;
using System.ComponentModel;
using System.Globalization;

namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// A switch with a value, e.g. -cpuCount=4. The value is kept where the
    /// <see cref="ValueAdapter"/> keeps it.
    /// </summary>
    public abstract class ValueParameterDefinition<T> : BasicParameterDefinition
    {
        private IValueAdapter<T> _valueAdapter;

        protected ValueParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<T> valueAdapter)
            : base(group, isEnabledValueAdapter)
        {
            if (valueAdapter == null)
                throw new ArgumentNullException("valueAdapter");

            ValueAdapter = valueAdapter;
        }

        public T Value
        {
            get { return _valueAdapter.Value; }
            set
            {
                _valueAdapter.Value = value;
                NotifyPropertyChanged("Value");
            }
        }

        public IValueAdapter<T> ValueAdapter
        {
            get { return _valueAdapter; }
            set
            {
                if (_valueAdapter != null)
                    _valueAdapter.PropertyChanged -= ValueAdapterOnPropertyChanged;
                _valueAdapter = value;
                _valueAdapter.PropertyChanged += ValueAdapterOnPropertyChanged;
                NotifyPropertyChanged("Value");
            }
        }

        private void ValueAdapterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("Value");
        }

        /// <summary>
        /// The value as written on the command line.
        /// </summary>
        protected virtual string GetValueText()
        {
            return Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "";
        }

        /// <summary>
        /// "-switch=value"; an entry without a switch gives the value alone. A value with a space
        /// puts the whole part in quotes (quotes inside the value are dropped), e.g.
        /// "-name=John Doe".
        /// </summary>
        public override string ToString()
        {
            var value = GetValueText();
            var part = string.IsNullOrEmpty(CommandLineParameter) ? value : base.ToString() + "=" + value;
            return value.IndexOf(' ') > -1 ? "\"" + part.Replace("\"", "") + "\"" : part;
        }
    }
}
