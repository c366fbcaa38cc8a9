/*
 * Models the outdoor side of one VRF piping system as a graph of connection devices. The graph
 * holds one P_ODU node per outdoor basic unit, Y branches joining those nodes, and a main pipe
 * whose m_UpstreamDev is the root of the outdoor tree and whose pipe leads on toward the indoor
 * side. Links run both ways: each pipe's m_NextDev points down and each device's m_UpstreamDev
 * points up, while XDev nodes stand in for empty pipe ends. The constructor builds the unit list,
 * chains the units with branches according to the project's selection design mode, then caps the
 * indoor end with an XDev; Reset rebuilds that chain later. Canvas connect and disconnect swap
 * devices with XDev placeholders, keep m_obBranch in step, and end by laying the outdoor tree out
 * again through PipingHelper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using VRFCommon;
using VRFDataBase;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.OutdoorUnit;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Project;

namespace VRFProject.Piping.PipingSys
{
    [Serializable]
    public class BaseOutdoorPipingSys : BaseModel
    {
        
        /// <summary>
        /// Outdoor unit description the system was built from; its basic units decide the P_ODU
        /// list and its series decides m_PipingSysType.
        /// </summary>
        private BaseODUInfo _SysODU;
        private PipingSysType _PipingSysType;
        private ObservableCollection<BaseBlockValve> _obBlockValve = new ObservableCollection<BaseBlockValve>();
        private ObservableCollection<BranchY> _obBranch = new ObservableCollection<BranchY>();
        /// <summary>
        /// One P_ODU per basic unit, kept in descending capacity order so index 0 is the largest;
        /// InitOdrUnitConnection relies on these indices when it hangs units off branches.
        /// </summary>
        private ObservableCollection<P_ODU> _obODU = new ObservableCollection<P_ODU>();
        /// <summary>
        /// The main pipe is the junction between the outdoor tree, reached through its
        /// m_UpstreamDev, and the indoor side, reached through m_Pipe.m_NextDev.
        /// </summary>
        private P_MainPipe _MainPipe = new P_MainPipe();     

        public BaseOutdoorPipingSys(BaseODUInfo SysODU)
        {
            // InitConnection reads the P_ODU list that InitOutdoorUnit fills, so these two calls
            // cannot be swapped.
            this.InitOutdoorUnit(SysODU);
            this.InitConnection(SysODU);
            this.InitXDevForMainPipeIndoor();
        }

        public BaseOutdoorPipingSys()
        {
            // Leaves the device graph unlinked: the main pipe has neither an outdoor nor an indoor
            // neighbour and m_PipingSysType keeps its default, so callers such as Copy must fill
            // these in.
            this._SysODU = new BaseODUInfo();
            this._obBranch = new ObservableCollection<BranchY>();
            this._obODU = new ObservableCollection<P_ODU>();
            this._MainPipe = new P_MainPipe();
        }

        /// <summary>
        /// 本系统涉及的室外机
        /// </summary>
        public BaseODUInfo m_SysODU
        {
            get { return _SysODU; }
            set
            {
                UpdateProper(ref _SysODU, value);
            }
        }
        /// <summary>
        /// 本系统含有的分歧(不会含室内机分歧)
        /// </summary>
        public ObservableCollection<BranchY> m_obBranch
        {
            get { return _obBranch; }
            set
            {
                UpdateProper(ref _obBranch, value);
            }
        }
        /// <summary>
        /// 本系统含有的离散的室外机(离散机是特別加入进来的元件,将约阀也视为室外机。放在6合金上的可能性非常少。)
        /// </summary>
        public ObservableCollection<P_ODU> m_obODU
        {
            get { return _obODU; }
            set
            {
                UpdateProper(ref _obODU, value);
            }
        }
        /// <summary>
        /// 室外机总管
        /// </summary>
        public P_MainPipe m_MainPipe
        {
            get { return _MainPipe; }
            set
            {
                UpdateProper(ref _MainPipe, value);
            }
        }
        /// <summary>
        /// 按照室外机大小自动生成的配管系统类型
        /// </summary>
        public PipingSysType m_PipingSysType
        {
            get { return _PipingSysType; }
            set
            {
                UpdateProper(ref _PipingSysType, value);
            }
        }

        /// <summary>
        /// 重新初始化配管
        /// </summary>
        public virtual void Reset()
        {
            // Rebuilds the default chain from scratch, starting with a fresh XDev on the indoor
            // end of the main pipe.
            XDev node = new XDev();
            this.m_MainPipe.m_Pipe.m_NextDev = node;
            node.m_UpstreamDev = this.m_MainPipe;
            // m_obBranch must be emptied before InitOdrUnitConnection, because that method uses
            // the branch count as its recursion index.
            this.m_obBranch.Clear();
            BaseConnDev CurrNode = this.InitOdrUnitConnection();
            CurrNode.m_UpstreamDev = this.m_MainPipe;
            this.m_MainPipe.m_UpstreamDev = CurrNode;
            this.InitOdrPosition();
            // Lengths and valves are wiped after the rebuild: the main pipe through
            // ClearPipeLengthAndBlokValve, and each newly built branch pipe by setting its UI
            // length to 0.
            m_MainPipe.ClearPipeLengthAndBlokValve();//清空合金内的长度和阀体信息
            foreach (BranchY branch in this.m_obBranch)
            {
                branch.m_Pipe1.m_douLength = new VRFCommon.Units.Length() { UIValue = 0 };
                branch.m_Pipe2.m_douLength = new VRFCommon.Units.Length() { UIValue = 0 };
            }
        }
        /// <summary>
        /// 初始化室外机
        /// </summary>
        /// <param name="SysODU"></param>
        private void InitOutdoorUnit(BaseODUInfo SysODU)
        {
            this.m_SysODU = SysODU;
            this.m_obBranch.Clear();
            this.m_obODU.Clear();
            // Units are sorted by the CalcValue of their capacity, largest first. Each basic unit
            // gets its own P_ODU wrapper with a new Guid, which Copy later uses as a lookup key.
            List<BasicUnit> listBasicUnit = SysODU.m_obBasicUnits.ToList().OrderByDescending(item => item.m_douUnitCapa.CalcValue).ToList();
            foreach (BasicUnit item in listBasicUnit)
            {
                P_ODU Odu = new P_ODU(SysODU);
                Odu.m_GuidSelf = Guid.NewGuid();
                Odu.m_BasicUnit = item;
                this.m_obODU.Add(Odu);
            }

            // The series lookup is scoped to the current project's area and frequency. RoofTop
            // selectors bypass the lookup and are fixed to HP_C_2.
            iProjectContainerHelpr instance = ProjectContainerHelpr.GetInstance();
            Area currArea = instance.GetCurrArea();
            FrequenceType currFreq = instance.GetCurrFreq();
            DBODUSeriesHelper instance2 = DBODUSeriesHelper.GetInstance(currArea, currFreq);
            if (SysODU.m_ODUType.m_SelectorType == SelectorType.RoofTop)//只有fs系列的特殊空调
            {
                m_PipingSysType = PipingSysType.HP_C_2;
            }
            else
            {
                m_PipingSysType = instance2.GetODUSeriesPipingSysType(SysODU.m_strSeriesFlag, SysODU.m_iSeriesID, SysODU);
            }            
        }
        /// <summary>
        /// 根据室外机的变化跟新室外机
        /// </summary>
        /// <param name="SysODU"></param>
        public void ChangeOutdoorUnit(BaseODUInfo SysODU)
        {
            this.m_SysODU = SysODU;
            // Reconciles the existing P_ODU list with the newly sorted units position by position.
            // Wrappers at shared indices keep their Guid and graph links and only receive the new
            // unit and ODU.
            List<BasicUnit> listBasicUnit = SysODU.m_obBasicUnits.ToList().OrderByDescending(item => item.m_douUnitCapa.CalcValue).ToList();
            int oldCount = this.m_obODU.Count;
            int newCount = listBasicUnit.Count;
            // Example: 4 old and 2 new gives count 4; i = 2 and i = 3 each remove index 2, leaving
            // two wrappers. With 1 old and 3 new, index 0 is updated and two new wrappers are
            // appended.
            int count = Math.Max(oldCount, newCount);
            for (int i = 0; i < count; i++)
            {
                //旧的室外机个数
                if (i >= oldCount)
                {
                    P_ODU Odu = new P_ODU(SysODU);
                    Odu.m_GuidSelf = Guid.NewGuid();
                    Odu.m_BasicUnit = listBasicUnit[i];
                    this.m_obODU.Add(Odu);
                }
                else if (i >= newCount)
                {
                    // Removing at newCount each time works because every earlier removal shifts
                    // the next surplus wrapper into that slot.
                    m_obODU.RemoveAt(newCount);
                }
                else
                {
                    m_obODU[i].m_BasicUnit = listBasicUnit[i];
                    m_obODU[i].m_ODU = SysODU;
                }
            }

            // Connections are left as they are; only the wrapper list and m_PipingSysType are
            // refreshed.
            iProjectContainerHelpr instance = ProjectContainerHelpr.GetInstance();
            Area currArea = instance.GetCurrArea();
            FrequenceType currFreq = instance.GetCurrFreq();
            DBODUSeriesHelper instance2 = DBODUSeriesHelper.GetInstance(currArea, currFreq);
            if (SysODU.m_ODUType.m_SelectorType == SelectorType.RoofTop)//只有fs系列的特殊空调
            {
                m_PipingSysType = PipingSysType.HP_C_2;
            }
            else
            {
                m_PipingSysType = instance2.GetODUSeriesPipingSysType(SysODU.m_strSeriesFlag, SysODU.m_iSeriesID, SysODU);
            }

        }
        /// <summary>
        /// 初始化室外机的分歧引用
        /// </summary>
        /// <param name="SysODU"></param>
        protected virtual void InitConnection(BaseODUInfo SysODU)
        {
            // With no units, the main pipe's outdoor side is an empty XDev. Otherwise it is
            // whatever InitOdrUnitConnection returns: a branch, the single P_ODU when only one
            // unit exists, or an XDev in Canvas mode.
            BaseConnDev CurrNode = new XDev();
            if(this.m_obODU.Count > 0)
            {
                //不为Null 代表该系统存在分歧引用 CurrNode = 传出的ConnDev 就可能是分歧 或是8HP的室外机 或是离散机(从合金拉出来的室外机)
                CurrNode = InitOdrUnitConnection();
            }
           
            CurrNode.m_UpstreamDev = this.m_MainPipe;
            this.m_MainPipe.m_UpstreamDev = CurrNode;
            InitOdrPosition();
        }    
        
        public void ExchangeBranch12()
        {
            // Wherever a branch's Pipe2 leads to another branch, the downstream devices of the two
            // pipes are swapped so the continuation sits on Pipe1. The pipe objects and their
            // lengths stay in place, and the devices' upstream references remain valid because
            // both still hang off the same branch.
            foreach(var v in this.m_obBranch)
            {
                if(v.m_Pipe2.m_NextDev is BaseBranch)
                {
                    BaseConnDev temp = v.m_Pipe2.m_NextDev;
                    v.m_Pipe2.m_NextDev = v.m_Pipe1.m_NextDev;
                    v.m_Pipe1.m_NextDev = temp;
                }
            }
            InitOdrPosition();
        }
        /// <summary>
        /// 重新构建室外机总管到室内机总管
        /// </summary>
        private void InitXDevForMainPipeIndoor()
        {
            // Caps the indoor end of the main pipe with a placeholder linked back to the main
            // pipe.
            XDev node = new XDev();
            m_MainPipe.m_Pipe.m_NextDev = node;
            node.m_UpstreamDev = this.m_MainPipe;
        }
        public void InitOdrPosition()
        {
            // The layout reference point follows the shape of the tree: (0,0) when the main pipe
            // connects straight to a unit, and (1,2) when a branch or placeholder sits there.
            // PipingHelper then lays out everything above the main pipe from that point.
            if (m_MainPipe.m_UpstreamDev is P_ODU)//直接接室外机
            {
                m_MainPipe.m_OdrPoint = new System.Windows.Point() { X = 0, Y =0};
            }
            else                                  //分歧接室外机
            {
                m_MainPipe.m_OdrPoint = new System.Windows.Point() { X = 1,Y = 2 };
            }       
            PipingHelper.SetPosition_Odr(m_MainPipe.m_UpstreamDev, m_MainPipe.m_OdrPoint);
        }               
        public List<CuPipe> GetAllPipes()
        {
            // Collects both pipes of each branch whose m_DevType is BranchY, then the main pipe's
            // own pipe last; two branches give five pipes. Pipes on the indoor side beyond the
            // main pipe are not included.
            List<CuPipe> list = new List<CuPipe>();
            foreach(BranchY v in m_obBranch)
            {
                switch (v.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY branch = v;
                        list.Add(branch.m_Pipe1);
                        list.Add(branch.m_Pipe2);
                        break;
                }
            }
            list.Add(m_MainPipe.m_Pipe);
            return list;
        }
        /// <summary>
        /// 从合金拉出室外机的Node引用
        /// </summary>
        /// <returns></returns>
        private BaseConnDev InitOdrUnitConnection()
        {
            // Builds the default outdoor tree recursively, using m_obBranch.Count as the index of
            // the next unit, so it expects m_obBranch to be empty on the first call.
            BaseConnDev CurrNode = new XDev();
            // Canvas mode builds nothing and returns the new XDev, leaving the outdoor side as an
            // empty placeholder.
            switch (ProjectContainerHelpr.GetInstance().GetCurrProject().m_SelectionDesignMode)
            {
                case SelectionDesignMode.Process:
                    // Trace with three units: the first call adds branch A with Pipe2 to unit 0,
                    // and the recursion adds branch B with Pipe2 to unit 1. The innermost call
                    // returns unit 2, which becomes B's Pipe1, and B becomes A's Pipe1; A is
                    // returned. With one unit, no branch is made and unit 0 is returned.
                    if(m_obBranch.Count + 1 < m_obODU.Count)
                    {
                        BranchY branch = new BranchY();
                        this.m_obBranch.Add(branch);
                        branch.m_Pipe2.m_NextDev = m_obODU[m_obBranch.Count - 1];
                        m_obODU[m_obBranch.Count - 1].m_UpstreamDev = branch;
                        BaseConnDev otherside = InitOdrUnitConnection();
                        branch.m_Pipe1.m_NextDev = otherside;
                        otherside.m_UpstreamDev = branch;
                        CurrNode = branch;
                    }
                    else
                    {
                        CurrNode = m_obODU[m_obBranch.Count];
                    }
                   
                    break;
                case SelectionDesignMode.Canvas:
                    break;
                // Any mode other than Process and Canvas builds the same chain as Process.
                default:
                    if(m_obBranch.Count + 1 < m_obODU.Count)
                    {
                        BranchY branch = new BranchY();
                        this.m_obBranch.Add(branch);
                        branch.m_Pipe2.m_NextDev = m_obODU[m_obBranch.Count - 1];
                        m_obODU[m_obBranch.Count - 1].m_UpstreamDev = branch;
                        BaseConnDev otherside = InitOdrUnitConnection();
                        branch.m_Pipe1.m_NextDev = otherside;
                        otherside.m_UpstreamDev = branch;
                        CurrNode = branch;
                    }
                    else
                    {
                        CurrNode = m_obODU[m_obBranch.Count];
                    }
                    break;
            }
            return CurrNode;
        }     

        public void RefreshODU(BaseODUInfo SysODU)
        {
            // Points every unit wrapper at the given outdoor description without touching their
            // basic units or connections.
            foreach(P_ODU v in m_obODU)
            {
                v.m_ODU = SysODU;
            }
        }
        /// <summary>
        /// 调整室外机分歧各个口出来的室外机的容量。把大的放在改口
        /// </summary>
        public void AdjustODUPipingSys()
        {
            // Unlike ExchangeBranch12, this swaps the pipe objects themselves, lengths included,
            // and moves the continuation the other way. A branch whose Pipe1 leads to another
            // BranchY ends up with that branch on Pipe2. Positions are not recomputed here.
            foreach (var v in this.m_obBranch)
            {
                if (v.m_Pipe1.m_NextDev is BranchY)
                {
                    var temp = new CuPipe();
                    temp = v.m_Pipe1;
                    v.m_Pipe1 = v.m_Pipe2;
                    v.m_Pipe2 = temp;
                }
            }
        }
        /// <summary>
        /// Pipe1或Pipe2指向XDev重新布置ReplaceXDev
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="ReplacedDev"></param>
        public BaseConnDev ReplaceXDev(XDev Dev,BaseConnDev ReplacedDev)
        {
            // Dispatches on the runtime type of the new device: any BaseBranch goes to the branch
            // overload, a device typed ODU goes to the unit overload, and anything else yields
            // null. Positions are recomputed in every case.
            BaseConnDev Result = null;
            if(ReplacedDev is BaseBranch)
            {
                BaseBranch Branch = ReplacedDev as BaseBranch;
                if(Branch != null)
                {
                    Result = ReplaceXDev(Dev, Branch);
                }
            }
            else if (ReplacedDev.m_DevType == DevType.ODU)
            {
                P_ODU ODU = ReplacedDev as P_ODU;
                if (ODU != null)
                {
                    Result = ReplaceXDev(Dev, ODU);
                }
            }
            this.InitOdrPosition();
            return Result;
        }
        private BaseConnDev ReplaceXDev(XDev tempX, P_ODU ODU)
        {
            // The unit takes over the placeholder's parent link. When that parent is a BranchY,
            // whichever pipe held the placeholder is rewired; for other parent types only the
            // unit's back reference changes.
            ODU.m_UpstreamDev = tempX.m_UpstreamDev;
            switch (tempX.m_UpstreamDev.m_DevType)
            {
                case DevType.BranchY:
                    BranchY UpBranch = tempX.m_UpstreamDev as BranchY;
                    if (UpBranch.m_Pipe1.m_NextDev == tempX)
                    {
                        UpBranch.m_Pipe1.m_NextDev = ODU;
                    }
                    if (UpBranch.m_Pipe2.m_NextDev == tempX)
                    {
                        UpBranch.m_Pipe2.m_NextDev = ODU;
                    }
                    break;
            }
            // The root is found from the placeholder, which still carries its parent link.
            return PipingHelper.GetRoot(tempX);
        }
        private BaseConnDev ReplaceXDev(XDev tempX, BaseBranch branch)
        {
            // Works like the unit overload, except that a placeholder on the parent's Pipe2 is
            // left in place and null is returned, even though the branch already carries the
            // parent reference. CanvasConnect then sees the pipe unchanged and reports failure.
            branch.m_UpstreamDev = tempX.m_UpstreamDev;
            switch (tempX.m_UpstreamDev.m_DevType)
            {
                case DevType.BranchY:
                    BranchY UpBranch = tempX.m_UpstreamDev as BranchY;
                    if (UpBranch.m_Pipe1.m_NextDev == tempX)
                    {
                        UpBranch.m_Pipe1.m_NextDev = branch;
                    }
                    if (UpBranch.m_Pipe2.m_NextDev == tempX)
                    {
                        return null;
                    }
                    break;
            }
            return PipingHelper.GetRoot(tempX);
        }        
        /// <summary>
        /// 替换节点
        /// </summary>
        /// <param name="ReplacedDev"></param>
        /// <param name="tempX"></param>
        /// <param name="IsTraversal"></param>
        public BaseConnDev ReplaceDevToXDev(BaseConnDev ReplacedDev,XDev tempX,bool IsTraversal = false)
        {
            // A device with no parent is not part of any tree, so there is nothing to replace and
            // null is returned.
            if(ReplacedDev == null || ReplacedDev.m_UpstreamDev == null)
            {
                return null;
            }
            // The placeholder inherits the parent link. Under a main pipe it becomes the main
            // pipe's outdoor side; under a BranchY it replaces whichever pipe end held the device.
            tempX.m_UpstreamDev = ReplacedDev.m_UpstreamDev;
            switch (ReplacedDev.m_UpstreamDev.m_DevType)
            {
                case DevType.MainPipe://总管本身就含有XDev不存在替换
                    P_MainPipe mainPipe = ReplacedDev.m_UpstreamDev as P_MainPipe;
                    mainPipe.m_UpstreamDev = tempX;   
                    break;
                case DevType.BranchY:
                    BranchY UpBranch = ReplacedDev.m_UpstreamDev as BranchY;
                    if (UpBranch.m_Pipe1.m_NextDev == ReplacedDev)
                    {
                        UpBranch.m_Pipe1.m_NextDev = tempX;
                    }
                    if (UpBranch.m_Pipe2.m_NextDev == ReplacedDev)
                    {
                        UpBranch.m_Pipe2.m_NextDev = tempX;
                    }
                    break; 
            }
            // DelDev runs while the device still points at its old parent, so DelODU and DelBranch
            // see the original upstream; the link is cleared only afterwards.
            DelDev(ReplacedDev, IsTraversal);
            ReplacedDev.m_UpstreamDev = null;
            return PipingHelper.GetRoot(tempX);
        }
        public void DelDev(BaseConnDev Dev ,bool IsTraversal = false)
        {
            // Only units and BranchY nodes are handled, and other device types such as XDev are
            // ignored. IsTraversal is passed on to branches only.
            switch(Dev.m_DevType)
            {
                case DevType.ODU:
                    P_ODU Odu = Dev as P_ODU;
                    this.DelODU(Odu);
                    break;
                case DevType.BranchY:
                    BranchY Branch = Dev as BranchY;
                    this.DelBranch(Branch, IsTraversal);
                    break;
            }
        }
        /// <summary>
        /// 删除分歧
        /// </summary>
        /// <param name="DelBranch"></param>
        public void DelBranch(BranchY DelBranch,bool IsTraversal = false)
        {
            // Detaches the branch from both sides. Each child is replaced on the branch by a fresh
            // XDev and loses its parent link, then a new XDev takes the branch's place under its
            // parent.
            BaseConnDev  UpLoad = null, Branch1 = null, Branch2 = null;
            switch(DelBranch.m_DevType)
            {
                case DevType.BranchY:
                    BranchY BranchY = DelBranch;
                    UpLoad = BranchY.m_UpstreamDev;
                    Branch1 = BranchY.m_Pipe1.m_NextDev;
                    Branch2 = BranchY.m_Pipe2.m_NextDev;
                    if(Branch1!=null)
                    {
                        BranchY.m_Pipe1.m_NextDev = new XDev() { m_UpstreamDev = BranchY };
                        Branch1.m_UpstreamDev = null;
                    }
                    if(Branch2 != null)
                    {
                        BranchY.m_Pipe2.m_NextDev = new XDev() { m_UpstreamDev = BranchY };
                        Branch2.m_UpstreamDev = null;
                    }                    
                    break;
            }
            if (UpLoad != null)
            {
                XDev xdev = new XDev();
                switch (UpLoad.m_DevType)
                {
                    case DevType.MainPipe:
                        P_MainPipe MainPipe = UpLoad as P_MainPipe;                            
                        MainPipe.m_UpstreamDev = xdev;
                        xdev.m_UpstreamDev = MainPipe;                            
                        break;
                    case DevType.BranchY:
                        BranchY BranchY = UpLoad as BranchY;
                        if(BranchY.m_Pipe1.m_NextDev.Equals(DelBranch))
                        {
                            BranchY.m_Pipe1.m_NextDev = xdev;
                        }
                        if(BranchY.m_Pipe2.m_NextDev.Equals(DelBranch))
                        {
                            BranchY.m_Pipe2.m_NextDev = xdev;
                        }
                        xdev.m_UpstreamDev = BranchY;
                        break;


                }
            }
            this.m_obBranch.Remove(DelBranch);
            // With IsTraversal, the former children are deleted as well. Their parent links are
            // already null, so units only get their position reset, while nested branches are
            // detached and dropped from m_obBranch in turn, clearing the whole subtree.
            if(IsTraversal)
            {
                DelDev(Branch1);
                DelDev(Branch2);
            }

        }
        /// <summary>
        /// 删除室外机 如果发现存在分歧则用XDev替换
        /// </summary>
        /// <param name="ODU"></param>
        public void DelODU(P_ODU ODU)
        {
            // The NaN reference point marks the unit as unplaced, even when it has no parent and
            // the method returns early.
            ODU.m_ReferPoisiton = new Point() { X = double.NaN, Y = double.NaN };
            if(ODU.m_UpstreamDev == null)
            {
                return;//上流设备为Null代表不存在室内机管路
            }
            // A placeholder takes the unit's place under its parent, then the remaining tree is
            // laid out again from its root at that root's own reference point.
            XDev tempX = new XDev();          
            switch(ODU.m_UpstreamDev.m_DevType)
            {
                case DevType.MainPipe:
                    P_MainPipe MainPipe = ODU.m_UpstreamDev as P_MainPipe;
                    MainPipe.m_UpstreamDev = tempX;
                    tempX.m_UpstreamDev = MainPipe;
                    break;
                case DevType.BranchY:
                    BranchY Branch = ODU.m_UpstreamDev as BranchY;
                    if(Branch.m_Pipe1.m_NextDev == ODU)
                    {
                        Branch.m_Pipe1.m_NextDev = tempX;
                    }
                    if(Branch.m_Pipe2.m_NextDev == ODU)
                    {
                        Branch.m_Pipe2.m_NextDev = tempX;
                    }
                    tempX.m_UpstreamDev = Branch;
                    break;
            }
            ODU.m_UpstreamDev = null;
            BaseConnDev root = PipingHelper.GetRoot(tempX);
            PipingHelper.SetPosition_Odr(root, root.m_ReferPoisiton);
        }
        public virtual bool CanvasConnect(BasePipe pipe,BaseConnDev device)
        {
            if (device == null) return false;

            // Only an empty pipe end can accept the device. A placeholder with a parent is
            // replaced through ReplaceXDev, a parentless placeholder is simply overwritten, and a
            // pipe already holding a real device is left alone.
            XDev v = pipe.m_NextDev as XDev;
            if (v != null)
            {
                if (v.m_UpstreamDev != null)
                {
                    this.ReplaceXDev(v, device);
                }
                else
                {
                    pipe.m_NextDev = device;
                }
            }
            // Success is judged by the result, not the path: if the pipe does not now hold this
            // exact device, for example a branch offered to a branch's Pipe2, the method returns
            // false.
            if(!object.ReferenceEquals(pipe.m_NextDev, device))
            {
                return false;
            }
            switch (device.m_DevType)
            {
                case DevType.BranchY:
                    BranchY branch = device as BranchY;
                    if (branch != null)
                    {
                        // A connected branch is registered in m_obBranch only once, so repeated
                        // connects add no duplicates.
                        if (!this.m_obBranch.Contains(branch))
                        {
                            this.m_obBranch.Add(branch);
                        }
                    }
                    break;
            }
            this.CanvasSetUpStreamDevPosition_Odr(device);
            return true;
        }
        public void CanvasSetUpStreamDevPosition_Odr(BaseConnDev device)
        {
            // A tree rooted at the main pipe gets the fixed outdoor reference point, while a
            // detached fragment is laid out at its own root's reference point.
            BaseConnDev r = PipingHelper.GetRootInCanvas(device);
            if (r is P_MainPipe)
            {
                InitOdrPosition();
            }
            else
            {
                PipingHelper.SetPosition_Odr(r, r.m_ReferPoisiton);
            }
        }
        /// <summary>
        /// 根据数据进行分离
        /// </summary>
        /// <param name="pipe"></param>
        /// <param name="device"></param>
        public virtual void CanvasDisConnect(BasePipe pipe,BaseConnDev device)
        {
            // This placeholder takes the device's place and is where the relayout starts at the
            // end.
            XDev tempX = new XDev();

            // Without a device, the one on the pipe is disconnected. A parentless device on the
            // pipe is cleared from it directly, because ReplaceDevToXDev returns early for
            // parentless devices.
            if (device == null)
            {
                if (pipe != null)
                {
                    device = pipe.m_NextDev;
                }
            }
            else
            {
                if (pipe != null && device.m_UpstreamDev == null)
                {
                    pipe.m_NextDev = tempX;
                }
            }

            if (device != null)
            {
                // Disconnecting always detaches the whole subtree below the device, since
                // IsTraversal is true, and marks the device itself unplaced.
                ReplaceDevToXDev(device, tempX, true);
                device.m_ReferPoisiton = new Point() { X = double.NaN, Y = double.NaN };
                switch (device.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY branch = device as BranchY;
                        if (branch != null)
                        {
                            // A branch left without a parent is dropped from m_obBranch, unless a
                            // pipe was given and the placeholder now hangs under the main pipe.
                            if (branch.m_UpstreamDev == null)
                            {
                                if (pipe != null && tempX.m_UpstreamDev is P_MainPipe)
                                {
                                    break;
                                }
                                if (this.m_obBranch.Contains(branch))
                                {
                                    this.m_obBranch.Remove(branch);
                                }
                            }
                        }
                        break;
                }
            }
            this.CanvasSetUpStreamDevPosition_Odr(tempX);
        }
        public virtual BaseOutdoorPipingSys Copy(ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            // Builds the copy from objects that are already copied: ListOfGuid maps each original
            // Guid to its copy.
            var temp = new BaseOutdoorPipingSys();
            // The ODU description and every branch must already be in the dictionary, or the
            // indexer throws KeyNotFoundException. Units missing from it are skipped, and the
            // order of the rest is kept.
            temp.m_SysODU = ListOfGuid[m_SysODU.m_GuidSelf] as BaseODUInfo;
            // The main pipe copies itself through the same dictionary.
            temp.m_MainPipe = (P_MainPipe)m_MainPipe.Copy(ref ListOfGuid);
            foreach(var v in m_obODU)
            {
                if(ListOfGuid.ContainsKey(v.m_GuidSelf))
                {
                    temp.m_obODU.Add(ListOfGuid[v.m_GuidSelf] as P_ODU);
                }              
            }
            foreach(var v in m_obBranch)
            {
                temp.m_obBranch.Add(ListOfGuid[v.m_GuidSelf] as BranchY);
            }
            temp.m_PipingSysType = this.m_PipingSysType;
            return temp;
        }
    }
}
