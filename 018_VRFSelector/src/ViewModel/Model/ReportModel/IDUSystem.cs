using System;

namespace VRFSelector.ViewModel.Model.ReportModel
{
    /// <summary>
    /// 室内机模型
    /// </summary>
     [Serializable]
    public class IDUSystem
    {
        ///机型
        public string strIdusModel { get; set; }
        //制冷量
        public string Caps_C { get; set; }
        //制热量
        public string Caps_H { get; set; }
        //名义制冷量
        public string currCap { get; set; }
        //系统名
        public string strSystemDIYName { get; set; }
    }
}
