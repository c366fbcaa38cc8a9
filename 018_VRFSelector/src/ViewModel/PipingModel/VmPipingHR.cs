/*
 * Keeps the piping designer's visual groups in step with a heat-recovery piping model. At
 * construction and on every rebuild it walks the indoor and outdoor device trees and turns each
 * connected tree into a PipingGroup of visual elements through PipingCompoentFactory. Indoor units
 * that have no position yet are held in m_obWaitedIDU. Model events are marshalled onto the UI
 * dispatcher and patched into these collections. Canvas edits change the model first, then rebuild
 * or add only the groups affected. Queries such as zero-length pipe lists read the model together
 * with the factory's registered elements.
 */
#region using namespace

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using VRFCommon;
using VRFModel.Enum;
using VRFProject.Piping;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFSelector.View.PipingCompoent;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.ViewModel.Model.PipingModel;
using VRF_Selector;

#endregion

namespace VRFSelector.ViewModel.PipingModel
{
    /// <summary>
    /// Binds one HeatRecoveryPipingSys for its whole life. The collections it maintains
    /// (m_obInrPipingGroup, m_obOdrPipingGroup, m_obWaitedIDU, m_Tips) and m_MainPipe come from
    /// BaseVmPiping. The event handlers here change them only through the captured dispatcher.
    /// </summary>
    public class VmPipingHR : BaseVmPiping
    {
        #region 全局变量

        /// <summary>
        /// The model this view model mirrors: indoor units, branches, mode converters, the outdoor
        /// main pipe and the message tips are all read from here. Because Init subscribes to its
        /// events, the model holds a reference to this instance through those handlers.
        /// </summary>
        private HeatRecoveryPipingSys _HRPipingSys;
        /// <summary>
        /// Application dispatcher, captured once. Each model event handler runs its body through
        /// Invoke on it. Invoke blocks the raising thread until the UI thread has applied the
        /// change, so the handlers change view-bound collections only on the UI thread.
        /// </summary>
        private Dispatcher CurrDispatcher;
        #endregion

        #region 构造函数
        public VmPipingHR(HeatRecoveryPipingSys HRPipingSys)
        {
            // App.Current must exist when the view model is built, because its Dispatcher is read
            // here.
            CurrDispatcher = App.Current.Dispatcher;
            _HRPipingSys = HRPipingSys;
            // Init builds the groups from the model's current state before subscribing to its
            // events, so the first build does not also arrive through the handlers.
            Init();
        }
        #endregion

        #region 方法
        private void Init()
        {
            // Runs before the subscriptions and the toolbar setup. A failure inside is logged by
            // InitPipingGroup, and Init carries on with whatever was built.
            this.InitPipingGroup();
            // Only a change of the m_OutdoorPipingSys property does any work in the handler; other
            // property names are ignored.
            _HRPipingSys.PropertyChanged += _HRPipingSys_PropertyChanged;
            _HRPipingSys.m_IndoorPipingSys.m_obIDU.CollectionChanged += m_obIDU_CollectionChanged;
            // Tips raised by the model's message object are mirrored one by one into the base
            // class's m_Tips for display.
            _HRPipingSys.m_Mes.m_Tips.CollectionChanged += m_Tips_CollectionChanged;

            #region 添加组件到工具栏
            // The five toolbar entries below are exactly the component types AddConnComponent can
            // create. m_Type selects the model call there, while the image name, component name
            // and tip codes are kept as given for the toolbar.
            base.m_obConnComponent.Add(new Model.PipingModel.ConnComponent
            {
                m_strImgName = "Branch-Y",
                m_ComponentName = "30004",
                m_Type = PipingCompoentType.BranchY,
                m_ImgTip = "30018"
            });
            // ModeCvert1, 2, 4 and 8 map to mode converters with one, two, four or eight outlet
            // pipes, as walked in InitIdrPipingGroup and GetPipesWithoutLength.
            base.m_obConnComponent.Add(new Model.PipingModel.ConnComponent
            {
                m_strImgName = "M1TO1",
                m_ComponentName = "30000",
                m_Type = PipingCompoentType.ModeCvert1,
                m_ImgTip = "30019"
            });
            base.m_obConnComponent.Add(new Model.PipingModel.ConnComponent
            {
                m_strImgName = "M1TO2",
                m_ComponentName = "30001",
                m_Type = PipingCompoentType.ModeCvert2,
                m_ImgTip = "30020"
            });
            base.m_obConnComponent.Add(new Model.PipingModel.ConnComponent
            {
                m_strImgName = "M1TO4",
                m_ComponentName = "30002",
                m_Type = PipingCompoentType.ModeCvert4,
                m_ImgTip = "30021"
            });
            base.m_obConnComponent.Add(new Model.PipingModel.ConnComponent
            {
                m_strImgName = "M1TO8",
                m_ComponentName = "30003",
                m_Type = PipingCompoentType.ModeCvert8,
                m_ImgTip = "30022"
            });
            #endregion

            // Hands off to the model's PipingCommHandler once the groups and toolbar are in place.
            // InitConnection, Reset, ReplacedXDev and a non-empty DelDev end with the same call.
            PipingCommHandler();
        }
        private void _HRPipingSys_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Invoke rather than an asynchronous post: the code raising the property change waits
            // until the groups have been rebuilt.
            this.CurrDispatcher.Invoke(() =>
           {
               switch (e.PropertyName)
               {
                   // Replacing the outdoor system invalidates every group. All three collections
                   // are cleared and rebuilt first, and only then is PipingNamed called on the
                   // model, so it runs against the new layout.
                   case "m_OutdoorPipingSys":
                       this.UpdatePipingGroup();
                       _HRPipingSys.PipingNamed();
                       break;
                   default:
                       break;
               }
           });
        }

