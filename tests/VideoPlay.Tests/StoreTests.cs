/*
 * Drives CustomXmlHelper and ValueBase through add, update, delete and read-back. The tests show
 * which fields identify an entry and which fields survive an update. Every test shares one store
 * under DataHome, so each test uses its own path prefix and removes what it adds.
 */
using FactoryModel.DbModel;
using FactoryService.Util;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace VideoPlay.Tests
{
    /// <summary>
    /// The XML store and the settings, called as the view models and the settings page call them.
    /// The application-data folder is pointed at a temporary one through the environment.
    /// </summary>
    public class StoreTests
    {
        /// <summary>
        /// A fresh GUID-named folder for each run, so XML left by an earlier run cannot affect the
        /// results.
        /// </summary>
        private static readonly string DataHome = Path.Combine(Path.GetTempPath(), "VideoPlayTests-" + Guid.NewGuid().ToString("N"));

        static StoreTests()
        {
            // Runs before any test in the class touches the store; the store path is resolved from
            // this variable, as the first test checks.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataHome);
        }

        [Fact]
        public void StoreLivesUnderTheApplicationDataFolder()
        {
            CustomXmlHelper.AddFolderModel(new FolderModel() { FolderName = "x", CanDelete = true, FolderFullName = "/x" });
            // The store sits at DataHome/VideoPlay/Folders.xml, one folder below the configured
            // home.
            Assert.True(File.Exists(Path.Combine(DataHome, "VideoPlay", "Folders.xml")));
            CustomXmlHelper.DeleteFolderModel(new FolderModel() { FolderFullName = "/x" });
        }

        [Fact]
        public void PlayListAddUpdateDeleteMatchBySourceAndTitle()
        {
            // A fixed AddTime lets the test tell whether the update below keeps the stored value
            // or takes the new object's default.
            CustomXmlHelper.AddPlayListModel(new PlayListModel() { FileSource = "/v/a.mp4", VideoTitle = "a.mp4", AddTime = new DateTime(2026, 1, 2, 3, 4, 5) });
            CustomXmlHelper.AddPlayListModel(new PlayListModel() { FileSource = "/v/b.mp4", VideoTitle = "b.mp4", AddTime = DateTime.Now });

            // The navigation saves the position with a new object that carries no AddTime.
            CustomXmlHelper.UpdatePlayListModel(new PlayListModel() { FileSource = "/v/a.mp4", VideoTitle = "a.mp4", Duration = TimeSpan.FromSeconds(42) });
            // Single also fails if the update appended a second entry instead of changing the
            // first.
            var stored = CustomXmlHelper.GetPlayListModels().Single(p => p.FileSource == "/v/a.mp4");
            Assert.Equal(TimeSpan.FromSeconds(42), stored.Duration);
            // AddTime stays as set by the first add, even though the update carried DateTime's
            // default.
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), stored.AddTime);
            Assert.Equal(TimeSpan.Zero, CustomXmlHelper.GetPlayListModels().Single(p => p.FileSource == "/v/b.mp4").Duration);

            // Same source under another title is another entry.
            CustomXmlHelper.DeletePlayListModel(new PlayListModel() { FileSource = "/v/a.mp4", VideoTitle = "other", AddTime = DateTime.Now });
            // Both entries remain, so the title mismatch stopped the delete.
            Assert.Equal(2, CustomXmlHelper.GetPlayListModels().Count(p => p.FileSource.StartsWith("/v/")));

            // AddTime differs from the stored value here and is absent for b, yet both deletes
            // remove their entries, so AddTime plays no part in matching.
            CustomXmlHelper.DeletePlayListModel(new PlayListModel() { FileSource = "/v/a.mp4", VideoTitle = "a.mp4", AddTime = DateTime.Now });
            CustomXmlHelper.DeletePlayListModel(new PlayListModel() { FileSource = "/v/b.mp4", VideoTitle = "b.mp4" });
            Assert.DoesNotContain(CustomXmlHelper.GetPlayListModels(), p => p.FileSource.StartsWith("/v/"));
        }

        [Fact]
        public void PlayListDeleteTakesOneOfTwoEntriesOfTheSameFile()
        {
            var entry = new PlayListModel() { FileSource = "/twice/a.mp4", VideoTitle = "a.mp4" };
            CustomXmlHelper.AddPlayListModel(entry);
            CustomXmlHelper.AddPlayListModel(entry);
            // The two entries have the same source and title; one delete removes exactly one of
            // them, and the last call clears the other.
            CustomXmlHelper.DeletePlayListModel(entry);
            Assert.Single(CustomXmlHelper.GetPlayListModels(), p => p.FileSource == "/twice/a.mp4");
            CustomXmlHelper.DeletePlayListModel(entry);
        }

        [Fact]
        public void HistoryUpdateAddsThenUpdatesAndDeleteRemoves()
        {
            var firstPlay = new DateTime(2026, 3, 1, 10, 0, 0);
            // No entry exists for this source yet, so the update inserts one.
            CustomXmlHelper.UpdatePlayHistoryModel(new PlayHistoryModel() { FileSource = "/h/a.mkv", VideoTitle = "a.mkv", AddTime = firstPlay, LastPlayTime = firstPlay });
            var added = CustomXmlHelper.GetPlayHistoryModels().Single(p => p.FileSource == "/h/a.mkv");
            Assert.Equal(firstPlay, added.LastPlayTime);

            var later = new DateTime(2026, 3, 2, 11, 30, 0);
            CustomXmlHelper.UpdatePlayHistoryModel(new PlayHistoryModel() { FileSource = "/h/a.mkv", VideoTitle = "a.mkv", AddTime = later, LastPlayTime = later, Duration = TimeSpan.FromMinutes(5) });
            var updated = CustomXmlHelper.GetPlayHistoryModels().Single(p => p.FileSource == "/h/a.mkv");
            Assert.Equal(later, updated.LastPlayTime);
            Assert.Equal(TimeSpan.FromMinutes(5), updated.Duration);
            // The second call replaced LastPlayTime and Duration but kept the first call's
            // AddTime.
            Assert.Equal(firstPlay, updated.AddTime);

            CustomXmlHelper.DeleteHistoryModel(new PlayHistoryModel() { FileSource = "/h/a.mkv", VideoTitle = "a.mkv" });
            Assert.DoesNotContain(CustomXmlHelper.GetPlayHistoryModels(), p => p.FileSource == "/h/a.mkv");
        }

        [Fact]
        public void FolderAddAndDeleteByFullName()
        {
            CustomXmlHelper.AddFolderModel(new FolderModel() { FolderName = "Films", CanDelete = true, FolderFullName = "/media/Films" });
            var stored = CustomXmlHelper.GetFolderModels().Single(f => f.FolderFullName == "/media/Films");
            Assert.Equal("Films", stored.FolderName);
            Assert.True(stored.CanDelete);

            // FolderName differs from the stored one, so only FolderFullName is used to match.
            CustomXmlHelper.DeleteFolderModel(new FolderModel() { FolderName = "renamed", FolderFullName = "/media/Films" });
            Assert.DoesNotContain(CustomXmlHelper.GetFolderModels(), f => f.FolderFullName == "/media/Films");
        }

        [Fact]
        public void SettingsAreWrittenAndReadBack()
        {
            ValueBase.SetLanguage("fr-FR");
            Assert.Equal("fr-FR", ValueBase.GetSetting(SettingEnum.MainLanguage));
            // A second write overwrites the first instead of adding another setting.
            ValueBase.SetLanguage("ja-JP");
            Assert.Equal("ja-JP", ValueBase.GetSetting(SettingEnum.MainLanguage));

            // Each flag is set to both values in turn, so a flag stuck at a default, or tied to
            // the other flag, would fail.
            ValueBase.IsExit = true;
            ValueBase.IsSend = false;
            Assert.True(ValueBase.IsExit);
            Assert.False(ValueBase.IsSend);
            ValueBase.IsExit = false;
            ValueBase.IsSend = true;
            Assert.False(ValueBase.IsExit);
            Assert.True(ValueBase.IsSend);

            string folder = Path.Combine(DataHome, "Videos");
            // SetFolder stores the given path and creates FileFolder and ScreenShotFolder; the
            // screenshot folder is a direct child of the given path and differs from FileFolder.
            ValueBase.SetFolder(folder);
            Assert.Equal(folder, ValueBase.ProjectFileFolder);
            Assert.True(Directory.Exists(ValueBase.FileFolder));
            Assert.True(Directory.Exists(ValueBase.ScreenShotFolder));
            Assert.Equal(folder, Path.GetDirectoryName(ValueBase.ScreenShotFolder));
            Assert.NotEqual(ValueBase.FileFolder, ValueBase.ScreenShotFolder);
        }
    }
}
