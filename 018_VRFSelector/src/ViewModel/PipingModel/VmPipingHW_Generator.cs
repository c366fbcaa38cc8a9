/*
 * Keeps the canvas-side piping groups of a hot-water generator piping system in step with the
 * model held in _HWPipingSys. Construction captures the UI dispatcher, builds the groups from the
 * model, subscribes to the model's property, IDU-collection and tip-collection events, and
 * registers a Y-branch connector. Groups are built by recursive, children-first walks over device
 * trees, so the element for a group's starting device is added last and becomes the group root.
 * The event handlers and the editing operations (placing IDUs, adding branches, replacing and
 * deleting devices) first change the model or react to it, then add, remove or rebuild groups, and
 * many end with PipingCommHandler to refresh the display information.
 */
using System;
using System.Linq;
using System.Windows;
using VRFModel.Enum;
using VRFProject.Piping;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFSelector.View.PipingCompoent;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.ViewModel.Model.PipingModel;

namespace VRFSelector.ViewModel.PipingModel
{
    /// <summary>
    /// The waiting IDUs, indoor and outdoor groups, connector palette, tips and main pipe
    /// collections are inherited from BaseVmPiping; this class only fills and prunes them from the
    /// model in _HWPipingSys.
    /// </summary>
    [Serializable]
    public class VmPipingHW_Generator : BaseVmPiping
    {
        #region Fields
        /// <summary>
        /// 热水管道系统
        /// </summary>
        private HeatWater_GeneratorPipingSys _HWPipingSys;

        /// <summary>
        /// Captured once at construction so that model events raised on any thread can be run on
        /// the UI thread with a synchronous Invoke, because the handlers modify collections that
        /// the view reads.
        /// </summary>
        System.Windows.Threading.Dispatcher CurrDispatcher;
        #endregion Fields

        #region constructor

        /// <summary>
        /// The piping system is stored before Init runs because every step of Init reads from it.
        /// </summary>
        public VmPipingHW_Generator(HeatWater_GeneratorPipingSys HWPipingSys)
        {
            // Reads the dispatcher of the running WPF application; if Application.Current is null
            // this throws a NullReferenceException.
            CurrDispatcher = System.Windows.Application.Current.Dispatcher;
            _HWPipingSys = HWPipingSys;

            // Init builds the groups before subscribing to model events, so devices that already
            // exist are picked up by the initial scan rather than by the collection-changed
            // handlers.
            Init();
        }

        /// <summary>
        /// 初始
        /// </summary>
        private void Init()
        {
            // Exceptions inside this call are logged and swallowed, so Init still goes on to
            // subscribe and add the connector even if group building fails part way.
            InitPipingGroup();

            //系统参考点的属性变化事件
            _HWPipingSys.PropertyChanged += _HWPipingSys_PropertyChanged;
            //注册系统室内机IDU集合的集合改变事件
            _HWPipingSys.m_IndoorPipingSys.m_obIDU.CollectionChanged += m_obIDU_CollectionChanged;
            //提示管理员集合变化事件
            _HWPipingSys.m_Mes.m_Tips.CollectionChanged += m_Tips_CollectionChanged;

            // The component name and image tip are stored as numeric string keys and passed on
            // unchanged. Only the Y branch is registered here, although AddConnComponent also
            // accepts the T4 and T8 branch types.
            ConnComponent branchYComponent = new ConnComponent()
            {
                m_strImgName = "Branch-Y"
                   ,
                m_ComponentName = "30004"
                ,
                m_Type = PipingCompoentType.BranchY,
                m_ImgTip = "30018"
            };
            // Adds the Y-branch entry to the connector palette that the view offers when the user
            // places a branch.
            m_obConnComponent.Add(branchYComponent);

            // Computes display information only after the groups exist, so it covers the groups
            // built from the initial scan.
            PipingCommHandler();
        }

        /// <summary>
        /// 热水管道系统参考点变化事件，当为显示自动或显示虚拟管道的时候这时调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _HWPipingSys_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Invoke blocks the thread that raised the event until the rebuild has finished on the
            // UI thread.
            CurrDispatcher.Invoke(new Action(() =>
            {
                // Only the PropertyName value m_OutdoorPipingSys is handled; changes to any other
                // property name are ignored.
                switch (e.PropertyName)
                {
                    // When the outdoor system is replaced, every group is rebuilt from scratch,
                    // because the outdoor group and the main pipe group both hang from it.
                    case "m_OutdoorPipingSys":
                        UpdatePipingGroup();
                        // Piping names are assigned after the rebuild, so they are computed on the
                        // newly built groups.
                        _HWPipingSys.PipingNamed();
                        break;
                }
            }));
        }

