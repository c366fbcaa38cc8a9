/*
 * Keeps the canvas-side piping groups of one heat-pump piping system in step with its model. Each
 * group is a list of view elements built by walking a device tree from a root device, children
 * first, so the root always ends up last. Indoor trees go into m_obInrPipingGroup, the outdoor
 * tree into m_obOdrPipingGroup, and IDUs whose reference point has a NaN coordinate are queued in
 * m_obWaitedIDU instead of grouped. The constructor builds everything through InitPipingGroup and
 * then subscribes to the model's property, IDU and tip events, whose handlers run on the UI
 * dispatcher and either rebuild all groups or patch them. Canvas edits change the model first,
 * then add or drop groups, re-seat the main pipe through InitMainPing and refresh connection rules
 * through PipingCommHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFSelector.ViewModel.Model.PipingModel;
using VRFSelector.View.ViewCommon;
using VRFSelector.View.PipingCompoent;
using System.Windows;
using VRFSelector.View.PipingCompoent.Enum;
using VRFCommon;
using VRFSelector.Common;
using System.ComponentModel;
using System.Collections.Specialized;

namespace VRFSelector.ViewModel.PipingModel
{
    /// <summary>
    /// Overrides BaseVmPiping members; the collections it edits (the group lists, m_obWaitedIDU,
    /// m_Tips, m_obConnComponent) and m_MainPipe are inherited, and this class fills them only from
    /// the wrapped _HPPipingSys.
    /// </summary>
    [Serializable]
    public class VmPipingHP : BaseVmPiping
    {
        /// <summary>
        /// The model every group, tip and main pipe element is derived from; set once in the
        /// constructor and read by every handler and override below.
        /// </summary>
        private VRFProject.Piping.HeatPumpPipingSys _HPPipingSys = null;
        /// <summary>
        /// Captured from Application.Current so model events raised on any thread can be marshalled
        /// onto the UI thread; Invoke is synchronous, so the raising thread waits until the group
        /// update has finished.
        /// </summary>
        System.Windows.Threading.Dispatcher CurrDispatcher = null;
        public VmPipingHP(VRFProject.Piping.HeatPumpPipingSys HPPipingSys)
        {
            // Captured before Init subscribes the handlers, so any handler that fires already
            // finds a dispatcher to invoke on.
            CurrDispatcher = Application.Current.Dispatcher;
            _HPPipingSys = HPPipingSys;
            // Init builds the groups before subscribing, so the constructor returns with a fully
            // grouped view and live event wiring.
            Init();
            // Branch_to_IDU_Length is a static on PipingHelper, shared by every system, so the
            // value left there is the one from the most recently constructed view model: 15 for an
            // HR_Q outdoor system, 10 for any other type.
            if (_HPPipingSys.m_OutdoorPipingSys.m_PipingSysType == VRFModel.Enum.PipingSysType.HR_Q)
            {
                VRFProject.Piping.Helper.PipingHelper.Branch_to_IDU_Length = 15;
            }
            else
            {
                VRFProject.Piping.Helper.PipingHelper.Branch_to_IDU_Length = 10;
            }
        }

        #region 初始化
        private void Init()
        {
            // Groups are built before the event subscriptions below, so when InitPipingGroup
            // writes a rebuilt combine kit into m_obIDU, the resulting collection change reaches
            // no handler of this instance and cannot trigger a second rebuild.
            InitPipingGroup();

            //注册系统属性改变事件
            _HPPipingSys.PropertyChanged += new PropertyChangedEventHandler(_HPPipingSys_PropertyChanged);
            //注册IDU集合改变事件
            _HPPipingSys.m_IndoorPipingSys.m_obIDU.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(m_obIDU_CollectionChanged);
            //注册配管系统提示集合改变事件
            _HPPipingSys.m_Mes.m_Tips.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(m_Tips_CollectionChanged);
            // Only a VRF selector gets the three branch entries for the component palette; for any
            // other selector type this instance adds none, and AddConnComponent can create a
            // device only from these three types.
            if (_HPPipingSys.GetSystemSelectorType() == SelectorType.VRF)
            {
                // The string fields are passed through as given; m_Type is what AddConnComponent
                // switches on to create the matching empty branch in the model.
                m_obConnComponent.Add(new Model.PipingModel.ConnComponent { m_strImgName = "Branch-Y", m_ComponentName = "30004", m_Type = PipingCompoentType.BranchY, m_ImgTip = "30018" });
                m_obConnComponent.Add(new Model.PipingModel.ConnComponent { m_strImgName = "Branch-T4", m_ComponentName = "30005", m_Type = PipingCompoentType.BranchT4, m_ImgTip = "30023" });
                m_obConnComponent.Add(new Model.PipingModel.ConnComponent { m_strImgName = "Branch-T8", m_ComponentName = "30006", m_Type = PipingCompoentType.BranchT8, m_ImgTip = "30024" });
            }
            //刷新配管件连接规则
            PipingCommHandler();
        }

        /// <summary>
        /// System属性发生改变时
        /// </summary>
        private void _HPPipingSys_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every model property change is handled on the UI thread; names other than the two
            // cases below are ignored.
            CurrDispatcher.Invoke(new Action(() =>
            {
                switch (e.PropertyName)
                {
                    // Replacing either sub-system object makes every existing group point at stale
                    // devices, so the whole set of groups is rebuilt rather than patched.
                    case "m_OutdoorPipingSys":
                    case "m_IndoorPipingSys":
                        UpdatePipingGroup();
                        // Renaming runs after the rebuild so that it works on the new sub-systems
                        // the groups now show.
                        _HPPipingSys.PipingNamed();
                        break;
                }
            }
            ));
        }

        /// <summary>
        /// 系统提示改变
        /// </summary>
        private void m_Tips_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // m_Tips is kept as a mirror of the model's tip collection, so that tip changes appear
            // in the view's collection.
            CurrDispatcher.Invoke(new Action(() =>
            {
                switch (e.Action)
                {
                    // Only items that are VRFModel.Common.Tip are mirrored; anything else in
                    // NewItems is skipped silently.
                    case NotifyCollectionChangedAction.Add:
                        foreach (var ob in e.NewItems)
                        {
                            if (ob is VRFModel.Common.Tip)
                            {
                                VRFModel.Common.Tip Tip = ob as VRFModel.Common.Tip;
                                m_Tips.Add(Tip);
                            }
                        }
                        break;
                    // Removal matches by the collection's own equality, so the same Tip instance
                    // that was added must be the one removed.
                    case NotifyCollectionChangedAction.Remove:
                        foreach (var ob in e.OldItems)
                        {
                            if (ob is VRFModel.Common.Tip)
                            {
                                VRFModel.Common.Tip Tip = ob as VRFModel.Common.Tip;
                                m_Tips.Remove(Tip);
                            }
                        }
                        break;
                    // A Reset carries no item list, so the mirror is simply emptied; Replace and
                    // Move actions fall through and leave the mirror unchanged.
                    case NotifyCollectionChangedAction.Reset:
                        m_Tips.Clear();
                        break;
                }
            }
            ));
        }

        /// <summary>
        /// IDU集合发生改变时
        /// </summary>
        private void m_obIDU_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // IDU additions, removals and replacements are turned into group changes on the UI
            // thread; Move and Reset reach the default branch and change nothing.
            CurrDispatcher.Invoke(new Action(() =>
            {
                switch (e.Action)
                {
                    // An added IDU with valid coordinates gets no group here; only IDUs with a NaN
                    // X or Y are queued as waiting, since they cannot be positioned on the canvas
                    // yet.
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                        foreach (var p in e.NewItems)
                        {
                            if (p is VRFProject.Piping.PipingComponent.Device.P_IDU)
                            {
                                VRFProject.Piping.PipingComponent.Device.P_IDU EleDev = p as VRFProject.Piping.PipingComponent.Device.P_IDU;
                                if (double.IsNaN(EleDev.m_ReferPoisiton.X) || double.IsNaN(EleDev.m_ReferPoisiton.Y))//参考点坐标无效的,加入等待列表
                                {
                                    m_obWaitedIDU.Add(EleDev);
                                }
                            }
                        }
                        break;
                    // Waiting IDUs never had a group, so they only leave the queue; every other
                    // removed IDU is collected for group-based deletion.
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                       //删除IDU
                        List<VRFProject.Piping.PipingComponent.Device.P_IDU> DelIDUList = new List<VRFProject.Piping.PipingComponent.Device.P_IDU>();
                        foreach (var p in e.OldItems)
                        {

                            if (p is VRFProject.Piping.PipingComponent.Device.P_IDU)
                            {
                                VRFProject.Piping.PipingComponent.Device.P_IDU EleDev = p as VRFProject.Piping.PipingComponent.Device.P_IDU;
                                if (m_obWaitedIDU.Contains(EleDev))
                                {
                                    m_obWaitedIDU.Remove(EleDev);
                                }
                                else
                                {
                                    DelIDUList.Add(EleDev);
                                }
                            }
                        }
                        //删除Dev 并统计被删除设备
                        if (DelIDUList.Count > 0)
                        {
                            // Buckets the view elements to delete by owning group id, because
                            // DelDev deletes each bucket's devices and then drops that whole
                            // group. For example, removing two IDUs that share one Y-branch group
                            // gives one key holding both elements.
                            Dictionary<Guid, List<VP_BaseDevELe>> dicDelEle = new Dictionary<Guid, List<VP_BaseDevELe>>();
                            foreach (PipingGroup grp in m_obInrPipingGroup)
                            {
                                foreach (VP_BaseDevELe Ele in grp.m_EleColl)
                                {
                                    // Matching is by device GUID, so an element is found even when
                                    // the removed item is a different object carrying the same
                                    // identity.
                                    if (DelIDUList.Any(p => p.m_GuidSelf==Ele.m_PipeDev.m_GuidSelf))
                                    {
                                        if (dicDelEle.Keys.Contains(Ele.m_grpID))
                                        {
                                            List<VP_BaseDevELe> items = dicDelEle[Ele.m_grpID];
                                            items.Add(Ele);
                                            dicDelEle[Ele.m_grpID] = items;//无需调用有相应的属性通知
                                        }
                                        else
                                        {
                                            dicDelEle.Add(Ele.m_grpID,new List<VP_BaseDevELe>() { Ele });
                                        }
                                    }
                                }
                            }
                            //删除选中集合
                            DelDev(dicDelEle);
                        }
                        break;

                    // A replaced IDU's group is dropped outright, since the group's elements
                    // reference the old device; only OldItems are examined.
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            if (e.OldItems[i] is VRFProject.Piping.PipingComponent.Device.P_IDU)
                            {
                                VRFProject.Piping.PipingComponent.Device.P_IDU IDU= e.OldItems[i] as VRFProject.Piping.PipingComponent.Device.P_IDU;
                                // The group is the first one holding any element for the old IDU's
                                // GUID; if none holds it, for example a waiting IDU, nothing is
                                // removed.
                                PipingGroup grp = m_obInrPipingGroup.FirstOrDefault(item => item.m_EleColl.Any(p => p.m_PipeDev.m_GuidSelf == IDU.m_GuidSelf));
                                if (grp!=null)
                                {
                                    m_obInrPipingGroup.Remove(grp);
                                }   
                            }
                        }
                        // Rebuilds groups for every root device that has none, which picks up the
                        // new IDU if it has valid coordinates and no upstream device, or queues it
                        // if its coordinates are NaN.
                        UpdateIdrPipingGroup();
                        break;

                    default:
                        break;
                }
            }
            ));
        }


        /// <summary>
        /// 初始化配管组
        /// </summary>
        private void InitPipingGroup()
        {
            // Any exception during building is logged and swallowed, so the groups built before
            // the failure stay in place and construction continues.
            try
            {
                //----------------------------VVM-    KIT连接IDU的位置互换（IDU集合在Kit前面）-如果kit未切割-------------------------------
                if (_HPPipingSys.m_IndoorPipingSys.m_obIDU.Count > 0)
                {
                    // Only the first entry of m_obIDU is checked for a combine kit; kits in later
                    // positions are not validated here.
                    if (_HPPipingSys.m_IndoorPipingSys.m_obIDU[0] is VRFProject.Piping.PipingComponent.Device.P_CombineKIT)
                        {
                            VRFProject.Piping.PipingComponent.Device.P_CombineKIT kit = _HPPipingSys.m_IndoorPipingSys.m_obIDU[0] as VRFProject.Piping.PipingComponent.Device.P_CombineKIT;
                            // A kit with no KIT_List has not been split into its sub-kits, so it
                            // is replaced with a fresh P_CombineKIT for the same IDU and the whole
                            // system is re-initialised.
                            if (kit.KIT_List == null)//切割
                            {
                                _HPPipingSys.m_IndoorPipingSys.m_obIDU[0] = new VRFProject.Piping.PipingComponent.Device.P_CombineKIT(_HPPipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU);
                                // InitConnection clears all groups and calls InitPipingGroup
                                // again, so this pass must return at once or the groups would be
                                // built twice.
                                InitConnection();  //若未切割重新初始化系统
                                MessageBox.Show(VRFSelector.Common.LanguageHelper.GetControlLanguage("Info005"));
                                return;
                            }
                            VRFModel.IndoorUnit.AHUKIT indo = kit.m_IDU.m_IDUInfo as VRFModel.IndoorUnit.AHUKIT;
                            // The AHU kit's capacity switch string is split on '+' and summed:
                            // "8+8+6" gives 22. That total must equal the sum of m_CapSwitch over
                            // the sub-kits, for example 8, 8 and 6.
                            int indoSum = indo.m_strCapaSwitch.Split('+').Sum(p => Convert.ToInt32(p));
                            int kitSum = kit.KIT_List.Sum(p => Convert.ToInt32(p.m_CapSwitch));
                            // Any mismatch means the existing split no longer fits the AHU kit's
                            // capacity switch, so the kit is rebuilt in place, at the index it
                            // occupies, and the system re-initialised as above.
                            if (indoSum != kitSum)//切割
                            {
                                _HPPipingSys.m_IndoorPipingSys.m_obIDU[_HPPipingSys.m_IndoorPipingSys.m_obIDU.IndexOf(kit)] = new VRFProject.Piping.PipingComponent.Device.P_CombineKIT(kit.m_IDU);
                                InitConnection();  //若未切割重新初始化系统
                                MessageBox.Show(VRFSelector.Common.LanguageHelper.GetControlLanguage("Info006"));
                                return;
                            }
                            // When the first sub-kit's image name lacks "IDU", every sub-kit takes
                            // the indoor unit's image name instead.
                            if (!kit.m_KIT_1.m_ImgName.Contains("IDU"))//修改KIT图片
                            {
                                foreach (VRFProject.Piping.PipingComponent.Device.P_KIT kit1 in kit.KIT_List)
                                {
                                    kit1.m_ImgName = kit.m_IDU.m_IDUInfo.m_strImgName;
                                }
                            }
                        }
                    //----------------------------VVM-------------------------------
                }

                //查找等待加入的IDU
                foreach (VRFProject.Piping.PipingComponent.Device.P_IDU IDU in _HPPipingSys.m_IndoorPipingSys.m_obIDU)
                {
                    // An IDU with a NaN reference coordinate cannot be placed on the canvas, so it
                    // waits in m_obWaitedIDU instead of getting a group.
                    if (double.IsNaN(IDU.m_ReferPoisiton.X) || double.IsNaN(IDU.m_ReferPoisiton.Y))
                    {
                        m_obWaitedIDU.Add(IDU);
                    }
                    else
                    {
                        // Only IDUs with no upstream device start a group; an IDU that is
                        // connected is reached through its upstream branch's group instead.
                        if (IDU.m_UpstreamDev == null)
                        {
                            PipingGroup indoorPipingGroup = CreateIdrPipingGroup(IDU);
                            m_obInrPipingGroup.Add(indoorPipingGroup);
                        }
                    }
                }
                //查找三通集中不连接上游组件的三通进行添加
                foreach (var branch in _HPPipingSys.m_IndoorPipingSys.m_obBranch)
                {
                    // Branches without valid coordinates are skipped entirely; unlike IDUs they
                    // are not queued.
                    if (double.IsNaN(branch.m_ReferPoisiton.X) || double.IsNaN(branch.m_ReferPoisiton.Y))
                    { 
                        continue;
                    }
                    else
                    {
                        // Only top-level branches start a group; a branch under another branch
                        // becomes part of that branch's group through the recursive walk.
                        if (branch.m_UpstreamDev == null)
                        {
                            PipingGroup indoorPipingGroup = CreateIdrPipingGroup(branch);
                            m_obInrPipingGroup.Add(indoorPipingGroup);
                        }
                    }
                }
                //室内MainPipe-MainPipe
                PipingGroup indoorMainPipingGroup = CreateOdrPipingGroup(_HPPipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev);
                // The outdoor group is built from the device upstream of the main pipe, through
                // the outdoor builder that handles only XDev, ODU and BranchY.
                m_obOdrPipingGroup.Add(indoorMainPipingGroup);
                //室外MainPipe-MainPipe
                PipingGroup outdoorMainPipingGroup = CreateIdrPipingGroup(_HPPipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev);
                // The device after the main pipe goes through the indoor builder into
                // m_obInrPipingGroup. InitMainPing then needs these groups to exist, since it
                // moves this group to the main pipe's indoor point and wraps the main pipe in its
                // view element.
                m_obInrPipingGroup.Add(outdoorMainPipingGroup);

                //初始化主配管件
                InitMainPing();
            }
            catch (Exception ex)
            {
                // Errors are only logged; callers get no signal that the rebuild was incomplete.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }
        #endregion

        #region 配管组更新
        /// <summary>
        /// 更新配管组
        /// </summary>
        private void UpdatePipingGroup()
        {
            // All three collections are cleared first because InitPipingGroup only appends;
            // without clearing, every rebuild would duplicate groups and waiting IDUs.
            m_obOdrPipingGroup.Clear();
            m_obInrPipingGroup.Clear();
            m_obWaitedIDU.Clear();
            InitPipingGroup();
        }
 
        #endregion

        #region 配管组--增删改
        #region 室内配管组
        /// <summary>
        /// 创建室内配管组
        /// </summary>
        /// <param name="Dev"></param>
        /// <returns>创建的配管组</returns>
        private PipingGroup CreateIdrPipingGroup(VRFProject.Piping.PipingComponent.BaseConnDev Dev)
        {
            // Recursive building adds children before their parent, so the last element is the
            // device passed in and becomes m_Root. For a Y with two IDUs the list is [IDU1, IDU2,
            // Y] and Y is the root. Dev must produce at least one element, because an empty list
            // makes the index -1.
            PipingGroup IdrPipingGroup = new PipingGroup();
            InitIdrPipingGroup(IdrPipingGroup, Dev, Dev.m_ReferPoisiton);
            IdrPipingGroup.m_Root = IdrPipingGroup.m_EleColl[IdrPipingGroup.m_EleColl.Count - 1];
            // Only indoor groups get InitRegion; the outdoor builder below never calls it.
            IdrPipingGroup.InitRegion();
            return IdrPipingGroup;
        }

        /// <summary>
        /// 创建室内配管组
        /// </summary>
        /// <param name="grp">配管组</param>
        /// <param name="Dev">开始配管件</param>
        /// <param name="RootReferPt">开始配管件参考点</param>
        private void InitIdrPipingGroup(PipingGroup grp, VRFProject.Piping.PipingComponent.BaseConnDev Dev, Point RootReferPt)
        {
            // Appends Dev's subtree to grp in post-order. RootReferPt is passed unchanged down
            // every level, so each element is created relative to the group root's reference point
            // rather than its own.
            switch (Dev.m_DevType)
            {
                // Leaf types (XDev, IDU, AHUKIT, ODU) add one element each, stamped with the group
                // id so later lookups by m_grpID find its group; a null from the factory adds
                // nothing.
                case VRFProject.Piping.Enum.DevType.XDev:
                    VP_BaseDevELe xEle=PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.XDev, Dev, RootReferPt);
                    if (xEle != null)
                    {
                        VP_XEle vpXele = xEle as VP_XEle;
                        vpXele.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(vpXele);
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.IDU:
                    VP_BaseDevELe idr = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.IDU, Dev, RootReferPt);
                    if (idr != null)
                    {
                        VP_IDU vpIdr = idr as VP_IDU;
                        vpIdr.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(vpIdr);
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.AHUKIT:
                    VP_BaseDevELe vpahukit = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.AHUKIT, Dev, RootReferPt);
                    if (vpahukit != null)
                    {
                        VP_AHUKIT ahuIdr = vpahukit as VP_AHUKIT;
                        ahuIdr.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(ahuIdr);
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.CombineKIT:
                    // A combine kit is added only as a standalone root or as the kit inside a
                    // BranchYCombinedKIT; a kit under any other upstream device contributes
                    // nothing to this group.
                    if (Dev.m_UpstreamDev==null|| Dev.m_UpstreamDev.m_DevType== VRFProject.Piping.Enum.DevType.BranchYCombinedKIT)//没有连接上游
                    {
                       VP_BaseDevELe Kit= PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.CombineKIT, Dev, RootReferPt);
                        if (Kit != null)
                        {
                            VP_CombineKIT vpkit = Kit as VP_CombineKIT;
                            vpkit.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(vpkit);
                        }   
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.ODU:
                    VP_BaseDevELe ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ODU, Dev, RootReferPt);
                    if (ele != null)
                    {
                        VP_ODU current = ele as VP_ODU;
                        current.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(current);
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.BranchYCombinedKIT:
                    // When both of this device's pipes lead to P_KIT, only its combined kit and
                    // then the device itself are added. Otherwise its inner branch subtree is
                    // walked between the kit and the device, giving [kit, branch subtree,
                    // BranchYCombinedKIT].
                    VRFProject.Piping.PipingComponent.BranchYCombinedKIT YCombinedKIT = Dev as VRFProject.Piping.PipingComponent.BranchYCombinedKIT;
                    //"Y+kit+kit"情况
                    if (YCombinedKIT.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.Device.P_KIT && YCombinedKIT.m_Pipe2.m_NextDev is VRFProject.Piping.PipingComponent.Device.P_KIT)
                    {
                        //配管组增加Kit
                        InitIdrPipingGroup(grp, YCombinedKIT.m_CombinedKIT, RootReferPt);
                        //配管组增加BranchYCombineKit
                        VP_BaseDevELe comKit = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchYCombineKIT, Dev, RootReferPt);
                        if (comKit != null)
                        {
                            VP_BranchYCombinedKIT current = comKit as VP_BranchYCombinedKIT;
                            current.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(current);
                        }

                    }
                    else
                    {
                        //配管组增加kit
                        InitIdrPipingGroup(grp, YCombinedKIT.m_CombinedKIT, RootReferPt);

                        //配管组增加Y
                        InitIdrPipingGroup(grp, YCombinedKIT.m_branch, RootReferPt);
                      

                        //配管组增加BranchYCombineKit
                        VP_BaseDevELe comKit = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchYCombineKIT, Dev, RootReferPt);
                        if (comKit != null)
                        {
                            VP_BranchYCombinedKIT current = comKit as VP_BranchYCombinedKIT;
                            current.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(current);
                        }
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.BranchY:
                    #region
                    // Both outlets are walked before the Y itself is added, which keeps the Y last
                    // so it can serve as m_Root when it starts the group.
                    VRFProject.Piping.PipingComponent.BranchY Y = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    //配管组增加Y前面的配管件
                    InitIdrPipingGroup(grp, Y.m_Pipe1.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, Y.m_Pipe2.m_NextDev, RootReferPt);
                    //配管组增加BranchY
                    VP_BaseDevELe branchY = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchY, Dev, RootReferPt);
                    if (branchY != null)
                    {
                        VP_BranchY current = branchY as VP_BranchY;
                        current.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(current);
                    }
                    #endregion
                    break;
                case VRFProject.Piping.Enum.DevType.BranchT4:
                    // The four outlets are walked in pipe order and the T4 is appended after them,
                    // so child elements keep the order of Pipe1 to Pipe4.
                    VRFProject.Piping.PipingComponent.BranchT4 T4 = Dev as VRFProject.Piping.PipingComponent.BranchT4;
                    //配管组增加Y前面的配管件
                    InitIdrPipingGroup(grp, T4.m_Pipe1.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, T4.m_Pipe2.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, T4.m_Pipe3.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, T4.m_Pipe4.m_NextDev, RootReferPt);
                    //配管组增加BranchY
                    VP_BaseDevELe brancht = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchT4, Dev, RootReferPt);
                    if (brancht != null)
                    {
                        VP_BranchT4 current = brancht as VP_BranchT4;
                        current.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(current);
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.BranchT8:
                    // Same post-order walk as T4 across eight outlets; a T8 with IDUs on Pipe1 and
                    // Pipe5 yields [IDU1, IDU5, T8] plus whatever the other outlets produce.
                    VRFProject.Piping.PipingComponent.BranchT8 T8 = Dev as VRFProject.Piping.PipingComponent.BranchT8;
                    //配管组增加Y前面的配管件
                    InitIdrPipingGroup(grp, T8.m_Pipe1.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, T8.m_Pipe2.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, T8.m_Pipe3.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, T8.m_Pipe4.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, T8.m_Pipe5.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, T8.m_Pipe6.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, T8.m_Pipe7.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, T8.m_Pipe8.m_NextDev, RootReferPt);
                    //配管组增加BranchY
                    VP_BaseDevELe branch = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchT8, Dev, RootReferPt);
                    if (branch != null)
                    {
                        VP_BranchT8 current = branch as VP_BranchT8;
                        current.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(current);
                    }
                    break;
                // A BranchA and any type not listed add nothing; if Dev itself is such a type, the
                // calling Create method is left with an empty list.
                case VRFProject.Piping.Enum.DevType.BranchA:
                    break;
            }
        }
        #endregion

        #region 室外配管组
        /// <summary>
        /// 创建室外配管组
        /// </summary>
        /// <param name="Dev"></param>
        /// <returns>创建的配管组</returns>
        private PipingGroup CreateOdrPipingGroup(VRFProject.Piping.PipingComponent.BaseConnDev Dev)
        {
            // Same root rule as the indoor builder: the last element is the root and at least one
            // must be produced, but no region is initialised for the outdoor group.
            PipingGroup IdrPipingGroup = new PipingGroup();
            InitOdrPipingGroup(IdrPipingGroup, Dev, Dev.m_ReferPoisiton);
            IdrPipingGroup.m_Root = IdrPipingGroup.m_EleColl[IdrPipingGroup.m_EleColl.Count - 1];
            return IdrPipingGroup;
        }

        /// <summary>
        /// 创建室外配管组
        /// </summary>
        /// <param name="grp"></param>
        /// <param name="Dev"></param>
        /// <param name="RootReferPt"></param>
        private void InitOdrPipingGroup(PipingGroup grp, VRFProject.Piping.PipingComponent.BaseConnDev Dev, Point RootReferPt)
        {
            // Outdoor trees accept XDev, ODU and BranchY; any other device type, and the whole
            // subtree below it, is left out of the group.
            switch (Dev.m_DevType)
            {
                case VRFProject.Piping.Enum.DevType.XDev:
                    VP_BaseDevELe xEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.XDev, Dev, RootReferPt);
                    if (xEle != null)
                    {
                        VP_XEle vpXele = xEle as VP_XEle;
                        vpXele.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(vpXele);
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.ODU:
                    VP_BaseDevELe odu = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ODU, Dev, RootReferPt);
                    if (odu != null)
                    {
                        VP_ODU vpOdu = odu as VP_ODU;
                        vpOdu.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(vpOdu);
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.BranchY:
                    VRFProject.Piping.PipingComponent.BranchY Y = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    //配管组增加Y前面的配管件
                    InitOdrPipingGroup(grp, Y.m_Pipe1.m_NextDev, RootReferPt);
                    InitOdrPipingGroup(grp, Y.m_Pipe2.m_NextDev, RootReferPt);
                    //配管组增加BranchY
                    VP_BaseDevELe branch = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchY_Odr, Dev, RootReferPt);
                    if (branch != null)
                    {
                        VP_BranchY current = branch as VP_BranchY;
                        current.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(current);
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region 移除配管组
        /// <summary>
        /// 移除室内配管组
        /// </summary>
        /// <param name="ID">配管组ID</param>
        public override void RemoveIdrPipingGroup(Guid ID)
        {
            // Removing an id that matches no indoor group is a no-op, so callers may pass ids of
            // groups that are already gone.
            PipingGroup IdrPipingGroup = m_obInrPipingGroup.FirstOrDefault(item => item.m_grpID == ID);
            if (IdrPipingGroup != null)
            {
                m_obInrPipingGroup.Remove(IdrPipingGroup);
            }
        }

        /// <summary>
        /// Removes by the collection's equality; a group that is not present leaves the collection
        /// unchanged.
        /// </summary>
        public override void RemoveIdrPipingGroup(PipingGroup grp)
        {
            m_obInrPipingGroup.Remove(grp);
        }

        /// <summary>
        /// 移除室外配管组
        /// </summary>
        /// <param name="ID">配管组ID</param>
        public override void RemoveOdrPipingGroup(Guid ID)
        {
            // Same lookup-and-remove as the indoor version, applied to the outdoor group
            // collection.
            PipingGroup OdrPipingGroup = m_obOdrPipingGroup.FirstOrDefault(item => item.m_grpID == ID);
            if (OdrPipingGroup != null)
            {
                m_obOdrPipingGroup.Remove(OdrPipingGroup);
            }
        }

        public override void RemoveOdrPipingGroup(PipingGroup grp)
        {
            m_obOdrPipingGroup.Remove(grp);
        }
        #endregion

        #region 更新配管组
        /// <summary>
        /// 更新室内配管组
        /// </summary>
        public override void UpdateIdrPipingGroup()
        {
            // Incremental update: root devices are gathered from the model and only those without
            // an existing group get one, so groups that still match are left untouched.
            List<VRFProject.Piping.PipingComponent.BaseConnDev> RootDev = new List<VRFProject.Piping.PipingComponent.BaseConnDev>();
            List<VRFProject.Piping.PipingComponent.Device.P_IDU> WaitDev = new List<VRFProject.Piping.PipingComponent.Device.P_IDU>();
            //索引室内机集合
            foreach (VRFProject.Piping.PipingComponent.Device.P_IDU IDU in _HPPipingSys.m_IndoorPipingSys.m_obIDU)
            {
                // NaN-coordinate IDUs are set aside for the waiting queue instead of becoming
                // roots.
                if (double.IsNaN(IDU.m_ReferPoisiton.X) || double.IsNaN(IDU.m_ReferPoisiton.Y))
                {
                    WaitDev.Add(IDU);
                }
                else
                {
                    if (IDU.m_UpstreamDev == null)
                    {
                        RootDev.Add(IDU);
                    }
                }
            }

            //添加三通起始配管
            foreach (var branch in _HPPipingSys.m_IndoorPipingSys.m_obBranch)
            {
                if (double.IsNaN(branch.m_ReferPoisiton.X) || double.IsNaN(branch.m_ReferPoisiton.Y))
                {
                    continue;
                }
                else
                {
                    // Unlike InitPipingGroup, a branch hanging directly off the main pipe also
                    // counts as a root here, so it gets its own group even though it has an
                    // upstream device.
                    if (branch.m_UpstreamDev == null || branch.m_UpstreamDev is VRFProject.Piping.PipingComponent.Device.P_MainPipe)
                    {
                        RootDev.Add(branch);
                    }
                }
            }

            //添加主配管室外配管组
            RootDev.Add(_HPPipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev);


            //添加新增的室内机配管组
            IEnumerable<VRFProject.Piping.PipingComponent.BaseConnDev> NewDev =
                  from Dev in RootDev
                  where !m_obInrPipingGroup.Any(grp => grp.m_Root.m_PipeDev.m_GuidSelf == Dev.m_GuidSelf)
                  select Dev;
            // NewDev is evaluated lazily, so each candidate is tested against the groups as they
            // stand at that moment; a device listed twice, such as the main pipe's next device
            // that is also a branch under the main pipe, gets only one group.
            foreach (var p in NewDev)
            {
                //创建室内配管组 左边
                PipingGroup IdrPipingGroup = CreateIdrPipingGroup(p);
                // The group is added before InitMainPing runs, so the nested UpdateIdrPipingGroup
                // call that InitMainPing makes finds this root grouped and does not call back
                // again.
                m_obInrPipingGroup.Add(IdrPipingGroup);
                //主配管穿过室内机
                if (p.m_UpstreamDev is VRFProject.Piping.PipingComponent.Device.P_MainPipe)
                {
                    //更新主配管
                    InitMainPing();
                }
            }

            //更新无效坐标系统IDU
            IEnumerable<VRFProject.Piping.PipingComponent.Device.P_IDU> NewWaitIDU =
             from Dev in WaitDev
             where !m_obWaitedIDU.Any(IDU => IDU.m_GuidSelf == Dev.m_GuidSelf)
             select Dev;
            // Only IDUs not already waiting are queued, matched by GUID, so repeated updates never
            // duplicate queue entries.
            foreach (var dev in NewWaitIDU)
            {
                m_obWaitedIDU.Add(dev);
            }
        }
        #endregion
        #endregion

        #region 刷新
        /// <summary>
        /// 刷新缓存并发出通知
        /// </summary>
        public override void Refresh()
        {
            // A full rebuild: clears every group and the waiting queue, then reconstructs from the
            // model.
            UpdatePipingGroup();
        }

        public override void RefreshIDU()
        {
            // Cheaper than Refresh: keeps existing indoor groups and only adds groups and waiting
            // entries for new roots.
            UpdateIdrPipingGroup();
        }
        #endregion

        #region 配管操作
        /// <summary>
        /// 初始化主配管 
        /// </summary>
        public void InitMainPing()
        {
            // Re-seats the group on the indoor side of the main pipe and rebuilds the main pipe
            // view element; it is called after any change that could alter what sits at that end.
            PipingGroup grp=null;
            // The view element for the device after the main pipe is looked up by GUID, and its
            // m_grpID leads to the group that has to move.
            VP_BaseDevELe BaseEle=PipingCompoentFactory.GetVPEle(_HPPipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev.m_GuidSelf);
            if (BaseEle!=null)
            {
                grp= m_obInrPipingGroup.FirstOrDefault(item => item.m_grpID == BaseEle.m_grpID);
            }
            if (grp != null)
            {
                // Moving the group to the main pipe's indoor point keeps that group attached where
                // the main pipe ends; with no matching group nothing moves.
                grp.MoveTo(_HPPipingSys.m_OutdoorPipingSys.m_MainPipe.m_IdrPoint);
            }
            // Groups for any new roots are created before the main pipe element is rebuilt.
            UpdateIdrPipingGroup();
            // m_MainPipe is replaced with a new element on every call, and GetPipesWithoutLength
            // reads it, so InitMainPing must have run before pipes are checked.
            m_MainPipe = new VP_MainPipe(_HPPipingSys.m_OutdoorPipingSys.m_MainPipe);
        }

        /// <summary>
        /// 重新初始化系统连接关系
        /// </summary>
        public override void InitConnection()
        {
            // Full reconnection: the view collections are emptied, the model is reset and its
            // connections rebuilt, then groups and connection rules are rebuilt from the fresh
            // model in that order.
            m_obWaitedIDU.Clear();  //清理等待室内机集合
            m_obInrPipingGroup.Clear();  //清理室内配管组
            m_obOdrPipingGroup.Clear();  //清理室外配管组
            _HPPipingSys.Reset();
            _HPPipingSys.InitConnection();
            InitPipingGroup();
            PipingCommHandler();
        }

        /// <summary>
        /// 重置配管系统
        /// </summary>
        public override void Reset()
        {
            // Same as InitConnection but without the model's InitConnection call, so the groups
            // are rebuilt from the model's state after Reset alone.
            m_obWaitedIDU.Clear();  //清理等待室内机集合
            m_obInrPipingGroup.Clear();  //清理室内配管组
            m_obOdrPipingGroup.Clear();  //清理室外配管组
            _HPPipingSys.Reset();
            InitPipingGroup();
            PipingCommHandler();
        }

        /// <summary>
        /// 主配管位置改变之后对Y组件钩管等位置修正
        /// </summary>
        public override void UpdateMainPipePosition()
        {
            // Only the model adjusts its positions here; no group is rebuilt, so callers that need
            // the canvas updated must refresh separately.
            _HPPipingSys.UpdateMainPipePosition();
        }

        /// <summary>
        /// 将指定的联结部件集合添加到配管画布上,联结部件的图片尺寸均为120*240固定尺寸
        /// </summary>
        /// <param name="pt">操作点</param>
        /// <param name="ltIDU">联结部件集合</param>
        /// <param name="CanvasWidth">画布的宽度</param>
        public override void AddIDUToCanvas(Point pt, List<VRFProject.Piping.PipingComponent.Device.P_IDU> ltIDU, double CanvasWidth)
        {
            // An empty list does nothing.
            if (ltIDU.Count > 0)
            {
                // The click point is snapped to a grid reference position, and every IDU in the
                // list is laid out from there.
                Point ReferPoint = GridHelper.GetReferPosition(pt);
                // Columns are the rounded canvas width over 240 minus one: a width of 1200 gives 5
                // - 1 = 4 columns. The width must round to at least 2 units of 240, since the loop
                // divides by this count.
                int NumOfClm = Convert.ToInt32(CanvasWidth / 240d) - 1;    //计算画布能摆放几排
                for (int i = 0; i < ltIDU.Count; i++)
                {

                    // With 4 columns, i = 5 gives column 1, row 1, so IDUs fill a row left to
                    // right and then wrap down.
                    int colnum = i % NumOfClm;    //右边列数
                    int rownum = i / NumOfClm;    //左边行数
                    VRFProject.Piping.PipingComponent.Device.P_IDU AIdu = ltIDU[i];
                    // Each column step advances X by 2 grid units and each row step advances Y by
                    // 1; the image is 120 by 240, so a column is two cells wide.
                    AIdu.m_ReferPoisiton = new Point(ReferPoint.X + colnum * 2, ReferPoint.Y + rownum);
                    //移除集合中的室内机
                    m_obWaitedIDU.Remove(AIdu);
                    //创建室内配管组
                    PipingGroup IdrPipingGroup = CreateIdrPipingGroup(AIdu);
                    // Each placed IDU leaves the waiting queue and gets its own group rooted at
                    // itself, since it has no upstream connection yet.
                    m_obInrPipingGroup.Add(IdrPipingGroup);
                }
            }
        }

        /// <summary>
        /// 将指定的联结部件添加到配管画布上,联结部件的图片尺寸均为120*240固定尺寸
        /// </summary>
        /// <param name="pt">操作点</param>
        /// <param name="Component">联结部件</param>
        /// <param name="IsMetric">为了美观添加的参数 原因是旧方法没有考虑公英制的问题</param>
        /// <returns>返回添加的零件</returns>
        public override VRFProject.Piping.PipingComponent.BaseConnDev AddConnComponent(Point pt, Model.PipingModel.ConnComponent Component,bool IsMetric=true)
        {
            // The drop point is snapped to the grid before the empty branch is created there.
            Point ReferPoint = GridHelper.GetReferPosition(pt);
            VRFProject.Piping.PipingComponent.BaseConnDev NewDev = null;

            // Only the three branch types create a device; any other component type leaves NewDev
            // null.
            switch (Component.m_Type)
            {
                case PipingCompoentType.BranchY:
                    NewDev = _HPPipingSys.m_IndoorPipingSys.AddEmptyBranch(VRFProject.Piping.Enum.DevType.BranchY, ReferPoint);
                    break;
                case PipingCompoentType.BranchT4:
                    NewDev = _HPPipingSys.m_IndoorPipingSys.AddEmptyBranch(VRFProject.Piping.Enum.DevType.BranchT4, ReferPoint);
                    break;
                case PipingCompoentType.BranchT8:
                    NewDev = _HPPipingSys.m_IndoorPipingSys.AddEmptyBranch(VRFProject.Piping.Enum.DevType.BranchT8, ReferPoint);
                    break;
            }
            // A group is created only for a device the model actually returned; with null nothing
            // is added and null is returned to the caller.
            if (NewDev != null)
            {
                //创建室内配管组
                PipingGroup IdrPipingGroup = CreateIdrPipingGroup(NewDev);
                m_obInrPipingGroup.Add(IdrPipingGroup);
            }
            return NewDev;
        }

        /// <summary>
        /// 更新室外机或室内机在列表中的相关信息  一般来说对初始放入画布的组件来说是不需要的
        /// </summary>
        /// <param name="Dev"></param>
        public override void UpdateConnComponent(VRFProject.Piping.PipingComponent.BaseConnDev Dev)
        {
        }

        /// <summary>
        /// 当前选中XDev是否能够被指定ReplacedDev替换
        /// </summary>
        /// <param name="xDev">指定XDev</param>
        /// <param name="ReplacedDev">要替换的Dev</param>
        /// <returns>True:能替换 False：不能替换</returns>
        public override bool IsXDevCanBeReplace(VRFProject.Piping.PipingComponent.Device.XDev xDev, VRFProject.Piping.PipingComponent.BaseConnDev ReplacedDev)
        {
            // Decides from the main pipe links first and asks the model only when neither device
            // sits directly under the main pipe.
            bool IsReplace = true;
            // A replacement device that already hangs off the main pipe is always refused.
            if (ReplacedDev.m_UpstreamDev is VRFProject.Piping.PipingComponent.Device.P_MainPipe)   //替换的室内机穿过主配管
            {
                IsReplace = false;
            }
            else
            {
                // An XDev directly under the main pipe accepts any replacement that is not itself
                // under the main pipe.
                if (xDev.m_UpstreamDev is VRFProject.Piping.PipingComponent.Device.P_MainPipe)   //选中的连管穿过了主配管
                {
                    IsReplace = true;
                }
                else
                {
                    // Every other case is decided by the indoor piping system's own replacement
                    // rule.
                    IsReplace = _HPPipingSys.m_IndoorPipingSys.IsXDevCanBeReplace(xDev, ReplacedDev);
                }
            }
            return IsReplace;
        }

        /// <summary>
        /// 替换XDev
        /// </summary>
        /// <param name="xEle">指定XDev</param>
        /// <param name="ReplaceEle">替换的Dev</param>
        public override bool ReplacedXDev(VP_XEle xEle, VP_BaseDevELe ReplaceEle)
        {
            // Both devices are taken from their view elements; the same check as
            // IsXDevCanBeReplace gates the whole operation and a refusal leaves the model
            // unchanged.
            VRFProject.Piping.PipingComponent.Device.XDev xDev = xEle.m_PipeDev as VRFProject.Piping.PipingComponent.Device.XDev;
            VRFProject.Piping.PipingComponent.BaseConnDev ReplacedDev = ReplaceEle.m_PipeDev;
            if (IsXDevCanBeReplace(xDev, ReplacedDev))
            {
                // When the XDev is under the main pipe, the replacement is connected straight to
                // the main pipe.
                if (xDev.m_UpstreamDev is VRFProject.Piping.PipingComponent.Device.P_MainPipe)   //选中的连管穿过了主配管
                {
                    if (ReplacedDev is VRFProject.Piping.PipingComponent.Device.P_CombineKIT)
                    {
                        // A combine kit is first put through ReplaceXDev and the returned device
                        // is what gets connected, not the kit itself.
                        VRFProject.Piping.PipingComponent.BaseConnDev ResultDev = _HPPipingSys.m_IndoorPipingSys.ReplaceXDev(xDev, ReplacedDev); 
                        //"替换部件"连接到主配管
                        _HPPipingSys.ConnectIdrToMainPipe(ResultDev);
                    }
                    else
                    {
                        //"替换部件"连接到主配管
                        _HPPipingSys.ConnectIdrToMainPipe(ReplacedDev);
                    }
                }
                else
                {
                    //用ReplacedDev替换当前XDev
                    VRFProject.Piping.PipingComponent.BaseConnDev ResultDev = _HPPipingSys.m_IndoorPipingSys.ReplaceXDev(xDev, ReplacedDev);
                    // Away from the main pipe, the device returned by ReplaceXDev becomes a new
                    // group root if it is not null, and the replacement's old group is dropped.
                    if (ResultDev != null)
                    {
                        //创建室内配管组
                        PipingGroup IdrPipingGroup = CreateIdrPipingGroup(ResultDev);
                        m_obInrPipingGroup.Add(IdrPipingGroup);
                    }

                    //移除被替换的配管组
                    RemoveIdrPipingGroup(ReplaceEle.m_grpID);
                }
                //移除替换配管组
                RemoveIdrPipingGroup(xEle.m_grpID);
                //更新配管主
                InitMainPing();
                //刷新连接类型
                PipingCommHandler();
                // In every accepted case the XDev's own group is dropped, the main pipe is
                // re-seated (which also adds groups for any new roots) and connection rules are
                // refreshed before reporting true.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除室内机
        /// </summary>
        public override void DelDev(Dictionary<Guid, List<VP_BaseDevELe>> dicDelEle)
        {
            // An empty dictionary does nothing, including no group update and no rule refresh.
            if (dicDelEle.Count > 0)  //删除室内机
            {
                foreach (var p in dicDelEle)
                {
                    Guid ID = p.Key;
                    List<VP_BaseDevELe> DelEles = dicDelEle[ID];
                    //移除室内机
                    foreach (VP_BaseDevELe Ele in DelEles)
                    {
                        // Every device in the bucket is removed from the model before its group is
                        // dropped; the second argument is passed as false for each of them.
                        _HPPipingSys.m_IndoorPipingSys.DelDev(Ele.m_PipeDev, false);
                    }
                    //移除配管组
                    RemoveIdrPipingGroup(ID);
                }
                //更新室内配管组
                UpdateIdrPipingGroup();
                //刷新连接类型
                PipingCommHandler();
            }
        }
        #endregion

        #region 系统计算
        /// <summary>
        /// 判断配管系统是否已经接管完成
        /// </summary>
        /// <returns>True:已经连接  False:没有连接</returns>
        public override bool IsPipingSysConnComplated()
        {
            // Delegates the completeness check to the heat-pump check helper, using the whole
            // model.
            return VRFProject.Piping.Helper.HP_PipingCheckHelper.CheckPipingConnectionComplated(_HPPipingSys);
        }

        /// <summary>
        /// 获取没有长度的配管(针对所有已经拉线的配管图)
        /// </summary>
        /// <returns></returns>
        public override List<VP_BasePipeEle> GetPipesWithoutLength(bool IsConnComplated)
        {
            // Collects every pipe view element whose model length is exactly 0.
            List<VP_BasePipeEle> ltPipes = new List<VP_BasePipeEle>();

            //室外机关联的配管
            if (m_MainPipe.m_Pipe.m_douLength.CalcValue == 0)
            {
                // The main pipe is checked first, so m_MainPipe must already exist; it is created
                // by InitMainPing.
                ltPipes.Add(m_MainPipe);
            }
            // A complete system can be walked as a tree from both ends of the main pipe; otherwise
            // every IDU and branch in the model is scanned without following connections.
            if (IsConnComplated)
            {
                // The next device after the main pipe is walked as an indoor tree, the same device
                // InitPipingGroup builds into m_obInrPipingGroup.
                GetPipesWithoutLength(m_MainPipe.m_PMainPipe.m_Pipe.m_NextDev, ltPipes);   //外管侧
                // The upstream device is walked too, but this walker only inspects AHUKIT and
                // branch types, so ODUs and XDevs there add nothing.
                GetPipesWithoutLength(m_MainPipe.m_PMainPipe.m_UpstreamDev, ltPipes);    //室内侧
            }
            else
            {
                // The flat scan checks only Y, T4 and T8 pipes, connected AHU kit pipes and
                // outdoor Y branches; symmetric pipes and BranchYCombinedKIT pipes are not part of
                // it.
                GetPipesWithoutLength(ltPipes);   //无法判定侧 需要都判定
            }
            return ltPipes;
        }

        /// <summary>
        /// 获取没有长度的配管  已经连接
        /// </summary>
        /// <param name="ltPipes"></param>
        /// <returns></returns>
        private List<VP_BasePipeEle> GetPipesWithoutLength(VRFProject.Piping.PipingComponent.BaseConnDev Dev, List<VP_BasePipeEle> ltPipes)
        {
            // Recursive tree walk: for each branch type, the branch's own zero-length pipes are
            // added and then each outlet is walked. Devices whose view element is missing are
            // skipped along with their whole subtree.
            switch (Dev.m_DevType)
            {
                // MainPipe, ODU, XDev and IDU end the walk without adding anything.
                case VRFProject.Piping.Enum.DevType.MainPipe:
                    break;
                case VRFProject.Piping.Enum.DevType.ODU:
                    break;
                case VRFProject.Piping.Enum.DevType.XDev:
                    break;
                case VRFProject.Piping.Enum.DevType.IDU:
                    break;
                case VRFProject.Piping.Enum.DevType.AHUKIT:
                    // An AHU kit contributes its liquid and low gas pipes when they have no
                    // length, taking the matching view pipes from its own element.
                    VRFProject.Piping.PipingComponent.Device.P_AHUKIT kit = Dev as VRFProject.Piping.PipingComponent.Device.P_AHUKIT;
                    VP_BaseDevELe AHUKITEle = PipingCompoentFactory.GetVPEle(kit.m_GuidSelf);
                    if (AHUKITEle != null)
                    {
                        VP_AHUKIT vpkit = AHUKITEle as VP_AHUKIT;
                        if (kit.m_PipeLiquidToAHU.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpkit.m_PipeLiquidToAHU);
                        }
                        if (kit.m_PipeGaseLowToAHU.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpkit.m_PipeGaseLowToAHU);
                        }
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.BranchYCombinedKIT:
                    // Besides both outlet pipes, the symmetric pair and the two AHU pipes are
                    // checked, so one such device can add up to six pipes.
                    VRFProject.Piping.PipingComponent.BranchYCombinedKIT YCombinedKIT = Dev as VRFProject.Piping.PipingComponent.BranchYCombinedKIT;
                    VP_BaseDevELe YCombinedKITEle = PipingCompoentFactory.GetVPEle(YCombinedKIT.m_GuidSelf);
                    if (YCombinedKITEle != null)
                    {
                        VP_BranchYCombinedKIT vpYCombinedKIT = YCombinedKITEle as VP_BranchYCombinedKIT;
                        if (YCombinedKIT.m_Pipe1.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpYCombinedKIT.m_Pipe1);
                        }
                        if (YCombinedKIT.m_Pipe2.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpYCombinedKIT.m_Pipe2);
                        }

                        if (YCombinedKIT.m_Pipe1Symmetry.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpYCombinedKIT.m_Pipe1Symmetry);
                        }

                        if (YCombinedKIT.m_Pipe2Symmetry.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpYCombinedKIT.m_Pipe2Symmetry);
                        }
                        
                        // The walk goes on into the inner branch only when Pipe2 leads to a
                        // BranchY; the kits on this device's pipes are not walked.
                        if (YCombinedKIT.m_Pipe2.m_NextDev.m_DevType == VRFProject.Piping.Enum.DevType.BranchY)
                        {
                            GetPipesWithoutLength(YCombinedKIT.m_branch, ltPipes);
                        }

                        if (YCombinedKIT.m_PipeLiquidToAHU.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpYCombinedKIT.m_PipeLiquidToAHU);
                        }

                        if (YCombinedKIT.m_PipeGaseLowToAHU.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpYCombinedKIT.m_PipeGaseLowToAHU);
                        }
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.BranchY:
                    // A Y adds its two outlet pipes, plus the symmetric pair only when it sits
                    // under a BranchYCombinedKIT, and then walks both outlets.
                    VRFProject.Piping.PipingComponent.BranchY Y = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    VP_BaseDevELe YEle = PipingCompoentFactory.GetVPEle(Y.m_GuidSelf);
                    if (YEle != null)
                    {
                        VP_BranchY vpYBranch = YEle as VP_BranchY;
                        if (Y.m_Pipe1.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpYBranch.m_Pipe1);
                        }
                        if (Y.m_Pipe2.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpYBranch.m_Pipe2);
                        }
                        if (Y.m_UpstreamDev is VRFProject.Piping.PipingComponent.BranchYCombinedKIT)
                        {
                            if (Y.m_Pipe1Symmetry.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpYBranch.m_Pipe1Symmetry);
                            }

                            if (Y.m_Pipe2Symmetry.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpYBranch.m_Pipe2Symmetry);
                            }
                        }

                        GetPipesWithoutLength(Y.m_Pipe1.m_NextDev, ltPipes);
                        GetPipesWithoutLength(Y.m_Pipe2.m_NextDev, ltPipes);
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.BranchT4:
                    // The four outlet pipes are added first; some may be taken out again by the
                    // limit check below.
                    VRFProject.Piping.PipingComponent.BranchT4 T4 = Dev as VRFProject.Piping.PipingComponent.BranchT4;
                    VP_BaseDevELe T4Ele = PipingCompoentFactory.GetVPEle(T4.m_GuidSelf);
                    if (T4Ele != null)
                    {
                        VP_BranchT4 vpT4 = T4Ele as VP_BranchT4;
                        if (T4.m_Pipe1.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpT4.m_Pipe1);
                        }
                        if (T4.m_Pipe2.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpT4.m_Pipe2);
                        }
                        if (T4.m_Pipe3.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpT4.m_Pipe3);
                        }
                        if (T4.m_Pipe4.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpT4.m_Pipe4);
                        }

                        // When CheckBranchUsedLessLimit fails, outlets that end in an XDev are
                        // taken out again, so only outlets leading to real devices count as
                        // missing a length. Removing a pipe that was never added leaves the list
                        // unchanged.
                        if (!VRFProject.Piping.Helper.PipingHelper.CheckBranchUsedLessLimit(T4))
                        {
                            if (T4.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.Device.XDev)
                            {
                                ltPipes.Remove(vpT4.m_Pipe1);
                            }
                            if (T4.m_Pipe2.m_NextDev is VRFProject.Piping.PipingComponent.Device.XDev)
                            {
                                ltPipes.Remove(vpT4.m_Pipe2);
                            }
                            if (T4.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.Device.XDev)
                            {
                                ltPipes.Remove(vpT4.m_Pipe3);
                            }
                            if (T4.m_Pipe4.m_NextDev is VRFProject.Piping.PipingComponent.Device.XDev)
                            {
                                ltPipes.Remove(vpT4.m_Pipe4);
                            }
                        }

                        // Recursion happens after the filtering, so pipes found deeper in the tree
                        // are never removed by this T4's check.
                        GetPipesWithoutLength(T4.m_Pipe1.m_NextDev, ltPipes);
                        GetPipesWithoutLength(T4.m_Pipe2.m_NextDev, ltPipes);
                        GetPipesWithoutLength(T4.m_Pipe3.m_NextDev, ltPipes);
                        GetPipesWithoutLength(T4.m_Pipe4.m_NextDev, ltPipes);
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.BranchT8:
                    // The same add, filter and recurse steps as T4, applied to eight outlets.
                    VRFProject.Piping.PipingComponent.BranchT8 T8 = Dev as VRFProject.Piping.PipingComponent.BranchT8;
                    VP_BaseDevELe T8Ele = PipingCompoentFactory.GetVPEle(T8.m_GuidSelf);
                    if (T8Ele != null)
                    {
                        VP_BranchT8 vpT8 = T8Ele as VP_BranchT8;
                        if (T8.m_Pipe1.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpT8.m_Pipe1);
                        }
                        if (T8.m_Pipe2.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpT8.m_Pipe2);
                        }
                        if (T8.m_Pipe3.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpT8.m_Pipe3);
                        }
                        if (T8.m_Pipe4.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpT8.m_Pipe4);
                        }
                        if (T8.m_Pipe5.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpT8.m_Pipe5);
                        }
                        if (T8.m_Pipe6.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpT8.m_Pipe6);
                        }
                        if (T8.m_Pipe7.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpT8.m_Pipe7);
                        }
                        if (T8.m_Pipe8.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(vpT8.m_Pipe8);
                        }
                        // Same limit rule as T4: on failure, XDev-ended outlets among the eight
                        // are dropped from the list.
                        if (!VRFProject.Piping.Helper.PipingHelper.CheckBranchUsedLessLimit(T8))
                        {
                            if (T8.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.Device.XDev)
                            {
                                ltPipes.Remove(vpT8.m_Pipe1);
                            }
                            if (T8.m_Pipe2.m_NextDev is VRFProject.Piping.PipingComponent.Device.XDev)
                            {
                                ltPipes.Remove(vpT8.m_Pipe2);
                            }
                            if (T8.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.Device.XDev)
                            {
                                ltPipes.Remove(vpT8.m_Pipe3);
                            }
                            if (T8.m_Pipe4.m_NextDev is VRFProject.Piping.PipingComponent.Device.XDev)
                            {
                                ltPipes.Remove(vpT8.m_Pipe4);
                            }
                            if (T8.m_Pipe5.m_NextDev is VRFProject.Piping.PipingComponent.Device.XDev)
                            {
                                ltPipes.Remove(vpT8.m_Pipe5);
                            }
                            if (T8.m_Pipe6.m_NextDev is VRFProject.Piping.PipingComponent.Device.XDev)
                            {
                                ltPipes.Remove(vpT8.m_Pipe6);
                            }
                            if (T8.m_Pipe7.m_NextDev is VRFProject.Piping.PipingComponent.Device.XDev)
                            {
                                ltPipes.Remove(vpT8.m_Pipe7);
                            }
                            if (T8.m_Pipe8.m_NextDev is VRFProject.Piping.PipingComponent.Device.XDev)
                            {
                                ltPipes.Remove(vpT8.m_Pipe8);
                            }
                        }
                        GetPipesWithoutLength(T8.m_Pipe1.m_NextDev, ltPipes);
                        GetPipesWithoutLength(T8.m_Pipe2.m_NextDev, ltPipes);
                        GetPipesWithoutLength(T8.m_Pipe3.m_NextDev, ltPipes);
                        GetPipesWithoutLength(T8.m_Pipe4.m_NextDev, ltPipes);
                        GetPipesWithoutLength(T8.m_Pipe5.m_NextDev, ltPipes);
                        GetPipesWithoutLength(T8.m_Pipe6.m_NextDev, ltPipes);
                        GetPipesWithoutLength(T8.m_Pipe7.m_NextDev, ltPipes);
                        GetPipesWithoutLength(T8.m_Pipe8.m_NextDev, ltPipes);
                    }
                    break;
                case VRFProject.Piping.Enum.DevType.BranchA:
                    break;
            }
            // The same list instance is filled in place and returned, so the caller's list and the
            // return value are one object.
            return ltPipes;
        }

        /// <summary>
        /// 获取没有长度的配管
        /// </summary>
        /// <param name="ltPipes"></param>
        /// <returns></returns>
        private List<VP_BasePipeEle> GetPipesWithoutLength(List<VP_BasePipeEle> ltPipes)
        {
            //P_IDU
            foreach (VRFProject.Piping.PipingComponent.Device.P_IDU IDU in _HPPipingSys.m_IndoorPipingSys.m_obIDU)
            {
                // Only AHU kits among the indoor devices contribute pipes; every other IDU type is
                // passed over.
                switch (IDU.m_DevType)
                {
                    case VRFProject.Piping.Enum.DevType.AHUKIT:
                        VRFProject.Piping.PipingComponent.Device.P_AHUKIT kit = IDU as VRFProject.Piping.PipingComponent.Device.P_AHUKIT;
                        VP_BaseDevELe AHUKITEle = PipingCompoentFactory.GetVPEle(kit.m_GuidSelf);
                        if (AHUKITEle != null)
                        {
                            // An AHU kit that is not connected upstream is skipped, and each view
                            // pipe is checked for null before use, since it may not exist yet.
                            if (kit.m_IsConnectUpstream)   //已经连接
                            {
                                VP_AHUKIT vpkit = AHUKITEle as VP_AHUKIT;
                                if (vpkit.m_PipeLiquidToAHU!=null&&kit.m_PipeLiquidToAHU.m_douLength.CalcValue == 0)
                                {
                                ltPipes.Add(vpkit.m_PipeLiquidToAHU);
                                }
                                if (vpkit.m_PipeGaseLowToAHU!=null && kit.m_PipeGaseLowToAHU.m_douLength.CalcValue == 0)
                                {
                                ltPipes.Add(vpkit.m_PipeGaseLowToAHU);
                            }
                        }
                        }
                        break;
                }
            }
            //BranchY
            foreach (VRFProject.Piping.PipingComponent.BaseBranch branch in _HPPipingSys.m_IndoorPipingSys.m_obBranch)
            {
                // Every indoor branch with a view element contributes its zero-length outlet
                // pipes; no XDev filtering is applied here, unlike in the tree walk.
                switch (branch.m_DevType)
                {
                    case VRFProject.Piping.Enum.DevType.BranchY:
                        VRFProject.Piping.PipingComponent.BranchY Y = branch as VRFProject.Piping.PipingComponent.BranchY;
                        VP_BaseDevELe YEle = PipingCompoentFactory.GetVPEle(Y.m_GuidSelf);
                        if (YEle != null)
                        {
                            VP_BranchY vpYBranch = YEle as VP_BranchY;
                            if (Y.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpYBranch.m_Pipe1);
                            }
                            if (Y.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpYBranch.m_Pipe2);
                            }
                        }
                        break;
                    case VRFProject.Piping.Enum.DevType.BranchT4:
                        VRFProject.Piping.PipingComponent.BranchT4 T4 = branch as VRFProject.Piping.PipingComponent.BranchT4;
                        VP_BaseDevELe T4Ele = PipingCompoentFactory.GetVPEle(T4.m_GuidSelf);
                        if (T4Ele != null)
                        {
                            VP_BranchT4 vpT4 = T4Ele as VP_BranchT4;
                            if (T4.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpT4.m_Pipe1);
                            }
                            if (T4.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpT4.m_Pipe2);
                            }
                            if (T4.m_Pipe3.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpT4.m_Pipe3);
                            }
                            if (T4.m_Pipe4.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpT4.m_Pipe4);
                            }
                        }
                        break;
                    case VRFProject.Piping.Enum.DevType.BranchT8:
                        VRFProject.Piping.PipingComponent.BranchT8 T8 = branch as VRFProject.Piping.PipingComponent.BranchT8;
                        VP_BaseDevELe T8Ele = PipingCompoentFactory.GetVPEle(T8.m_GuidSelf);
                        if (T8Ele != null)
                        {
                            VP_BranchT8 vpT8 = T8Ele as VP_BranchT8;
                            if (T8.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpT8.m_Pipe1);
                            }
                            if (T8.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpT8.m_Pipe2);
                            }
                            if (T8.m_Pipe3.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpT8.m_Pipe3);
                            }
                            if (T8.m_Pipe4.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpT8.m_Pipe4);
                            }
                            if (T8.m_Pipe5.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpT8.m_Pipe5);
                            }
                            if (T8.m_Pipe6.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpT8.m_Pipe6);
                            }
                            if (T8.m_Pipe7.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpT8.m_Pipe7);
                            }
                            if (T8.m_Pipe8.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpT8.m_Pipe8);
                            }
                        }
                        break;
                }
            }
            //室外配件中没有长度的配管--直接通过遍历所有可通过Y分歧的配管组件找到所有没有长度的BranchY即可
            foreach (VRFProject.Piping.PipingComponent.BranchY Y in _HPPipingSys.m_OutdoorPipingSys.m_obBranch)
            {
                // Every outdoor branch is expected to be a BranchY, since the foreach casts each
                // item to that type; only its two outlet pipes are checked.
                switch (Y.m_DevType)
                {
                    case VRFProject.Piping.Enum.DevType.BranchY:
                        VRFProject.Piping.PipingComponent.BranchY YOut = Y;
                        VP_BaseDevELe YEle = PipingCompoentFactory.GetVPEle(YOut.m_GuidSelf);
                        if (YEle != null)
                        {
                            VP_BranchY vpYBranch = YEle as VP_BranchY;
                            if (YOut.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpYBranch.m_Pipe1);
                            }
                            if (YOut.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpYBranch.m_Pipe2);
                            }
                        }
                        break;
                }
            }
            // Returns the caller's list, now holding the indoor and outdoor pipes found by this
            // flat scan.
            return ltPipes;
        }
        #endregion

        #region 配管件公共接口
        /// <summary>
        /// 配管件公共接口调用
        /// </summary>
        public override void PipingCommHandler()
        {
            // Connection rules live in the model; the view model only forwards, and the other
            // operations call this after they change the model's connections.
            _HPPipingSys.PipingCommHandler();
        }
        #endregion

        #region-安全性计算算法
        /// <summary>
        /// 检查制冷剂安全性接口
        /// </summary>
        /// <returns>True:全部满足条件  False:部分不满足条件</returns>
        public override bool CheckSafetyOfRefrigerant()
        {
            // The refrigerant safety check is answered entirely by the model.
            return _HPPipingSys.CheckSafetyOfRefrigerant();
        }
        #endregion

        public override VRFModel.Enum.ODUType GetSystemODUType()
        {
            // Reads the type from the outdoor piping system's ODU.
            return _HPPipingSys.m_OutdoorPipingSys.m_SysODU.m_ODUType;
        }
    }
}
