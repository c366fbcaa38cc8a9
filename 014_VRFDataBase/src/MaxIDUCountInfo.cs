/*
 * Groups an area ID, unit capacity, wind orientation value, IDU count type and metric flag into
 * one value-type record.
 */
namespace VRFDataBase {

    using VRFModel.Enum;
    // 建立一個結構來存放參數組合和對應的IDU數量
    internal struct MaxIDUCountInfo
    {
        public int AreaID { get; set; }
        public string UnitCapa { get; set; }
        public int OutWindOrentation { get; set; }
        public OduMaxIDUConutType IDUConutType { get; set; }
        public bool IsMetric { get; set; }
    }



}
