/*
 * Links a refrigerant type and an additional charge method to one indoor unit model string.
 */
using System;
using VRFModel.Enum;
using VRFCommon.Units;

namespace VRFModel.Piping
{
    [Serializable]
    public class RefrigerantSpecialUnit
    {
        /// <summary>
        /// 冷媒种类
        /// </summary>
        public RefrigerantType m_RefrigerantType { get; set; }
        /// <summary>
        /// 冷媒追加充方式
        /// </summary>
        public AddRefrigerantType m_AddRefrigerantType { get; set; }
        /// <summary>
        /// 室内机型式
        /// </summary>
        public string m_UnitModel { get; set; }
    }
}
