/*
 * Models the refrigerant and water piping of one outdoor unit that feeds hot-water generators,
 * water tanks and floor-heating rooms, and measures path lengths and height differences on that
 * layout. The constructor or Reset calls InitWaterSys, which first rebuilds the device collections
 * from the stored HotWaterSystem. It then links outdoor unit, main pipe, first Y branch,
 * generators, tees, tanks and heating rooms through paired m_NextDev/m_UpstreamDev references. The
 * length and fall queries walk this graph, so they give sensible results only after InitWaterSys
 * has run. Copy rebuilds the object from a GUID map of already-copied models.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.HotWater;
using VRFModel.OutdoorUnit;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFProject.Piping.PipingSys
{
    /// <summary>
    /// Piping system for a hot-water layout. The first Y branch's Pipe1 side leads to one generator
    /// or a two-way generator branch. Its Pipe2 side leads to the indoor piping, which
    /// ConnIdrToBranchA attaches.
    /// </summary>
    [Serializable]
    public class HW_GeneratorOutdoorPipingSys : BaseOutdoorPipingSys
    {
        #region Variables
        /// <summary>
        /// Source model that InitCollection reads on every rebuild. Copy sets it on clones, so
        /// Reset on a clone rebuilds from the copied system.
        /// </summary>
        private HotWaterSystem _HWSys;
        /// <summary>
        /// Wrappers for the system's water tanks, refilled by InitCollection only when hot water is
        /// enabled.
        /// </summary>
        private ObservableCollection<P_WaterTank> _obWaterTank = new ObservableCollection<P_WaterTank>();
        /// <summary>
        /// Heating-room wrappers: none, one or two, depending on the total heating requirement.
        /// </summary>
        private ObservableCollection<P_HeatingRoom> _obHeatingRoom = new ObservableCollection<P_HeatingRoom>();
        /// <summary>
        /// One wrapper per generator in the hot-water system. The wiring in InitWaterSys handles a
        /// count of one or two.
        /// </summary>
        private ObservableCollection<P_Generator> _obGenerator = new ObservableCollection<P_Generator>();
        /// <summary>
        /// Two-way generator branch. It is replaced with a new instance and wired only when there
        /// are two generators.
        /// </summary>
        private BranchGenerator _GeneratorBranch = new BranchGenerator();
        /// <summary>
        /// Tees created while wiring. Each one splits one generator's water pipe between two
        /// consumers.
        /// </summary>
        private ObservableCollection<SanTong> _obSanTong = new ObservableCollection<SanTong>();
        #endregion

        #region 属性
        public ObservableCollection<P_WaterTank> m_obWaterTank
        {
            get { return this._obWaterTank; }
            set { UpdateProper(ref _obWaterTank, value); }
        }

        public ObservableCollection<P_HeatingRoom> m_obHeatingRoom
        {
            get { return this._obHeatingRoom; }
            set { UpdateProper(ref _obHeatingRoom, value); }
        }

        public ObservableCollection<P_Generator> m_obGenerator
        {
            get { return this._obGenerator; }
            set { UpdateProper(ref _obGenerator, value); }
        }

        public BranchGenerator m_GeneratorBranch
        {
            get { return this._GeneratorBranch; }
            set { UpdateProper(ref _GeneratorBranch, value); }
        }

        public ObservableCollection<SanTong> m_SanTong
        {
            get { return this._obSanTong; }
            set { UpdateProper(ref _obSanTong, value); }
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// Stores HWSys before calling InitWaterSys, because InitCollection reads _HWSys and would
        /// fail on null.
        /// </summary>
        public HW_GeneratorOutdoorPipingSys(BaseODUInfo SysODU, HotWaterSystem HWSys)
            : base(SysODU)
        {
            _HWSys = HWSys;
            InitWaterSys();
        }

        /// <summary>
        /// Leaves _HWSys and the graph empty. Copy fills the fields afterwards.
        /// </summary>
        public HW_GeneratorOutdoorPipingSys()
        { }
        #endregion

        #region Copy
        /// <summary>
        /// Each ODU, branch, tank, heating room, generator and tee must already be in ListOfGuid
        /// under its GUID, or the dictionary indexer throws KeyNotFoundException. The main pipe and
        /// generator branch are instead copied through their own Copy, which can add to the shared
        /// map.
        /// </summary>
        public override VRFProject.Piping.PipingSys.BaseOutdoorPipingSys Copy(ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            HW_GeneratorOutdoorPipingSys pathClone = new HW_GeneratorOutdoorPipingSys();

            pathClone.m_SysODU = ListOfGuid[m_SysODU.m_GuidSelf] as BaseODUInfo;
            pathClone.m_MainPipe = (P_MainPipe)m_MainPipe.Copy(ref ListOfGuid);

            foreach (var item in m_obODU)
            {
                pathClone.m_obODU.Add(ListOfGuid[item.m_GuidSelf] as P_ODU);
            }

            foreach (var item in m_obBranch)
            {
                pathClone.m_obBranch.Add(ListOfGuid[item.m_GuidSelf] as BranchY);
            }

            // The map has no GUID key for the hot-water system here, so it is found by type. If
            // several are present, the last one enumerated wins.
            foreach (var item in ListOfGuid.Values)
            {
                if (item is HotWaterSystem)
                {
                    pathClone._HWSys = item as HotWaterSystem;
                }
            }

            foreach (var item in _obWaterTank)
            {
                pathClone._obWaterTank.Add(ListOfGuid[item.m_GuidSelf] as P_WaterTank);
            }

            foreach (var item in _obHeatingRoom)
            {
                pathClone._obHeatingRoom.Add(ListOfGuid[item.m_GuidSelf] as P_HeatingRoom);
            }

            foreach (var item in _obGenerator)
            {
                pathClone._obGenerator.Add(ListOfGuid[item.m_GuidSelf] as P_Generator);
            }

            pathClone._GeneratorBranch = (BranchGenerator)_GeneratorBranch.Copy(ref ListOfGuid);

            foreach (var item in _obSanTong)
            {
                pathClone._obSanTong.Add(ListOfGuid[item.m_GuidSelf] as SanTong);
            }

            pathClone.m_PipingSysType = this.m_PipingSysType;

            return pathClone;
        }
        #endregion

        #region 接口
        /// <summary>
        /// Discards the current graph and rebuilds it from _HWSys using the current ODU list.
        /// </summary>
        public override void Reset()
        {
            InitWaterSys();
        }

        /// <summary>
        /// Grid position of the indoor side: Y is 4 when the main pipe's upstream device is a
        /// BranchY, otherwise 3. X is 2 when block valve 1 exists, otherwise 1. For example, with
        /// an ODU upstream and a valve, the point is (2, 3).
        /// </summary>
        public void SetIdrPipingSysPosition(P_MainPipe MainPipe)
        {
            double X = 0;
            double Y = 0;
            if (MainPipe.m_UpstreamDev is BranchY)
            {
                Y = 4;
            }
            else
            {
                Y = 3;
            }

            if (MainPipe.m_BlockValve1 != null)
            {
                X = 2;
            }
            else
            {
                X = 1;
            }

            MainPipe.m_IdrPoint = new Point(X, Y);
            PipingHelper.SetPosition_Idr(MainPipe, MainPipe.m_IdrPoint, false);
        }

        /// <summary>
        /// Clears the branch and water collections but not m_obODU, so the outdoor units survive a
        /// rebuild while everything downstream is recreated.
        /// </summary>
        private void InitCollection(HotWaterSystem HWSys)
        {
            m_obBranch.Clear();
            _obSanTong.Clear();
            _obWaterTank.Clear();
            _obHeatingRoom.Clear();
            _obGenerator.Clear();

            if (HWSys.m_bHotWater)
            {
                foreach (WaterTank WaterTank in HWSys.m_obWaterTanks)
                {
                    P_WaterTank WTank = new P_WaterTank();
                    WTank.m_WaterTank = WaterTank;
                    _obWaterTank.Add(WTank);
                }
            }

            if (HWSys.m_bHeating)
            {
                // Heating is split by total requirement. At most 19 gives one room. Above 19 up to
                // 28 gives two equal rooms, for example 24 becomes two rooms of 12. Above 28 adds
                // no room and only logs an error.
                if (HWSys.m_douTotalHeatingReq.CalcValue <= 19)
                {
                    P_HeatingRoom HRoom = new P_HeatingRoom(HWSys.m_douTotalHeatingReq);
                    _obHeatingRoom.Add(HRoom);
                }
                else if (19 < HWSys.m_douTotalHeatingReq.CalcValue && HWSys.m_douTotalHeatingReq.CalcValue <= 28)
                {
                    Energy Per = new Energy { CalcValue = HWSys.m_douTotalHeatingReq.CalcValue/2 };
                    P_HeatingRoom HRoom1 = new P_HeatingRoom(Per);
                    P_HeatingRoom HRoom2 = new P_HeatingRoom(Per);
                    _obHeatingRoom.Add(HRoom1);
                    _obHeatingRoom.Add(HRoom2);
                }
                else
                {
                    VRFCommon.VRFHelper.Logger.Log(LogType.Error,"地暖负荷超出28kW，选型异常");
                }
            }

            // Generators are wrapped whether or not hot water or heating is enabled.
            foreach (Generator HWSys_Generator in HWSys.m_obGenerator)
            {
                P_Generator _Gnerator = new P_Generator();
                _Gnerator.m_Generator = HWSys_Generator;
                _obGenerator.Add(_Gnerator);
            }

        }

        /// <summary>
        /// Replaces the placeholder XDev that InitWaterSys hung on BranchA's Pipe2 with the real
        /// indoor-side device, then recomputes the indoor position. It needs InitWaterSys to have
        /// added the branch first.
        /// </summary>
        public void ConnIdrToBranchA(BaseConnDev Dev)
        {
            BranchY BranchA = m_obBranch[0];
            BranchA.m_Pipe2.m_NextDev = Dev;
            Dev.m_UpstreamDev = BranchA;

            SetIdrPipingSysPosition(m_MainPipe);
        }

        /// <summary>
        /// Rebuilds the whole graph. Any exception, such as an empty ODU list or a tank/room count
        /// that an index below does not cover, is only logged. That can leave a partly linked
        /// graph.
        /// </summary>
        public void InitWaterSys()
        {
            #region 初淑化
            try
            {
                //初始化model，集合
                InitCollection(_HWSys);

                //初始化主管
                XDev XD1 = new XDev();
                // XD1 holds BranchA's indoor outlet until ConnIdrToBranchA supplies the real
                // device.
                BranchY BranchA1 = new BranchY(DevType.BranchA);
                BranchA1.m_Pipe2.m_NextDev = XD1;
                XD1.m_UpstreamDev = BranchA1;
                // This branch is m_obBranch[0], which every length query below reads.
                m_obBranch.Add(BranchA1);

                m_MainPipe.m_Pipe.m_NextDev = BranchA1;
                BranchA1.m_UpstreamDev = m_MainPipe;

                // The ODU and main pipe point at each other as upstream devices. This closes the
                // loop between the refrigerant path's two ends.
                m_MainPipe.m_UpstreamDev = m_obODU[0];
                m_obODU[0].m_UpstreamDev = m_MainPipe;

                #region 热源机 2台
                if (this.m_obGenerator.Count == 2)
                {
                    // A fresh branch is made so that pipes from an earlier build are not reused.
                    // Its ToOutdoorUnit pipe returns to the first ODU.
                    m_GeneratorBranch = new BranchGenerator();

                    BranchA1.m_Pipe1.m_NextDev = m_GeneratorBranch;
                    m_GeneratorBranch.m_ToOutdoorUnit.m_NextDev = m_obODU[0];
                    m_GeneratorBranch.m_UpstreamDev = BranchA1;

                    m_GeneratorBranch.m_ToGenerator1.m_NextDev = m_obGenerator[0];
                    m_GeneratorBranch.m_ToGenerator2.m_NextDev = m_obGenerator[1];
                    m_obGenerator[0].m_UpstreamDev = m_GeneratorBranch;
                    m_obGenerator[1].m_UpstreamDev = m_GeneratorBranch;

                    #region 水箱，暖房，热源机的连接
                    // Water wiring for two generators. When both a tank and a room share one
                    // generator, a tee is inserted. Combinations not listed here leave the
                    // generators' water pipes without a next device.
                    if (m_obWaterTank.Count == 2)
                    {
                        //水箱2，暖房0
                        if (m_obHeatingRoom.Count == 0)
                        {
                            m_obGenerator[0].m_WaterPipe.m_NextDev = m_obWaterTank[0];
                            m_obGenerator[1].m_WaterPipe.m_NextDev = m_obWaterTank[1];
                            m_obWaterTank[0].m_UpstreamDev = m_obGenerator[0];
                            m_obWaterTank[1].m_UpstreamDev = m_obGenerator[1];
                        }
                        //水箱2，暖房1
                        else if (m_obHeatingRoom.Count == 1)
                        {
                            SanTong SanTong1 = new SanTong();
                            m_obGenerator[0].m_WaterPipe.m_NextDev = SanTong1;
                            SanTong1.m_UpstreamDev = m_obGenerator[0];
                            SanTong1.m_WaterPipe1.m_NextDev = m_obWaterTank[0];
                            SanTong1.m_WaterPipe2.m_NextDev = m_obHeatingRoom[0];
                            m_obWaterTank[0].m_UpstreamDev = SanTong1;
                            m_obHeatingRoom[0].m_UpstreamDev = SanTong1;
                            m_SanTong.Add(SanTong1);

                            m_obGenerator[1].m_WaterPipe.m_NextDev = m_obWaterTank[1];
                            m_obWaterTank[1].m_UpstreamDev = m_obGenerator[1];
                        }
                        //水箱2，暖房2
                        else if (m_obHeatingRoom.Count == 2)
                        {
                            SanTong SanTong1 = new SanTong();
                            m_obGenerator[0].m_WaterPipe.m_NextDev = SanTong1;
                            SanTong1.m_UpstreamDev = m_obGenerator[0];
                            SanTong1.m_WaterPipe1.m_NextDev = m_obWaterTank[0];
                            SanTong1.m_WaterPipe2.m_NextDev = m_obHeatingRoom[0];
                            m_obWaterTank[0].m_UpstreamDev = SanTong1;
                            m_obHeatingRoom[0].m_UpstreamDev = SanTong1;
                            m_SanTong.Add(SanTong1);

                            // This second tee has the room on pipe 1 and the tank on pipe 2, the
                            // reverse of the first tee. GetLengthGenerator_WaterTank checks both
                            // outlets for that reason.
                            SanTong SanTong2 = new SanTong();
                            m_obGenerator[1].m_WaterPipe.m_NextDev = SanTong2;
                            SanTong2.m_UpstreamDev = m_obGenerator[1];
                            SanTong2.m_WaterPipe1.m_NextDev = m_obHeatingRoom[1];
                            SanTong2.m_WaterPipe2.m_NextDev = m_obWaterTank[1];
                            m_obWaterTank[1].m_UpstreamDev = SanTong2;
                            m_obHeatingRoom[1].m_UpstreamDev = SanTong2;
                            m_SanTong.Add(SanTong2);
                        }
                    }
                    //水箱1
                    else if (m_obWaterTank.Count == 1)
                    {
                        //水箱1，暖房1
                        if (m_obHeatingRoom.Count == 1)
                        {
                            m_obGenerator[0].m_WaterPipe.m_NextDev = m_obWaterTank[0];
                            m_obWaterTank[0].m_UpstreamDev = m_obGenerator[0];
                            m_obGenerator[1].m_WaterPipe.m_NextDev = m_obHeatingRoom[0];
                            m_obHeatingRoom[0].m_UpstreamDev = m_obGenerator[1];
                        }
                        //水箱1，暖房2
                        else if (m_obHeatingRoom.Count == 2)
                        {
                            SanTong SanTong1 = new SanTong();
                            m_obGenerator[0].m_WaterPipe.m_NextDev = SanTong1;
                            SanTong1.m_UpstreamDev = m_obGenerator[0];
                            SanTong1.m_WaterPipe1.m_NextDev = m_obWaterTank[0];
                            SanTong1.m_WaterPipe2.m_NextDev = m_obHeatingRoom[0];
                            m_obWaterTank[0].m_UpstreamDev = SanTong1;
                            m_obHeatingRoom[0].m_UpstreamDev = SanTong1;
                            m_SanTong.Add(SanTong1);

                            m_obGenerator[1].m_WaterPipe.m_NextDev = m_obHeatingRoom[1];
                            m_obHeatingRoom[1].m_UpstreamDev = m_obGenerator[1];
                        }
                    }
                    //水箱0，暖房2
                    else if (m_obWaterTank.Count == 0)
                    {
                        m_obGenerator[0].m_WaterPipe.m_NextDev = m_obHeatingRoom[0];
                        m_obGenerator[1].m_WaterPipe.m_NextDev = m_obHeatingRoom[1];

                        m_obHeatingRoom[0].m_UpstreamDev = m_obGenerator[0];
                        m_obHeatingRoom[1].m_UpstreamDev = m_obGenerator[1];
                    }
                    #endregion
                }
                #region 热源机1台
                else if (this.m_obGenerator.Count == 1)
                {
                    // With one generator, no generator branch is wired. The generator's own
                    // ToOutdoorUnit pipe returns to the ODU, and m_GeneratorBranch keeps whatever
                    // instance it held before.
                    m_obGenerator[0].m_ToOutdoorUnit.m_NextDev = m_obODU[0];
                    m_obGenerator[0].m_UpstreamDev = BranchA1;
                    BranchA1.m_Pipe1.m_NextDev = m_obGenerator[0];

                    #region 水箱 暖房**
                    // One generator with two tanks uses one tee for both tanks. Heating rooms are
                    // not connected in this case.
                    if (m_obWaterTank.Count == 2)//水箱2
                    {
                        SanTong SanTong1 = new SanTong();
                        m_obGenerator[0].m_WaterPipe.m_NextDev = SanTong1;
                        SanTong1.m_UpstreamDev = m_obGenerator[0];
                        SanTong1.m_WaterPipe1.m_NextDev = m_obWaterTank[0];
                        SanTong1.m_WaterPipe2.m_NextDev = m_obWaterTank[1];
                        m_obWaterTank[0].m_UpstreamDev = SanTong1;
                        m_obWaterTank[1].m_UpstreamDev = SanTong1;
                        m_SanTong.Add(SanTong1);
                    }
                    else if (m_obWaterTank.Count == 1)//水箱1
                    {
                        if (m_obHeatingRoom.Count == 1)//暖房1
                        {
                            SanTong SanTong1 = new SanTong();
                            m_obGenerator[0].m_WaterPipe.m_NextDev = SanTong1;
                            SanTong1.m_UpstreamDev = m_obGenerator[0];
                            SanTong1.m_WaterPipe1.m_NextDev = m_obWaterTank[0];
                            SanTong1.m_WaterPipe2.m_NextDev = m_obHeatingRoom[0];
                            m_obWaterTank[0].m_UpstreamDev = SanTong1;
                            m_obHeatingRoom[0].m_UpstreamDev = SanTong1;
                            m_SanTong.Add(SanTong1);
                        }
                        else//暖房0
                        {
                            m_obGenerator[0].m_WaterPipe.m_NextDev = m_obWaterTank[0];
                            m_obWaterTank[0].m_UpstreamDev = m_obGenerator[0];
                        }
                    }
                    else if (m_obWaterTank.Count == 0)//水箱0
                    {
                        if (m_obHeatingRoom.Count == 1)//暖房1
                        {
                            m_obGenerator[0].m_WaterPipe.m_NextDev = m_obHeatingRoom[0];
                            m_obHeatingRoom[0].m_UpstreamDev = m_obGenerator[0];
                        }
                        else if (m_obHeatingRoom.Count == 2)//暖房2
                        {
                            SanTong SanTong1 = new SanTong();
                            m_obGenerator[0].m_WaterPipe.m_NextDev = SanTong1;
                            SanTong1.m_UpstreamDev = m_obGenerator[0];
                            SanTong1.m_WaterPipe1.m_NextDev = m_obHeatingRoom[0];
                            SanTong1.m_WaterPipe2.m_NextDev = m_obHeatingRoom[1];
                            m_obHeatingRoom[0].m_UpstreamDev = SanTong1;
                            m_obHeatingRoom[1].m_UpstreamDev = SanTong1;
                            m_SanTong.Add(SanTong1);
                        }
                    }

                    #endregion
                }
                #endregion

                #endregion

                // Positioning runs last because it inspects the main pipe's upstream device, set
                // above.
                SetIdrPipingSysPosition(m_MainPipe);
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            #endregion
        }

        /// <summary>
        /// With LengFlag 0 the result is BranchA's Pipe2 length. Otherwise it adds 0.5 plus 0.5 per
        /// elbow: length 10 with 3 elbows gives 0.5 + 10 + 1.5 = 12. The pipe is always appended to
        /// PathPipes, which must not be null.
        /// </summary>
        public Length GetLengthBetweenBranchAndIndoor(int LengFlag, ref List<BasePipe> PathPipes)
        {
            double Len = 0;
            BranchY BranchY1 = m_obBranch[0];
            if (LengFlag == 0)
            {
                Len = BranchY1.m_Pipe2.m_douLength.CalcValue;
            }
            else
            {
                Len += 0.5;
                Len += BranchY1.m_Pipe2.m_douLength.CalcValue + BranchY1.m_Pipe2.m_iElbows * 0.5;
            }

            PathPipes.Add(BranchY1.m_Pipe2);
            return new Length { CalcValue = Len };
        }

        /// <summary>
        /// Returns the largest absolute generator-to-ODU fall. ltDevs receives every generator that
        /// raised the running maximum, not only the final one. For falls -3 then 5, both are added
        /// and 5 is returned. A null ltDevs is replaced by a local list, so the caller sees no
        /// devices.
        /// </summary>
        public double GetFallGenerator_ODU(List<BaseConnDev> ltDevs = null)
        {
            double FallGenerator_ODU = 0;
            if (ltDevs == null)
            {
                ltDevs = new List<BaseConnDev>();
            }

            foreach (P_Generator P_Generator in m_obGenerator)
            {
                if (Math.Abs(P_Generator.m_Generator.m_FallToODU.CalcValue) > FallGenerator_ODU)
                {
                    FallGenerator_ODU = Math.Abs(P_Generator.m_Generator.m_FallToODU.CalcValue);
                    ltDevs.Add(P_Generator);
                }
            }

            return Math.Abs(FallGenerator_ODU);
        }

        /// <summary>
        /// Compares each generator–tank pair by the absolute difference of their falls to the ODU.
        /// A generator at 2 and a tank at -4 give 6. ltDevs gains a generator and tank pair each
        /// time the maximum rises. With no tanks, the result is 0.
        /// </summary>
        public double GetFallGenerator_WaterTank(List<BaseConnDev> ltDevs = null)
        {
            double FallGenerator_WaterTank = 0;
            if (ltDevs == null)
            {
                ltDevs = new List<BaseConnDev>();
            }

            for (int i = 0; i < m_obGenerator.Count; i++)
            {
                for (int j = 0; j < m_obWaterTank.Count; j++)
                {
                    P_Generator P_Generator1 = m_obGenerator[i];
                    P_WaterTank P_WaterTank1 = m_obWaterTank[j];

                    double FallGenerator_WaterTank_Temp = Math.Abs(P_Generator1.m_Generator.m_FallToODU.CalcValue - P_WaterTank1.m_WaterTank.m_FallToODU.CalcValue);
                    if (FallGenerator_WaterTank_Temp > FallGenerator_WaterTank)
                    {
                        FallGenerator_WaterTank = FallGenerator_WaterTank_Temp;
                        ltDevs.Add(P_Generator1);
                        ltDevs.Add(P_WaterTank1);
                    }
                }
            }
            return FallGenerator_WaterTank;
        }

        /// <summary>
        /// Longest generator-to-tank water run over all generators. PathPipes collects the pipes of
        /// every generator that reaches a tank, not just those of the longest run.
        /// </summary>
        public double GetLengthGenerator_WaterTank(List<BasePipe> PathPipes = null)
        {
            double LengthGenerator_WaterTank = 0;
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }

            foreach (P_Generator P_Generator1 in m_obGenerator)
            {
                double LengthGenerator_WaterTank_Temp = GetLengthGenerator_WaterTank(P_Generator1, PathPipes);
                if (LengthGenerator_WaterTank_Temp > LengthGenerator_WaterTank)
                {
                    LengthGenerator_WaterTank = LengthGenerator_WaterTank_Temp;
                }
            }
            return LengthGenerator_WaterTank;
        }

        /// <summary>
        /// Returns 0 unless the water pipe leads straight to a tank, or to a tee with a tank on
        /// either outlet. Otherwise it adds the water pipe and the tee outlet that reaches the
        /// tank, never the heating-room outlet.
        /// </summary>
        private double GetLengthGenerator_WaterTank(P_Generator Generator, List<BasePipe> PathPipes = null)
        {
            double Len = 0; 
            SanTong Tee = Generator.m_WaterPipe.m_NextDev as SanTong;
            if (!(Generator.m_WaterPipe.m_NextDev is P_WaterTank) && (Tee == null || !(Tee.m_WaterPipe1.m_NextDev is P_WaterTank || Tee.m_WaterPipe2.m_NextDev is P_WaterTank)))
            {
                return Len;
            }
            Len += Generator.m_WaterPipe.m_douLength.CalcValue;
            PathPipes.Add(Generator.m_WaterPipe);

            if (Generator.m_WaterPipe.m_NextDev is SanTong)
            {
                SanTong SanTong1 = Generator.m_WaterPipe.m_NextDev as SanTong;
                if (SanTong1.m_WaterPipe1.m_NextDev is P_WaterTank)
                {
                    Len += SanTong1.m_WaterPipe1.m_douLength.CalcValue;
                    PathPipes.Add(SanTong1.m_WaterPipe1);
                }
                else
                {
                    Len += SanTong1.m_WaterPipe2.m_douLength.CalcValue;
                    PathPipes.Add(SanTong1.m_WaterPipe2);
                }
            }
            return Len;
        }

        /// <summary>
        /// 得到第一层分歧之后的分歧管长
        /// </summary>
        /// <returns></returns>
        public double GetLengthGenerator_FirstBranch(List<BasePipe> PathPipes = null)
        {
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }

            double Length = 0;

            // The search starts at BranchA, so both its Pipe1 (generator side) and Pipe2 (indoor
            // side) are explored. Only paths that end at a generator count.
            BranchY Branch = m_obBranch[0];

            // 分歧管 -> 所有热源机
            foreach (P_Generator Generator in m_obGenerator)
            {
                List<BasePipe> Pipes = new List<BasePipe>();
                GetPipeGenerator_FirstBranch(Branch, Generator, Pipes);

                // Each generator's path is measured with length flag 0. PathPipes is replaced only
                // when a path is strictly longer, so with all paths at zero the caller's list
                // keeps its contents.
                var Temp = PipingHelper.CalcTotalLength(0, Pipes);
                if (Temp.CalcValue > Length)
                {
                    Length = Temp.CalcValue;
                    PathPipes.Clear();
                    PathPipes.AddRange(Pipes);
                }
            }
            return Length;
        }

        /// <summary>
        /// 分歧管 -> 热源机
        /// 管段集合
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="Target"></param>
        /// <param name="Pipes"></param>
        /// <returns></returns>
        private bool GetPipeGenerator_FirstBranch(BaseConnDev Dev, P_Generator Target, List<BasePipe> Pipes)
        {
            // Depth-first search. Pipes are added after the recursive call returns, so the list
            // runs from the target generator back toward the start. Both outlets are searched even
            // after a match. Device types not listed, such as the indoor placeholder, return
            // false.
            bool Result = false;
            switch (Dev.m_DevType)
            {
                case DevType.BranchA:
                case DevType.BranchY:
                    BranchY BranchY1 = Dev as BranchY;
                    if (GetPipeGenerator_FirstBranch(BranchY1.m_Pipe1.m_NextDev, Target, Pipes))
                    {
                        Pipes.Add(BranchY1.m_Pipe1);
                        Result = true;
                    }

                    if (GetPipeGenerator_FirstBranch(BranchY1.m_Pipe2.m_NextDev, Target, Pipes))
                    {
                        Pipes.Add(BranchY1.m_Pipe2);
                        Result = true;
                    }
                    break;
                case DevType.GeneratorBranch:
                    BranchGenerator BranchGenerator = Dev as BranchGenerator;
                    if (GetPipeGenerator_FirstBranch(BranchGenerator.m_ToGenerator1.m_NextDev, Target, Pipes))
                    {
                        Pipes.Add(BranchGenerator.m_ToGenerator1);
                        Result = true;
                    }

                    if (GetPipeGenerator_FirstBranch(BranchGenerator.m_ToGenerator2.m_NextDev, Target, Pipes))
                    {
                        Pipes.Add(BranchGenerator.m_ToGenerator2);
                        Result = true;
                    }
                    break;
                case DevType.Generator:
                    {
                        P_Generator Generator = Dev as P_Generator;
                        // Generators are matched by GUID rather than by reference.
                        if (Generator.m_GuidSelf == Target.m_GuidSelf)
                        {
                            Result = true;
                        }
                    }
                    break;
            }
            return Result;
        }
        
        /// <summary>
        /// 分歧管延长室外机 -> 最远的热源机  或者 热源机 -> 外机
        /// 延长分歧管到热源机 + 热源机到最近的外机
        /// </summary>
        /// <returns></returns>
        public double GetLengthODU_FarestGenerator(List<BasePipe> PathPipes = null)
        {
            double Length1 = 0;
            double Length2 = 0;
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }

            /*  第一条路线  */
            double LenGenerator = GetLengthGenerator_FirstBranch(PathPipes);
            // Route one is the main pipe plus the longest branch-to-generator path. PathPipes
            // already holds that path from the call above.
            double Len1 = m_MainPipe.m_Pipe.m_douLength.CalcValue + LenGenerator;//分支管到最远热源机的长度
            List<BasePipe> Temp1 = new List<BasePipe>();

            BranchY BranchY = m_obBranch[0];

            /*  第二条路线  */
            if (BranchY.m_Pipe1.m_NextDev is P_Generator)
            {
                P_Generator Generator = BranchY.m_Pipe1.m_NextDev as P_Generator;

                Length2 = Generator.m_ToOutdoorUnit.m_douLength.CalcValue;

                Temp1.Add(Generator.m_ToOutdoorUnit);
            }
            else if (BranchY.m_Pipe1.m_NextDev is BranchGenerator)
            {
                BranchGenerator Generator = BranchY.m_Pipe1.m_NextDev as BranchGenerator;
 
                // Route two with a generator branch swaps BranchA's Pipe1 for the generator
                // branch's ToOutdoorUnit pipe. For a path of 12 with Pipe1 = 5 and ToOutdoorUnit =
                // 9, Length2 = 12 - 5 + 9 = 16.
                Length2 = LenGenerator - BranchY.m_Pipe1.m_douLength.CalcValue + Generator.m_ToOutdoorUnit.m_douLength.CalcValue;

                Temp1.AddRange(PathPipes);
                Temp1.Remove(BranchY.m_Pipe1);
                Temp1.Add(Generator.m_ToOutdoorUnit);
            }

            // Route two wins only when strictly longer. With a main pipe of 3, route one is 15 and
            // 16 wins, so PathPipes becomes route two's pipes. On a tie, route one and the main
            // pipe are kept.
            if (Length2 > Len1)
            {
                Length1 =  Length2;
                PathPipes.Clear();
                PathPipes.AddRange(Temp1);
            }
            else
            {
                Length1 = Len1;
                PathPipes.Add(m_MainPipe.m_Pipe);
            }

            return Length1;
        }

        /// <summary>
        /// 连接热源机的总管
        /// </summary>
        /// <returns></returns>
        public double GetTotalLengthOfGenerator(List<BasePipe> PathPipes)
        {
            double Length = 0;
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }

            // m_GeneratorBranch is set even with one generator, through the field initializer, so
            // the generator count is checked as well to confirm that two generators are present.
            if (m_GeneratorBranch != null && m_obGenerator.Count == 2)
            {
                // Sum of both generator feed pipes, each added to PathPipes. When PathPipes is
                // null, a local list receives them, so the caller sees only the length.
                Length += m_GeneratorBranch.m_ToGenerator1.m_douLength.CalcValue + m_GeneratorBranch.m_ToGenerator2.m_douLength.CalcValue;
                PathPipes.Add(m_GeneratorBranch.m_ToGenerator1);
                PathPipes.Add(m_GeneratorBranch.m_ToGenerator2);
            }
            return Length;
        }

        /// <summary>
        /// Collects the outdoor-side copper pipes: the main pipe, both BranchA pipes, then either
        /// the generator branch's three pipes or the first generator's return pipe. The choice
        /// depends on whether the generator branch has a non-empty model string. If it does not,
        /// m_obGenerator must not be empty.
        /// </summary>
        public List<CuPipe> GetAllPipes()
        {
            List<CuPipe> Pipes = new List<CuPipe>();
            Pipes.Add(m_MainPipe.m_Pipe);

            BranchY BranchY1 = m_obBranch[0];
            
            Pipes.Add(BranchY1.m_Pipe1);
            Pipes.Add(BranchY1.m_Pipe2);

            if (!string.IsNullOrEmpty(m_GeneratorBranch.m_strModel))
            {
                Pipes.Add(m_GeneratorBranch.m_ToGenerator1);
                Pipes.Add(m_GeneratorBranch.m_ToGenerator2);
                Pipes.Add(m_GeneratorBranch.m_ToOutdoorUnit);
            }
            else
            {
                P_Generator Generator = m_obGenerator[0];
                Pipes.Add(Generator.m_ToOutdoorUnit);
            }

            return Pipes;
        }

        /// <summary>
        /// Passes LengthFlag through to PipingHelper.CalcTotalLength over the pipes from
        /// GetAllPipes, so it counts the same set.
        /// </summary>
        public Length GetTotalOutdoorPipesLength(int LengthFlag)
        {
            List<CuPipe> Pipes = GetAllPipes();
            return PipingHelper.CalcTotalLength(LengthFlag, Pipes.ToList<BasePipe>());
        }

        #endregion
    }
}
