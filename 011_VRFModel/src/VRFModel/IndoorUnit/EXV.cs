/*
 * Describes one electronic expansion valve entry by ID, two model strings, a minimum and a maximum
 * capacity, and an image key. Each property stores its value through the base class's
 * UpdateProper, passing its own name. Copy makes a new EXV holding the same six values, ID
 * included.
 */
using System;
using VRFModel.Common;
using VRFModel.OutdoorUnit;

namespace VRFModel.IndoorUnit
{
    /// <summary>
    /// 电子膨胀阀
    /// </summary>
    [Serializable]
    public class EXV : BaseModel
    {
        /// <summary>
        /// Backing field for ID. In this class it is written only through the ID setter.
        /// </summary>
        private int id;

        private string _strModel;
        /// <summary>
        /// 型号
        /// </summary>
        public string m_strModel
        {
            set { this.UpdateProper<string>(ref this._strModel, value, "m_strModel"); }
            get { return this._strModel; }
        }
        private string _strModelCustomer;
        /// <summary>
        /// 型号
        /// </summary>
        public string m_strModelCustomer
        {
            set { this.UpdateProper<string>(ref this._strModelCustomer, value, "m_strModelCustomer"); }
            get { return this._strModelCustomer; }
        }
        private double _CapaMin;
        /// <summary>
        /// 最小容量
        /// </summary>
        public double m_CapaMin
        {
            // The setters check nothing, so any pair is accepted, including a minimum above the
            // maximum.
            set { this.UpdateProper<double>(ref this._CapaMin, value, "m_CapaMin"); }
            get { return this._CapaMin; }
        }
        private double _CapaMax;
        /// <summary>
        /// 最大容量
        /// </summary>
        public double m_CapaMax
        {
            set { this.UpdateProper<double>(ref this._CapaMax, value, "m_CapaMax"); }
            get { return this._CapaMax; }
        }
        private string _Image;
        /// <summary>
        /// 图片
        /// </summary>
        public string m_Image
        {
            set { this.UpdateProper<string>(ref this._Image, value, "m_Image"); }
            get { return this._Image; }
        }

        /// <summary>
        /// 电子膨胀阀ID
        /// </summary>
        public int ID
        {
            set { this.UpdateProper<int>(ref this.id, value, "ID"); }
            get { return this.id; }
        }
       
        /// <summary>
        /// 复制
        /// </summary>
        /// <returns></returns>
        public EXV Copy()
        {
            // Values are assigned through the public setters, so each one passes through
            // UpdateProper just like an ordinary edit. The copy shares the same string instances,
            // which cannot change.
            EXV obj = new EXV();
            obj.ID = this.ID;
            obj.m_strModel = this.m_strModel;
            obj.m_strModelCustomer = this.m_strModelCustomer;
            obj.m_CapaMin = this.m_CapaMin;
            obj.m_CapaMax = this.m_CapaMax;
            obj.m_Image = this.m_Image;

            return obj;
        }
    }
}
