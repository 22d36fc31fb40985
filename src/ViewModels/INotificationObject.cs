using System;
using System.Windows.Input;

namespace Launcher.ViewModels
{
    /// <summary>
    /// An entry of the notification bar: a message and an action the user can run on it.
    /// </summary>
    public interface INotificationObject
    {
        /// <summary>
        /// Raised once the action has run; the notification bar then drops the entry.
        /// </summary>
        event EventHandler ActionExecuted;

        string Message { get; }

        object Parameter { get; }

        ICommand Action { get; }
    }
}
