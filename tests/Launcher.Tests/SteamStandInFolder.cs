namespace Launcher.Tests
{
    using System;
    using System.IO;

    /// <summary>
    /// A temporary state folder for the Steam stand-in, named by STEAM_STANDIN_DIR while it lives.
    /// Tests using it belong to the "Process-wide state" collection.
    /// </summary>
    internal sealed class SteamStandInFolder : IDisposable
    {
        public SteamStandInFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), "launcher-steam-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "items"));
            Environment.SetEnvironmentVariable("STEAM_STANDIN_DIR", Root);
        }

        public string Root { get; private set; }

        public string AddItem(ulong publishedId)
        {
            string folder = Path.Combine(Root, "items", publishedId.ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "mod.cpp"), "name = \"item " + publishedId + "\";");
            return folder;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("STEAM_STANDIN_DIR", null);
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
