using System;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// 室内机类型
    /// </summary>
    [Serializable]
    public class IduType
    {
        /// <summary>
        /// 室内机类型名称 如VRF,AC等
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 室内机类型本地化名称,如AC1, AC2等
        /// </summary>
        public string NameLang { get; set; }
    }
}
