/*
 * Exposes three update-related configuration values from ConfigHelper. Each property reads
 * ConfigHelper again on every access, and nothing is cached here.
 */
using VRFCommon;
using VRFCommon.Helper;
using VRFCommon.OEMConfigManager;

namespace VRFSelector.Projects
{
    /// <summary>
    /// 更新配置类
    /// </summary>
    public class UpdateSetting
    {
        /// <summary>
        /// config文件
        /// </summary>
        /// <returns></returns>
        public string LocalVersionFileName
        {
            get
            {
                return ConfigHelper.GetLocalVersionFileName();
            }
        }

        public string ServerUri
        {
            get
            {
                return ConfigHelper.GetServerUri();
            }
        }

        public string MainExeName
        {
            get
            {
                // AutoUpdate drops the last four characters of this name to find processes, so the
                // value is expected to end in an extension such as ".exe".
                return ConfigHelper.GetMainExeName();
            }
        }
    }
}
