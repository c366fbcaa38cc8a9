/*
 * Points the user data folder at a fresh temporary place before any test reads it. It then checks
 * that AppDataPathHelper.Initialize seeds the folder with a non-empty SQLite database,
 * coefficient.xml and the English language file, and that the configuration afterwards reports the
 * VRF option as shown. Tests in the UserFolder collection share one fixture instance, created once
 * before they run.
 */
using System.IO;
using VRFCommon.Helper;
using VRFCommon.OEMConfigManager;
using Xunit;

namespace VRFCommon.Tests
{
    /// <summary>
    /// The user data folder goes to a fresh temporary folder before anything reads it (Mono takes
    /// LocalApplicationData from XDG_DATA_HOME).
    /// </summary>
    public class UserFolderFixture
    {
        public UserFolderFixture()
        {
            // A new GUID folder per run keeps files from an earlier run from satisfying the
            // checks.
            System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "VRFCommon.Tests", System.Guid.NewGuid().ToString("N")));
        }
    }

    [CollectionDefinition("UserFolder")]
    public class UserFolderCollection : ICollectionFixture<UserFolderFixture>
    {
    }

    [Collection("UserFolder")]
    public class AppDataPathHelperTests
    {
        [Fact]
        public void StartUpSeedsTheUserFolderWithTheDatabaseAndSettings()
        {
            AppDataPathHelper.Initialize();

            Assert.True(new FileInfo(AppDataPathHelper.GetSqliteFilePath()).Length > 0);
            Assert.True(File.Exists(Path.Combine(AppDataPathHelper.GetConfigFolder(), "coefficient.xml")));
            Assert.True(File.Exists(Path.Combine(AppDataPathHelper.GetLanguageContentFolder(), "Lang_EN.xml")));
            Assert.True(ConfigInfo.GetInstance().getShow_VRF());
        }
    }
}
