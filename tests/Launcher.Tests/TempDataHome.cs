namespace Launcher.Tests
{
    using System;
    using System.IO;

    /// <summary>
    /// A temporary folder named by XDG_DATA_HOME while it lives, which Mono takes as the local
    /// application data folder. Tests using it belong to the "Process-wide state" collection.
    /// </summary>
    internal sealed class TempDataHome : IDisposable
    {
        public TempDataHome()
        {
            Root = Path.Combine(Path.GetTempPath(), "launcher-data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
        }

        public string Root { get; private set; }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            Directory.Delete(Root, true);
        }
    }
}