        /// <summary>
        ///  系统中包含室内机ＩＤＵ集合变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_obIDU_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Runs on the UI thread because it changes the waiting list and the group collection.
            CurrDispatcher.Invoke(new Action(() =>
            {
                switch (e.Action)
                {
                    // New IDUs always go to the waiting list, whatever their position; they get a
                    // group only when they are placed through AddIDUToCanvas or found by a later
                    // rebuild. Items that are not P_IDU are skipped.
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Add: //增加
                        foreach (var item in e.NewItems)
                        {
                            if (item is P_IDU)
                            {
                                P_IDU IDUItem = item as P_IDU;
                                m_obWaitedIDU.Add(IDUItem);
                            }
                        }
                        // Replace, Move and Reset actions are not handled by this switch and
                        // change nothing.
                        break;
                    // Removed IDUs are split into two cases: those still waiting are just dropped
                    // from the waiting list, and those already placed are collected so that their
                    // canvas elements can be deleted.
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Remove: //移除
                        {
                            // Collects the removed IDUs that were already placed on the canvas,
                            // meaning those not found in the waiting list.
                            System.Collections.Generic.List<P_IDU> lstRemoveIDU = new System.Collections.Generic.List<P_IDU>();
                            foreach (var item in e.OldItems)
                            {
                                if (item is P_IDU)
                                {
                                    P_IDU IDUItem = item as P_IDU;
                                    if (m_obWaitedIDU.Contains(IDUItem))
                                    {
                                        m_obWaitedIDU.Remove(IDUItem);
                                    }
                                    else
                                    {
                                        lstRemoveIDU.Add(IDUItem);
                                    }
                                }
                            }

                            // When every removed IDU was still waiting, there is nothing on the
                            // canvas to delete and no group is touched.
                            if (lstRemoveIDU.Count > 0)
                            {
                                // Groups the matching canvas elements by the ID of the group they
                                // belong to, which is the shape DelDev expects. For example, if
                                // removed IDU A sits in group G1 and removed IDU B in G2, the
                                // result is G1 mapped to A's element and G2 mapped to B's element.
                                System.Collections.Generic.Dictionary<Guid, System.Collections.Generic.List<VP_BaseDevELe>> dicDelEle = new System.Collections.Generic.Dictionary<Guid, System.Collections.Generic.List<VP_BaseDevELe>>();
                                //查找到该IDU对应那个FB的
                                foreach (var item in m_obInrPipingGroup)
                                {
                                    foreach (var Ele in item.m_EleColl)
                                    {
                                        // Matches canvas elements to removed IDUs by m_GuidSelf,
                                        // comparing each element's m_PipeDev with every IDU in the
                                        // list.
                                        if (lstRemoveIDU.Any(p => p.m_GuidSelf == Ele.m_PipeDev.m_GuidSelf))
                                        {
                                            if (dicDelEle.Keys.Contains(Ele.m_grpID))
                                            {
                                                var grpEles = dicDelEle[Ele.m_grpID];
                                                grpEles.Add(Ele);
                                                dicDelEle[Ele.m_grpID] = grpEles;
                                            }
                                            else
                                            {
                                                dicDelEle.Add(Ele.m_grpID, new System.Collections.Generic.List<VP_BaseDevELe> { Ele });
                                            }
                                        }
                                    }
                                }

                                // DelDev deletes each device from the model, drops each listed
                                // group as a whole, and then re-adds groups for any devices left
                                // without an upstream device.
                                DelDev(dicDelEle);
                            }
                        }
                        break;
                }
            }));
        }

        /// <summary>
        /// 更新管道组,保留搜索到的室内机，原来组的信息都清空，并重新添加
        /// </summary>
        private void UpdatePipingGroup()
        {
            // Full rebuild: all indoor and outdoor groups and the waiting list are cleared, so
            // existing group IDs are lost and new groups are created.
            m_obOdrPipingGroup.Clear();
            m_obInrPipingGroup.Clear();
            m_obWaitedIDU.Clear();
            // IDUs whose position is still unset are put back on the waiting list by this scan.
            InitPipingGroup();
        }

        /// <summary>
        /// 初始化管道组，主要用于第一次初始化时
        /// </summary>
        private void InitPipingGroup()
        {
            try
            {
                // Every IDU is classified by position: an IDU with an unset position waits, and a
                // placed IDU becomes a group root only if nothing is upstream of it.
                foreach (P_IDU item in _HWPipingSys.m_IndoorPipingSys.m_obIDU)
                {
                    // An unset position is held as NaN in either coordinate, and such IDUs have
                    // not yet been placed on the canvas.
                    if (double.IsNaN(item.m_ReferPoisiton.X) || double.IsNaN(item.m_ReferPoisiton.Y))
                    {
                        m_obWaitedIDU.Add(item);
                    }
                    else
                    {
                        // Placed IDUs with an upstream device are not given a group of their own;
                        // they are reached by the recursive walk from the branch above them.
                        if (item.m_UpstreamDev == null)
                        {
                            m_obInrPipingGroup.Add(CreateIdrPipingGroup(item));
                        }
                    }
                }
                // The same rule applies to branches: only branches with no upstream device become
                // group roots, and the branches below them are drawn inside those groups.
                foreach (BaseBranch item in _HWPipingSys.m_IndoorPipingSys.m_obBranch)
                {
                    if (item.m_UpstreamDev == null)
                    {
                        m_obInrPipingGroup.Add(CreateIdrPipingGroup(item));
                    }
                }
                // The outdoor side is drawn as a single group, starting from the device upstream
                // of the main pipe.
                PipingGroup RootGrp = CreateOdrPipingGroup(_HWPipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev);
                m_obOdrPipingGroup.Add(RootGrp);

                // Adds the indoor group that starts at the device after the main pipe, and creates
                // the main pipe element.
                InitMainPing();
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining steps, but groups already added stay in place;
                // the error is logged as fatal and is not rethrown.
                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Fatal, ex);
            }
        }

        private void m_Tips_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Mirrors the model's tip collection into the view model's m_Tips on the UI thread.
            CurrDispatcher.Invoke(new Action(() =>
            {
                switch (e.Action)
                {
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                        foreach (var item in e.NewItems)
                        {
                            if (item is VRFModel.Common.Tip)
                            {
                                VRFModel.Common.Tip obTip = item as VRFModel.Common.Tip;
                                m_Tips.Add(obTip);
                            }
                        }
                        break;
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                        foreach (var item in e.OldItems)
                        {
                            if (item is VRFModel.Common.Tip)
                            {
                                VRFModel.Common.Tip obTip = item as VRFModel.Common.Tip;
                                m_Tips.Remove(obTip);
                            }
                        }
                        break;
                    // Reset clears the mirrored tips as a whole; Replace and Move actions are not
                    // handled and change nothing.
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                        m_Tips.Clear();
                        break;
                }
            }));
        }

        /// <summary>
        /// 创建室内机侧管道组
        /// </summary>
        /// <param name="Dev"></param>
        /// <returns></returns>
        private PipingGroup CreateIdrPipingGroup(BaseConnDev Dev)
        {
            // Every element in the group is placed relative to Dev's own reference position, which
            // acts as the root reference point for the whole tree.
            PipingGroup grp = new PipingGroup();
            InitIdrPipingGroup(grp, Dev, Dev.m_ReferPoisiton);
            // Because the walk adds children before their parent, the last element created belongs
            // to Dev and becomes the root. If no element was created at all, Count - 1 is -1 and
            // the indexer throws.
            grp.m_Root = grp.m_EleColl[grp.m_EleColl.Count - 1];

            // Only indoor groups have InitRegion called on them; CreateOdrPipingGroup skips this
            // step.
            grp.InitRegion();

            return grp;
        }

        /// <summary>
        /// 初始室内机侧分支组
        /// </summary>
        /// <param name="Dev"></param>
        private void InitIdrPipingGroup(PipingGroup grp, BaseConnDev Dev, Point RootReferPt)
        {
            // Walks the device tree depth first and adds the element for Dev after those of all
            // devices below it. For example, a Y branch with IDU1 and IDU2 yields the order IDU1,
            // IDU2, Y. Device types not listed in the switch add nothing, and the walk stops at
            // them.
            VP_BaseDevELe Ele = null;
            switch (Dev.m_DevType)
            {
                case DevType.XDev:
                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.XDev, Dev, RootReferPt);
                    // The factory can return null, in which case the device is left off the canvas
                    // but the walk goes on.
                    if (Ele != null)
                    {
                        var item = (Ele as VP_XEle);
                        // Every element is tagged with the group's ID, which is how DelDev and the
                        // removal methods later find the group that an element belongs to.
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;
                case DevType.IDU:
                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.IDU, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_IDU);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;
                case DevType.AHUKIT:
                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.AHUKIT, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_AHUKIT);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;
                case DevType.BranchY:
                // A BranchA device is read as a BranchY and drawn with the Y-branch component.
                case DevType.BranchA:
                    var by = Dev as BranchY;

                    //分支Y的
                    InitIdrPipingGroup(grp, by.m_Pipe1.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, by.m_Pipe2.m_NextDev, RootReferPt);

                    // The branch element itself is created after both of its subtrees, so it ends
                    // up last in the group.
                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchY, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_BranchY);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;

                case DevType.BranchT4:
                    var BranchT4 = Dev as BranchT4;

                    InitIdrPipingGroup(grp, BranchT4.m_Pipe1.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BranchT4.m_Pipe2.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BranchT4.m_Pipe3.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BranchT4.m_Pipe4.m_NextDev, RootReferPt);

                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchT4, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_BranchT4);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;

                case DevType.BranchT8:
                    var BranchT8 = Dev as BranchT8;

                    InitIdrPipingGroup(grp, BranchT8.m_Pipe1.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BranchT8.m_Pipe2.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BranchT8.m_Pipe3.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BranchT8.m_Pipe4.m_NextDev, RootReferPt);

                    InitIdrPipingGroup(grp, BranchT8.m_Pipe5.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BranchT8.m_Pipe6.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BranchT8.m_Pipe7.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BranchT8.m_Pipe8.m_NextDev, RootReferPt);

                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchT8, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_BranchT8);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;
                // Only the two outlets that lead to generators are followed; the pipe that leads
                // to the outdoor unit is not walked.
                case DevType.GeneratorBranch:
                    var BranchGenerator = Dev as BranchGenerator;
                    InitIdrPipingGroup(grp, BranchGenerator.m_ToGenerator1.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BranchGenerator.m_ToGenerator2.m_NextDev, RootReferPt);

                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.GeneratorBranch, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_GeneratorBranch);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;
                case DevType.Generator:
                    var Generator = Dev as P_Generator;
                    // From a generator, only the water pipe is followed further downstream.
                    InitIdrPipingGroup(grp, Generator.m_WaterPipe.m_NextDev, RootReferPt);

                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.Generator, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_Generator);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;
                case DevType.SanTong:
                    var SanTong = Dev as SanTong;
                    InitIdrPipingGroup(grp, SanTong.m_WaterPipe1.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, SanTong.m_WaterPipe2.m_NextDev, RootReferPt);
                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.SanTong, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_SanTong);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;
                // A water tank is a leaf, and the walk stops here.
                case DevType.WaterTank:
                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.WaterTank, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_WaterTank);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;
                case DevType.HeatingRoom:
                    // A heating room device is drawn with the floor-heating canvas component.
                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.FloorHeating, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_FloorHeating);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;
            }
        }

        /// <summary>
        /// 创建室外机侧管道组
        /// </summary>
        /// <param name="Dev"></param>
        /// <returns></returns>
        private PipingGroup CreateOdrPipingGroup(BaseConnDev Dev)
        {
            PipingGroup grp = new PipingGroup();
            // Uses the same children-first walk as the indoor side, so the last element is again
            // the root.
            InitOdrPipingGroup(grp, Dev, Dev.m_ReferPoisiton);
            grp.m_Root = grp.m_EleColl[grp.m_EleColl.Count - 1];

            return grp;
        }

        /// <summary>
        /// 初始室外机侧管道组
        /// </summary>
        /// <param name="Dev"></param>
        private void InitOdrPipingGroup(PipingGroup grp, BaseConnDev Dev, Point RootReferPt)
        {
            // Only placeholder, outdoor-unit and Y-branch devices are drawn on the outdoor side;
            // any other device type ends the walk without adding an element.
            VP_BaseDevELe Ele = null;
            switch (Dev.m_DevType)
            {
                case DevType.XDev:
                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.XDev, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_XEle);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;
                case DevType.ODU:
                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ODU, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_ODU);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;
                case DevType.BranchY:
                    var by = Dev as BranchY;

                    //分支Y的
                    InitOdrPipingGroup(grp, by.m_Pipe1.m_NextDev, RootReferPt);
                    InitOdrPipingGroup(grp, by.m_Pipe2.m_NextDev, RootReferPt);

                    // Outdoor Y branches use the BranchY_Odr component type, which is different
                    // from the indoor Y branch, but they are still read as VP_BranchY.
                    Ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchY_Odr, Dev, RootReferPt);
                    if (Ele != null)
                    {
                        var item = (Ele as VP_BranchY);
                        item.m_grpID = grp.m_grpID;
                        grp.m_EleColl.Add(item);
                    }
                    break;
            }
        }

        /// <summary>
        /// 移除室内机侧系统管道
        /// </summary>
        /// <param name="ID"></param>
        public override void RemoveIdrPipingGroup(Guid ID)
        {
            // Looks the group up by its ID; if no group matches, nothing happens.
            var matchItem = m_obInrPipingGroup.FirstOrDefault(item => item.m_grpID == ID);
            if (matchItem != null)
            {
                m_obInrPipingGroup.Remove(matchItem);
            }
        }

        /// <summary>
        /// 移除室内机侧管道组
        /// </summary>
        /// <param name="grp"></param>
        public override void RemoveIdrPipingGroup(PipingGroup grp)
        {
            // Removes the group by reference; removing a group that is not in the collection does
            // nothing.
            m_obInrPipingGroup.Remove(grp);
        }

        /// <summary>
        /// 移除室外机侧管道组
        /// </summary>
        /// <param name="ID"></param>
        public override void RemoveOdrPipingGroup(Guid ID)
        {
            // Looks the group up by its ID; if no group matches, nothing happens.
            var matchItem = m_obOdrPipingGroup.FirstOrDefault(item => item.m_grpID == ID);
            if (matchItem != null)
            {
                m_obOdrPipingGroup.Remove(matchItem);
            }
        }

        /// <summary>
        /// 移除室外机侧管道组
        /// </summary>
        /// <param name="grp"></param>
        public override void RemoveOdrPipingGroup(PipingGroup grp)
        {
            m_obOdrPipingGroup.Remove(grp);
        }


        #region 	更新

        /// <summary>
        /// 需要更新室内机侧管道时
        /// </summary>
        public override void UpdateIdrPipingGroup()
        {
            //要保留原来组的信息

            System.Collections.Generic.List<BaseConnDev> WaitCpList = new System.Collections.Generic.List<BaseConnDev>();
            // Incremental update: existing groups and their IDs are kept. The same classification
            // as InitPipingGroup is used, but the results go into temporary lists so they can be
            // compared with what is already on the canvas.
            System.Collections.Generic.List<P_IDU> WaitId = new System.Collections.Generic.List<P_IDU>();
            foreach (P_IDU item in _HWPipingSys.m_IndoorPipingSys.m_obIDU)
            {
                if (double.IsNaN(item.m_ReferPoisiton.X) || double.IsNaN(item.m_ReferPoisiton.Y))
                {
                    WaitId.Add(item);
                }
                else
                {
                    if (item.m_UpstreamDev == null)
                    {
                        WaitCpList.Add(item);
                    }
                }
            }

            foreach (BaseBranch item in _HWPipingSys.m_IndoorPipingSys.m_obBranch)
            {
                if (item.m_UpstreamDev == null)
                {
                    WaitCpList.Add(item);
                }
            }

            //主管道是否已被添加
            bool HasAddMainPipe = m_obInrPipingGroup.Any(grp => grp.m_Root.m_PipeDev.m_DevType == DevType.BranchA);
            if (!HasAddMainPipe) //主管道未添加才添加
            {
                // InitMainPing does not check for an existing main group itself, so this check
                // stops the main group from being added twice when the method runs again.
                InitMainPing();
            }

            //更新已有的，移除原来不存在的，添加新增的
            var WaitedID = WaitCpList.Where(Dev => !m_obInrPipingGroup.Any(grp => grp.m_Root.m_PipeDev.m_GuidSelf == Dev.m_GuidSelf));
            foreach (var item in WaitedID)
            {
                var waited = CreateIdrPipingGroup(item);
                m_obInrPipingGroup.Add(waited);
            }

            //开始非管道组内的室内机
            var waitedIDU = WaitId.Where(Dev => !m_obWaitedIDU.Any(IDU => IDU.m_GuidSelf == Dev.m_GuidSelf));
            foreach (var item in waitedIDU)
            {
                m_obWaitedIDU.Add(item);
            }
        }

        /// <summary>
        /// 初始化主管道
        /// </summary>
        public void InitMainPing()
        {
            // The main group starts at the device after the main pipe, not at the main pipe
            // itself. The main pipe is represented separately by m_MainPipe.
            PipingGroup MainGrp = CreateIdrPipingGroup(_HWPipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev);
            m_obInrPipingGroup.Add(MainGrp);

            // Replaces any previous main pipe element. GetPipesWithoutLength reads m_MainPipe, so
            // this must have run before that method is called.
            m_MainPipe = new VP_MainPipe(_HWPipingSys.m_OutdoorPipingSys.m_MainPipe);
        }

        #endregion 	更新

        #endregion constructor

        #region method

        /// <summary>
        /// 初始化系统的管道连接关系
        /// </summary>
        public override void InitConnection()
        {
            //重置管道组等
            m_obWaitedIDU.Clear();
            // The view collections are cleared first, so the rebuild below does not stack new
            // groups on top of the old ones.
            m_obInrPipingGroup.Clear();
            m_obOdrPipingGroup.Clear();

            //重置系统的连接关系
            _HWPipingSys.Reset();

            //初始化系统的连接关系
            _HWPipingSys.InitConnection();
            //根据系统的链接关系初始化管道界面
            InitPipingGroup();
            //处理管路显示信息
            PipingCommHandler();
        }

        /// <summary>
        /// 重置管道界面，连接关系和自动配管的管路默认位置都会保留，
        /// 调用这个函数前应该特先调用管道的< see cref="InitConnection"/>函数
        /// 用于在此基础上进行
        /// </summary>
        public override void Reset()
        {
            //重置管道组等
            m_obWaitedIDU.Clear();
            // Same sequence as InitConnection, except that _HWPipingSys.InitConnection is not
            // called, so the model's connections are not derived again.
            m_obInrPipingGroup.Clear();
            m_obOdrPipingGroup.Clear();

            _HWPipingSys.Reset();

            //根据系统的链接关系初始化管道界面
            InitPipingGroup();
            //处理管路显示信息
            PipingCommHandler();
        }

        /// <summary>
        /// 更新主管路位置
        /// </summary>
        public override void UpdateMainPipePosition()
        {
            // Delegates to the model; no group is rebuilt here.
            _HWPipingSys.UpdateMainPipePosition();
        }

        /// <summary>
        /// 将未指定位置或需重新指定位置的室内机IDU添加到画布中(将多个已选IDU在画布上先默认水平放置)
        /// </summary>
        /// <param name="pt">参考位置</param>
        /// <param name="ltIDU">已选中的室内机(还没有指定位置)</param>
        /// <param name="CanvasWidth">画布的宽度</param>
        /// <returns></returns>
        public override void AddIDUToCanvas(Point pt, System.Collections.Generic.List<P_IDU> ltIDU, double CanvasWidth)
        {
            // An empty list leaves the canvas and the waiting list unchanged.
            if (ltIDU.Count > 0)
            {
                // Snaps the drop point to the grid, so that every placed IDU is laid out from a
                // grid-aligned origin.
                Point ptGridRefer = View.ViewCommon.GridHelper.GetReferPosition(pt);

                //当前位置画布可横向放置IDU的数量
                int RowCount = Convert.ToInt32(CanvasWidth / 240) - 1;
                if (RowCount < 1)
                {
                    RowCount = 1;
                }

                for (int i = 0; i < ltIDU.Count; i++)
                {
                    // _rowItem is the position within a row and _columnItem is the row number.
                    // With three per row, i = 4 gives position 1 in row 1, so the IDU lands at (X
                    // + 2, Y + 1) in grid reference units.
                    int _rowItem = i % RowCount;
                    int _columnItem = i / RowCount;

                    P_IDU IDUItem = ltIDU[i];
                    IDUItem.m_ReferPoisiton = new Point(ptGridRefer.X + _rowItem * 2, ptGridRefer.Y + _columnItem * 1);
                    // Removing an IDU that is not in the waiting list has no effect, so IDUs being
                    // moved to a new position are handled the same way as newly placed ones.
                    m_obWaitedIDU.Remove(IDUItem); //从等待位置的室内机队列中移除

                    //同时创建新的管道组
                    PipingGroup newGrp = CreateIdrPipingGroup(IDUItem);
                    m_obInrPipingGroup.Add(newGrp);
                }
            }
        }

        /// <summary>
        /// 添加配管分支
        /// </summary>
        /// <param name="pt">位置</param>
        /// <param name="Component">分支类型</param>
        /// <param name="IsMetric"></param>
        public override BaseConnDev AddConnComponent(Point pt, ConnComponent Component, bool IsMetric = true)
        {
            // The new branch is placed at the grid-snapped point and added to the indoor model as
            // an empty branch.
            Point ptGrid = View.ViewCommon.GridHelper.GetReferPosition(pt);
            BaseConnDev Dev = null;
            // Only Y, T4 and T8 branches are handled; any other component type returns null
            // without changing the model or the canvas.
            switch (Component.m_Type)
            {
                case PipingCompoentType.BranchY:
                    Dev = _HWPipingSys.m_IndoorPipingSys.AddEmptyBranch(DevType.BranchY, ptGrid);
                    break;
                case PipingCompoentType.BranchT4:
                    Dev = _HWPipingSys.m_IndoorPipingSys.AddEmptyBranch(DevType.BranchT4, ptGrid);
                    break;
                case PipingCompoentType.BranchT8:
                    Dev = _HWPipingSys.m_IndoorPipingSys.AddEmptyBranch(DevType.BranchT8, ptGrid);
                    break;
            }

            // A new branch has no upstream device, so it is drawn as the root of its own new
            // group.
            if (Dev != null)
            {
                PipingGroup newGrp = CreateIdrPipingGroup(Dev);
                m_obInrPipingGroup.Add(newGrp);
            }
            return Dev;
        }

        /// <summary>
        /// 根据选择的分支器规格确定图片显示比例
        /// </summary>
        /// <param name="Dev"></param>
        public override void UpdateConnComponent(BaseConnDev Dev)
        {
        }

        /// <summary>
        /// 判断当前室内机能否替换目标位置的室内机
        /// </summary>
        /// <param name="xDev">替换的室内机</param>
        /// <param name="ReplacedDev">被替换的阿标位置</param>
        /// <returns></returns>
        public override bool IsXDevCanBeReplace(XDev xDev, BaseConnDev ReplacedDev)
        {
            // A device that hangs directly from the main pipe can never be replaced. A source
            // device under a BranchA is accepted without asking the model. Every other case is
            // decided by the indoor piping system.
            bool Canbe = true;
            if (ReplacedDev.m_UpstreamDev is P_MainPipe) //当前选中的是主管道
            {
                Canbe = false;
            }
            else
            {
                if (xDev.m_UpstreamDev != null && xDev.m_UpstreamDev.m_DevType == DevType.BranchA)
                {
                    Canbe = true;
                }
                else
                {
                    Canbe = _HWPipingSys.m_IndoorPipingSys.IsXDevCanBeReplace(xDev, ReplacedDev);
                }
            }
            return Canbe;
        }

        /// <summary>
        /// 判断当前室内机能够替换目标位置的室内机
        /// </summary>
        /// <param name="xEle">替换室内机的画布图素</param>
        /// <param name="ReplaceEle">被替换位置的画布图素</param>
        /// <returns></returns>
        public override bool ReplacedXDev(VP_XEle xEle, VP_BaseDevELe ReplaceEle)
        {
            // The dragged element's device is read as an XDev, and the element it was dropped on
            // supplies the target device.
            XDev replaceXDev = xEle.m_PipeDev as XDev;
            BaseConnDev ReplacedDev = ReplaceEle.m_PipeDev;
            if (IsXDevCanBeReplace(replaceXDev, ReplacedDev))
            {
                // When the source hangs from a BranchA, the target device is connected to the
                // BranchA instead, and the main group is rebuilt to show the change.
                if (replaceXDev.m_UpstreamDev != null && replaceXDev.m_UpstreamDev.m_DevType == DevType.BranchA) //是单个的替换
                {
                    _HWPipingSys.ConnIdrToBranchA(ReplacedDev);

                    //添加主管道到界面
                    InitMainPing();
                }
                else
                {
                    // In the other case, the model performs the replacement and returns the device
                    // that now heads the merged tree, or null.
                    var newConnDev = _HWPipingSys.m_IndoorPipingSys.ReplaceXDev(replaceXDev, ReplacedDev);

                    if (newConnDev != null)
                    {
                        // If that device hangs directly from the main pipe, it is drawn as part of
                        // the main group rather than as a separate group.
                        if (newConnDev.m_UpstreamDev is P_MainPipe) //直接连接主管
                        {
                            //添加主管道到界面
                            InitMainPing();
                        }
                        else
                        {
                            PipingGroup newGrp = CreateIdrPipingGroup(newConnDev);
                            m_obInrPipingGroup.Add(newGrp);
                        }
                    }
                }

                // Both original groups are dropped by ID after the replacement group has been
                // added, so the canvas shows only the merged result.
                RemoveIdrPipingGroup(ReplaceEle.m_grpID);
                RemoveIdrPipingGroup(xEle.m_grpID);

                //处理管路显示信息
                PipingCommHandler();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除选中的设备
        /// </summary>
        /// <param name="dicDelEle">选中的要删除的设备</param>
        public override void DelDev(System.Collections.Generic.Dictionary<Guid, System.Collections.Generic.List<VP_BaseDevELe>> dicDelEle)
        {
            // An empty dictionary is a no-op, and then no incremental update runs either.
            if (dicDelEle.Count > 0)
            {
                foreach (var item in dicDelEle)
                {
                    Guid grpId = item.Key;
                    System.Collections.Generic.List<VP_BaseDevELe> Eles = dicDelEle[grpId];

                    foreach (VP_BaseDevELe Ele in Eles)
                    {
                        // Each device is deleted from the indoor model one at a time.
                        DelDev(Ele.m_PipeDev);
                    }
                    // The whole group is dropped from the canvas, even when only some of its
                    // elements were selected.
                    RemoveIdrPipingGroup(grpId);
                }

                //更新
                UpdateIdrPipingGroup();
            }
        }

        /// <summary>
        /// 检查当前系统是否连接完整(所有设备均已连接，主管道已添加)
        /// </summary>
        /// <returns>false;并not提示用户连接不完整/true:管道系统连接完整</returns>
        public override bool IsPipingSysConnComplated()
        {
            // The completeness check is done entirely by the model-side helper on the hot-water
            // piping system.
            return VRFProject.Piping.Helper.HW_GeneratorCheckHelper.CheckPipingConnectionComplated(_HWPipingSys);
        }

        /// <summary>
        /// 查找得到没有设置配管长度的管道
        /// </summary>
        /// <param name="IsConnComplated">管道连接是否完整</param>
        /// <returns></returns>
        public override System.Collections.Generic.List<VP_BasePipeEle> GetPipesWithoutLength(bool IsConnComplated)
        {
            // A pipe counts as having no length when its CalcValue equals zero. The main pipe is
            // checked first, so if it has no length it is always the first entry in the result.
            System.Collections.Generic.List<VP_BasePipeEle> ltPipes = new System.Collections.Generic.List<VP_BasePipeEle>();
            if (m_MainPipe.m_Pipe.m_douLength.CalcValue == 0)
            {
                ltPipes.Add(m_MainPipe);
            }
            if (IsConnComplated)
            {
                // When the system is fully connected, the tree is walked from the device after the
                // main pipe, so only connected pipes are reported.
                GetPipesWithoutLength(m_MainPipe.m_PMainPipe.m_Pipe.m_NextDev, ltPipes);
            }
            else
            {
                // When the system is not fully connected, the tree cannot be walked, so the branch
                // collections are scanned instead.
                GetPipesWithoutLength(ltPipes);
            }
            return ltPipes;
        }

        /// <summary>
        /// 没有连接完成时，获取没有配管长度的配管
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="ltPipes"></param>
        /// <returns></returns>
        private System.Collections.Generic.List<VP_BasePipeEle> GetPipesWithoutLength(BaseConnDev Dev, System.Collections.Generic.List<VP_BasePipeEle> ltPipes)
        {
            // Canvas elements are found through the factory by the device's m_GuidSelf. A device
            // that has no element is skipped together with everything below it, and device types
            // not listed here end the walk. The list passed in is filled and also returned.
            switch (Dev.m_DevType)
            {
                case DevType.GeneratorBranch:
                    {
                        var item = Dev as BranchGenerator;
                        var ele = View.PipingCompoent.PipingCompoentFactory.GetVPEle(item.m_GuidSelf);
                        if (ele != null)
                        {
                            var item_ele = ele as VP_GeneratorBranch;
                            if (item.m_ToGenerator1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(item_ele.m_PipeToGenerator1);
                            }
                            if (item.m_ToGenerator2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(item_ele.m_PipeToGenerator2);
                            }
                            if (item.m_ToOutdoorUnit.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(item_ele.m_PipeToODU);
                            }
                            GetPipesWithoutLength(item.m_ToGenerator1.m_NextDev, ltPipes);
                            GetPipesWithoutLength(item.m_ToGenerator2.m_NextDev, ltPipes);
                        }
                    }
                    break;
                case DevType.Generator:
                    {
                        var Generator = Dev as P_Generator;
                        var ele = View.PipingCompoent.PipingCompoentFactory.GetVPEle(Generator.m_GuidSelf);
                        if (ele != null)
                        {
                            var item_ele = ele as VP_Generator;
                            if (Generator.m_WaterPipe.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(item_ele.m_WatertPipeToNext);
                            }
                            // The generator's pipe to the outdoor unit is reported only when
                            // something is connected at its far end.
                            if (Generator.m_ToOutdoorUnit.m_NextDev != null && Generator.m_ToOutdoorUnit.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(item_ele.m_PipeToODU);
                            }
                            GetPipesWithoutLength(Generator.m_WaterPipe.m_NextDev, ltPipes);
                        }
                    }
                    break;
                // A SanTong's two water pipes are checked, but the devices downstream of them are
                // not visited.
                case DevType.SanTong:
                    {
                        var SanTong = Dev as SanTong;
                        var ele = View.PipingCompoent.PipingCompoentFactory.GetVPEle(SanTong.m_GuidSelf);
                        if (ele != null)
                        {
                            var item_ele = ele as VP_SanTong;
                            if (SanTong.m_WaterPipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(item_ele.m_WaterPipe1);
                            }
                            if (SanTong.m_WaterPipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(item_ele.m_WaterPipe2);
                            }
                        }

                    }
                    break;
                case DevType.BranchY:     //Y型分支
                case DevType.BranchA:
                    var by = Dev as BranchY;
                    var byEle = View.PipingCompoent.PipingCompoentFactory.GetVPEle(by.m_GuidSelf);

                    if (byEle != null)
                    {
                        var by_ele = byEle as VP_BranchY;
                        if (by.m_Pipe1.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(by_ele.m_Pipe1);
                        }
                        if (by.m_Pipe2.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(by_ele.m_Pipe2);
                        }

                        GetPipesWithoutLength(by.m_Pipe1.m_NextDev, ltPipes);
                        GetPipesWithoutLength(by.m_Pipe2.m_NextDev, ltPipes);
                    }
                    break;
                // For T4 and T8 branches, every outlet pipe is checked, but the walk does not
                // continue to the devices downstream of them.
                case DevType.BranchT4:
                    var BranchT4 = Dev as BranchT4;
                    var T4Ele = View.PipingCompoent.PipingCompoentFactory.GetVPEle(BranchT4.m_GuidSelf);

                    if (T4Ele != null)
                    {
                        var brT4_ele = T4Ele as VP_BranchT4;
                        if (BranchT4.m_Pipe1.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(brT4_ele.m_Pipe1);
                        }
                        if (BranchT4.m_Pipe2.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(brT4_ele.m_Pipe2);
                        }
                        if (BranchT4.m_Pipe3.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(brT4_ele.m_Pipe3);
                        }
                        if (BranchT4.m_Pipe4.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(brT4_ele.m_Pipe4);
                        }
                    }
                    break;
                case DevType.BranchT8:
                    var BranchT8 = Dev as BranchT8;
                    var T8Ele = View.PipingCompoent.PipingCompoentFactory.GetVPEle(BranchT8.m_GuidSelf);
                    if (T8Ele != null)
                    {
                        var brT8_ele = T8Ele as VP_BranchT8;

                        if (BranchT8.m_Pipe1.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(brT8_ele.m_Pipe1);
                        }
                        if (BranchT8.m_Pipe2.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(brT8_ele.m_Pipe2);
                        }
                        if (BranchT8.m_Pipe3.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(brT8_ele.m_Pipe3);
                        }
                        if (BranchT8.m_Pipe4.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(brT8_ele.m_Pipe4);
                        }
                        if (BranchT8.m_Pipe5.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(brT8_ele.m_Pipe5);
                        }
                        if (BranchT8.m_Pipe6.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(brT8_ele.m_Pipe6);
                        }
                        if (BranchT8.m_Pipe7.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(brT8_ele.m_Pipe7);
                        }
                        if (BranchT8.m_Pipe8.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(brT8_ele.m_Pipe8);
                        }
                    }
                    break;
            }
            // Returns the same list instance that was passed in.
            return ltPipes;
        }

        /// <summary>
        /// 查找得到没有设置配管长度的管道
        /// </summary>
        /// <returns></returns>
        private System.Collections.Generic.List<VP_BasePipeEle> GetPipesWithoutLength(System.Collections.Generic.List<VP_BasePipeEle> ltPipes)
        {
            // Flat scan used when the system is not fully connected: every indoor Y, T4 and T8
            // branch is checked, whether or not it is attached to anything. Other branch types are
            // skipped.
            foreach (var baseBranch in _HWPipingSys.m_IndoorPipingSys.m_obBranch)
            {
                switch (baseBranch.m_DevType)
                {
                    case DevType.BranchY:   //Y型分支
                        var by = baseBranch as BranchY;
                        var byEle = View.PipingCompoent.PipingCompoentFactory.GetVPEle(by.m_GuidSelf);
                        if (byEle != null)
                        {
                            var by_ele = byEle as VP_BranchY;
                            if (by.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(by_ele.m_Pipe1);
                            }
                            if (by.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(by_ele.m_Pipe2);
                            }
                        }
                        break;
                    case DevType.BranchT4:
                        var BranchT4 = baseBranch as BranchT4;
                        var T4Ele = View.PipingCompoent.PipingCompoentFactory.GetVPEle(BranchT4.m_GuidSelf);
                        if (T4Ele != null)
                        {
                            var brT4_ele = T4Ele as VP_BranchT4;
                            if (BranchT4.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(brT4_ele.m_Pipe1);
                            }
                            if (BranchT4.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(brT4_ele.m_Pipe2);
                            }
                            if (BranchT4.m_Pipe3.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(brT4_ele.m_Pipe3);
                            }
                            if (BranchT4.m_Pipe4.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(brT4_ele.m_Pipe4);
                            }
                        }
                        break;
                    case DevType.BranchT8:
                        var BranchT8 = baseBranch as BranchT8;
                        var T8Ele = View.PipingCompoent.PipingCompoentFactory.GetVPEle(BranchT8.m_GuidSelf);
                        if (T8Ele != null)
                        {
                            var brT8_ele = T8Ele as VP_BranchT8;

                            if (BranchT8.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(brT8_ele.m_Pipe1);
                            }
                            if (BranchT8.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(brT8_ele.m_Pipe2);
                            }
                            if (BranchT8.m_Pipe3.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(brT8_ele.m_Pipe3);
                            }
                            if (BranchT8.m_Pipe4.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(brT8_ele.m_Pipe4);
                            }
                            if (BranchT8.m_Pipe5.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(brT8_ele.m_Pipe5);
                            }
                            if (BranchT8.m_Pipe6.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(brT8_ele.m_Pipe6);
                            }
                            if (BranchT8.m_Pipe7.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(brT8_ele.m_Pipe7);
                            }
                            if (BranchT8.m_Pipe8.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(brT8_ele.m_Pipe8);
                            }
                        }
                        break;
                }
            }

            //查找室外机侧的分支管路
            foreach (BranchY baseBranch in _HWPipingSys.m_OutdoorPipingSys.m_obBranch)
            {
                if (baseBranch.m_DevType == DevType.BranchY)
                {
                    var by = baseBranch;
                    var byEle = View.PipingCompoent.PipingCompoentFactory.GetVPEle(by.m_GuidSelf);
                    if (byEle != null)
                    {
                        var by_ele = byEle as VP_BranchY;
                        if (by.m_Pipe1.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(by_ele.m_Pipe1);
                        }
                        if (by.m_Pipe2.m_douLength.CalcValue == 0)
                        {
                            ltPipes.Add(by_ele.m_Pipe2);
                        }
                    }
                }
            }
            // Returns the same list instance that was passed in, now including any indoor and
            // outdoor branch pipes that have no length.
            return ltPipes;
        }

        /// <summary>
        /// 删除指定IDU的分支
        /// </summary>
        /// <param name="DelDev"></param>
        private void DelDev(BaseConnDev DelDev)
        {
            // Only the indoor piping system is asked to delete the device; the canvas groups are
            // updated by the caller.
            _HWPipingSys.m_IndoorPipingSys.DelDev(DelDev, false);
        }

        /// <summary>
        /// 处理管道的显示与详细信息。
        /// </summary>
        public override void PipingCommHandler()
        {
            // Delegates to the model, which computes the display and detail information for the
            // pipes.
            _HWPipingSys.PipingCommHandler();
        }

        /// <summary>
        /// 检查冷媒是否符合冷媒安全标准
        /// </summary>
        /// <returns></returns>
        public override bool CheckSafetyOfRefrigerant()
        {
            // The result comes straight from the model's check.
            return _HWPipingSys.CheckSafetyOfRefrigerant();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public override void Refresh()
        {
            // Refresh performs the full rebuild, which discards all existing groups and creates
            // new ones.
            UpdatePipingGroup();
        }

        /// <summary>
        /// Unlike Refresh, this keeps existing groups and only adds what is missing.
        /// </summary>
        public override void RefreshIDU()
        {
            UpdateIdrPipingGroup();
        }

        public override ODUType GetSystemODUType()
        {
            // Read from the outdoor unit held by the outdoor piping system.
            return _HWPipingSys.m_OutdoorPipingSys.m_SysODU.m_ODUType;
        }
        #endregion method
    }
}
