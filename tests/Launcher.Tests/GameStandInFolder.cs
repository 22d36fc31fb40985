namespace Launcher.Tests
{
    using System;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// A temporary folder for the game stand-ins of the test output's standins/ folder, where each
    /// writes the arguments it was given to "&lt;its file name&gt;.args.txt".
    /// </summary>
    internal sealed class GameStandInFolder : IDisposable
    {
        public GameStandInFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), "launcher-game-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
        }

        public string Root { get; private set; }

        public void CopyStandIns()
        {
            var standIns = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "standins");
            foreach (var file in Directory.GetFiles(standIns, "*.exe"))
            {
                File.Copy(file, Path.Combine(Root, Path.GetFileName(file)));
            }
        }

        public string[] RecordedArguments(string exeName)
        {
            // The stand-in may still be writing the file when it first appears.
            var file = Path.Combine(Root, exeName + ".args.txt");
            for (int i = 0; i < 200 && (!File.Exists(file) || new FileInfo(file).Length == 0); i++)
            {
                Thread.Sleep(50);
            }

            Thread.Sleep(100);
            return File.ReadAllLines(file);
        }

        public void Dispose()
        {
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
