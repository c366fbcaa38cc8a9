using System;

namespace VRFSelector.ViewModel.Model.ReportModel
{
    /// <summary>
    /// 新风机
    /// </summary>
    [Serializable]
    public class AHUKITSystem
    {
        ///机型
        public string strIdusModel { get; set; }
        //制冷量
        public string Cap_C { get; set; }
        //制热量
        public string Cap_H { get; set; }
        //名义制冷量
        public string currCap { get; set; }
        //系统名
        public string strSystemDIYName { get; set; }
        /// <summary>
        /// 相对风量最小
        /// </summary>
        public string strKitVolMin { get; set; }
        /// <summary>
        /// 相对风量最大
        /// </summary>
        public string strKitVolMax { get; set; }
        /// <summary>
        /// 风压最小
        /// </summary>
        public string strKitWinMin { get; set; }
        /// <summary>
        /// 风压最大
        /// </summary>
        public string strKitWinMax { get; set; }
    }
}
