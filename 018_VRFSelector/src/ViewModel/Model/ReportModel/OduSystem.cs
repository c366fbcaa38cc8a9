using System;

namespace VRFSelector.ViewModel.Model.ReportModel
{
    /// <summary>
    /// One outdoor unit row: model, capacities and nominal power, all as display text.
    /// </summary>
    [Serializable]
    public class OduSystem
    {
        //机组型号
        public string Model { get; set; }
        //制冷量
        public string Caps_C { get; set; }
        //制热量
        public string Caps_H { get; set; }
        //名义功率制冷
        public string Power_C { get; set; }
        //名义功率制热
        public string Power_H { get; set; }
    }
}
