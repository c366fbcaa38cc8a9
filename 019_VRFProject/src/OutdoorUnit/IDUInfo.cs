/*
 * Stores an indoor unit's name, picture and GUID as a serializable model. Each of those three
 * setters passes its value through BaseModel.UpdateProper along with the property's own name,
 * while the selector type is a plain auto-property that skips that call.
 */
#region 命名空间

using VRFModel.Common;

#endregion

namespace VRFProject.OutdoorUnit
{
    [System.Serializable]
    public class IDUInfo : BaseModel
    {
        #region 私有函数

        private string _iduName; //室内机名称
        private string _iduPic; //室内机型号图片
        private System.Guid _iduGuid; //室内机GUID
        public IDUInfo() { }

        #endregion

        /// <summary>
        /// 室内机型号图片
        /// </summary>
        public string m_IduPic
        {
            get { return _iduPic; }
            // The name string must match the property name exactly, so rename both together.
            set { UpdateProper<string>(ref _iduPic, value, "m_IduPic"); }
        }

        /// <summary>
        /// 室内机名称
        /// </summary>
        public string m_IduName
        {
            get { return _iduName; }
            set { UpdateProper<string>(ref _iduName, value, "m_IduName"); }
        }

        /// <summary>
        /// 室内机GUID
        /// </summary>
        public System.Guid m_iduGuid
        {
            get { return _iduGuid; }
            // The key keeps this property's lowercase "i", unlike the other two.
            set { UpdateProper<System.Guid>(ref _iduGuid, value, "m_iduGuid"); }
        }

        /// <summary>
        /// 获取系列类型
        /// </summary>
        public VRFCommon.SelectorType m_SelectorType { get; set; }
    }
}
