/*
 * Describes one hot-water storage tank: installer and customer model names, volume, solar
 * connectability, whether a coil is built in, height difference to the outdoor unit, image name,
 * two outlet-direction flags and a name string. Setters go through UpdateProper except the image
 * name's. Copy returns a new tank with every field carried over, volumes and lengths through their
 * own Copy.
 */
using System;
using VRFCommon.Units;
using VRFModel.Common;

namespace VRFModel.HotWater
{
    [Serializable]
    public class WaterTank : BaseModel
    {
        /// <summary>
        /// 热水罐名称，即热水系统中的型号
        /// </summary>
        private string _UnitModel;
        /// <summary>
        /// The customer-facing model sits beside it in m_UnitModelCustomer; Copy carries both over.
        /// </summary>
        public string m_UnitModel { get { return this._UnitModel; } set { this.UpdateProper(ref this._UnitModel, value, "m_UnitModel"); } }
        private string _UnitModelCustomer;
        public string m_UnitModelCustomer { get { return this._UnitModelCustomer; } set { this.UpdateProper(ref this._UnitModelCustomer, value, "m_UnitModelCustomer"); } }
        /// <summary>
        /// 热水罐容积,你选的什么型号就会有什么容量
        /// </summary>
        private Volume _WaterTankVol;
        public Volume m_WaterTankVol { get { return this._WaterTankVol; } set { this.UpdateProper(ref this._WaterTankVol, value, "m_WaterTankVol"); } }
        /// <summary>
        /// 太阳能连接可视化可选择，根据你选的是否可以连接
        /// </summary>
        private bool _CanConnSolarPower;
        public bool m_CanConnSolarPower { get { return this._CanConnSolarPower; } set { this.UpdateProper(ref this._CanConnSolarPower, value, "m_CanConnSolarPower"); } }
        /// <summary>
        /// 是否内置盘管 用户自己可以选择。
        /// </summary>
        private bool _IsInSideCoil;
        public bool m_IsInSideCoil { get { return this._IsInSideCoil; } set { this.UpdateProper(ref this._IsInSideCoil, value, "m_IsInSideCoil"); } }
        private Length _FallToODU;
        /// <summary>
        /// 保温水箱与主机高低差
        /// </summary>
        public Length m_FallToODU { get { return this._FallToODU; } set { this.UpdateProper(ref this._FallToODU, value, "m_FallToODU"); } }
        /// <summary>
        /// 前置图片名
        /// </summary>
        private string _strImgName;
        /// <summary>
        /// Assigned directly, skipping UpdateProper, the same way as the image name in HeatingRoom.
        /// </summary>
        public string m_strImgName { get { return this._strImgName; } set { this._strImgName = value; } }
        /// <summary>
        /// 风出风向朝上
        /// </summary>
        private bool _bOutWind_Up;
        /// <summary>
        /// Up and horizontal are separate flags. Nothing here makes them exclusive, so both or
        /// neither may be true.
        /// </summary>
        public bool m_OutWind_Up { get { return this._bOutWind_Up; } set { this.UpdateProper(ref this._bOutWind_Up, value, "m_OutWind_Up"); } }
        /// <summary>
        /// 风出风向水平
        /// </summary>
        private bool  _bOutWind_Horizontal;
        public bool m_OutWind_Horizontal { get { return this._bOutWind_Horizontal; } set { this.UpdateProper(ref this._bOutWind_Horizontal, value, "m_OutWind_Horizontal"); } }

        private string _strWName;
        /// <summary>
        /// 热水罐序号，用int可能会超界
        /// </summary>
        public string m_strWName { get { return this._strWName; } set { this.UpdateProper(ref this._strWName, value, "m_strWName"); } }

        /// <summary>
        /// The name string is copied too, so the source and the copy carry the same tank name until
        /// one is changed.
        /// </summary>
        public WaterTank Copy()
        {
            WaterTank copy = new WaterTank();
            copy._UnitModel = _UnitModel;
            copy._UnitModelCustomer = _UnitModelCustomer;
            copy._WaterTankVol = _WaterTankVol.Copy();
            copy._CanConnSolarPower = _CanConnSolarPower;
            copy._IsInSideCoil = _IsInSideCoil;
            copy._FallToODU = _FallToODU.Copy();
            copy._strImgName = _strImgName;
            copy._bOutWind_Up = _bOutWind_Up;
            copy._bOutWind_Horizontal=_bOutWind_Horizontal;
            copy._strWName = _strWName;
            return copy;
        }
    }
}