        /// <summary>
        /// 室内机集合发生变化的事件处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_obIDU_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.CurrDispatcher.Invoke(() =>
            {
                // Only Add, Remove and Replace are handled. Move and Reset actions match no case
                // and change nothing here.
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // This handler does not place new units. Each P_IDU waits in m_obWaitedIDU
                        // until AddIDUToCanvas gives it a position and its own group. Items of
                        // other types are ignored.
                        foreach (var item in e.NewItems)
                        {
                            if (item is P_IDU)
                            {
                                P_IDU IDU = item as P_IDU;
                                this.m_obWaitedIDU.Add(IDU);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        // A removed unit that is still waiting only has to leave the waiting list.
                        // A unit not found there is taken to be drawn inside some indoor group,
                        // and is collected so its visual element can be deleted.
                        List<P_IDU> NotExistIDUs = new List<P_IDU>();
                        foreach (var item in e.OldItems)
                        {
                            if (item is P_IDU)
                            {
                                P_IDU IDU = item as P_IDU;
                                if (this.m_obWaitedIDU.Contains(IDU))
                                {
                                    // Contains and Remove both use the unit instance, so a
                                    // different object with the same m_GuidSelf would not match
                                    // here.
                                    this.m_obWaitedIDU.Remove(IDU);
                                }
                                else
                                {
                                    //判断是否需要删除模块集合
                                    NotExistIDUs.Add(IDU);
                                }
                            }
                        }

                        //除去属于该分歧管下的设备
                        if (NotExistIDUs.Count > 0)
                        {
                            // Groups the matching visual elements by m_grpID so DelDev handles
                            // each affected group once. Example: removed units A (waiting) and B
                            // (drawn in group G) lead to A leaving the waiting list and dicDelEle
                            // = { G: [element of B] }.
                            Dictionary<Guid, List<VP_BaseDevELe>> dicDelEle = new Dictionary<Guid, List<VP_BaseDevELe>>();
                            foreach (PipingGroup grp in this.m_obInrPipingGroup)
                            {
                                foreach (VP_BaseDevELe Ele in grp.m_EleColl)
                                {
                                    // Elements are matched through m_PipeDev.m_GuidSelf. A removed
                                    // unit with no element in any indoor group ends up in no list
                                    // and is dropped silently.
                                    if (NotExistIDUs.Any(p => p.m_GuidSelf == Ele.m_PipeDev.m_GuidSelf))
                                    {
                                        if (dicDelEle.Keys.Contains(Ele.m_grpID))
                                        {
                                            var ltEle = dicDelEle[Ele.m_grpID];
                                            ltEle.Add(Ele);
                                            dicDelEle[Ele.m_grpID] = ltEle;
                                        }
                                        else
                                        {
                                            dicDelEle.Add(Ele.m_grpID, new List<VP_BaseDevELe>() { Ele });
                                        }
                                    }
                                }
                            }
                            // DelDev deletes each device from the model and removes its whole
                            // group. It then calls UpdateIdrPipingGroup for the remaining roots
                            // and finally PipingCommHandler.
                            this.DelDev(dicDelEle);
                        }
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        // For Replace, the group holding each old unit's element is removed. The
                        // new items are not added directly: UpdateIdrPipingGroup finds roots that
                        // no group covers and queues unplaced units.
                        for (int nIndex = 0; nIndex < e.OldItems.Count; nIndex++)
                        {
                            if (e.OldItems[nIndex] is P_IDU)
                            {
                                P_IDU IDU = e.OldItems[nIndex] as P_IDU;
                                // Only the first group containing the unit is removed. A unit that
                                // appears in no group leaves the collection unchanged.
                                PipingGroup ExistGrp = this.m_obInrPipingGroup.FirstOrDefault(item => item.m_EleColl.Any(p => p.m_PipeDev.m_GuidSelf == IDU.m_GuidSelf));
                                if (ExistGrp != null)
                                {
                                    this.m_obInrPipingGroup.Remove(ExistGrp);
                                }
                            }
                        }
                        this.UpdateIdrPipingGroup();
                        break;
                }
            });
        }

        /// <summary>
        /// 初始化管路组件
        /// </summary>
        private void InitPipingGroup()
        {
            // Exceptions from the walk are logged and swallowed. A failure midway therefore leaves
            // the collections partly filled, and the caller is not told.
            try
            {
                //初始化主管
                PipingGroup InitialOdrGrp;
                PipingGroup InitialIdrGrp;

                //初始化用到的管种只有直管
                foreach (P_IDU IDU in _HRPipingSys.m_IndoorPipingSys.m_obIDU)
                {
                    //等效正压毛细管及等效负压毛细管的连接器 不显示在管路设计器中
                    if (Double.IsNaN(IDU.m_ReferPoisiton.X) || Double.IsNaN(IDU.m_ReferPoisiton.Y))
                    {
                        this.m_obWaitedIDU.Add(IDU);
                        continue;
                    }
                    // A unit without an upstream device is the root of its own group. Connected
                    // units are reached instead through the walk that starts from their upstream
                    // branch or converter.
                    if (IDU.m_UpstreamDev == null)
                    {
                        PipingGroup grp = CreateIdrPipingGroup(IDU);
                        this.m_obInrPipingGroup.Add(grp);
                    }
                }

                // Branches and converters get no NaN check. Each one without an upstream device
                // starts a group, and its walk pulls in everything downstream of it.
                foreach (BaseBranch Branch in _HRPipingSys.m_IndoorPipingSys.m_obBranch)
                {
                    if (Branch.m_UpstreamDev == null)
                    {
                        PipingGroup grp = CreateIdrPipingGroup(Branch);
                        this.m_obInrPipingGroup.Add(grp);
                    }
                }

                foreach (BaseModeCvert Cvert in _HRPipingSys.m_IndoorPipingSys.m_obModeCvert)
                {
                    if (Cvert.m_UpstreamDev == null)
                    {
                        PipingGroup grp = CreateIdrPipingGroup(Cvert);
                        this.m_obInrPipingGroup.Add(grp);
                    }
                }

                // The outdoor group starts at the device upstream of the main pipe and walks
                // toward the outdoor units through InitOdrPipingGroup. The main pipe's upstream
                // device must be set, or the walk fails and the error is logged.
                InitialOdrGrp = CreateOdrPipingGroup(_HRPipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev);
                this.m_obOdrPipingGroup.Add(InitialOdrGrp);

                // The indoor tree hanging off the main pipe becomes a group of its own, rooted at
                // the main pipe's next device.
                InitialIdrGrp = CreateIdrPipingGroup(_HRPipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev);
                this.m_obInrPipingGroup.Add(InitialIdrGrp);

                // Must follow the indoor build, because InitMainPing looks up the group holding
                // the main pipe's next device and moves it to the main pipe's indoor point.
                this.InitMainPing();
            }
            catch (Exception ex)
            {
                // The error is logged through VRFHelper.Logger only; nothing is rethrown, so Init,
                // InitConnection and Reset carry on after a failed build.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        private void UpdatePipingGroup()
        {
            // Full rebuild. All three collections are cleared first so that InitPipingGroup does
            // not add duplicates next to the old groups. Refresh and the outdoor-system property
            // change both come through here.
            this.m_obOdrPipingGroup.Clear();
            this.m_obInrPipingGroup.Clear();
            this.m_obWaitedIDU.Clear();
            this.InitPipingGroup();
        }

        /// <summary>
        /// 管路绘制信息集合发生变化的事件处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Tips_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.CurrDispatcher.Invoke(() =>
            {
                switch (e.Action)
                {
                    // Only VRFModel.Common.Tip items are mirrored. A Reset, which is what clearing
                    // an observable collection raises, empties m_Tips; Move and Replace are
                    // ignored.
                    case NotifyCollectionChangedAction.Add:
                        foreach (var item in e.NewItems)
                        {
                            if (item is VRFModel.Common.Tip)
                            {
                                var tip = item as VRFModel.Common.Tip;
                                // The same Tip instance is shared with the model, which is what
                                // lets the Remove case below find it by instance.
                                base.m_Tips.Add(tip);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (var item in e.OldItems)
                        {
                            if (item is VRFModel.Common.Tip)
                            {
                                var tip = item as VRFModel.Common.Tip;
                                // Remove finds the tip by the instance added earlier; a tip never
                                // mirrored is simply not found.
                                base.m_Tips.Remove(tip);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        base.m_Tips.Clear();
                        break;
                    default:
                        break;
                }
            });
        }

        /// <summary>
        /// 依据当前组件设备创建管路组
        /// </summary>
        /// <param name="Dev"></param>
        /// <returns></returns>
        private PipingGroup CreateIdrPipingGroup(BaseConnDev Dev)
        {
            // The recursion adds downstream devices before the device itself, so Dev always ends
            // up last in m_EleColl and becomes the root. If the factory returned null for Dev, or
            // Dev is a type that adds nothing (BranchYCombined, BranchT4, BranchT8, MainPipe), the
            // collection may be empty and the index below throws.
            PipingGroup grpRoot = new PipingGroup();
            // Every element of the group is created against the starting device's reference point,
            // so the whole tree is laid out relative to the root.
            this.InitIdrPipingGroup(grpRoot, Dev, Dev.m_ReferPoisiton);
            grpRoot.m_Root = grpRoot.m_EleColl[grpRoot.m_EleColl.Count - 1];
            // InitRegion runs only after m_Root is set and all elements are in m_EleColl. The
            // outdoor variant does not call it.
            grpRoot.InitRegion();
            return grpRoot;
        }

        /// <summary>
        /// 初始化RootReferpt至源头的管路设备集合
        /// </summary>
        /// <param name="grp"></param>
        /// <param name="Dev"></param>
        /// <param name="RootReferPt">环路上归属于该管路设备组的最后一个设备Root图形的坐标</param>
        private void InitIdrPipingGroup(PipingGroup grp, BaseConnDev Dev, Point RootReferPt)
        {
            VP_BaseDevELe VPEle;
            // The walk is post-order: each branching device first recurses into its outlets and
            // adds itself last. Example: a BranchY with unit A on m_Pipe1 and unit B on m_Pipe2
            // yields [A, B, BranchY], so the BranchY becomes the root.
            switch (Dev.m_DevType)
            {
                case DevType.XDev:
                    // Leaf devices (XDev, IDU, AHUKIT, ODU) create one element and stop. If the
                    // factory returns null, the device is simply left out of the group.
                    VPEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.XDev, Dev, RootReferPt);
                    if (VPEle != null)
                    {
                        VP_XEle XDev = VPEle as VP_XEle;
                        // Stamping m_grpID on every element is what lets RemoveIdrPipingGroup,
                        // InitMainPing and the unit-removal handler find the owning group from an
                        // element.
                        XDev.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(XDev);
                    }
                    return;
                case DevType.IDU:
                    VPEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.IDU, Dev, RootReferPt);
                    if (VPEle != null)
                    {
                        VP_IDU IDU = VPEle as VP_IDU;
                        IDU.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(IDU);
                    }
                    return;
                case DevType.AHUKIT:
                    VPEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.AHUKIT, Dev, RootReferPt);
                    if (VPEle != null)
                    {
                        VP_AHUKIT AHUKIT = VPEle as VP_AHUKIT;
                        AHUKIT.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(AHUKIT);
                    }
                    return;
                case DevType.ODU:
                    VPEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ODU, Dev, RootReferPt);
                    if (VPEle != null)
                    {
                        VP_ODU ODU = VPEle as VP_ODU;
                        ODU.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(ODU);
                    }
                    return;
                // A combined Y-branch contributes no element of its own. Converters reach the unit
                // behind it through its m_ToIDU pipe instead.
                case DevType.BranchYCombined:
                    return;
                case DevType.BranchY:
                    BranchY BYDev = Dev as BranchY;
                    // Both outlets are walked before the branch itself is added, which keeps the
                    // branch last and makes it the root when the walk started here.
                    this.InitIdrPipingGroup(grp, BYDev.m_Pipe1.m_NextDev, RootReferPt);
                    this.InitIdrPipingGroup(grp, BYDev.m_Pipe2.m_NextDev, RootReferPt);


                    VPEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchY, Dev, RootReferPt);
                    if (VPEle != null)
                    {
                        VP_BranchY BY = VPEle as VP_BranchY;
                        BY.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(BY);
                    }
                    return;
                case DevType.ModeCvert1:
                    ModeCvert1 Dev1 = Dev as ModeCvert1;
                    this.InitIdrPipingGroup(grp, Dev1.m_Pipe1.m_NextDev, RootReferPt);
                    // In Series mode a converter chains on through m_Pipe_Next. The device there
                    // is walked into the same group, so a chain of converters shares one group and
                    // the first converter stays the root.
                    if (Dev1.m_ModeCvertType == ModeCvertType.Series)
                    {
                        this.InitIdrPipingGroup(grp, Dev1.m_Pipe_Next.m_NextDev, RootReferPt);
                    }

                    VPEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ModeCvert1, Dev, RootReferPt);
                    if (VPEle != null)
                    {
                        VP_ModeCvert1 Cvert1 = VPEle as VP_ModeCvert1;
                        Cvert1.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(Cvert1);
                    }
                    return;
                case DevType.ModeCvert2:
                    ModeCvert2 Dev2 = Dev as ModeCvert2;
                    // When the first outlet feeds a BranchCombined, that branch serves the outlet
                    // pair. The walk visits the combined branch and then the device behind its
                    // m_ToIDU, and m_Pipe2 is not walked at all.
                    if (Dev2.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        BranchCombined BranchC = Dev2.m_Pipe1.m_NextDev as BranchCombined; ;
                        this.InitIdrPipingGroup(grp, BranchC, RootReferPt);

                        // The device behind m_ToIDU is added after anything the combined branch
                        // itself contributed, and before the converter.
                        this.InitIdrPipingGroup(grp, BranchC.m_ToIDU.m_NextDev, RootReferPt);
                    }
                    else
                    {
                        this.InitIdrPipingGroup(grp, Dev2.m_Pipe1.m_NextDev, RootReferPt);
                        this.InitIdrPipingGroup(grp, Dev2.m_Pipe2.m_NextDev, RootReferPt);
                    }

                    if (Dev2.m_ModeCvertType == ModeCvertType.Series)
                    {
                        this.InitIdrPipingGroup(grp, Dev2.m_Pipe_Next.m_NextDev, RootReferPt);
                    }

                    VPEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ModeCvert2, Dev, RootReferPt);
                    if (VPEle != null)
                    {
                        VP_ModeCvert2 Cvert2 = VPEle as VP_ModeCvert2;
                        Cvert2.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(Cvert2);
                    }
                    return;
                case DevType.ModeCvert4:
                    ModeCvert4 Dev4 = Dev as ModeCvert4;
                    // For ModeCvert4, a BranchCombined on m_Pipe1 or m_Pipe3 replaces the walk of
                    // that outlet pair (1–2 or 3–4). Only the device behind its m_ToIDU is walked;
                    // the combined branch itself is not visited here.
                    if (Dev4.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        BranchCombined BranchC1 = Dev4.m_Pipe1.m_NextDev as BranchCombined;
                        this.InitIdrPipingGroup(grp, BranchC1.m_ToIDU.m_NextDev, RootReferPt);
                    }
                    else
                    {
                        this.InitIdrPipingGroup(grp, Dev4.m_Pipe1.m_NextDev, RootReferPt);
                        this.InitIdrPipingGroup(grp, Dev4.m_Pipe2.m_NextDev, RootReferPt);
                    }

                    if (Dev4.m_Pipe3.m_NextDev is BranchCombined)
                    {
                        BranchCombined BranchC2 = Dev4.m_Pipe3.m_NextDev as BranchCombined;
                        this.InitIdrPipingGroup(grp, BranchC2.m_ToIDU.m_NextDev, RootReferPt);
                    }
                    else
                    {
                        this.InitIdrPipingGroup(grp, Dev4.m_Pipe3.m_NextDev, RootReferPt);
                        this.InitIdrPipingGroup(grp, Dev4.m_Pipe4.m_NextDev, RootReferPt);
                    }

                    if (Dev4.m_ModeCvertType == ModeCvertType.Series)
                    {
                        this.InitIdrPipingGroup(grp, Dev4.m_Pipe_Next.m_NextDev, RootReferPt);
                    }

                    VPEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ModeCvert4, Dev, RootReferPt);
                    if (VPEle != null)
                    {
                        VP_ModeCvert4 Cvert4 = VPEle as VP_ModeCvert4;
                        Cvert4.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(Cvert4);
                    }
                    // Runs after the converter's own element is added. By then the recursion has
                    // created the elements of every unit on its outlets, so GetVPEle can find
                    // them.
                    ChangeIdrUnitMarksPosition(Dev4);
                    return;
                case DevType.ModeCvert8:
                    ModeCvert8 Dev8 = Dev as ModeCvert8;
                    // Same rule as ModeCvert4, applied to the four outlet pairs 1–2, 3–4, 5–6 and
                    // 7–8.
                    if (Dev8.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        BranchCombined BranchC1 = Dev8.m_Pipe1.m_NextDev as BranchCombined;
                        this.InitIdrPipingGroup(grp, BranchC1.m_ToIDU.m_NextDev, RootReferPt);
                    }
                    else
                    {
                        this.InitIdrPipingGroup(grp, Dev8.m_Pipe1.m_NextDev, RootReferPt);
                        this.InitIdrPipingGroup(grp, Dev8.m_Pipe2.m_NextDev, RootReferPt);
                    }

                    if (Dev8.m_Pipe3.m_NextDev is BranchCombined)
                    {
                        BranchCombined BranchC2 = Dev8.m_Pipe3.m_NextDev as BranchCombined;
                        this.InitIdrPipingGroup(grp, BranchC2.m_ToIDU.m_NextDev, RootReferPt);
                    }
                    else
                    {
                        this.InitIdrPipingGroup(grp, Dev8.m_Pipe3.m_NextDev, RootReferPt);
                        this.InitIdrPipingGroup(grp, Dev8.m_Pipe4.m_NextDev, RootReferPt);
                    }

                    if (Dev8.m_Pipe5.m_NextDev is BranchCombined)
                    {
                        BranchCombined BranchC3 = Dev8.m_Pipe5.m_NextDev as BranchCombined;
                        this.InitIdrPipingGroup(grp, BranchC3.m_ToIDU.m_NextDev, RootReferPt);
                    }
                    else
                    {
                        this.InitIdrPipingGroup(grp, Dev8.m_Pipe5.m_NextDev, RootReferPt);
                        this.InitIdrPipingGroup(grp, Dev8.m_Pipe6.m_NextDev, RootReferPt);
                    }

                    if (Dev8.m_Pipe7.m_NextDev is BranchCombined)
                    {
                        BranchCombined BranchC4 = Dev8.m_Pipe7.m_NextDev as BranchCombined;
                        this.InitIdrPipingGroup(grp, BranchC4.m_ToIDU.m_NextDev, RootReferPt);
                    }
                    else
                    {
                        this.InitIdrPipingGroup(grp, Dev8.m_Pipe7.m_NextDev, RootReferPt);
                        this.InitIdrPipingGroup(grp, Dev8.m_Pipe8.m_NextDev, RootReferPt);
                    }

                    if (Dev8.m_ModeCvertType == ModeCvertType.Series)
                    {
                        this.InitIdrPipingGroup(grp, Dev8.m_Pipe_Next.m_NextDev, RootReferPt);
                    }

                    VPEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ModeCvert8, Dev, RootReferPt);
                    if (VPEle != null)
                    {
                        VP_ModeCvert8 Cvert8 = VPEle as VP_ModeCvert8;
                        Cvert8.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(Cvert8);
                    }
                    ChangeIdrUnitMarksPosition(Dev8);
                    return;
                // T-branches and the main pipe add nothing to an indoor group, and the walk stops
                // at them. Any device type not listed also falls through and adds nothing.
                case DevType.BranchT4:
                    return;
                case DevType.BranchT8:
                    return;
                case DevType.MainPipe:
                    return;
            }
        }

        /// <summary>
        /// 依据当前组件设备创建管路组
        /// </summary>
        /// <param name="Dev"></param>
        /// <returns></returns>
        private PipingGroup CreateOdrPipingGroup(BaseConnDev Dev)
        {
            PipingGroup grpRoot = new PipingGroup();
            // Same post-order scheme as the indoor side, so the starting device ends up last in
            // m_EleColl and becomes m_Root. Unlike the indoor side, no InitRegion call follows.
            this.InitOdrPipingGroup(grpRoot, Dev, Dev.m_ReferPoisiton);
            grpRoot.m_Root = grpRoot.m_EleColl[grpRoot.m_EleColl.Count - 1];
            return grpRoot;
        }

        /// <summary>
        /// 初始化RootReferpt至源头的管路设备集合
        /// </summary>
        /// <param name="grp"></param>
        /// <param name="Dev"></param>
        private void InitOdrPipingGroup(PipingGroup grp, BaseConnDev Dev, Point RootReferPt)
        {
            VP_BaseDevELe VPEle;
            // The outdoor walk knows three device types; any other type adds nothing and stops the
            // walk there.
            switch (Dev.m_DevType)
            {
                case DevType.MainPipe:
                    // The main pipe is drawn with the XDev component type on the outdoor side.
                    VPEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.XDev, Dev, RootReferPt);
                    if (VPEle != null)
                    {
                        VP_XEle XDev = VPEle as VP_XEle;
                        XDev.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(XDev);
                    }
                    return;
                case DevType.ODU:
                    VPEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ODU, Dev, RootReferPt);
                    if (VPEle != null)
                    {
                        VP_ODU ODU = VPEle as VP_ODU;
                        ODU.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(ODU);
                    }
                    return;
                case DevType.BranchY:
                    BranchY BYDev = Dev as BranchY;
                    this.InitOdrPipingGroup(grp, BYDev.m_Pipe1.m_NextDev, RootReferPt);
                    this.InitOdrPipingGroup(grp, BYDev.m_Pipe2.m_NextDev, RootReferPt);

                    // Outdoor Y-branches use the BranchY_Odr component type but are still cast to
                    // VP_BranchY.
                    VPEle = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchY_Odr, Dev, RootReferPt);
                    if (VPEle != null)
                    {
                        VP_BranchY BY = VPEle as VP_BranchY;
                        BY.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(BY);
                    }

                    return;
            }
        }

        /// <summary>
        /// 移除一个室内机管路设备组 以及界面上管路设备图形集合对象为空时的对象在界面初始化时也会调用该方法
        /// </summary>
        public override void RemoveIdrPipingGroup(Guid ID)
        {
            // Removes only the first group carrying this ID; an unknown ID changes nothing.
            PipingGroup ExistGrp = this.m_obInrPipingGroup.FirstOrDefault(item => item.m_grpID == ID);
            if (ExistGrp != null)
            {
                this.m_obInrPipingGroup.Remove(ExistGrp);
            }
        }

        /// <summary>
        /// 移除一个室内机管路设备组 以及界面上管路设备图形集合对象为空时的对象在界面初始化时也会调用该方法
        /// </summary>
        public override void RemoveIdrPipingGroup(PipingGroup grp)
        {
            this.m_obInrPipingGroup.Remove(grp);
        }

        /// <summary>
        /// 移除一个室外机管路设备组 以及界面上管路设备图形集合对象为空时的对象在界面初始化时也会调用该方法
        /// </summary>
        public override void RemoveOdrPipingGroup(Guid ID)
        {
            // Same lookup as the indoor overload, against the outdoor groups.
            PipingGroup ExistGrp = this.m_obOdrPipingGroup.FirstOrDefault(item => item.m_grpID == ID);
            if (ExistGrp != null)
            {
                this.m_obOdrPipingGroup.Remove(ExistGrp);
            }
        }

        /// <summary>
        /// 移除一个室外机管路设备组 以及界面上管路设备图形集合对象为空时的对象在界面初始化时也会调用该方法
        /// </summary>
        public override void RemoveOdrPipingGroup(PipingGroup grp)
        {
            this.m_obOdrPipingGroup.Remove(grp);
        }

        /// <summary>
        /// 更新室内管路设备组集合
        /// 对于在界面上进行布局完成进行界面上的布局，后把设备对象删除的情况，对于这种情况，需要对界面上重新设置布局
        /// </summary>
        public override void UpdateIdrPipingGroup()
        {
            #region
            //对于在计时器生命周期内布局完成后并删除的管路设备组对象需要重新新建
            List<BaseConnDev> obNotExistRoot = new List<BaseConnDev>();
            // Collects every device that should head a group, plus every unplaced unit. Only those
            // not already represented are then added, so a repeated call adds nothing when the
            // model has not changed.
            List<P_IDU> obNotExistIDU = new List<P_IDU>();


            foreach (P_IDU IDU in _HRPipingSys.m_IndoorPipingSys.m_obIDU)
            {
                // Same NaN rule as InitPipingGroup: a unit without a position goes to the waiting
                // list rather than becoming a root.
                if (Double.IsNaN(IDU.m_ReferPoisiton.X) || Double.IsNaN(IDU.m_ReferPoisiton.Y))
                {
                    obNotExistIDU.Add(IDU);
                    continue;
                }
                if (IDU.m_UpstreamDev == null)
                {
                    obNotExistRoot.Add(IDU);
                }
            }

            foreach (BaseBranch Branch in _HRPipingSys.m_IndoorPipingSys.m_obBranch)
            {
                // Unlike InitPipingGroup, a device whose upstream is the main pipe also counts as
                // a root here, because the main pipe itself belongs to no indoor group.
                if (Branch.m_UpstreamDev == null || Branch.m_UpstreamDev is P_MainPipe)
                {
                    obNotExistRoot.Add(Branch);
                }
            }

            foreach (BaseModeCvert Cvert in _HRPipingSys.m_IndoorPipingSys.m_obModeCvert)
            {
                if (Cvert.m_UpstreamDev == null || Cvert.m_UpstreamDev is P_MainPipe)
                {
                    obNotExistRoot.Add(Cvert);
                }
            }
            #endregion

            //主管下的第一个室内机组件或者模块类组件
            obNotExistRoot.Add(_HRPipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev);
            // The Where is deferred, so each test runs while the loop below is adding groups. A
            // device listed twice (the main pipe's next device may also match above) gets only one
            // group, because the second test sees the group added for the first. Every group needs
            // m_Root set for this lookup.
            var lstRoot = obNotExistRoot.Where(Dev => !this.m_obInrPipingGroup.Any(grp => grp.m_Root.m_PipeDev.m_GuidSelf == Dev.m_GuidSelf));
            foreach (BaseConnDev root in lstRoot)
            {
                PipingGroup grp = this.CreateIdrPipingGroup(root);
                this.m_obInrPipingGroup.Add(grp);
                // A new group under the main pipe is moved into place by InitMainPing, which calls
                // back into this method. The inner call finds the group just added and does not
                // add it again.
                if (root.m_UpstreamDev is P_MainPipe)
                {
                    this.InitMainPing();
                }
            }

            var Waitedlst = obNotExistIDU.Where(Dev => !this.m_obWaitedIDU.Any(IDU => IDU.m_GuidSelf == Dev.m_GuidSelf));
            foreach (P_IDU IDU in Waitedlst)
            {
                // Units already waiting are matched by m_GuidSelf and skipped, so each unit
                // appears in the waiting list once.
                this.m_obWaitedIDU.Add(IDU);
            }
        }

        /// <summary>
        /// 添加主管到模拟区
        /// </summary>
        public void InitMainPing()
        {
            //找到主管对象
            PipingGroup grp = null;
            // The factory is asked, by device ID, for the element drawn for the main pipe's next
            // device, and that element's m_grpID leads to the group. If either lookup comes back
            // empty, the move is skipped and the rest still runs.
            VP_BaseDevELe MPEle = PipingCompoentFactory.GetVPEle(_HRPipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev.m_GuidSelf);
            if (MPEle != null)
            {
                grp = this.m_obInrPipingGroup.FirstOrDefault(item => item.m_grpID == MPEle.m_grpID);
            }
            if (grp != null)
            {
                // Moves the whole group, not just its root, to the main pipe's indoor point
                // m_IdrPoint.
                grp.MoveTo(_HRPipingSys.m_OutdoorPipingSys.m_MainPipe.m_IdrPoint);
            }

            //更新界面
            this.UpdateIdrPipingGroup();

            //主管总表长度
            this.m_MainPipe = new VP_MainPipe(_HRPipingSys.m_OutdoorPipingSys.m_MainPipe);

            //建立分歧器组的虚拟连接
            foreach (BaseBranch Branch in _HRPipingSys.m_IndoorPipingSys.m_obBranch)
            {
                // Runs after the groups and m_MainPipe are rebuilt, so the positions it reads are
                // current. Each combined Y-branch reached here must have an upstream device, whose
                // position is reapplied through PipingHelper.SetPosition_Idr.
                if (Branch.m_DevType == DevType.BranchYCombined)
                {
                    PipingHelper.SetPosition_Idr(Branch.m_UpstreamDev, Branch.m_UpstreamDev.m_ReferPoisiton, false);
                }
            }
        }

        /// <summary>
        /// 初始化管路连接关系和界面布局
        /// </summary>
        public override void InitConnection()
        {
            // The view collections are cleared before the model is reset and reconnected, then the
            // groups are rebuilt from the new connections. The only difference from Reset is the
            // _HRPipingSys.InitConnection call.
            this.m_obWaitedIDU.Clear();
            this.m_obInrPipingGroup.Clear();
            this.m_obOdrPipingGroup.Clear();
            _HRPipingSys.Reset();
            _HRPipingSys.InitConnection();
            InitPipingGroup();
            this.PipingCommHandler();
        }

        /// <summary>
        /// 重置管路的连接关系和界面布局
        /// </summary>
        public override void Reset()
        {
            // Same sequence as InitConnection without reconnecting: the model is reset and the
            // groups are rebuilt from whatever it holds afterwards.
            this.m_obWaitedIDU.Clear();
            this.m_obInrPipingGroup.Clear();
            this.m_obOdrPipingGroup.Clear();
            _HRPipingSys.Reset();
            InitPipingGroup();
            this.PipingCommHandler();
        }

        /// <summary>
        /// 更新主管位置
        /// </summary>
        public override void UpdateMainPipePosition()
        {
            // Pure pass-through to the model; the view groups are not rebuilt here.
            _HRPipingSys.UpdateMainPipePosition();
        }

        /// <summary>
        /// 添加室内机到管路模拟器上
        /// </summary>
        /// <param name="ltIDU"></param>
        public override void AddIDUToCanvas(Point pt, List<P_IDU> ltIDU, double CanvasWidth)
        {
            // An empty list does nothing. Otherwise the units are laid out in rows starting from
            // the drop point snapped to the grid.
            if (ltIDU.Count > 0)
            {
                Point Orignal = View.ViewCommon.GridHelper.GetReferPosition(pt);
                //计算出存放组件的列数信息
                //每个组件的宽度为80px
                int ColumnCount = Convert.ToInt32(CanvasWidth / 40 / 6) - 1;
                for (int i = 0; i < ltIDU.Count; i++)
                {
                    //横向坐标
                    int x = i % ColumnCount;
                    //纵向坐标
                    int y = i / ColumnCount;
                    P_IDU idu = ltIDU[i];
                    //更新到页面
                    idu.m_ReferPoisiton = new Point(Orignal.X + x * 2, Orignal.Y + y);
                    //从界面提示集合中移除
                    this.m_obWaitedIDU.Remove(idu);
                    // Each dropped unit gets a group of its own at the position just assigned.
                    // Units are not connected to each other here.
                    PipingGroup grp = this.CreateIdrPipingGroup(idu);
                    this.m_obInrPipingGroup.Add(grp);
                }
            }
        }

        /// <summary>
        /// 添加组件到界面
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="Component"></param>
        /// <returns></returns>
        public override BaseConnDev AddConnComponent(Point pt, ConnComponent Component, bool IsMetric = true)
        {
            //除去已经布局过的管路组件对应的实例
            //初始化组件的点位并移除提示
            Point Referpt = View.ViewCommon.GridHelper.GetReferPosition(pt);
            BaseConnDev Dev = null;
            // When CheckODUModel reports it, the indoor system receives the outdoor unit's model
            // name before any component is added.
            if (_HRPipingSys.m_IndoorPipingSys.CheckODUModel())
            {
                _HRPipingSys.m_IndoorPipingSys.NameODUModel(this._HRPipingSys.m_OutdoorPipingSys.m_SysODU.m_strModel);
            }
            // A type outside the five toolbar entries leaves Dev null: no group is added and null
            // is returned.
            switch (Component.m_Type)
            {
                case PipingCompoentType.BranchY:
                    Dev = _HRPipingSys.m_IndoorPipingSys.AddEmptyBranch(DevType.BranchY, Referpt);
                    break;
                case PipingCompoentType.ModeCvert1:
                    // Converters pass along the toolbar entry's m_ModeCvert setting together with
                    // the snapped point.
                    Dev = _HRPipingSys.m_IndoorPipingSys.AddEmptyModeCvert(DevType.ModeCvert1, Referpt, Component.m_ModeCvert);
                    break;
                case PipingCompoentType.ModeCvert2:
                    Dev = _HRPipingSys.m_IndoorPipingSys.AddEmptyModeCvert(DevType.ModeCvert2, Referpt, Component.m_ModeCvert);
                    break;
                case PipingCompoentType.ModeCvert4:
                    Dev = _HRPipingSys.m_IndoorPipingSys.AddEmptyModeCvert(DevType.ModeCvert4, Referpt, Component.m_ModeCvert);
                    break;
                case PipingCompoentType.ModeCvert8:
                    Dev = _HRPipingSys.m_IndoorPipingSys.AddEmptyModeCvert(DevType.ModeCvert8, Referpt, Component.m_ModeCvert);
                    break;
            }
            if (Dev != null)
            {
                // The new empty device is unconnected, so it becomes the root of a one-element
                // group at the snapped point.
                PipingGroup grp = this.CreateIdrPipingGroup(Dev);
                this.m_obInrPipingGroup.Add(grp);
            }
            return Dev;
        }

        /// <summary>
        /// 更新组件
        /// </summary>
        /// <param name="Dev"></param>
        public override void UpdateConnComponent(BaseConnDev Dev)
        {
            // Only mode converters are handled, and only when Is_Diff_ModeCvertType is set; other
            // devices and unchanged converters are left alone. The view groups are not rebuilt
            // here.
            if (Dev is BaseModeCvert)
            {
                BaseModeCvert Cevert = Dev as BaseModeCvert;
                if (Cevert.Is_Diff_ModeCvertType)
                {
                    _HRPipingSys.m_IndoorPipingSys.UpdateModeCvert(Dev, this._HRPipingSys.m_Mes);
                }
            }
        }

        /// <summary>
        /// XDev是否可以被替换
        /// </summary>
        /// <param name="xDev"></param>
        /// <returns></returns>
        public override bool IsXDevCanBeReplace(XDev xDev, BaseConnDev ReplacedDev)
        {
            // Decision order: if the device being moved in hangs off the main pipe, the answer is
            // false. Otherwise, if the XDev hangs off the main pipe, only an indoor unit (P_IDU)
            // is refused and anything else is allowed. In all remaining cases the indoor piping
            // system decides, and it also receives the message object.
            bool isEnableReplace = true;
            //判断是否与主管相连 如果出现则无法替换
            if (ReplacedDev.m_UpstreamDev is P_MainPipe)
            {
                isEnableReplace = false;
            }
            else
            {
                if (xDev.m_UpstreamDev is P_MainPipe)
                {
                    //连接主管的时候替换对象不能为室内机
                    if (ReplacedDev is P_IDU)
                    {
                        isEnableReplace = false;
                    }
                    else
                    {
                        isEnableReplace = true;
                    }
                }
                else
                {
                    // The indoor piping system decides here, with the message object passed along.
                    isEnableReplace = this._HRPipingSys.m_IndoorPipingSys.IsXDevCanBeReplace(xDev, ReplacedDev, this._HRPipingSys.m_Mes);
                }
            }
            return isEnableReplace;
        }

        /// <summary>
        /// 替换XDev
        /// </summary>
        /// <param name="xDev"></param>
        /// <returns></returns>
        public override bool ReplacedXDev(VP_XEle xEle, VP_BaseDevELe ReplaceEle)
        {
            // xEle is expected to wrap an XDev. ReplaceEle's device is what takes the XDev's
            // place.
            XDev xDev = xEle.m_PipeDev as XDev;
            BaseConnDev ReplacedDev = ReplaceEle.m_PipeDev;

            // When the swap is refused, the method returns false and neither the model nor the
            // groups are touched.
            if (IsXDevCanBeReplace(xDev, ReplacedDev))
            {
                if (xDev.m_UpstreamDev is P_MainPipe)
                {
                    // On the main pipe the device is connected through the system object, and no
                    // group is built here. InitMainPing below runs UpdateIdrPipingGroup, which
                    // adds a group for the main pipe's next device when no group has it as root,
                    // and then moves that group to the main pipe.
                    this._HRPipingSys.ConnectIdrToMainPipe(ReplacedDev);
                }
                else
                {
                    // Away from the main pipe, the model swaps the XDev for the device and returns
                    // the device to regroup from. Its group is added before the replaced element's
                    // old group is removed.
                    BaseConnDev NewDev = this._HRPipingSys.m_IndoorPipingSys.ReplaceXDev(xDev, ReplacedDev);
                    if (NewDev != null)
                    {
                        PipingGroup grp = this.CreateIdrPipingGroup(NewDev);
                        this.m_obInrPipingGroup.Add(grp);
                    }
                    this.RemoveIdrPipingGroup(ReplaceEle.m_grpID);
                }
                // The XDev's own group is dropped in both cases. The removals look groups up by
                // ID, so their order does not matter.
                this.RemoveIdrPipingGroup(xEle.m_grpID);

                //更新主管界面显示
                this.InitMainPing();

                // Runs only on success, after the main pipe and the groups are current.
                this.PipingCommHandler();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 删除分歧管下的设备
        /// </summary>
        public override void DelDev(Dictionary<Guid, List<VP_BaseDevELe>> dicDelEle)
        {
            // An empty dictionary does nothing, not even PipingCommHandler. Otherwise each device
            // is deleted from the model and the whole group it belonged to is removed.
            // UpdateIdrPipingGroup then adds groups for any root devices left uncovered.
            if (dicDelEle.Count > 0)
            {
                foreach (var item in dicDelEle)
                {
                    Guid grp = item.Key;
                    List<VP_BaseDevELe> DelEles = dicDelEle[grp];
                    foreach (var Del in DelEles)
                    {
                        // Every listed device goes to the model's DelDev before its group is
                        // removed, so the rebuild below sees the model after all deletions.
                        this._HRPipingSys.m_IndoorPipingSys.DelDev(Del.m_PipeDev);
                    }
                    this.RemoveIdrPipingGroup(grp);
                }
                this.UpdateIdrPipingGroup();
                this.PipingCommHandler();
            }
        }

        /// <summary>
        /// 判断是否布局完成
        /// </summary>
        /// <returns></returns>
        public override bool IsPipingSysConnComplated()
        {
            // Decided entirely by HR_PipingCheckHelper over the model; the view groups play no
            // part.
            return HR_PipingCheckHelper.CheckPipingConnectionComplated(this._HRPipingSys);
        }

        /// <summary>
        /// 获取长度为0的管子绘图辅助信息对象
        /// </summary>
        /// <returns></returns>
        public override List<VP_BasePipeEle> GetPipesWithoutLength(bool IsConnComplated)
        {
            // The main pipe counts when its CalcValue is exactly 0. m_MainPipe must already have
            // been set by InitMainPing. A complete layout is walked from both ends of the main
            // pipe with the BranchCombined and XDev rules; otherwise every device list is scanned
            // flat.
            List<VP_BasePipeEle> ltPipes = new List<VP_BasePipeEle>();
            //主管
            if (this.m_MainPipe.m_Pipe.m_douLength.CalcValue == 0)
            {
                ltPipes.Add(this.m_MainPipe);
            }

            //已布局完成
            if (IsConnComplated)
            {
                //室内 主管下的第一个组件
                GetPipesWithoutLength((this.m_MainPipe.m_PMainPipe.m_Pipe.m_NextDev), ltPipes);
                //室外
                GetPipesWithoutLength(this.m_MainPipe.m_PMainPipe.m_UpstreamDev, ltPipes);
            }
            else
            {
                // The flat scan checks every registered branch, converter and connected AHU kit,
                // without the BranchCombined and XDev exclusions of the tree walk.
                GetPipesWithoutLength(ltPipes);
            }
            return ltPipes;
        }

        /// <summary>
        /// 获取管路长度为空的绘图对象
        /// </summary>
        /// <param name="Dev">组件管道 用于判断管道是否正确初始化了长度</param>
        /// <param name="ltPipes">长度为空的绘图对象集合</param>
        /// <returns></returns>
        private List<VP_BasePipeEle> GetPipesWithoutLength(BaseConnDev Dev, List<VP_BasePipeEle> ltPipes)
        {
            // A null device, such as an open outlet, ends that branch of the walk. A device whose
            // visual element is not registered in the factory is skipped together with everything
            // below it, because the recursion happens only inside the element check.
            if (Dev == null)
            {
                return null;
            }
            // Lengths are read from the model device's pipes, while the entries added are the
            // matching visual pipe objects of the element.
            switch (Dev.m_DevType)
            {
                // An AHU kit checks its liquid pipe and its low-pressure gas pipe. Plain indoor
                // units have no case here and add nothing.
                case DevType.AHUKIT:
                    P_AHUKIT idu = Dev as P_AHUKIT;
                    VP_BaseDevELe idu_Ele = PipingCompoentFactory.GetVPEle(idu.m_GuidSelf);
                    if (idu_Ele != null)
                    {
                        VP_AHUKIT IDU = idu_Ele as VP_AHUKIT;
                        if (idu.m_PipeLiquidToAHU.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(IDU.m_PipeLiquidToAHU);
                        }
                        if (idu.m_PipeGaseLowToAHU.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(IDU.m_PipeGaseLowToAHU);
                        }
                    }
                    break;
                // A combined Y-branch has no pipe of its own checked here; the walk goes on past
                // it through m_ToIDU.
                case DevType.BranchYCombined:
                    //BranchCombined
                    BranchCombined BranchCDev = Dev as BranchCombined;
                    GetPipesWithoutLength(BranchCDev.m_ToIDU.m_NextDev, ltPipes);
                    break;
                case DevType.BranchY:
                    BranchY BYDev = Dev as BranchY;
                    VP_BaseDevELe BY_Ele = PipingCompoentFactory.GetVPEle(BYDev.m_GuidSelf);
                    if (BY_Ele != null)
                    {
                        VP_BranchY BY = BY_Ele as VP_BranchY;
                        if (BYDev.m_Pipe1.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(BY.m_Pipe1);
                        }
                        if (BYDev.m_Pipe2.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(BY.m_Pipe2);
                        }
                        // Recursion follows the pipe checks, so a branch's own pipes come before
                        // those of its descendants in the list.
                        GetPipesWithoutLength(BYDev.m_Pipe1.m_NextDev, ltPipes);
                        GetPipesWithoutLength(BYDev.m_Pipe2.m_NextDev, ltPipes);
                    }
                    break;
                case DevType.ModeCvert1:
                    ModeCvert1 Dev1 = Dev as ModeCvert1;
                    VP_BaseDevELe Cvert1_Ele = PipingCompoentFactory.GetVPEle(Dev1.m_GuidSelf);
                    if (Cvert1_Ele != null)
                    {
                        VP_ModeCvert1 Cvert1 = Cvert1_Ele as VP_ModeCvert1;

                        if (Dev1.m_Pipe1.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(Cvert1.m_Pipe1);
                        }

                        GetPipesWithoutLength(Dev1.m_Pipe1.m_NextDev, ltPipes);
                        // In Series mode the onward pipe is collected and the chain is followed.
                        // If the chain ends at an XDev, that pipe is taken out again after the
                        // recursion.
                        if (Dev1.m_ModeCvertType == ModeCvertType.Series)
                        {
                            if (Dev1.m_Pipe_Next.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert1.m_Pipe_Next);
                            }
                            GetPipesWithoutLength(Dev1.m_Pipe_Next.m_NextDev, ltPipes);

                            //如果是XDev的话 那么加配管不处理
                            if (Dev1.m_Pipe_Next.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert1.m_Pipe_Next);
                            }
                        }
                    }
                    break;
                case DevType.ModeCvert2:
                    ModeCvert2 Dev2 = Dev as ModeCvert2;
                    VP_BaseDevELe Cvert2_Ele = PipingCompoentFactory.GetVPEle(Dev2.m_GuidSelf);
                    if (Cvert2_Ele != null)
                    {
                        VP_ModeCvert2 Cvert2 = Cvert2_Ele as VP_ModeCvert2;
                        //是否是分歧管到IDU
                        if (Dev2.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            BranchCombined BranchC = Dev2.m_Pipe1.m_NextDev as BranchCombined;
                            if (BranchC.m_ToIDU.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert2.m_BranchC.m_PipeToIDU);
                            }
                        }
                        else
                        {
                            if (Dev2.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert2.m_Pipe1);
                            }
                            if (Dev2.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert2.m_Pipe2);
                            }
                        }

                        //是否是分歧管到XDev
                        if (Dev2.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            // The combined branch is walked as a device, and its own case carries
                            // the walk on through m_ToIDU.
                            GetPipesWithoutLength(Dev2.m_Pipe1.m_NextDev, ltPipes);
                        }
                        else
                        {
                            GetPipesWithoutLength(Dev2.m_Pipe1.m_NextDev, ltPipes);
                            GetPipesWithoutLength(Dev2.m_Pipe2.m_NextDev, ltPipes);
                        }

                        // The float cast avoids integer division. Example: 1 used of 2 splits
                        // gives 0.5, so pipes ending at an XDev are removed again; 1 of 4 gives
                        // 0.25 and they stay. A zero m_SplitCount gives Infinity (removed) or,
                        // with zero used, NaN (kept).
                        if ((float)Dev2.m_ModeConverter.m_MininumBranchUsed / (float)Dev2.m_ModeConverter.m_SplitCount >= 0.5)
                        {
                            //如果是XDev的话 那么加配管不处理
                            if (Dev2.m_Pipe1.m_NextDev is XDev)
                            {
                                // List.Remove returns false and changes nothing when this pipe was
                                // never added.
                                ltPipes.Remove(Cvert2.m_Pipe1);
                            }
                            if (Dev2.m_Pipe2.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert2.m_Pipe2);
                            }
                        }

                        if (Dev2.m_ModeCvertType == ModeCvertType.Series)
                        {
                            if (Dev2.m_Pipe_Next.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert2.m_Pipe_Next);
                            }
                            GetPipesWithoutLength(Dev2.m_Pipe_Next.m_NextDev, ltPipes);

                            //如果是XDev的话 那么加配管不处理
                            if (Dev2.m_Pipe_Next.m_NextDev is XDev)
                            {
                                // Unlike the outlet exclusions, this one does not depend on the
                                // used-branch ratio.
                                ltPipes.Remove(Cvert2.m_Pipe_Next);
                            }
                        }
                    }
                    break;
                case DevType.ModeCvert4:
                    ModeCvert4 Dev4 = Dev as ModeCvert4;
                    VP_BaseDevELe Cvert4_Ele = PipingCompoentFactory.GetVPEle(Dev4.m_GuidSelf);
                    if (Cvert4_Ele != null)
                    {
                        VP_ModeCvert4 Cvert4 = Cvert4_Ele as VP_ModeCvert4;
                        //是否是分歧管到IDU
                        if (Dev4.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            BranchCombined BranchC = Dev4.m_Pipe1.m_NextDev as BranchCombined;
                            if (BranchC.m_ToIDU.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert4.m_BranchC1.m_PipeToIDU);
                            }
                        }
                        else
                        {
                            if (Dev4.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert4.m_Pipe1);
                            }
                            if (Dev4.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert4.m_Pipe2);
                            }
                        }
                        if (Dev4.m_Pipe3.m_NextDev is BranchCombined)
                        {
                            BranchCombined BranchC = Dev4.m_Pipe3.m_NextDev as BranchCombined;
                            if (BranchC.m_ToIDU.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert4.m_BranchC2.m_PipeToIDU);
                            }
                        }
                        else
                        {
                            if (Dev4.m_Pipe3.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert4.m_Pipe3);
                            }

                            if (Dev4.m_Pipe4.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert4.m_Pipe4);
                            }
                        }

                        //是否是分歧管到XDev
                        if (Dev4.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            GetPipesWithoutLength(Dev4.m_Pipe1.m_NextDev, ltPipes);
                        }
                        else
                        {
                            GetPipesWithoutLength(Dev4.m_Pipe1.m_NextDev, ltPipes);
                            GetPipesWithoutLength(Dev4.m_Pipe2.m_NextDev, ltPipes);
                        }
                        if (Dev4.m_Pipe3.m_NextDev is BranchCombined)
                        {
                            GetPipesWithoutLength(Dev4.m_Pipe3.m_NextDev, ltPipes);
                        }
                        else
                        {
                            GetPipesWithoutLength(Dev4.m_Pipe3.m_NextDev, ltPipes);
                            GetPipesWithoutLength(Dev4.m_Pipe4.m_NextDev, ltPipes);
                        }

                        // The XDev exclusion is checked on all four outlets, including m_Pipe2 or
                        // m_Pipe4 of a pair served by a BranchCombined. Those pipes were never
                        // added, so removing them is a no-op.
                        if ((float)Dev4.m_ModeConverter.m_MininumBranchUsed / (float)Dev4.m_ModeConverter.m_SplitCount >= 0.5)
                        {
                            //如果是XDev的话 那么加配管不处理
                            if (Dev4.m_Pipe1.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert4.m_Pipe1);
                            }
                            if (Dev4.m_Pipe2.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert4.m_Pipe2);
                            }
                            if (Dev4.m_Pipe3.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert4.m_Pipe3);
                            }
                            if (Dev4.m_Pipe4.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert4.m_Pipe4);
                            }
                        }

                        if (Dev4.m_ModeCvertType == ModeCvertType.Series)
                        {
                            if (Dev4.m_Pipe_Next.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert4.m_Pipe_Next);
                            }
                            GetPipesWithoutLength(Dev4.m_Pipe_Next.m_NextDev, ltPipes);
                            //如果是XDev的话 那么加配管不处理
                            if (Dev4.m_Pipe_Next.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert4.m_Pipe_Next);
                            }
                        }
                    }
                    break;
                case DevType.ModeCvert8:
                    ModeCvert8 Dev8 = Dev as ModeCvert8;
                    VP_BaseDevELe Cvert8_Ele = PipingCompoentFactory.GetVPEle(Dev8.m_GuidSelf);
                    if (Cvert8_Ele != null)
                    {
                        VP_ModeCvert8 Cvert8 = Cvert8_Ele as VP_ModeCvert8;
                        //是否是分歧管到IDU
                        if (Dev8.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            BranchCombined BranchC = Dev8.m_Pipe1.m_NextDev as BranchCombined;
                            if (BranchC.m_ToIDU.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_BranchC1.m_PipeToIDU);
                            }
                        }
                        else
                        {
                            if (Dev8.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe1);
                            }

                            if (Dev8.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe2);
                            }
                        }
                        if (Dev8.m_Pipe3.m_NextDev is BranchCombined)
                        {
                            BranchCombined BranchC = Dev8.m_Pipe3.m_NextDev as BranchCombined;
                            if (BranchC.m_ToIDU.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_BranchC2.m_PipeToIDU);
                            }
                        }
                        else
                        {
                            if (Dev8.m_Pipe3.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe3);
                            }

                            if (Dev8.m_Pipe4.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe4);
                            }
                        }
                        if (Dev8.m_Pipe5.m_NextDev is BranchCombined)
                        {
                            BranchCombined BranchC = Dev8.m_Pipe5.m_NextDev as BranchCombined;
                            if (BranchC.m_ToIDU.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_BranchC3.m_PipeToIDU);
                            }
                        }
                        else
                        {
                            if (Dev8.m_Pipe5.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe5);
                            }

                            if (Dev8.m_Pipe6.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe6);
                            }
                        }
                        if (Dev8.m_Pipe7.m_NextDev is BranchCombined)
                        {
                            BranchCombined BranchC = Dev8.m_Pipe7.m_NextDev as BranchCombined;
                            if (BranchC.m_ToIDU.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_BranchC4.m_PipeToIDU);
                            }
                        }
                        else
                        {
                            if (Dev8.m_Pipe7.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe7);
                            }
                            if (Dev8.m_Pipe8.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe8);
                            }
                        }

                        //是否是分歧管到XDev
                        if (Dev8.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            GetPipesWithoutLength(Dev8.m_Pipe1.m_NextDev, ltPipes);
                        }
                        else
                        {
                            GetPipesWithoutLength(Dev8.m_Pipe1.m_NextDev, ltPipes);
                            GetPipesWithoutLength(Dev8.m_Pipe2.m_NextDev, ltPipes);
                        }
                        if (Dev8.m_Pipe3.m_NextDev is BranchCombined)
                        {
                            GetPipesWithoutLength(Dev8.m_Pipe3.m_NextDev, ltPipes);
                        }
                        else
                        {
                            GetPipesWithoutLength(Dev8.m_Pipe3.m_NextDev, ltPipes);
                            GetPipesWithoutLength(Dev8.m_Pipe4.m_NextDev, ltPipes);
                        }

                        if (Dev8.m_Pipe5.m_NextDev is BranchCombined)
                        {
                            GetPipesWithoutLength(Dev8.m_Pipe5.m_NextDev, ltPipes);
                        }
                        else
                        {
                            GetPipesWithoutLength(Dev8.m_Pipe5.m_NextDev, ltPipes);
                            GetPipesWithoutLength(Dev8.m_Pipe6.m_NextDev, ltPipes);
                        }
                        if (Dev8.m_Pipe7.m_NextDev is BranchCombined)
                        {
                            GetPipesWithoutLength(Dev8.m_Pipe7.m_NextDev, ltPipes);
                        }
                        else
                        {
                            GetPipesWithoutLength(Dev8.m_Pipe7.m_NextDev, ltPipes);
                            GetPipesWithoutLength(Dev8.m_Pipe8.m_NextDev, ltPipes);
                        }

                        if ((float)Dev8.m_ModeConverter.m_MininumBranchUsed / (float)Dev8.m_ModeConverter.m_SplitCount >= 0.5)
                        {
                            //如果是XDev的话 那么加配管不处理
                            if (Dev8.m_Pipe1.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert8.m_Pipe1);
                            }
                            if (Dev8.m_Pipe2.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert8.m_Pipe2);
                            }
                            if (Dev8.m_Pipe3.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert8.m_Pipe3);
                            }
                            if (Dev8.m_Pipe4.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert8.m_Pipe4);
                            }
                            if (Dev8.m_Pipe5.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert8.m_Pipe5);
                            }
                            if (Dev8.m_Pipe6.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert8.m_Pipe6);
                            }
                            if (Dev8.m_Pipe7.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert8.m_Pipe7);
                            }
                            if (Dev8.m_Pipe8.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert8.m_Pipe8);
                            }
                        }

                        if (Dev8.m_ModeCvertType == ModeCvertType.Series)
                        {
                            if (Dev8.m_Pipe_Next.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe_Next);
                            }
                            GetPipesWithoutLength(Dev8.m_Pipe_Next.m_NextDev, ltPipes);
                            //如果是XDev的话 那么加配管不处理
                            if (Dev8.m_Pipe_Next.m_NextDev is XDev)
                            {
                                ltPipes.Remove(Cvert8.m_Pipe_Next);
                            }
                        }
                    }
                    break;
                // T-branches, the main pipe, ODUs and XDevs add nothing. The outdoor walk
                // therefore collects only Y-branch pipes.
                case DevType.BranchT4:
                    break;
                case DevType.BranchT8:
                    break;
                case DevType.MainPipe:
                    break;
                case DevType.ODU:
                    break;
                case DevType.XDev:
                    break;
            }
            // Returns the list it was given. GetPipesWithoutLength(bool) ignores the return value
            // and relies on the list being filled in place.
            return ltPipes;
        }

        /// <summary>
        /// 获取长度为0的管路绘图对象集合
        /// </summary>
        /// <returns></returns>
        private List<VP_BasePipeEle> GetPipesWithoutLength(List<VP_BasePipeEle> ltPipes)
        {
            // The foreach casts every entry to P_IDU. Among them, only AHU kits are checked, and
            // only when connected upstream.
            foreach (P_IDU IDU in _HRPipingSys.m_IndoorPipingSys.m_obIDU)
            {
                switch (IDU.m_DevType)
                {
                    case DevType.AHUKIT:
                        P_AHUKIT idu = IDU as P_AHUKIT;
                        VP_BaseDevELe idu_Ele = PipingCompoentFactory.GetVPEle(idu.m_GuidSelf);
                        if (idu_Ele != null && idu.m_IsConnectUpstream)
                        {
                            VP_AHUKIT ahu = idu_Ele as VP_AHUKIT;
                            // The element's pipe object is checked for null because an AHU kit may
                            // have no drawn pipe even when the model pipe exists.
                            if (ahu.m_PipeLiquidToAHU != null && idu.m_PipeLiquidToAHU.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(ahu.m_PipeLiquidToAHU);
                            }
                            if (ahu.m_PipeGaseLowToAHU != null && idu.m_PipeGaseLowToAHU.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(ahu.m_PipeGaseLowToAHU);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            // Only Y-branches among the indoor branches are checked here.
            foreach (BaseBranch BD in _HRPipingSys.m_IndoorPipingSys.m_obBranch)
            {
                switch (BD.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY BYDev = BD as BranchY;
                        VP_BaseDevELe BY_Ele = PipingCompoentFactory.GetVPEle(BYDev.m_GuidSelf);
                        if (BY_Ele != null)
                        {
                            VP_BranchY BY = BY_Ele as VP_BranchY;
                            if (BYDev.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(BY.m_Pipe1);
                            }
                            if (BYDev.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(BY.m_Pipe2);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            // Every outlet pipe of each converter, plus m_Pipe_Next in Series mode, is checked.
            // There is no BranchCombined or XDev handling, unlike the tree walk.
            foreach (BaseModeCvert MD in _HRPipingSys.m_IndoorPipingSys.m_obModeCvert)
            {
                switch (MD.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 Dev1 = MD as ModeCvert1;
                        VP_BaseDevELe Cvert1_Ele = PipingCompoentFactory.GetVPEle(Dev1.m_GuidSelf);
                        if (Cvert1_Ele != null)
                        {
                            VP_ModeCvert1 Cvert1 = Cvert1_Ele as VP_ModeCvert1;

                            if (Dev1.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert1.m_Pipe1);
                            }

                            if (Dev1.m_ModeCvertType == ModeCvertType.Series)
                            {
                                if (Dev1.m_Pipe_Next.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(Cvert1.m_Pipe_Next);
                                }
                            }
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 Dev2 = MD as ModeCvert2;
                        VP_BaseDevELe Cvert2_Ele = PipingCompoentFactory.GetVPEle(Dev2.m_GuidSelf);
                        if (Cvert2_Ele != null)
                        {
                            VP_ModeCvert2 Cvert2 = Cvert2_Ele as VP_ModeCvert2;
                            if (Dev2.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert2.m_Pipe1);
                            }
                            if (Dev2.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert2.m_Pipe2);
                            }

                            if (Dev2.m_ModeCvertType == ModeCvertType.Series)
                            {
                                if (Dev2.m_Pipe_Next.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(Cvert2.m_Pipe_Next);
                                }
                            }
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 Dev4 = MD as ModeCvert4;
                        VP_BaseDevELe Cvert4_Ele = PipingCompoentFactory.GetVPEle(Dev4.m_GuidSelf);
                        if (Cvert4_Ele != null)
                        {
                            VP_ModeCvert4 Cvert4 = Cvert4_Ele as VP_ModeCvert4;
                            if (Dev4.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert4.m_Pipe1);
                            }
                            if (Dev4.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert4.m_Pipe2);
                            }
                            if (Dev4.m_Pipe3.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert4.m_Pipe3);
                            }
                            if (Dev4.m_Pipe4.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert4.m_Pipe4);
                            }

                            if (Dev4.m_ModeCvertType == ModeCvertType.Series)
                            {
                                if (Dev4.m_Pipe_Next.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(Cvert4.m_Pipe_Next);
                                }
                            }
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 Dev8 = MD as ModeCvert8;
                        VP_BaseDevELe Cvert8_Ele = PipingCompoentFactory.GetVPEle(Dev8.m_GuidSelf);
                        if (Cvert8_Ele != null)
                        {
                            VP_ModeCvert8 Cvert8 = Cvert8_Ele as VP_ModeCvert8;
                            if (Dev8.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe1);
                            }
                            if (Dev8.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe2);
                            }
                            if (Dev8.m_Pipe3.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe3);
                            }
                            if (Dev8.m_Pipe4.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe4);
                            }
                            if (Dev8.m_Pipe5.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe5);
                            }
                            if (Dev8.m_Pipe6.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe6);
                            }
                            if (Dev8.m_Pipe7.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe7);
                            }
                            if (Dev8.m_Pipe8.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(Cvert8.m_Pipe8);
                            }

                            if (Dev8.m_ModeCvertType == ModeCvertType.Series)
                            {
                                if (Dev8.m_Pipe_Next.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(Cvert8.m_Pipe_Next);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            //室外机
            foreach (BranchY BD in _HRPipingSys.m_OutdoorPipingSys.m_obBranch)
            {
                // The enclosing foreach casts each outdoor branch to BranchY, so that list is
                // expected to hold only BranchY instances.
                switch (BD.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY BYDev = BD;
                        VP_BaseDevELe BY_Ele = PipingCompoentFactory.GetVPEle(BYDev.m_GuidSelf);
                        if (BY_Ele != null)
                        {
                            VP_BranchY BY = BY_Ele as VP_BranchY;
                            if (BYDev.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(BY.m_Pipe1);
                            }
                            if (BYDev.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(BY.m_Pipe2);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return ltPipes;
        }


        /// <summary>
        /// 管路添加图案到模拟区事件处理程序
        /// </summary>
        public override void PipingCommHandler()
        {
            // Delegates to the model; no view state changes here.
            this._HRPipingSys.PipingCommHandler();
        }

        /// <summary>
        /// 制冷剂安全性验证
        /// </summary>
        public override bool CheckSafetyOfRefrigerant()
        {
            // The result comes from the model alone.
            return this._HRPipingSys.CheckSafetyOfRefrigerant();
        }

        /// <summary>
        /// 刷新管路界面显示
        /// 建议修改界面上下值的时候进行管路界面重新显示处理
        /// </summary>
        public override void Refresh()
        {
            // Full rebuild of the outdoor, indoor and waiting collections.
            this.UpdatePipingGroup();
        }

        /// <summary>
        /// 刷新管路室内机界面显示
        /// </summary>
        public override void RefreshIDU()
        {
            // Incremental: existing groups stay, and only uncovered roots and unplaced units are
            // added.
            this.UpdateIdrPipingGroup();
        }

        /// <summary>
        /// 改变模式转换器下室内机的标示点位置
        /// </summary>
        /// <param name="Cvert"></param>
        private void ChangeIdrUnitMarksPosition(BaseModeCvert Cvert)
        {
            // Acts only when the next devices on all outlets sit on the same row (equal Y).
            // Example: four units at Y = 10 all get mark position 0, but if one sits at Y = 11,
            // none changes. Each outlet must have a next device, since every position is read.
            // Other converter types are ignored.
            if (Cvert is ModeCvert4)
            {
                ModeCvert4 CVET = (Cvert as ModeCvert4);
                if (CVET.m_Pipe1.m_NextDev.m_ReferPoisiton.Y == CVET.m_Pipe2.m_NextDev.m_ReferPoisiton.Y &&
                    CVET.m_Pipe1.m_NextDev.m_ReferPoisiton.Y == CVET.m_Pipe3.m_NextDev.m_ReferPoisiton.Y &&
                    CVET.m_Pipe1.m_NextDev.m_ReferPoisiton.Y == CVET.m_Pipe4.m_NextDev.m_ReferPoisiton.Y)
                {
                    // Only P_IDU devices are touched. The element may be a VP_IDU or a VP_AHUKIT;
                    // anything else, or a missing element, is skipped.
                    if (CVET.m_Pipe1.m_NextDev is P_IDU)
                    {
                        var Ele = PipingCompoentFactory.GetVPEle(CVET.m_Pipe1.m_NextDev.m_GuidSelf);
                        var IDU = Ele as VP_IDU;
                        if (IDU != null)
                        {
                            IDU.ChangeUnitMarksPosition(0);
                        }
                        else
                        {
                            var AHUKit = Ele as VP_AHUKIT;
                            if (AHUKit != null)
                            {
                                AHUKit.ChangeUnitMarksPosition(0);
                            }
                        }
                    }
                    if (CVET.m_Pipe2.m_NextDev is P_IDU)
                    {
                        var Ele = PipingCompoentFactory.GetVPEle(CVET.m_Pipe2.m_NextDev.m_GuidSelf);
                        var IDU = Ele as VP_IDU;
                        if (IDU != null)
                        {
                            IDU.ChangeUnitMarksPosition(0);
                        }
                        else
                        {
                            var AHUKit = Ele as VP_AHUKIT;
                            if (AHUKit != null)
                            {
                                AHUKit.ChangeUnitMarksPosition(0);
                            }
                        }
                    }
                    if (CVET.m_Pipe3.m_NextDev is P_IDU)
                    {
                        var Ele = PipingCompoentFactory.GetVPEle(CVET.m_Pipe3.m_NextDev.m_GuidSelf);
                        var IDU = Ele as VP_IDU;
                        if (IDU != null)
                        {
                            IDU.ChangeUnitMarksPosition(0);
                        }
                        else
                        {
                            var AHUKit = Ele as VP_AHUKIT;
                            if (AHUKit != null)
                            {
                                AHUKit.ChangeUnitMarksPosition(0);
                            }
                        }
                    }
                    if (CVET.m_Pipe4.m_NextDev is P_IDU)
                    {
                        var Ele = PipingCompoentFactory.GetVPEle(CVET.m_Pipe4.m_NextDev.m_GuidSelf);
                        var IDU = Ele as VP_IDU;
                        if (IDU != null)
                        {
                            IDU.ChangeUnitMarksPosition(0);
                        }
                        else
                        {
                            var AHUKit = Ele as VP_AHUKIT;
                            if (AHUKit != null)
                            {
                                AHUKit.ChangeUnitMarksPosition(0);
                            }
                        }
                    }
                }
            }
            else if (Cvert is ModeCvert8)
            {
                // Same rule as for ModeCvert4, with eight outlets all required to share one Y
                // before any mark moves.
                ModeCvert8 CVET = (Cvert as ModeCvert8);
                if (CVET.m_Pipe1.m_NextDev.m_ReferPoisiton.Y == CVET.m_Pipe2.m_NextDev.m_ReferPoisiton.Y &&
                    CVET.m_Pipe1.m_NextDev.m_ReferPoisiton.Y == CVET.m_Pipe3.m_NextDev.m_ReferPoisiton.Y &&
                    CVET.m_Pipe1.m_NextDev.m_ReferPoisiton.Y == CVET.m_Pipe4.m_NextDev.m_ReferPoisiton.Y &&
                    CVET.m_Pipe1.m_NextDev.m_ReferPoisiton.Y == CVET.m_Pipe5.m_NextDev.m_ReferPoisiton.Y &&
                    CVET.m_Pipe1.m_NextDev.m_ReferPoisiton.Y == CVET.m_Pipe6.m_NextDev.m_ReferPoisiton.Y &&
                    CVET.m_Pipe1.m_NextDev.m_ReferPoisiton.Y == CVET.m_Pipe7.m_NextDev.m_ReferPoisiton.Y &&
                    CVET.m_Pipe1.m_NextDev.m_ReferPoisiton.Y == CVET.m_Pipe8.m_NextDev.m_ReferPoisiton.Y)
                {
                    if (CVET.m_Pipe1.m_NextDev is P_IDU)
                    {
                        var Ele = PipingCompoentFactory.GetVPEle(CVET.m_Pipe1.m_NextDev.m_GuidSelf);
                        var IDU = Ele as VP_IDU;
                        if (IDU != null)
                        {
                            IDU.ChangeUnitMarksPosition(0);
                        }
                        else
                        {
                            var AHUKit = Ele as VP_AHUKIT;
                            if (AHUKit != null)
                            {
                                AHUKit.ChangeUnitMarksPosition(0);
                            }
                        }
                    }
                    if (CVET.m_Pipe2.m_NextDev is P_IDU)
                    {
                        var Ele = PipingCompoentFactory.GetVPEle(CVET.m_Pipe2.m_NextDev.m_GuidSelf);
                        var IDU = Ele as VP_IDU;
                        if (IDU != null)
                        {
                            IDU.ChangeUnitMarksPosition(0);
                        }
                        else
                        {
                            var AHUKit = Ele as VP_AHUKIT;
                            if (AHUKit != null)
                            {
                                AHUKit.ChangeUnitMarksPosition(0);
                            }
                        }
                    }
                    if (CVET.m_Pipe3.m_NextDev is P_IDU)
                    {
                        var Ele = PipingCompoentFactory.GetVPEle(CVET.m_Pipe3.m_NextDev.m_GuidSelf);
                        var IDU = Ele as VP_IDU;
                        if (IDU != null)
                        {
                            IDU.ChangeUnitMarksPosition(0);
                        }
                        else
                        {
                            var AHUKit = Ele as VP_AHUKIT;
                            if (AHUKit != null)
                            {
                                AHUKit.ChangeUnitMarksPosition(0);
                            }
                        }
                    }
                    if (CVET.m_Pipe4.m_NextDev is P_IDU)
                    {
                        var Ele = PipingCompoentFactory.GetVPEle(CVET.m_Pipe4.m_NextDev.m_GuidSelf);
                        var IDU = Ele as VP_IDU;
                        if (IDU != null)
                        {
                            IDU.ChangeUnitMarksPosition(0);
                        }
                        else
                        {
                            var AHUKit = Ele as VP_AHUKIT;
                            if (AHUKit != null)
                            {
                                AHUKit.ChangeUnitMarksPosition(0);
                            }
                        }
                    }
                    if (CVET.m_Pipe5.m_NextDev is P_IDU)
                    {
                        var Ele = PipingCompoentFactory.GetVPEle(CVET.m_Pipe5.m_NextDev.m_GuidSelf);
                        var IDU = Ele as VP_IDU;
                        if (IDU != null)
                        {
                            IDU.ChangeUnitMarksPosition(0);
                        }
                        else
                        {
                            var AHUKit = Ele as VP_AHUKIT;
                            if (AHUKit != null)
                            {
                                AHUKit.ChangeUnitMarksPosition(0);
                            }
                        }
                    }
                    if (CVET.m_Pipe6.m_NextDev is P_IDU)
                    {
                        var Ele = PipingCompoentFactory.GetVPEle(CVET.m_Pipe6.m_NextDev.m_GuidSelf);
                        var IDU = Ele as VP_IDU;
                        if (IDU != null)
                        {
                            IDU.ChangeUnitMarksPosition(0);
                        }
                        else
                        {
                            var AHUKit = Ele as VP_AHUKIT;
                            if (AHUKit != null)
                            {
                                AHUKit.ChangeUnitMarksPosition(0);
                            }
                        }
                    }
                    if (CVET.m_Pipe7.m_NextDev is P_IDU)
                    {
                        var Ele = PipingCompoentFactory.GetVPEle(CVET.m_Pipe7.m_NextDev.m_GuidSelf);
                        var IDU = Ele as VP_IDU;
                        if (IDU != null)
                        {
                            IDU.ChangeUnitMarksPosition(0);
                        }
                        else
                        {
                            var AHUKit = Ele as VP_AHUKIT;
                            if (AHUKit != null)
                            {
                                AHUKit.ChangeUnitMarksPosition(0);
                            }
                        }
                    }
                    if (CVET.m_Pipe8.m_NextDev is P_IDU)
                    {
                        var Ele = PipingCompoentFactory.GetVPEle(CVET.m_Pipe8.m_NextDev.m_GuidSelf);
                        var IDU = Ele as VP_IDU;
                        if (IDU != null)
                        {
                            IDU.ChangeUnitMarksPosition(0);
                        }
                        else
                        {
                            var AHUKit = Ele as VP_AHUKIT;
                            if (AHUKit != null)
                            {
                                AHUKit.ChangeUnitMarksPosition(0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取当前管路系统的设备类型
        /// </summary>
        /// <returns></returns>
        public override ODUType GetSystemODUType()
        {
            // Read straight from the outdoor system's ODU, with no fallback if it is missing.
            return this._HRPipingSys.m_OutdoorPipingSys.m_SysODU.m_ODUType;
        }
        #endregion
    }
}
