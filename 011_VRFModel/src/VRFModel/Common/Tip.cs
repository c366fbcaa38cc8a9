using System;
using VRFModel.Enum;
namespace VRFModel.Common
{
    /// <summary>
    /// 提示
    /// </summary>
    [Serializable]
    public class Tip
    {
        /// <summary>
        /// 提示类型
        /// </summary>
        public MesType m_MesType { get; set; }

        /// <summary>
        ///图片名称
        /// </summary>
        public string m_ImgName { get; set; }

        /// <summary>
        /// 文案key
        /// </summary>
        public string m_LangKey { get; set; }

        /// <summary>
        /// 格式化参数
        /// </summary>
        public object[] m_Paramters { get; set; }

        /// <summary>
        /// 拷贝
        /// </summary>
        /// <returns></returns>
        public Tip Copy()
        {
            // Type, image name and key are enum or immutable string values, so assigning them is
            // enough.
            Tip oTip = new Tip();
            oTip.m_MesType = this.m_MesType;
            oTip.m_ImgName = this.m_ImgName;
            oTip.m_LangKey = this.m_LangKey;
            oTip.m_MesType = this.m_MesType;
            // The argument array is shared by reference with the source tip; changing an element
            // in one changes it in the other.
            oTip.m_Paramters = this.m_Paramters;
            return oTip;
        } 
    }
}
