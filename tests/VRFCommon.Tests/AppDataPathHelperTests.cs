using System.IO;
using VRFCommon.Helper;
using VRFCommon.OEMConfigManager;
using Xunit;

namespace VRFCommon.Tests
{
    public class AppDataPathHelperTests
    {
        [Fact]
        public void StartUpSeedsTheUserFolderWithTheDatabaseAndSettings()
        {
            // What an earlier run seeded goes first, so the files below come from this start.
            File.Delete(AppDataPathHelper.GetSqliteFilePath());
            File.Delete(Path.Combine(AppDataPathHelper.GetConfigFolder(), "coefficient.xml"));
            File.Delete(Path.Combine(AppDataPathHelper.GetLanguageContentFolder(), "Lang_EN.xml"));

            AppDataPathHelper.Initialize();

            Assert.True(new FileInfo(AppDataPathHelper.GetSqliteFilePath()).Length > 0);
            Assert.True(File.Exists(Path.Combine(AppDataPathHelper.GetConfigFolder(), "coefficient.xml")));
            Assert.True(File.Exists(Path.Combine(AppDataPathHelper.GetLanguageContentFolder(), "Lang_EN.xml")));
            Assert.True(ConfigInfo.GetInstance().getShow_VRF());
        }
    }
}
