using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using Launcher.ViewModels.Parameters;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Value adapter over a property of an object, named by an expression such as
    /// <c>u =&gt; u.SelectedUnitId</c>. While the object is null the value reads as default and
    /// writes are dropped; a property without a setter is never written.
    /// </summary>
    internal class GenericValueAdapter<TSource, T> : IValueAdapter<T>
    {
        private readonly TSource _source;
        private readonly PropertyInfo _property;

        public GenericValueAdapter(TSource source, Expression<Func<TSource, T>> property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            _source = source;
            _property = (PropertyInfo)((MemberExpression)property.Body).Member;
            PropertyName = _property.Name;

            var notifying = source as INotifyPropertyChanged;
            if (notifying != null)
            {
                notifying.PropertyChanged += SourceOnPropertyChanged;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string PropertyName { get; private set; }

        public virtual T Value
        {
            get { return _source == null ? default(T) : (T)_property.GetValue(_source, null); }
            set
            {
                if (_source != null && _property.CanWrite)
                {
                    _property.SetValue(_source, value, null);
                }
            }
        }

        private void SourceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == PropertyName)
            {
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("Value"));
            }
        }
    }
}
