/*
 * Holds one system's hot-water and floor-heating settings: outdoor unit model and air outlet
 * orientation, flags for hot water, solar and heating, occupancy and consumption figures, totals,
 * and observable collections of water tanks, heating rooms and generators. Static helpers compute
 * the total hot-water requirement, the summed tank volume and the summed heating load from their
 * arguments alone, touching no instance. Copy produces a new system whose collections hold copies
 * of each element.
 */
using System;
using System.Collections.Generic;
using VRFCommon.Units;
using VRFModel.Common;
namespace VRFModel.HotWater
{
    [Serializable]
    public class HotWaterSystem : BaseModel
    {
        // 数据变量--热水
        private string _strODUUnitModel;
        private VRFModel.Enum.OutWindOrentation _OutWindOrentation;
        private bool _bHotWater;
        private bool _bSolarConnected;
        private Volume _douTotalHotWaterReq;
        private int _iNumPeople;
        private Volume _douAvgWaterConsumption;
        private Volume _douTotalWaterTankVol;
        private int _WaterTankCount;
        public string m_strODUUnitModel { get { return this._strODUUnitModel; } set { this.UpdateProper(ref this._strODUUnitModel, value, "m_strODUUnitModel"); } }
        public VRFModel.Enum.OutWindOrentation m_OutWindOrentation { get { return this._OutWindOrentation; } set { this.UpdateProper(ref this._OutWindOrentation, value, "m_OutWindOrentation"); } }
        
        //数据变量--地暖
        private bool _bHeating;
        public bool m_bHeating { get { return this._bHeating; } set { this.UpdateProper(ref this._bHeating, value, "m_bHeating"); } }
        private Energy _douTotalHeatingReq;
        public Energy m_douTotalHeatingReq { get { return this._douTotalHeatingReq; } set { this.UpdateProper(ref this._douTotalHeatingReq, value, "m_douTotalHeatingReq"); } }
        /// <summary>
        /// Created with the object so rooms can be added at once. The setter replaces the whole
        /// collection instance rather than its contents.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<HeatingRoom> _obHeatingRooms = new System.Collections.ObjectModel.ObservableCollection<HeatingRoom>();
        public System.Collections.ObjectModel.ObservableCollection<HeatingRoom> m_obHeatingRooms { get { return this._obHeatingRooms; } set { this.UpdateProper(ref this._obHeatingRooms, value, "m_obHeatingRooms"); } }
        
        //数据变量--生活热水
        public bool m_bHotWater { get { return this._bHotWater; } set { this.UpdateProper(ref this._bHotWater, value, "m_bHotWater"); } }
        public bool m_bSolarConnected { get { return this._bSolarConnected; } set { this.UpdateProper(ref this._bSolarConnected, value, "m_bSolarConnected"); } }
        public Volume m_douTotalHotWaterReq { get { return this._douTotalHotWaterReq; } set { this.UpdateProper(ref this._douTotalHotWaterReq, value, "m_douTotalHotWaterReq"); } }

        public int m_iNumPeople { get { return this._iNumPeople; } set { this.UpdateProper(ref this._iNumPeople, value, "m_iNumPeople"); } }
        public Volume m_douAvgWaterConsumption { get { return this._douAvgWaterConsumption; } set { this.UpdateProper(ref this._douAvgWaterConsumption, value, "m_douAvgWaterConsumption"); } }
        public Volume m_douTotalWaterTankVol { get { return this._douTotalWaterTankVol; } set { this.UpdateProper(ref this._douTotalWaterTankVol, value, "m_douTotalWaterTankVol");} }

        /// <summary>
        /// The setter is private, so code outside the class cannot assign the count; Copy writes
        /// the field directly.
        /// </summary>
        public int m_WaterTankCount { get { return this._WaterTankCount; } private set { this.UpdateProper(ref this._WaterTankCount, value, "m_WaterTankCount"); } }
        private System.Collections.ObjectModel.ObservableCollection<WaterTank> _obWaterTanks = new System.Collections.ObjectModel.ObservableCollection<WaterTank>();
        public System.Collections.ObjectModel.ObservableCollection<WaterTank> m_obWaterTanks { get { return this._obWaterTanks; } set {this.UpdateProper(ref this._obWaterTanks, value, "m_obWaterTanks"); } }
        private System.Collections.ObjectModel.ObservableCollection<Generator> _obGenerator = new System.Collections.ObjectModel.ObservableCollection<Generator>();
        public System.Collections.ObjectModel.ObservableCollection<Generator> m_obGenerator { get { return this._obGenerator; } set { this.UpdateProper(ref this._obGenerator, value, "m_obGenerator"); } }

