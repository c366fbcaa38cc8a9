/*
 * Holds refrigerant charge settings: an optional charge string, a default Pressure and an allowed
 * range string. Each setter stores its value through the base class's UpdateProper under the
 * property's own name.
 */
using VRFCommon.Units;
using VRFModel.Common;
using System;

namespace VRFModel.IndoorUnit
{
	/// <summary>
	/// RoofTopDUct
	/// 户式机组无风道  AHU适用 基类 
	/// </summary>
	[Serializable]
    public class UmatchDuct : BaseModel
    {
        #region member

        /// <summary>
        /// This field backs m_strOptionalPressure. The property name, not the field name, is what
        /// UpdateProper receives.
        /// </summary>
        private string _stringRatePressure;
        private Pressure _douDefualtPressure;
        private string _stringAllowPressureRange;

        #endregion

        #region property 

        /// <summary>
        /// 可选的冷媒充注量
        /// </summary>
        public string m_strOptionalPressure
        {
            get { return this._stringRatePressure; }
            set { this.UpdateProper(ref this._stringRatePressure, value, "m_strOptionalPressure"); }
        }
        /// <summary>
        /// 默认的初始冷媒充注量
        /// </summary>
        public Pressure m_douDefualtPressure
        {
            get { return this._douDefualtPressure; }
            set { this.UpdateProper(ref this._douDefualtPressure, value, "m_douDefualtPressure"); }
        }
        /// <summary>
        /// 允许冷媒充注量范围
        /// </summary>
        public string m_strAllowPressureRange
        {
            get { return this._stringAllowPressureRange; }
            set { this.UpdateProper(ref this._stringAllowPressureRange, value, "m_strAllowPressureRange"); }
        }

        #endregion
    }
}
