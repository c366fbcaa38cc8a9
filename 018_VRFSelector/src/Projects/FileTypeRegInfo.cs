namespace VRFSelector.Projects
{
    /// <summary>
    /// 注册表里交换文件格式结构
    /// </summary>
    public class FileTypeRegInfo
    {
        /// <summary>
        /// T3交换文件扩展名
        /// </summary>
        public string ExtendName;
        /// <summary>
        /// T3交换文件类型描述
        /// </summary>
        public string Description;
        /// <summary>
        /// T3交换文件图标路径名称
        /// </summary>
        public string IcoPath;
        /// <summary>
        /// 打开T3交换文件EXE路径名称
        /// </summary>
        public string ExePath;

        /// <summary>
        /// Leaves every field null.
        /// </summary>
        public FileTypeRegInfo()
        {

        }
        /// <summary>
        /// 构造函数 给扩展名赋值，其他字段内容为默认值
        /// </summary>
        /// <param name="extendName"></param>
        public FileTypeRegInfo(string extendName)
        {
            // Description, IcoPath and ExePath stay null until set.
            this.ExtendName = extendName;
        }
    }
}
