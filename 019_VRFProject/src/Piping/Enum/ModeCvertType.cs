using System;
using System.Threading.Tasks;

namespace VRFProject.Piping.Enum
{
    /// <summary>
    /// 模式切换套件协同类型
    /// </summary>
    public enum ModeCvertType
    {
        /// <summary>
        /// 平行混流运行
        /// </summary>
        Parallel,
        /// <summary>
        /// 串连混流运行
        /// </summary>
        Series
    }
}
