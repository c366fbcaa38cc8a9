using System;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// 添加管组的错误
    /// </summary>
    [Serializable]
    public enum IndoorError
    {
        /// <summary>
        /// 添加成功
        /// </summary>
        Success=10001,
        /// <summary>
        /// 室内机配管连接错误
        /// </summary>
        IsConnected=10002,
        /// <summary>
        /// 没有发现室内机
        /// </summary>
        NoIndoor=10003,
    }
}
