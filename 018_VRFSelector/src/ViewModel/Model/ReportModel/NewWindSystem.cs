using System;

namespace VRFSelector.ViewModel.Model.ReportModel
{
    /// <summary>
    /// 室内机模型
    /// </summary>
     [Serializable]
    public class NewWindSystem
    {
        ///机型
        public string strIdusModel { get; set; }
        //风量
        public string WindVol { get; set; }
        //建议风量
        public string ResultBruthenWind { get; set; }
        //系统名
        public string strSystemDIYName { get; set; }
    }
}
