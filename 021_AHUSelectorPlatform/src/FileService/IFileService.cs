using System.ServiceModel;

namespace AHUSelectorPlatform.FileService
{
    /// <summary>
    /// 文件服务接口
    /// </summary>
    [ServiceContract]
    public interface IFileService
    {
        /// <summary>
        /// 保存file数据
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool SaveFileInfo(string filePath, string Name, string projectAddress, string softwareNameCode);
    }
}
