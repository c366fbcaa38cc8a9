/*
 * Holds one hot-water and heating system. It records the outdoor unit model and air outlet
 * orientation. The heating side has a flag, room load, required capacity and heated rooms. The
 * hot-water side has a flag, the m_bSolarConnected flag, demand, headcount, per-person
 * consumption, total tank volume, the tanks and their count. The system also lists its generators.
 * Every public setter passes its backing field, the new value and its own property name to the
 * inherited UpdateProper. Three static helpers compute totals from lists passed in rather than
 * from the instance, so callers choose when to store the results. Copy builds a duplicate with its
 * own collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Enum;

namespace VRFModel.HotWater
{
    /// <summary>
    /// 热泉热水系统
    /// </summary>
    [Serializable]
    public class HRHotWaterSystem : VRFModel.Common.BaseModel
    {

        /// <summary>
        /// 外机机型
        /// </summary>
        string _strODUUnitModel;
        public string m_strODUUnitModel
        {
            get { return _strODUUnitModel; }
            set
            {
                UpdateProper(ref _strODUUnitModel, value, "m_strODUUnitModel");
            }
        }
         
        OutWindOrentation _OutWindOrentation;
        public OutWindOrentation m_OutWindOrentation
        {
            get { return _OutWindOrentation; }
            set
            {
                UpdateProper(ref _OutWindOrentation, value, "m_OutWindOrentation");
            }
        }

        bool _bHeating;
        /// <summary>
        /// 使用制热功能
        /// </summary>
        public bool m_bHeating
        {
            get { return _bHeating; }
            set
            {
                UpdateProper(ref _bHeating, value, "m_bHeating");
            }
        }
        Energy  _douTotalHeatingReq;
        /// <summary>
        /// 房间制热负荷
        /// </summary>
        public Energy  m_douTotalHeatingReq
        {
            get { return _douTotalHeatingReq; }
            set
            {
                UpdateProper(ref _douTotalHeatingReq, value, "m_douTotalHeatingReq");
            }
        }
        Energy  _douTotalHeatingReqVol;
        /// <summary>
        /// 需要制热容量
        /// </summary>
        public Energy  m_douTotalHeatingReqVol
        {
            get { return _douTotalHeatingReqVol; }
            set
            {
                UpdateProper(ref _douTotalHeatingReqVol, value, "m_douTotalHeatingReqVol");
            }
        }
        /// <summary>
        /// The collection is created with the object, so Copy can add straight into the new
        /// system's collection. If the setter replaces it, Copy iterates whatever collection this
        /// system then holds.
        /// </summary>
        ObservableCollection<HeatingRoom> _obHeatingRooms = new ObservableCollection<HeatingRoom>();
        public ObservableCollection<HeatingRoom> m_obHeatingRooms
        {
            get { return _obHeatingRooms; }
            set
            {
                UpdateProper(ref _obHeatingRooms, value, "m_obHeatingRooms");
            }
        }
         
        bool _bHotWater;
        /// <summary>
        /// 使用热水功能
        /// </summary>
        public bool m_bHotWater
        {
            get { return _bHotWater; }
            set
            {
                UpdateProper(ref _bHotWater, value, "m_bHotWater");
            }
        }
        bool _bSolarConnected;
        /// <summary>
        /// 辅热热源连接
        /// </summary>
        public bool m_bSolarConnected
        {
            get { return _bSolarConnected; }
            set
            {
                UpdateProper(ref _bSolarConnected, value, "m_bSolarConnected");
            }
        }

        Volume _douTotalHotWaterReq;
        /// <summary>
        /// 热水需求总量
        /// </summary>
        public Volume m_douTotalHotWaterReq
        {
            get { return _douTotalHotWaterReq; }
            set
            {
                UpdateProper(ref _douTotalHotWaterReq, value, "m_douTotalHotWaterReq");
            }
        }

        int _iNumPeople;
        /// <summary>
        /// 总人口
        /// </summary>
        public int m_iNumPeople
        {
            get { return _iNumPeople; }
            set
            {
                UpdateProper(ref _iNumPeople, value, "m_iNumPeople");
            }
        }
         
        Volume _douAvgWaterConsumption;
        /// <summary>
        /// 平均热水消耗量
        /// </summary>
        public  Volume m_douAvgWaterConsumption
        {
            get { return _douAvgWaterConsumption; }
            set
            {
                UpdateProper(ref _douAvgWaterConsumption, value, "m_douAvgWaterConsumption");
            }
        }

        Volume _douTotalWaterTankVol;
        /// <summary>
        /// 热水槽总容量
        /// </summary>
        public  Volume m_douTotalWaterTankVol
        {
            get { return _douTotalWaterTankVol; }
            set
            {
                UpdateProper(ref _douTotalWaterTankVol, value, "m_douTotalWaterTankVol");
            }
        }
        ObservableCollection<WaterTank> _obWaterTanks = new ObservableCollection<WaterTank>();
        public  ObservableCollection<WaterTank> m_obWaterTanks
        {
            get { return _obWaterTanks; }
            set
            {
                UpdateProper(ref _obWaterTanks, value, "m_obWaterTanks");
            }
        }

        int _WaterTankCount;
        /// <summary>
        /// 热水槽数量
        /// </summary>
        public int m_WaterTankCount
        {
            get { return _WaterTankCount; }
            // Because the setter is private, outside code can only read the count. Within this
            // class only Copy writes it, and it does so through the backing field.
            private set
            {
                UpdateProper(ref _WaterTankCount, value, "m_WaterTankCount");
            }
        }
        ObservableCollection<Generator> _obGenerator = new ObservableCollection<Generator>();
        public  ObservableCollection<Generator> m_obGenerator
        {
            get { return _obGenerator; }
            set
            {
                UpdateProper(ref _obGenerator, value, "m_obGenerator");
            }
        }
        /// <summary>
        /// 计算热水需求总量
        /// </summary>
        /// <param name="NumPeople">总人数</param>
        /// <param name="AvgWaterConsumptio">平均热水消耗量</param>
        public static  Volume CalcTotalHotWaterReq(int NumPeople, Volume AvgWaterConsumptio)
        {
            Volume volume = new Volume();
            volume.CalcValue = 1.1 * NumPeople * AvgWaterConsumptio.CalcValue;
            return volume;
        }

        /// <summary>
        /// Adds up each tank's m_WaterTankVol.CalcValue. For example, tanks of 200 and 300 give
        /// 500, and an empty list gives a Volume with CalcValue 0.
        /// </summary>
        public static Volume CalcTotalWaterTankVol(List<WaterTank> ltWaterTank)
        {
            double Value = 0;
            foreach (WaterTank waterTank in ltWaterTank)
            {
                Value += waterTank.m_WaterTankVol.CalcValue;
            }
            return new Volume() { CalcValue = Value };
        }

        /// <summary>
        /// Adds area × heat load index for each room, both read as CalcValue, and stores the sum in
        /// watts through SetValue. For example, rooms of 20 × 100 and 15 × 80 give 2000 + 1200 =
        /// 3200 W. An empty list gives 0 W.
        /// </summary>
        public static VRFCommon.Units.Energy CalcTotalHeatingReq(List<HeatingRoom> ltHeatingRoom)
        {
            double Value = 0;
            foreach (HeatingRoom room in ltHeatingRoom)
            {
                Value += room.m_RoomArea.CalcValue * room.m_HeatLoadIndex.CalcValue;
            }
            VRFCommon.Units.Energy Eneger = new VRFCommon.Units.Energy();
            Eneger.SetValue(Value, EnergyUnit.W);
            return Eneger;
        }

        /// <summary>
        /// Writes backing fields directly, so UpdateProper is not called while the copy is built.
        /// Strings, enums, bools and ints are assigned, and the Energy and Volume values go through
        /// their own Copy. Each tank, room and generator is copied into the new system's own
        /// collections, so adding or removing items on one system leaves the other unchanged. Each
        /// generator copy still shares its series-id list with its source.
        /// </summary>
        public HRHotWaterSystem Copy()
        {
            HRHotWaterSystem newObj = new HRHotWaterSystem();
            newObj._strODUUnitModel = _strODUUnitModel;
            newObj._OutWindOrentation = _OutWindOrentation;
            newObj._bHotWater = _bHotWater;
            newObj._bSolarConnected = _bSolarConnected;
            newObj._douTotalHotWaterReq = _douTotalHotWaterReq.Copy();
            newObj._iNumPeople = this._iNumPeople;
            newObj._douAvgWaterConsumption = _douAvgWaterConsumption.Copy();
            newObj._douTotalWaterTankVol = _douTotalWaterTankVol.Copy();
            foreach (var item in _obWaterTanks)
            {
                newObj._obWaterTanks.Add(item.Copy());
            }
            newObj._WaterTankCount = this._WaterTankCount;
            newObj._bHeating = this._bHeating;
            newObj._douTotalHeatingReq = _douTotalHeatingReq.Copy();
            newObj._douTotalHeatingReqVol = _douTotalHeatingReqVol.Copy();
            foreach (var item in _obHeatingRooms)
            {
                newObj._obHeatingRooms.Add(item.Copy());
            }
            foreach (var item in _obGenerator)
            {
                newObj._obGenerator.Add(item.Copy());
            }
            return newObj;
        }
    }
}
