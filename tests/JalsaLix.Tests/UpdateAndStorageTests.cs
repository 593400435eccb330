/*
 * Tests of the update check's version comparison and of the recent-files list.
 */
using JalsaLix.Models.Storage;
using JalsaLix.Models.Update;
using Xunit;

namespace JalsaLix.Tests
{
    /// <summary>
    /// Checks the update comparison against pairs of version strings, and the recent-files list
    /// through its singleton and the JSON file it writes.
    /// </summary>
    public class UpdateAndStorageTests
    {
        [Fact]
        public void OnlyAStrictlyNewerVersionIsAnUpdate()
        {
            var updater = new AbstractUpdater();
            // Parts compare as numbers: v1.3.10 is newer than v1.3.9, and a lower major version is
            // never newer.
            var cases = new[]
            {
                ("v1.4.0", "v1.3.9", true), ("v1.3.10", "v1.3.9", true), ("v2.0.0", "v1.9.9", true),
                ("v1.3.9", "v1.3.9", false), ("v1.3.8", "v1.3.9", false), ("v1.2.9", "v1.3.0", false), ("v0.9.9", "v1.0.0", false),
            };

            foreach (var (latest, installed, expected) in cases)
            {
                Assert.Equal(expected, updater.IsNewVersionAvailable(new Response { latestVersion = latest }, installed));
            }
        }

        [Fact]
        public void RecentFilesListNewestFirstWithoutRepeatsAndAtMost50()
        {
            // Linux keeps the application data folder under XDG_CONFIG_HOME.
            string folder = Directory.CreateTempSubdirectory().FullName;
            // Set before GetInstance so the list is saved in the temporary folder, where
            // RecentFiles.json is read at the end.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            RecentFiles recentFiles = RecentFiles.GetInstance();

            recentFiles.Append("a.signal");
            recentFiles.Append("b.signal");
            // Appending a path again moves it to the front without adding a second entry.
            recentFiles.Append("a.signal");
            Assert.Equal(new[] { "a.signal", "b.signal" }, recentFiles.Get());

            for (int i = 0; i < 60; i++)
            {
                recentFiles.Append(i + ".signal");
            }
            List<string> list = recentFiles.Get();
            // After 60 more, a.signal and b.signal have dropped out, and 50 remain, from 59.signal
            // down to 10.signal.
            Assert.Equal((50, "59.signal", "10.signal"), (list.Count, list[0], list[49]));
            // The saved JSON array ends with 59.signal, so the file stores the newest entry last,
            // the reverse of Get.
            Assert.Contains("\"59.signal\"]", File.ReadAllText(Path.Combine(folder, "RecentFiles.json")));
        }
    }
}
