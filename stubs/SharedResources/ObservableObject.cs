// Stand-in for the maker's SharedResources library (not available).
// Holds ObservableObject: INotifyPropertyChanged base with GetValue/SetValue helpers for
// NotifyingProperty fields and for plain backing fields.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace SharedResources
{
    /// <summary>
    /// Base for objects that notify property changes. Marked [DataContract] because
    /// [DataContract] models (ExtensionInfo) derive from it; it serializes no state itself.
    /// </summary>
    [DataContract]
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises PropertyChanged for <paramref name="propertyName"/>.</summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Current value of a typed property holder.</summary>
        protected T GetValue<T>(NotifyingProperty<T> property)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            return property.Value;
        }

        /// <summary>Current value of an untyped property holder; the caller casts it.</summary>
        protected object GetValue(NotifyingProperty property)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            return property.BoxedValue;
        }

        /// <summary>
        /// Stores <paramref name="value"/> in the holder and raises PropertyChanged with the
        /// holder's Name. An equal value is ignored (returns false) unless
        /// <paramref name="forceUpdate"/> is set, in which case it is stored and notified again.
        /// </summary>
        /// <returns>true when PropertyChanged was raised.</returns>
        protected virtual bool SetValue<T>(NotifyingProperty<T> property, T value, bool forceUpdate = false)
        {
            return SetValue((NotifyingProperty)property, value, forceUpdate);
        }

        /// <summary>Untyped form of <see cref="SetValue{T}(NotifyingProperty{T},T,bool)"/>.</summary>
        protected bool SetValue(NotifyingProperty property, object value, bool forceUpdate = false)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));

            if (!forceUpdate && Equals(property.BoxedValue, value))
            {
                return false;
            }

            property.BoxedValue = value;
            NotifyPropertyChanged(property.Name);
            return true;
        }

        /// <summary>
        /// Stores <paramref name="value"/> in <paramref name="field"/> and raises PropertyChanged
        /// when it differs from the old value.
        /// </summary>
        /// <returns>true when the value changed.</returns>
        protected virtual bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            NotifyPropertyChanged(propertyName);
            return true;
        }

        /// <summary>As <see cref="SetValue{T}(ref T,T,string)"/>, naming the property by <c>() => Property</c>.</summary>
        protected bool SetValue<T>(ref T field, T value, Expression<Func<T>> property)
        {
            return SetValue(ref field, value, PropertyName.Of(property));
        }
    }
}
