using System;
using System.Collections.Generic;

namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// A switch whose value is picked from a list (key: value on the command line, value: text
    /// shown). The list comes from a delegate and is read again by <see cref="RefreshValues"/>.
    /// </summary>
    public class DropDownParameterDefinition : ValueParameterDefinition<string>
    {
        private readonly Func<IDictionary<string, string>> _valuesProvider;
        private IDictionary<string, string> _values;
        private bool _isEditable = true;

        public DropDownParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<string> valueAdapter, Func<IDictionary<string, string>> valuesProvider)
            : base(group, isEnabledValueAdapter, valueAdapter)
        {
            if (valuesProvider == null)
                throw new ArgumentNullException("valuesProvider");

            _valuesProvider = valuesProvider;
        }

        /// <summary>
        /// The choices; read from the delegate the first time they are asked for.
        /// </summary>
        public IDictionary<string, string> Values
        {
            get { return _values ?? (_values = _valuesProvider()); }
        }

        /// <summary>
        /// Whether the choice can be changed now.
        /// </summary>
        public bool IsEditable
        {
            get { return _isEditable; }
            set { SetValue(ref _isEditable, value); }
        }

        public void RefreshValues()
        {
            _values = _valuesProvider();
            NotifyPropertyChanged("Values");
        }
    }
}
