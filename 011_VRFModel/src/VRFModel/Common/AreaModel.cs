/*
 * Two plain data holders: AreaModel keeps an ID, Area_ID, name and remark, all set together
 * through its constructor, and AreaVM pairs a nullable ID with a display string.
 */
namespace VRFModel.Common
{
    public class AreaModel
    {
        public int ID { get; set; }
        public int Area_ID { get; set; }
        public string AreaName { get; set; }
        public string Remark { get; set; }
        public AreaModel(int _ID, int _Area_ID, string _AreaName, string _Remark)
        {
            ID = _ID;
            Area_ID = _Area_ID;
            AreaName = _AreaName;
            Remark = _Remark;
        }
    }
    public class AreaVM
    {
        /// <summary>
        /// Nullable, so an entry can carry no ID at all.
        /// </summary>
        public int? ID { get; set; }
        public string DispalyName { get; set; }
        public AreaVM(int? _id,string _displayName)
        {
            ID = _id; 
            DispalyName = _displayName;
        }
    }
}
