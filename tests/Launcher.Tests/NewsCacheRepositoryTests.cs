/*
 * Round-trips a NewsCacheData through NewsCacheRepository in a temp folder. TempPaths roots the
 * known paths there. Load before any Persist returns null. After Persist, News.json exists, and
 * Load gives back the same write time and the posts in their written order, with their fields.
 */
namespace Launcher.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Launcher.News;
    using Launcher.ViewModels;
    using Xunit;

    public class NewsCacheRepositoryTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "launcher-news-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Implements IKnownPathsService so the repository writes under the test folder; the
        /// program data directory is the same folder as app data.
        /// </summary>
        private sealed class TempPaths : IKnownPathsService
        {
            public string AppDataFolderPath { get; set; }
            public string LauncherLogsFolderPath { get { return Path.Combine(AppDataFolderPath, "Logs"); } }
            public string ProgramDataDirectory { get { return AppDataFolderPath; } }
        }

        public NewsCacheRepositoryTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TheCacheIsWrittenAndReadBack()
        {
            var repository = new NewsCacheRepository(new TempPaths { AppDataFolderPath = _folder });
            // Nothing has been written yet, so Load gives null rather than an empty cache.
            Assert.Null(repository.Load());

            var written = new NewsCacheData
            {
                DateWritten = new DateTime(2024, 5, 2, 8, 0, 0),
                Posts = new List<DeveloperNewsPostDto>
                {
                    new DeveloperNewsPostDto { Id = 12, Title = "Update 2.1", Type = "sitrep", PublicDate = "2024-05-01 10:00:00" },
                    new DeveloperNewsPostDto { Id = 11, Title = "Roadmap", Content = "<p>Plans</p>" }
                }
            };
            repository.Persist(written);
            var read = repository.Load();

            Assert.True(File.Exists(Path.Combine(_folder, "News.json")));
            Assert.Equal(written.DateWritten, read.DateWritten);
            // Ids 12 then 11 show that the stored order is kept rather than sorted.
            Assert.Equal(new[] { 12, 11 }, read.Posts.Select(t => t.Id));
            Assert.Equal("sitrep", read.Posts[0].Type);
            Assert.Equal("<p>Plans</p>", read.Posts[1].Content);
        }
    }
}
