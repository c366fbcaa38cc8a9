/*
 * Describes one floor-heating room: a type string, an area, a rated heat-load index with low and
 * upper companions, a computed energy result and an image name. Setters pass through UpdateProper
 * except the image name's. Copy builds a new room, cloning each unit-valued field through its own
 * Copy.
 */
using System;
using VRFModel.Common;
using VRFCommon.Units;

namespace VRFModel.HotWater
{
    [Serializable]
    public class HeatingRoom : BaseModel
    {
        /// <summary>
        /// Copy carries this over unchanged, so a copied room keeps its source's guid.
        /// </summary>
        private Guid _GuidSelft;
        /// <summary>
        /// 房间类型
        /// </summary>
        private string _RoomType;
        /// <summary>
        /// 热负荷指标//额定值
        /// </summary>
        private HeatLoad _HeatLoadIndex;
        /// <summary>
        /// 房间面积
        /// </summary>
        private VRFCommon.Units.Enum.Area2 _RoomArea;
        private HeatLoad _HeatLoadIndexLow;
        public HeatLoad m_HeatLoadIndexLow { get { return this._HeatLoadIndexLow; } set { this.UpdateProper(ref this._HeatLoadIndexLow, value, "m_HeatLoadIndexLow"); } }
        private HeatLoad _HeatLoadIndexUp;
        public HeatLoad m_HeatLoadIndexUp { get { return this._HeatLoadIndexUp; } set { this.UpdateProper(ref this._HeatLoadIndexUp, value, "m_HeatLoadIndexUp"); } }

        #region 计算结果变量群
        private VRFCommon.Units.Energy _heatroomEnergy;
        public VRFCommon.Units.Energy m_heatroomEnergy { get { return this._heatroomEnergy; } set { this.UpdateProper(ref this._heatroomEnergy, value, "m_heatroomEnergy"); } }
        #endregion

        #region 对外属性群
        public Guid m_GuidSelft { get { return this._GuidSelft; } set { this.UpdateProper(ref this._GuidSelft, value, "m_GuidSelft"); } }
        public string m_RoomType { get { return this._RoomType; } set { this.UpdateProper(ref this._RoomType, value, "m_RoomType"); } }
        public HeatLoad m_HeatLoadIndex { get { return this._HeatLoadIndex; } set { this.UpdateProper(ref this._HeatLoadIndex, value, "m_HeatLoadIndex"); } }
        public VRFCommon.Units.Enum.Area2 m_RoomArea { get { return this._RoomArea; } set { this.UpdateProper(ref this._RoomArea, value, "m_RoomArea"); } }
        /// <summary>
        /// Every new room starts with this name; Copy then overwrites it with the source's value.
        /// </summary>
        private string _strImgName = "FloorHeating";
        /// <summary>
        /// Writes the field directly, skipping UpdateProper, unlike the other properties.
        /// </summary>
        public string m_strImgName { get { return this._strImgName; } set { this._strImgName = value; } }
        
        #endregion

        /// <summary>
        /// Fills the new room's fields directly, so UpdateProper is never invoked while the copy is
        /// built.
        /// </summary>
        public HeatingRoom Copy()
        {
            HeatingRoom copy = new HeatingRoom();
            copy._GuidSelft=_GuidSelft;
            copy._RoomType=_RoomType;
            copy._RoomArea=_RoomArea.Copy();
            copy._HeatLoadIndex=_HeatLoadIndex.Copy();
            copy._HeatLoadIndexLow = _HeatLoadIndexLow.Copy();
            copy._HeatLoadIndexUp = _HeatLoadIndexUp.Copy();
            copy._strImgName = _strImgName;
            copy._heatroomEnergy=_heatroomEnergy.Copy();
            return copy;
        }
    }

}
