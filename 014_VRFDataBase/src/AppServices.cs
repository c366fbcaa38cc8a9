using System;

namespace VRFDataBase
{
    /// <summary>
    /// 全局服务提供者静态类
    /// </summary>
    public static class AppServices
    {
        /// <summary>
        /// IServiceProvider 实例，在启动时设置
        /// </summary>
        public static IServiceProvider Provider { get; set; }
    }
}
