// Stand-in for the maker's SharedResources library (not available).
// Holds RelayCommand and RelayCommand<T>: ICommands built from delegates, with Update()
// to re-query CanExecute.

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using SharedResources.Mvvm;

namespace SharedResources
{
    /// <summary>Command without a parameter: <c>new RelayCommand(Execute, CanExecute)</c>.</summary>
    public class RelayCommand : IUpdateableCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;
        private readonly CanExecuteChangedSource _changed = new CanExecuteChangedSource();

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { _changed.Add(value); }
            remove { _changed.Remove(value); }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        /// <summary>Runs the action; the parameter is ignored.</summary>
        public void Execute(object parameter)
        {
            _execute();
        }

        /// <summary>Raises CanExecuteChanged (on the UI thread) so bound controls re-query it.</summary>
        public void Update()
        {
            _changed.Raise(this);
        }
    }

    /// <summary>Command with a parameter of type T: <c>new RelayCommand&lt;string&gt;(url => Open(url))</c>.</summary>
    public class RelayCommand<T> : IUpdateableCommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;
        private readonly CanExecuteChangedSource _changed = new CanExecuteChangedSource();

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { _changed.Add(value); }
            remove { _changed.Remove(value); }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(ConvertParameter(parameter));
        }

        public void Execute(object parameter)
        {
            _execute(ConvertParameter(parameter));
        }

        /// <summary>Raises CanExecuteChanged (on the UI thread) so bound controls re-query it.</summary>
        public void Update()
        {
            _changed.Raise(this);
        }

        /// <summary>
        /// null gives default(T); a value of another type (e.g. a string CommandParameter
        /// written in XAML for an enum) is converted with the type's converter.
        /// </summary>
        private static T ConvertParameter(object parameter)
        {
            if (parameter == null)
            {
                return default(T);
            }

            if (parameter is T typed)
            {
                return typed;
            }

            var converter = TypeDescriptor.GetConverter(typeof(T));
            if (converter.CanConvertFrom(parameter.GetType()))
            {
                return (T)converter.ConvertFrom(null, System.Globalization.CultureInfo.InvariantCulture, parameter);
            }

            return (T)Convert.ChangeType(parameter, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// CanExecuteChanged subscribers of a relay command. Handlers are also hooked to
    /// CommandManager.RequerySuggested, so CommandManager.InvalidateRequerySuggested() refreshes
    /// the commands too.
    /// </summary>
    internal sealed class CanExecuteChangedSource
    {
        private EventHandler _handlers;

        public void Add(EventHandler handler)
        {
            _handlers += handler;
            CommandManager.RequerySuggested += handler;
        }

        public void Remove(EventHandler handler)
        {
            _handlers -= handler;
            CommandManager.RequerySuggested -= handler;
        }

        public void Raise(object sender)
        {
            var handlers = _handlers;
            if (handlers == null)
            {
                return;
            }

            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.BeginInvoke(new Action(() => handlers(sender, EventArgs.Empty)));
                return;
            }

            handlers(sender, EventArgs.Empty);
        }
    }
}
