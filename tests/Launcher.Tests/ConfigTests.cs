using System;
using System.IO;
using Launcher.Configuration;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// Config reads .\Launcher\Config.json from the current folder once per start, so each start
    /// is a fresh application domain with the current folder set to a temp folder.
    /// </summary>
    [Collection("Process-wide state")]
    public class ConfigTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "config-" + Guid.NewGuid().ToString("N"));
        private readonly string _previousDirectory = Environment.CurrentDirectory;

        public ConfigTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "Launcher"));
            Environment.CurrentDirectory = _folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _previousDirectory;
            Directory.Delete(_folder, true);
        }

        private string ConfigJsonPath
        {
            get { return Path.Combine(_folder, "Launcher", "Config.json"); }
        }

        private static void ReadValues()
        {
            FreshAppDomain.Result = Config.LauncherNewsUrl + "|" + Config.GetValue("HwaBlockingDirectories");
        }

        [Fact]
        public void ConfigJsonOverridesABuiltInValueAndMissingKeysFallBack()
        {
            File.WriteAllText(ConfigJsonPath, "{ \"appSettings\": { \"LauncherNewsUrl\": \"http://127.0.0.1:1/news?page={0}\" } }");

            Assert.Equal("http://127.0.0.1:1/news?page={0}|SweetFX", FreshAppDomain.Run(ReadValues));
        }

        [Fact]
        public void WithoutConfigJsonEveryValueFallsBack()
        {
            Assert.Equal("http://dev.game.example/loadDev?count=10&page={0}&absolute=1|SweetFX", FreshAppDomain.Run(ReadValues));
        }
    }
}
