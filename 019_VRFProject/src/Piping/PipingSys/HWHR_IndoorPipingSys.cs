/*
 * Builds and maintains the water-side piping tree of a heat-recovery indoor system. Each indoor
 * unit and each generator hangs from a mode converter, the converters are chained through Y
 * branches into one tree, and each generator feeds its water tank and heating room either directly
 * or through a SanTong. The constructor subscribes to m_SysIDU so that added, removed or replaced
 * units are mirrored into m_obIDU, and a replaced unit goes through ReplaceModeCverIdu to swap or
 * collapse its converter. InitConnection appends to the converter and branch lists, which Reset
 * empties, so Reset comes before a rebuild; layout is then recomputed from the tree root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFProject.IndoorUnit;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using System.Collections.ObjectModel;
using VRFCommon;
using VRFModel.IndoorUnit;
using VRFModel.HotWater;
using VRFCommon.Helper;

namespace VRFProject.Piping.PipingSys
{
    /// <summary>
    /// 热回收室内机水系统
    /// 
    /// </summary>
    [Serializable]
    public partial class HWHR_IndoorPipingSys : BaseIndoorPipingSys
    {
        /// <summary>
        /// Hot-water system given to the constructor; InitWaterSys passes it to InitCollection, so
        /// it must be assigned before that call.
        /// </summary>
        private HRHotWaterSystem _HWSys;
        /// <summary>
        /// Order matters: InitBranch chains converters in list order, and after InitModeCvert the
        /// generator converters come before the indoor-unit converters.
        /// </summary>
        private ObservableCollection<BaseModeCvert> _obModeCvert = new ObservableCollection<BaseModeCvert>();
        public ObservableCollection<BaseModeCvert> m_obModeCvert
        {
            get { return _obModeCvert; }
            set { UpdateProper(ref _obModeCvert, value, "m_obModeCvert"); }
        }
        private ObservableCollection<P_WaterTank> _obWaterTank = new ObservableCollection<P_WaterTank>();
        private ObservableCollection<P_HeatingRoom> _obHeatingRoom = new ObservableCollection<P_HeatingRoom>();
        private ObservableCollection<P_HRGenerator> _obGenerator = new ObservableCollection<P_HRGenerator>();
        private BranchGenerator _GeneratorBranch = new BranchGenerator();
        private ObservableCollection<SanTong> _obSanTong = new ObservableCollection<SanTong>();
        
        /// <summary>
        /// 这里不能有控制逻辑，不能有调用外部类
        /// 这里的输入参数m_SysIDU 必须是 Model 已经排序的，这样才能保证后续继承 m_SysIDU的P_IDU 也是相同的排序
        /// </summary>
        /// <param name="SysIDU">室内机系统</param>
        public HWHR_IndoorPipingSys(ObservableCollection<SystemIDU> SysIDU,string oduModel, bool isMetric,HRHotWaterSystem HWSys,bool IsCopy)
            : base(SysIDU, null, IsCopy)
        {
            // Assigned first because InitWaterSys, called at the end of the constructor, reads it.
            _HWSys = HWSys;
            // From here on, every change to m_SysIDU is reflected in m_obIDU through
            // SysIDU_CollectionChanged.
            m_SysIDU.CollectionChanged += SysIDU_CollectionChanged;
            // ODUModel and IsMetric are inputs to every ModeConverterSelect call, so they are set
            // before any converter is created.
            ODUModel = oduModel;
            IsMetric = isMetric;
            InitWaterSys();
        }

        public void InitWaterSys()
        {
            InitCollection(_HWSys);
        }

        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
        {
            // Subscribes the handler again after deserialization, so a deserialized instance keeps
            // mirroring edits to m_SysIDU into m_obIDU like a freshly constructed one.
            m_SysIDU.CollectionChanged += SysIDU_CollectionChanged;
        }

        /// <summary>
        /// 监控 m_SysIDU，当 m_SysIDU 发生增、删、替换等操作时，同步 m_obIDU。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SysIDU_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add, Remove and Replace are handled; for any other action, such as Move or
            // Reset, m_obIDU is left unchanged.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    foreach (SystemIDU IndoorUnit in e.NewItems)
                    {
                        // An AHUKIT unit is wrapped as P_CombineKIT when its m_bIsComponent flag
                        // is set and as P_AHUKIT otherwise; every other unit becomes a plain
                        // P_IDU.
                        if (IndoorUnit.m_IDUInfo is AHUKIT)
                        {
                            AHUKIT tmp = IndoorUnit.m_IDUInfo as AHUKIT;
                            if (tmp.m_bIsComponent)
                            {
                                P_CombineKIT ahu = new P_CombineKIT(IndoorUnit);
                                m_obIDU.Add(ahu);
                            }
                            else
                            {
                                P_AHUKIT ahu = new P_AHUKIT(IndoorUnit);
                                m_obIDU.Add(ahu);
                            }
                        }
                        else
                        {
                            P_IDU idu = new P_IDU(IndoorUnit);
                            m_obIDU.Add(idu);
                        }
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    foreach (SystemIDU IndoorUnit in e.OldItems)
                    {
                        // Wrappers are matched by m_GuidSelf. A removed unit with no wrapper is
                        // skipped, and DelIDU runs while the wrapper is still in m_obIDU.
                        P_IDU P = m_obIDU.FirstOrDefault<P_IDU>(p => p.m_IDU.m_GuidSelf == IndoorUnit.m_GuidSelf);
                        if (P != null)
                        {
                            DelIDU(P);
                            m_obIDU.Remove(P);
                        }
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    // OldItems[i] is paired with NewItems[i]. The existing wrapper is kept and
                    // only its m_IDU is swapped, so the wrapper type chosen at Add time stays the
                    // same.
                    for (int i = 0; i < e.OldItems.Count; i++)
                    {
                        SystemIDU IndoorUnit = e.OldItems[i] as SystemIDU;
                        P_IDU P = m_obIDU.FirstOrDefault<P_IDU>(p => p.m_IDU.m_GuidSelf == IndoorUnit.m_GuidSelf);
                        if (P != null)
                        {
                            P.m_IDU = e.NewItems[i] as SystemIDU;
                            // The wrapper now holds the new unit, so the capacity checks in
                            // ReplaceModeCverIdu see the replacement's capacity.
                            ReplaceModeCverIdu(P);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Private, and read only as an argument to ModeConverterSelect.
        /// </summary>
        private string ODUModel { get; set; }
        public bool IsMetric { get; set; }

        /// <summary>
        /// 热回收的室内外不匹配
        /// </summary>
        /// 
        public void ReplaceModeCverIdu(P_IDU oldsIdu)
        {
            try
            {
                //替换内机后，需要分支模块器是否匹配
                //内机上游设备是分支器YCombined（即只有1台室内机的热回收室内机）
                if (oldsIdu.m_UpstreamDev != null && oldsIdu.m_UpstreamDev.m_DevType == DevType.BranchYCombined)
                {
                    BranchCombined branch = oldsIdu.m_UpstreamDev as BranchCombined;
                    BaseModeCvert modecvert = branch.m_UpstreamDev as BaseModeCvert;
                    // Collapse happens only when the capacity fits the per-branch maximum of the
                    // converter above the combine; otherwise this branch changes nothing and does
                    // not redo the layout.
                    if (oldsIdu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= modecvert.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue)
                    {
                        // The placeholder takes the partner outlet that the combine used to share
                        // with the unit.
                        XDev xdev = new XDev();
                        oldsIdu.m_UpstreamDev = null;
                        // branch still points to its converter here even though the unit has just
                        // been unlinked, so the switch can read the converter type.
                        switch (branch.m_UpstreamDev.m_DevType)
                        {
                            case DevType.ModeCvert2:
                                ModeCvert2 new2 = branch.m_UpstreamDev as ModeCvert2;
                                new2.m_Pipe1.m_NextDev = oldsIdu;
                                new2.m_Pipe2.m_NextDev = xdev;
                                oldsIdu.m_UpstreamDev = new2;
                                xdev.m_UpstreamDev = new2;

                                break;
                            case DevType.ModeCvert4:
                                ModeCvert4 new4 = branch.m_UpstreamDev as ModeCvert4;
                                // On converters with several outlet pairs, the pair whose odd pipe
                                // leads to the removed combine is found by GUID; pipes 1 and 2,
                                // then 3 and 4, form the pairs.
                                if (new4.m_Pipe1.m_NextDev.m_GuidSelf == branch.m_GuidSelf)
                                {
                                    new4.m_Pipe1.m_NextDev = oldsIdu;
                                    new4.m_Pipe2.m_NextDev = xdev;
                                }
                                if (new4.m_Pipe3.m_NextDev.m_GuidSelf == branch.m_GuidSelf)
                                {
                                    new4.m_Pipe3.m_NextDev = oldsIdu;
                                    new4.m_Pipe4.m_NextDev = xdev;
                                }
                                oldsIdu.m_UpstreamDev = new4;
                                xdev.m_UpstreamDev = new4;
                                break;
                            // Same pairing as the four-outlet case, extended to pipe pairs 5 and 6
                            // and 7 and 8.
                            case DevType.ModeCvert8:
                                ModeCvert8 new8 = branch.m_UpstreamDev as ModeCvert8;
                                if (new8.m_Pipe1.m_NextDev.m_GuidSelf == branch.m_GuidSelf)
                                {
                                    new8.m_Pipe1.m_NextDev = oldsIdu;
                                    new8.m_Pipe2.m_NextDev = xdev;
                                }
                                if (new8.m_Pipe3.m_NextDev.m_GuidSelf == branch.m_GuidSelf)
                                {
                                    new8.m_Pipe3.m_NextDev = oldsIdu;
                                    new8.m_Pipe4.m_NextDev = xdev;
                                }
                                if (new8.m_Pipe5.m_NextDev.m_GuidSelf == branch.m_GuidSelf)
                                {
                                    new8.m_Pipe5.m_NextDev = oldsIdu;
                                    new8.m_Pipe6.m_NextDev = xdev;
                                }
                                if (new8.m_Pipe7.m_NextDev.m_GuidSelf == branch.m_GuidSelf)
                                {
                                    new8.m_Pipe7.m_NextDev = oldsIdu;
                                    new8.m_Pipe8.m_NextDev = xdev;
                                }
                                oldsIdu.m_UpstreamDev = new8;
                                xdev.m_UpstreamDev = new8;
                                break;
                        }
                        // Dropping the combine from m_obBranch keeps the branch list in step with
                        // the rewired tree.
                        m_obBranch.Remove(branch);
                        // The layout is recomputed from the root above the placeholder, which now
                        // sits in the same tree as the unit.
                        BaseConnDev ahu = PipingHelper.GetRoot(xdev);
                        PipingHelper.SetPosition_Idr(ahu, ahu.m_ReferPoisiton, true);
                    }
                }
                //内机上游是分支模块器ModeCvert1（可能是单个也可能是多个内机，需要去判断那种情况可以将其转换为一拖多匹配）
                else if (oldsIdu.m_UpstreamDev as ModeCvert1 != null && oldsIdu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > (oldsIdu.m_UpstreamDev as ModeCvert1).m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                {
                    // Reached only when the unit hangs directly from a ModeCvert1 and its capacity
                    // exceeds that converter's m_MaxTotalIDUCapa.
                    ModeCvert1 oldmodecvert = oldsIdu.m_UpstreamDev as ModeCvert1;
                    // Example: with a two-way per-branch maximum of 14, a capacity of 20 passes
                    // (14 < 20 ≤ 28.14) and is upgraded, while 30 fails and leaves the tree and
                    // layout untouched.
                    if (instatnce.ModeConverterSelect(2, ODUModel, IsMetric).m_MaxIDUCapaOfBranch.CalcValue < oldsIdu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue
                            && oldsIdu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= 28.14)
                    {
                        //创建新的ModeCvert2
                        ModeCvert2 newmodecvert = new ModeCvert2();
                        newmodecvert.m_ModeConverter = instatnce.ModeConverterSelect(2, ODUModel, IsMetric);
                        //创建新的分支Y型分歧管
                        BranchCombined combine = new BranchCombined();
                        combine.m_ToIDU.m_NextDev = oldsIdu;
                        oldsIdu.m_UpstreamDev = combine;
                        //ModeCvert管建立连接
                        newmodecvert.m_Pipe1.m_NextDev = combine;
                        // Both outlets feed the same combine, so the two branches together serve
                        // the one unit.
                        newmodecvert.m_Pipe2.m_NextDev = combine;
                        combine.m_UpstreamDev = newmodecvert;
                        //将新的模式转换器添加到应用模式转换器列表
                        m_obModeCvert.Add(newmodecvert);
                        //将其添加到分支列表
                        m_obBranch.Add(combine);
                        //连接上游管路

                        BranchY oldBranch = oldmodecvert.m_UpstreamDev as BranchY;
                        // Whichever outlet of the upstream Y branch held the old converter now
                        // carries the new one, so the position along the trunk stays the same. A
                        // one-unit system hangs its converter from the main pipe, and a series
                        // converter hangs from the through-pipe of the converter before it.
                        if (oldBranch != null && oldBranch.m_Pipe1.m_NextDev == oldmodecvert)
                        {
                            oldBranch.m_Pipe1.m_NextDev = newmodecvert;
                        }
                        if (oldBranch != null && oldBranch.m_Pipe2.m_NextDev == oldmodecvert)
                        {
                            oldBranch.m_Pipe2.m_NextDev = newmodecvert;
                        }
                        if (oldmodecvert.m_UpstreamDev is P_MainPipe)
                        {
                            (oldmodecvert.m_UpstreamDev as P_MainPipe).m_Pipe.m_NextDev = newmodecvert;
                        }
                        if (oldmodecvert.m_UpstreamDev is BaseModeCvert)
                        {
                            (oldmodecvert.m_UpstreamDev as BaseModeCvert).m_Pipe_Next.m_NextDev = newmodecvert;
                        }
                        //modecvert1替换之后进行重绘
                        newmodecvert.m_UpstreamDev = oldmodecvert.m_UpstreamDev;
                        // Copying the reference position lets the relayout start the new converter
                        // where the old one stood.
                        newmodecvert.m_ReferPoisiton = oldmodecvert.m_ReferPoisiton;
                        //假如内机容量比较小，新旧设备占用空间不同，用下面的方法去进行一次画布排序，应用到更新内机容量时不应该直接去计算排，应该让他直接变成紧接着的内机
                        m_obModeCvert.Remove(oldmodecvert);
                        // The new converter is appended at the end of m_obModeCvert, so its list
                        // position no longer matches its place in the tree; the layout below walks
                        // the tree from the root, not the list.
                        BaseConnDev UP = PipingHelper.GetRoot(newmodecvert);
                        PipingHelper.SetPosition_Idr(UP, UP.m_ReferPoisiton, true);
                    }
                    
                }
                else 
                {
                    // No structural change is needed here, so only the positions are recomputed
                    // from the root above the unit.
                    BaseConnDev UP = PipingHelper.GetRoot(oldsIdu);
                    PipingHelper.SetPosition_Idr(UP, UP.m_ReferPoisiton, true);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 初始化室内机水系统管路连接关系
        /// </summary>
        public BaseConnDev InitConnection(bool IsMetric)
        {
            //根据内机容量初始化模式管
            InitModeCvert(IsMetric);
            //遍历Branch列表进行初始化Branch
            if (m_obModeCvert.Count == 0)
            {
                // With no converters, a placeholder device stands in for the root so callers
                // never get null.
                return new XDev();
            }
            else
            {
                // With one converter, InitBranch returns that converter itself as the root; with
                // more, it returns the top Y branch.
                BaseConnDev Branch = InitBranch(0);
                return Branch;
            }
        }

        /// <summary>
        /// Empties the converter and branch lists and unhooks indoor units and generators. Water
        /// tanks, heating rooms and SanTong links are not touched here; m_SanTong is cleared in
        /// InitModeCvert instead.
        /// </summary>
        public void Reset()
        {
            m_obBranch.Clear();
            m_obModeCvert.Clear();
            foreach (var item in m_obIDU)
            {
                // A NaN position marks the device as not yet placed for the next layout pass.
                item.m_ReferPoisiton = new System.Windows.Point(Double.NaN, Double.NaN);
                item.m_UpstreamDev = null;
                // The unit's design context is cleared too, so nothing from the previous tree
                // carries over.
                item.m_IDU.m_IDUDgnContext.Clear();
            }
            foreach (var item in m_obGenerator)
            {
                item.m_ReferPoisiton = new System.Windows.Point(Double.NaN, Double.NaN);
                item.m_UpstreamDev = null;
            }
        }

        //创建Branch连接关系
        BaseConnDev InitBranch(int i)
        {
            //通过递归实现Branch循环创建，判断条件需要去卡死Index，不应该从Count进行卡，应该从是否是最后一个进行判断
            if (i + 1 < m_obModeCvert.Count)
            {
                // Example with converters C0, C1 and C2: Y0 has pipe1 to C0 and pipe2 to Y1, and
                // Y1 has pipe1 to C1 and pipe2 to C2. Y0 is returned, and m_obBranch receives Y1
                // before Y0.
                BranchY branch = new BranchY();
                BaseModeCvert cvert = m_obModeCvert[i];
                //将Branch的直通端连接到下一个Modecvert
                branch.m_Pipe1.m_NextDev = cvert;
                //将Modecvert的上游管路连接到Branch上 
                cvert.m_UpstreamDev = branch;
                //将Branch的上游管路连接到下一个Branch（Branch1.Next = Branch2.Next）
                BaseConnDev tmp = InitBranch(i + 1);
                // Recursion depth equals the number of converters; the deepest branch is built and
                // linked first.
                branch.m_Pipe2.m_NextDev = tmp;
                //将下一个Branch的GuidUp连接到该Branch上
                tmp.m_UpstreamDev = branch;
                //将本Branch添加到Branch列表
                m_obBranch.Add(branch);
                return branch;
            }
            else
            {
                // Indexes m_obModeCvert directly, so an empty list would throw; InitConnection
                // avoids this by returning an XDev first.
                return m_obModeCvert[i];
            }
        }

        /// <summary>
        /// 根据内机总容量查找ModeConverter
        /// </summary>
        void InitModeCvert(bool IsMetric)
        {
            // Only the SanTong list is cleared here; converters and branches are appended to
            // whatever Reset left.
            m_SanTong.Clear();
            //发生器循环(因为发生器是1:1关联，所以先创建发生器然后创建相关的内机)
            if (m_obGenerator.Count > 0)
            {
                // Tanks and heating rooms are read at the generator's index, so whenever those
                // lists are non-empty they need at least as many entries as there are generators.
                for (int i = 0; i < m_obGenerator.Count; i++)
                {
                    // A generator whose power fits the one-way converter's generator limit gets a
                    // ModeCvert1.
                    if (m_obGenerator[i].m_Generator.m_power.CalcValue <= instatnce.ModeConverterSelect(1, ODUModel, IsMetric).m_MaxGeneratorCapaOfBranch.CalcValue)
                    {
                        InitCvert1(i, IsMetric);//创建Cvert1
                        // If both lists are present but neither the tank volume nor the heating
                        // load is positive, the generator gets its converter but no water-side
                        // connection.
                        if (m_obWaterTank.Count != 0 && m_obHeatingRoom.Count != 0)
                        {
                            if (m_obWaterTank[i].m_WaterTank.m_WaterTankVol.CalcValue > 0 && m_obHeatingRoom[i].m_TotalHeatingLoad.CalcValue > 0)
                            {
                                InitWaterAndHeat(i);//热水散热并存
                            }
                            else if (m_obWaterTank[i].m_WaterTank.m_WaterTankVol.CalcValue <= 0 && m_obHeatingRoom[i].m_TotalHeatingLoad.CalcValue > 0)
                            {
                                InitHeat(i);//散热
                            } 
                            else if (m_obWaterTank[i].m_WaterTank.m_WaterTankVol.CalcValue > 0 && m_obHeatingRoom[i].m_TotalHeatingLoad.CalcValue <= 0)
                            {
                                InitWater(i);//热水
                            }
                        }
                        else if (m_obWaterTank.Count == 0 && m_obHeatingRoom.Count != 0)
                        {
                            InitHeat(i);//散热
                        }
                        else if (m_obWaterTank.Count != 0 && m_obHeatingRoom.Count == 0)
                        {
                            InitWater(i);//热水
                        }
                    }
                    else if (instatnce.ModeConverterSelect(2, ODUModel, IsMetric).m_MaxGeneratorCapaOfBranch.CalcValue < m_obGenerator[i].m_Generator.m_power.CalcValue && m_obGenerator[i].m_Generator.m_power.CalcValue <= instatnce.ModeConverterSelect(2, ODUModel, IsMetric).m_MaxGeneratorCapaOfBranch.CalcValue * 2)
                    {
                        // Example: with a two-way generator limit of 10, a power of 15 gets a
                        // ModeCvert2, while a power of 25 matches neither range and the generator
                        // is left without a converter.
                        InitCvert2(i, IsMetric);
                        if (m_obWaterTank.Count != 0 && m_obHeatingRoom.Count != 0)
                        {
                            if (m_obWaterTank[i].m_WaterTank.m_WaterTankVol.CalcValue > 0 && m_obHeatingRoom[i].m_TotalHeatingLoad.CalcValue > 0)
                            {
                                InitWaterAndHeat(i);
                            }
                            else if (m_obWaterTank[i].m_WaterTank.m_WaterTankVol.CalcValue <= 0 && m_obHeatingRoom[i].m_TotalHeatingLoad.CalcValue > 0)
                            {
                                InitHeat(i);
                            }
                            else if (m_obWaterTank[i].m_WaterTank.m_WaterTankVol.CalcValue > 0 && m_obHeatingRoom[i].m_TotalHeatingLoad.CalcValue <= 0)
                            {
                                InitWater(i);
                            }

                        }
                        else if (m_obWaterTank.Count == 0 && m_obHeatingRoom.Count != 0)
                        {
                            InitHeat(i);
                        }
                        else if (m_obWaterTank.Count != 0 && m_obHeatingRoom.Count == 0)
                        {
                            InitWater(i);
                        }
                    }
                }
            }
            // Indoor units are processed after generators, so their converters follow the
            // generator converters in the chain.
            for (int i = 0; i < m_obIDU.Count; i++)
            {
                P_IDU idu = m_obIDU[i];
                P_AHUKIT ahu = idu as P_AHUKIT;
                if (ahu != null)
                {
                    // AHU kits get fresh copper pipes on every build.
                    ahu.m_PipeLiquidToAHU = new CuPipe();
                    ahu.m_PipeGaseLowToAHU = new CuPipe();
                }

                // A unit within the one-way per-branch maximum gets its own ModeCvert1, so each
                // unit adds one converter to the chain.
                if (idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= instatnce.ModeConverterSelect(1, ODUModel, IsMetric).m_MaxIDUCapaOfBranch.CalcValue)
                {
                    ModeCvert1 tmp = new ModeCvert1();

                    tmp.m_ModeConverter = instatnce.ModeConverterSelect(1, ODUModel, IsMetric);

                    tmp.m_Pipe1.m_NextDev = idu;
                    idu.m_UpstreamDev = tmp;
                    m_obModeCvert.Add(tmp);
                }
                else if (instatnce.ModeConverterSelect(2, ODUModel, IsMetric).m_MaxIDUCapaOfBranch.CalcValue < idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue && idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= 28.14)
                {
                    // Same combine arrangement as InitCvert2, applied to an indoor unit in the
                    // two-way range.
                    ModeCvert2 tmp = new ModeCvert2();
                    tmp.m_ModeConverter = instatnce.ModeConverterSelect(2, ODUModel, IsMetric);
                    BranchCombined combine = new BranchCombined();
                    combine.m_ToIDU.m_NextDev = idu;
                    idu.m_UpstreamDev = combine;
                    tmp.m_Pipe1.m_NextDev = combine;
                    tmp.m_Pipe2.m_NextDev = combine;
                    combine.m_UpstreamDev = tmp;
                    m_obModeCvert.Add(tmp);
                    m_obBranch.Add(combine);
                }
                else
                {
                    // A unit matching neither range only logs a warning and gets no converter.
                    VRFCommon.VRFHelper.Logger.Log(LogType.Warn, "InitModeCvert()发现内机容量超过28kW");
                }
            }
        }
        /// <summary>
        /// 为第i个发生器创建单分支模式转换器Cvert1，并连接该发生器
        /// </summary>
        public void InitCvert1(int i, bool IsMetric)
        {
            // Appended to m_obModeCvert, so generator order sets converter order ahead of the
            // indoor units.
            ModeCvert1 cvert = new ModeCvert1();
            cvert.m_ModeConverter = instatnce.ModeConverterSelect(1,ODUModel,IsMetric);
            cvert.m_Pipe1.m_NextDev = m_obGenerator[i];
            m_obGenerator[i].m_UpstreamDev = cvert;
            m_obModeCvert.Add(cvert);
        }
        /// <summary>
        /// 为第i个发生器创建双分支模式转换器Cvert2，经Y型合流分歧管连接该发生器
        /// </summary>
        public void InitCvert2(int i, bool IsMetric)
        {
            // Both outlets of the two-way converter feed one BranchCombined, which leads to the
            // generator; the combine is also recorded in m_obBranch.
            ModeCvert2 Cvert2 = new ModeCvert2();
            Cvert2.m_ModeConverter = instatnce.ModeConverterSelect(2, ODUModel, IsMetric);
            BranchCombined combine = new BranchCombined();
            combine.m_ToIDU.m_NextDev = m_obGenerator[i];
            m_obGenerator[i].m_UpstreamDev = combine;
            Cvert2.m_Pipe1.m_NextDev = combine;
            Cvert2.m_Pipe2.m_NextDev = combine;
            combine.m_UpstreamDev = Cvert2;
            m_obModeCvert.Add(Cvert2);
            m_obBranch.Add(combine);
        }
        /// <summary>
        /// 热回收并存该散热和供热水两种情况
        /// </summary>
        /// <param name="i"></param>
        public void InitWaterAndHeat(int i)
        {
            // The SanTong splits the generator's water pipe, with outlet 1 going to the tank and
            // outlet 2 to the heating room at the same index.
            SanTong write = new SanTong();
            m_obGenerator[i].m_WaterPipe.m_NextDev = write;
            write.m_UpstreamDev = m_obGenerator[i];
            write.m_WaterPipe1.m_NextDev = m_obWaterTank[i];
            write.m_WaterPipe2.m_NextDev = m_obHeatingRoom[i];
            m_obWaterTank[i].m_UpstreamDev = write;
            m_obHeatingRoom[i].m_UpstreamDev = write;
            m_SanTong.Add(write);
        }
        /// <summary>
        /// 热回收供热水
        /// </summary>
        /// <param name="i"></param>
        public void InitWater(int i)
        {
            // Tank only: the generator's water pipe links straight to the tank with no splitter.
            m_obGenerator[i].m_WaterPipe.m_NextDev = m_obWaterTank[i];
            m_obWaterTank[i].m_UpstreamDev = m_obGenerator[i];
        }
        /// <summary>
        /// 热回收散热
        /// </summary>
        /// <param name="i"></param>
        public void InitHeat(int i)
        {
            // Heating only: the generator's water pipe links straight to the heating room at the
            // same index.
            m_obGenerator[i].m_WaterPipe.m_NextDev = m_obHeatingRoom[i];
            m_obHeatingRoom[i].m_UpstreamDev = m_obGenerator[i];
        }
    }
}
