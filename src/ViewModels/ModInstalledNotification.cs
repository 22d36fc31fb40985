/*
 * Builds a notification for a newly installed extension, showing its display name; running the
 * notification's action loads that extension through the manager and then raises ActionExecuted.
 */
using System;
using System.Windows.Input;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using SharedResources;
using Utils;

namespace Launcher.ViewModels
{
    public class ModInstalledNotification : INotificationObject
    {
        private ExtensionInfo ExtensionInfo { get; set; }

        public event EventHandler ActionExecuted;

        public string Message { get; private set; }

        public object Parameter { get; private set; }

        public ICommand Action { get; private set; }

        public ModInstalledNotification(ExtensionInfo extension, ILoadedExtensionsManager manager)
        {
            ExtensionInfo = extension;
            Message = extension.DisplayName;
            Parameter = extension;

            // ActionExecuted is raised only after Load returns, with this notification as sender,
            // which is what NotificationsViewModel listens for to remove it.
            Action = new RelayCommand(() =>
                {
                    manager.Load(extension);
                    EventHandleExtensions.Raise(ActionExecuted, this, EventArgs.Empty);
                }
            );
        }
    }
}
