using System.Windows;

namespace Launcher
{
    /// <summary>
    /// The running launcher application.
    /// </summary>
    public interface IApp
    {
        WindowCollection Windows { get; }

        Window MainWindow { get; }

        string GetVersion();

        /// <summary>
        /// Starts the launcher again and shuts this instance down.
        /// </summary>
        void Restart();

        void Shutdown();

        void Shutdown(int v);

        object TryFindResource(object v);

        /// <summary>
        /// Lets another instance start, for example before a restart.
        /// </summary>
        void DisableSingleInstance();
    }
}
