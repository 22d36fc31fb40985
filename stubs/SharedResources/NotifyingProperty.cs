// Stand-in for the maker's SharedResources library (not available).
// Holds NotifyingProperty and NotifyingProperty<T>: a named holder of one view-model value.
// The holder keeps the current value; ObservableObject.GetValue/SetValue read and write it
// and raise PropertyChanged with the holder's Name.

using System;

namespace SharedResources
{
    /// <summary>
    /// A named property value, declared as a field of a view model:
    /// <c>new NotifyingProperty("IsModified", typeof(bool), false)</c>.
    /// </summary>
    public class NotifyingProperty
    {
        private readonly Type _propertyType;
        private object _value;

        public NotifyingProperty(string name, Type propertyType, object defaultValue)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException(nameof(name));
            if (propertyType == null) throw new ArgumentNullException(nameof(propertyType));

            Name = name;
            _propertyType = propertyType;
            CheckType(defaultValue);
            _value = defaultValue;
        }

        /// <summary>Name passed to PropertyChanged when the value changes.</summary>
        public string Name { get; }

        internal object BoxedValue
        {
            get { return _value; }
            set
            {
                CheckType(value);
                _value = value;
            }
        }

        private void CheckType(object value)
        {
            if (value == null)
            {
                if (_propertyType.IsValueType && Nullable.GetUnderlyingType(_propertyType) == null)
                {
                    throw new ArgumentException(
                        string.Format("Property '{0}' of type {1} cannot hold null.", Name, _propertyType));
                }
                return;
            }

            if (!_propertyType.IsInstanceOfType(value))
            {
                throw new ArgumentException(
                    string.Format("Property '{0}' of type {1} cannot hold a value of type {2}.",
                        Name, _propertyType, value.GetType()));
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>Typed form of <see cref="NotifyingProperty"/>, made with <see cref="N.Create{T}(string)"/>.</summary>
    public class NotifyingProperty<T> : NotifyingProperty
    {
        public NotifyingProperty(string name, T defaultValue)
            : base(name, typeof(T), defaultValue)
        {
        }

        /// <summary>The current value; changed through the owner's SetValue.</summary>
        public T Value
        {
            get { return (T)BoxedValue; }
        }
    }
}