        #region static calc
        /// <summary>
        ///冷房时总热水需求量(仅计算中间物需求给水量)
        ///      意义：例如计算某时刻当所有人都在用热水的情况下需要提供的热水质量(含夏季空调增加的冷凝水所发生的增量)
        ///   说明：总热水需求量 =1.1 × 某时刻总人数 × 某时刻 1 人用热水平均消费量
        /// </summary>
        /// <param name="NumPeople"></param>
        /// <param name="AvgWaterConsumptio"></param>
        /// <returns></returns>
        public static Volume CalcTotalHotWaterReq(int NumPeople, Volume AvgWaterConsumptio)
        {
            // Example: 10 people averaging 50 give 1.1 × 10 × 50 = 550, a tenth above the raw 500.
            // Only CalcValue is read and set.
            return new Volume() { CalcValue = 1.1 * NumPeople * AvgWaterConsumptio.CalcValue };
        }
        /// <summary>
        ///计算合计贮热水罐容积
        /// </summary>
        /// <param name="ltWaterTank"></param>
        /// <returns></returns>
        public static Volume CalcTotalWaterTankVol(List<WaterTank> ltWaterTank)
        {
            // An empty list gives a volume of 0; otherwise each tank's CalcValue is added.
            double dWaterTank = 0;
            foreach (WaterTank swt in ltWaterTank)
            {
                dWaterTank += swt.m_WaterTankVol.CalcValue;
            }
            return new Volume() { CalcValue = dWaterTank };
        }
        #endregion
        #region 地暖
        /// <summary>
        /// 计算合计供暖负荷
        /// </summary>
        /// <param name="ltHeatingRoom"></param>
        /// <returns></returns>
        public static Energy CalcTotalHeatingReq(List<HeatingRoom> ltHeatingRoom)
        {
            double douRes = 0;
            // 计算供暖面积×供暖热负荷指标
            foreach (HeatingRoom hro in ltHeatingRoom)
            {
                // Rooms of area 20 and 15, both with index 80, give 1600 + 1200 = 2800, stored as
                // 2800 W. An empty list yields 0 W.
                douRes += hro.m_RoomArea.CalcValue * hro.m_HeatLoadIndex.CalcValue;
            }
            Energy energy = new Energy();
            energy.SetValue(douRes, VRFCommon.Units.Enum.EnergyUnit.W);
            return energy;
        }

        #endregion

        /// <summary>
        /// Writes fields directly, so no UpdateProper call happens on the copy. Unit values go
        /// through their own Copy. Each collection is refilled in source order with element copies,
        /// so tanks and rooms in the copy are new objects.
        /// </summary>
        public HotWaterSystem Copy()
        {
            HotWaterSystem copy = new HotWaterSystem();
            copy._strODUUnitModel = _strODUUnitModel;
            copy._OutWindOrentation = _OutWindOrentation;
            copy._bHotWater = _bHotWater;
            copy._bSolarConnected = _bSolarConnected;
            copy._douTotalHotWaterReq = _douTotalHotWaterReq.Copy();
            copy._iNumPeople = _iNumPeople;
            copy._douAvgWaterConsumption = _douAvgWaterConsumption.Copy();
            copy._douTotalWaterTankVol = _douTotalWaterTankVol.Copy();
            foreach(WaterTank wt in _obWaterTanks)
            {
                copy._obWaterTanks.Add(wt.Copy());
            }
            copy._WaterTankCount = _WaterTankCount;
            copy._bHeating = _bHeating;
            copy._douTotalHeatingReq = _douTotalHeatingReq.Copy();
            foreach (HeatingRoom wt in _obHeatingRooms)
            {
                copy._obHeatingRooms.Add(wt.Copy());
            }
            foreach (Generator wt in _obGenerator)
            {
                copy._obGenerator.Add(wt.Copy());
            }
            return copy;
        }
    }
}
