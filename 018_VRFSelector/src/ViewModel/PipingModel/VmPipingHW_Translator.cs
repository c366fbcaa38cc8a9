/*
 * Wraps one HeatWater_TranslatorPipingSys and turns its device tree into display groups for the
 * piping canvas. Indoor-side groups are rooted at each positioned device that has no upstream
 * device, and one more group starts at the device after the main pipe. One outdoor-side group is
 * rooted at the main pipe's upstream device. IDUs whose reference position has a NaN coordinate go
 * to the inherited waiting list instead of being drawn. Edits such as adding IDUs or branches,
 * replacing XDev elements and deleting devices are applied to the piping system first; the
 * affected groups are then rebuilt or removed. Change handlers marshal their work onto the UI
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFProject.Piping.Enum; 
using VRFSelector.View.PipingCompoent;
using VRFSelector.View.PipingCompoent.Enum;
using VRFModel.Enum;
using VRFSelector.ViewModel.Model.PipingModel;
using VRFSelector.View.ViewCommon;
using VRFCommon;
using System.Diagnostics;
using VRFModel.Common;
using System.Windows.Threading;

namespace VRFSelector.ViewModel.PipingModel
{
    /// <summary>
    /// 高温水热回收机组管路确认ViewModel
    /// </summary>
    [Serializable]
    public class VmPipingHW_Translator : BaseVmPiping
    {
        /// <summary>
        /// 主控HW管路系统
        /// </summary>
        private HeatWater_TranslatorPipingSys _HWPipingSys;
        /// <summary>
        /// dispatcher对象
        /// </summary>
        private Dispatcher CurrDispatcher = Application.Current.Dispatcher;
        /// <summary>
        /// 高温水热回收机组管路确认ViewModel的构造函数
        /// </summary>
        public VmPipingHW_Translator(HeatWater_TranslatorPipingSys HWPipingSys)
        {
            // The system is stored before Init runs, because every step of Init reads it through
            // this field.
            this._HWPipingSys = HWPipingSys;
            // Builds the groups from the current system state, subscribes to its change events,
            // registers the Branch-Y palette entry, then runs the piping checks.
            Init();
        }

        /// <summary>
        /// 初始化高温水热回收机组管路确认ViewModel
        /// </summary>
        private void Init()
        {
            // The groups are built before the handlers are attached, so the first layout comes
            // from the state passed in rather than from events.
            InitPipingGroup();
            //监听管路系统的变化
            this._HWPipingSys.PropertyChanged += _HWPipingSys_PropertyChanged;
            // The handler attached here has an empty body, so added or removed IDUs reach the
            // canvas only through UpdateIdrPipingGroup or RefreshIDU.
            this._HWPipingSys.m_IndoorPipingSys.m_obIDU.CollectionChanged += m_obIDU_CollectionChanged;
            // Keeps the inherited m_Tips collection in step with the system's message tips; see
            // m_Tips_CollectionChanged.
            this._HWPipingSys.m_Mes.m_Tips.CollectionChanged += m_Tips_CollectionChanged;
            //添加通用的组件
            //添加支管
            m_obConnComponent.Add(new ConnComponent()
            {
                m_strImgName = "Branch-Y",
                m_ComponentName = "30004",
                m_Type = PipingCompoentType.BranchY,
                m_ImgTip = "30018"
            });
            //管路检查处理
            PipingCommHandler();
        }

        /// <summary>
        /// 管路系统属性变化的处理
        /// </summary>
        /// <param name="sender">消息发送者</param>
        /// <param name="e">消息Arg</param>
        void _HWPipingSys_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Invoke is synchronous, so the raising thread waits until the UI thread has finished
            // rebuilding the groups. The dispatcher is the one taken from Application.Current when
            // this object was created.
            CurrDispatcher.Invoke(new Action(() =>
            {
                switch (e.PropertyName)
                {
                    // A change to the outdoor piping system is the only property name that
                    // triggers work; every other name falls through to the default case and is
                    // ignored.
                    case "m_OutdoorPipingSys":
                        //外机发生变化，重新创建管路图
                        UpdatePipingGroup();
                        // Naming runs after the groups are rebuilt, so the new outdoor layout is
                        // already in place when names are assigned.
                        this._HWPipingSys.PipingNamed();
                        break;
                    default:
                        break;
                }
            }));
        }

        /// <summary>
        /// 管路系统图发生变化的处理逻辑
        /// </summary>
        private void UpdatePipingGroup()
        {
            // InitPipingGroup only appends to these collections, so they must be emptied first;
            // without this, each rebuild would add a second copy of every group and waiting IDU.
            m_obOdrPipingGroup.Clear();
            m_obInrPipingGroup.Clear();
            m_obWaitedIDU.Clear();
            InitPipingGroup();
        }

        /// <summary>
        /// 初始化管路元件后，对元件进行分块，为以后连接提供基础数据
        /// </summary>
        private void InitPipingGroup()
        {
            //对于没有指定坐标的对象，先不做布局处理
            //对数据进行分块
            try
            {
                //内机分块
                foreach (P_IDU IDU in this._HWPipingSys.m_IndoorPipingSys.m_obIDU)
                {
                    // double.Equals treats NaN as equal to NaN, unlike ==, which is why Equals is
                    // used. For example, an IDU at (NaN, 3) gives X.Equals(NaN) == true and goes
                    // to the waiting list, while X == NaN would be false.
                    if (IDU.m_ReferPoisiton.X.Equals(Double.NaN) || IDU.m_ReferPoisiton.Y.Equals(Double.NaN))
                    {
                        // Waiting IDUs have no canvas position yet and are not drawn;
                        // AddIDUToCanvas later gives them a position and removes them from this
                        // list.
                        m_obWaitedIDU.Add(IDU);
                    }
                    else
                    {
                        //如果上游对象为空，就是根节点对象
                        if (IDU.m_UpstreamDev == null)
                        {
                            // An IDU with no upstream device is a root and gets its own group.
                            // IDUs that do have an upstream device are reached by walking down
                            // from their root, so they are not grouped here.
                            PipingGroup grp = CreateIdrPipingGroup(IDU);
                            m_obInrPipingGroup.Add(grp);
                        }
                    }
                }
                //内机支管分块
                foreach (BaseBranch Branch in this._HWPipingSys.m_IndoorPipingSys.m_obBranch)
                {
                    //如果上游对象为空，就是根节点对象
                    if (Branch.m_UpstreamDev == null)
                    {
                        // Only unconnected branches start groups; a branch with an upstream device
                        // is already inside the group of whatever is above it.
                        PipingGroup grp = CreateIdrPipingGroup(Branch);
                        m_obInrPipingGroup.Add(grp);
                    }
                }

                //外机支管分块
                PipingGroup Odr_PingGrp = CreateOdrPipingGroup(_HWPipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev);
                // The outdoor side is always a single group, rooted at the device upstream of the
                // main pipe.
                m_obOdrPipingGroup.Add(Odr_PingGrp);

                // Adds the group that starts below the main pipe and rebuilds the main pipe view
                // element.
                InitMainPing();
            }
            catch (Exception ex)
            {
                // Any exception during the build is logged at Debug level and swallowed. Groups
                // added before the failure stay in the collections, so the canvas can show a
                // partial diagram.
                VRFCommon.VRFHelper.Logger.Log(LogType.Debug, ex);
            }
        }

        /// <summary>
        /// 界面必须实现的Tips变化后addtips
        /// </summary>
        /// <param name="sender">消息发送者</param>
        /// <param name="e">消息Arg</param>
        void m_Tips_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Mirrors the system's tip collection into the inherited m_Tips on the UI thread, so a
            // bound view can be updated safely.
            CurrDispatcher.Invoke(new Action(() =>
            {
                switch (e.Action)
                {
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                        // Only items that are Tip instances are copied; any other object in
                        // NewItems is skipped.
                        foreach (object item in e.NewItems)
                        {
                            if (item is Tip)
                            {
                                Tip tip = item as Tip;
                                m_Tips.Add(tip);
                            }
                        }
                        break;
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                        // Removal relies on the Tip's equality, so the same instances that were
                        // added earlier are the ones removed.
                        foreach (object item in e.OldItems)
                        {
                            if (item is Tip)
                            {
                                Tip tip = item as Tip;
                                m_Tips.Remove(tip);
                            }
                        }
                        break;
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                        // A Reset from the source clears the mirror completely. Replace and Move
                        // actions reach the default case and leave m_Tips unchanged.
                        m_Tips.Clear();
                        break;
                    default:
                        break;
                }
            }));
        }

        /// <summary>
        /// Subscribed in Init but does nothing; indoor unit changes are applied by
        /// UpdateIdrPipingGroup instead.
        /// </summary>
        void m_obIDU_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// 通过节点创建从根节点的管路组
        /// </summary>
        /// <param name="Dev">根节点</param>
        /// <returns>管路组</returns>
        private PipingGroup CreateIdrPipingGroup(BaseConnDev Dev)
        {
            // Each call creates a fresh PipingGroup, so the group ID stamped on every element
            // below comes from this new instance.
            PipingGroup grpEles = new PipingGroup();
            // All elements receive the root device's reference position, so the factory places
            // every element relative to the same root.
            this.InitIdrPipingGroup(grpEles, Dev, Dev.m_ReferPoisiton);
            // InitIdrPipingGroup adds children before their parent, so the last element is the
            // root device's own element. With a Y branch feeding two IDUs, m_EleColl becomes
            // [IDU1, IDU2, Y] and m_Root is Y. If nothing was added, the index is -1 and the
            // indexer throws.
            grpEles.m_Root = grpEles.m_EleColl[grpEles.m_EleColl.Count - 1];
            // Region setup is done for indoor groups only; CreateOdrPipingGroup does not call it.
            grpEles.InitRegion();
            return grpEles;
        }

        /// <summary>
        /// 通过节点创建从根节点的管路组 内机侧
        /// </summary>
        /// <param name="grp">管路组</param>
        /// <param name="Dev">根节点</param>
        /// <param name="RootReferPt">根节点的XY</param>
        private void InitIdrPipingGroup(PipingGroup grp, BaseConnDev Dev, System.Windows.Point RootReferPt)
        {
            // Device types that have no case here, such as ODU, add nothing to the group and end
            // the walk at that device.
            switch (Dev.m_DevType)
            {
                case DevType.XDev:
                    //XDev进行组件化
                    {
                        // XDev, IDU, AHUKIT and WaterTank are leaves: one element is created and
                        // the walk does not go further.
                        VP_BaseDevELe ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.XDev, Dev, RootReferPt);
                        if (!Object.Equals(ele, null))
                        {
                            // Stamping the group ID lets RemoveIdrPipingGroup(Guid) later find and
                            // drop the whole group from any one of its elements.
                            VP_XEle xEle = ele as VP_XEle;
                            xEle.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(xEle);
                        }
                        break;
                    }
                case DevType.IDU:
                    //IDU进行组件化
                    {
                        VP_BaseDevELe ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.IDU, Dev, RootReferPt);
                        if (!Object.Equals(ele, null))
                        {
                            VP_IDU IduEle = ele as VP_IDU;
                            IduEle.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(IduEle);
                        }
                        break;
                    }
                case DevType.AHUKIT:
                    //IDU组进行组件化
                    {
                        VP_BaseDevELe ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.AHUKIT, Dev, RootReferPt);
                        if (!Object.Equals(ele, null))
                        {
                            VP_AHUKIT ahuKitEle = ele as VP_AHUKIT;
                            ahuKitEle.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(ahuKitEle);
                        }
                        break;
                    }
                case DevType.BranchY:
                    //支管Y进行组件化
                    BranchY BrY = Dev as BranchY;
                    // Both outlets are walked before the branch element itself is added, which
                    // gives the post-order that CreateIdrPipingGroup relies on to pick its root.
                    InitIdrPipingGroup(grp, BrY.m_Pipe1.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BrY.m_Pipe2.m_NextDev, RootReferPt);
                    {
                        VP_BaseDevELe ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchY, Dev, RootReferPt);
                        if (!Object.Equals(ele, null))
                        {
                            VP_BranchY YEle = ele as VP_BranchY;
                            YEle.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(YEle);
                        }
                        break;
                    }
                case DevType.BranchT4:
                    //支管T4进行组件化
                    BranchT4 BrT4 = Dev as BranchT4;
                    // The same post-order as the Y branch, applied to four outlets in pipe order 1
                    // to 4.
                    InitIdrPipingGroup(grp, BrT4.m_Pipe1.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BrT4.m_Pipe2.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BrT4.m_Pipe3.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BrT4.m_Pipe4.m_NextDev, RootReferPt);
                    {
                        VP_BaseDevELe ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchT4, Dev, RootReferPt);
                        if (!Object.Equals(ele, null))
                        {
                            VP_BranchT4 T4Ele = ele as VP_BranchT4;
                            T4Ele.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(T4Ele);
                        }
                        break;
                    }
                case DevType.BranchT8:
                    //支管T8进行组件化
                    BranchT8 BrT8 = Dev as BranchT8;
                    // The same post-order again, applied to eight outlets in pipe order 1 to 8.
                    InitIdrPipingGroup(grp, BrT8.m_Pipe1.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BrT8.m_Pipe2.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BrT8.m_Pipe3.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BrT8.m_Pipe4.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BrT8.m_Pipe5.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BrT8.m_Pipe6.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BrT8.m_Pipe7.m_NextDev, RootReferPt);
                    InitIdrPipingGroup(grp, BrT8.m_Pipe8.m_NextDev, RootReferPt);
                    {
                        VP_BaseDevELe ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchT8, Dev, RootReferPt);
                        if (!Object.Equals(ele, null))
                        {
                            VP_BranchT8 T8Ele = ele as VP_BranchT8;
                            T8Ele.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(T8Ele);
                        }
                        break;
                    }
                case DevType.Translator:
                    {
                        // The water tank side is walked first, then the indoor side, and the
                        // translator's own element is added last so that it can serve as the root.
                        P_Translator p_Translator = Dev as P_Translator;
                        //转换器上游侧管路
                        InitIdrPipingGroup(grp, p_Translator.m_ToWaterTank.m_NextDev, RootReferPt);
                        //转换器下游侧管路
                        InitIdrPipingGroup(grp, p_Translator.m_ToIndoor.m_NextDev, RootReferPt);
                        //组件化
                        VP_BaseDevELe ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.Translator, Dev, RootReferPt);
                        if (!Object.Equals(ele, null))
                        {
                            VP_Translator TranslatorEle = ele as VP_Translator;
                            TranslatorEle.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(TranslatorEle);
                        }
                        break;
                    }
                case DevType.WaterTank:
                    //水罐组件化
                    {
                        // A water tank is a leaf on the translator's tank side.
                        VP_BaseDevELe ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.WaterTank, Dev, RootReferPt);
                        if (!Object.Equals(ele, null))
                        {
                            VP_WaterTank WaterTankEle = ele as VP_WaterTank;
                            WaterTankEle.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(WaterTankEle);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 通过节点创建从根节点的管路组 外机侧
        /// </summary>
        /// <param name="Dev">根节点对象</param>
        /// <returns>外机侧管路图组件</returns>
        private PipingGroup CreateOdrPipingGroup(BaseConnDev Dev)
        {
            // Builds the outdoor group the same way as the indoor one: children are added first,
            // and the last element becomes the root.
            PipingGroup grpEles = new PipingGroup();
            this.InitOdrPipingGroup(grpEles, Dev, Dev.m_ReferPoisiton);
            grpEles.m_Root = grpEles.m_EleColl[grpEles.m_EleColl.Count - 1];
            // No InitRegion call is made here, unlike CreateIdrPipingGroup.
            return grpEles;
        }

        /// <summary>
        /// 通过节点创建从根节点的管路组 外机侧
        /// </summary>
        /// <param name="grp"></param>
        /// <param name="Dev"></param>
        /// <param name="RootReferPt"></param>
        private void InitOdrPipingGroup(PipingGroup grp, BaseConnDev Dev, System.Windows.Point RootReferPt)
        {
            // Only XDev, ODU and BranchY are handled on the outdoor side; any other type returns
            // without adding an element.
            switch (Dev.m_DevType)
            {
                case DevType.XDev:
                    //XDev进行组件化
                    {
                        VP_BaseDevELe ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.XDev, Dev, RootReferPt);
                        if (!Object.Equals(ele, null))
                        {
                            VP_XEle XEle = ele as VP_XEle;
                            XEle.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(XEle);
                        }
                        break;
                    }
                case DevType.ODU:
                    //ODU进行组件化
                    {
                        VP_BaseDevELe ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.ODU, Dev, RootReferPt);
                        if (!Object.Equals(ele, null))
                        {
                            VP_ODU OduEle = ele as VP_ODU;
                            OduEle.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(OduEle);
                        }
                        break;
                    }
                case DevType.BranchY:
                    //支管Y进行组件化
                    BranchY BrY = Dev as BranchY;
                    InitOdrPipingGroup(grp, BrY.m_Pipe1.m_NextDev, RootReferPt);
                    InitOdrPipingGroup(grp, BrY.m_Pipe2.m_NextDev, RootReferPt);
                    {
                        // Outdoor Y branches are created as the BranchY_Odr component type but
                        // still cast to VP_BranchY, so both kinds share the same element class.
                        VP_BaseDevELe ele = PipingCompoentFactory.CreateCompoentByRootReferPt(PipingCompoentType.BranchY_Odr, Dev, RootReferPt);
                        if (!Object.Equals(ele, null))
                        {
                            VP_BranchY YEle = ele as VP_BranchY;
                            YEle.m_grpID = grp.m_grpID;
                            grp.m_EleColl.Add(YEle);
                        }
                        break;
                    }
                default:
                    return;
            }
        }

        /// <summary>
        /// 移除内机侧管路
        /// </summary>
        /// <param name="ID">内机侧管路id</param>
        public override void RemoveIdrPipingGroup(Guid ID)
        {
            // An ID that matches no group leaves the collection unchanged.
            PipingGroup remGrp = this.m_obInrPipingGroup.FirstOrDefault(item => item.m_grpID == ID);
            if (remGrp != null)
            {
                m_obInrPipingGroup.Remove(remGrp);
            }
        }

        /// <summary>
        /// 移除内机侧管路
        /// </summary>
        /// <param name="grp">内机侧管路</param>
        public override void RemoveIdrPipingGroup(PipingGroup grp)
        {
            // Removal is by reference; a group that is not in the collection is ignored.
            m_obInrPipingGroup.Remove(grp);
        }

        /// <summary>
        /// 删除外机侧管路 
        /// </summary>
        /// <param name="ID">外机侧管路id</param>
        public override void RemoveOdrPipingGroup(Guid ID)
        {
            // The same lookup as on the indoor side; an ID that matches no group is a no-op.
            PipingGroup remGrp = this.m_obOdrPipingGroup.FirstOrDefault(item => item.m_grpID == ID);
            if (remGrp != null)
            {
                m_obOdrPipingGroup.Remove(remGrp);
            }
        }

        /// <summary>
        /// 删除外机侧管路 
        /// </summary>
        /// <param name="grp">外机侧管路</param>
        public override void RemoveOdrPipingGroup(PipingGroup grp)
        {
            // Removal is by reference, mirroring the indoor overload.
            m_obOdrPipingGroup.Remove(grp);
        } 

        /// <summary>
        /// 当增加IDU时，管路图的维护更新
        /// </summary>
        public override void UpdateIdrPipingGroup()
        {
            // Gathers candidate roots, using the same rules as InitPipingGroup, then adds groups
            // only for roots that are not drawn yet. Unlike InitPipingGroup, it never clears the
            // existing groups.
            List<BaseConnDev> ltAddDev = new List<BaseConnDev>();

            List<P_IDU> ltAddWaittedIDU = new List<P_IDU>();
            //获取已经增加但是还没有在管路图内显示的IDU
            foreach (P_IDU IDU in this._HWPipingSys.m_IndoorPipingSys.m_obIDU)
            {
                // This is the same NaN test as in InitPipingGroup: an unpositioned IDU is held as
                // waiting and is not drawn.
                if (IDU.m_ReferPoisiton.X.Equals(Double.NaN) || IDU.m_ReferPoisiton.Y.Equals(Double.NaN))
                {
                    ltAddWaittedIDU.Add(IDU);
                }
                else
                {
                    if (IDU.m_UpstreamDev == null)
                    {
                        ltAddDev.Add(IDU);
                    }
                }
            }

            //获取已经增加但是还没有在管路图内显示的内机支管
            foreach (var Branch in this._HWPipingSys.m_IndoorPipingSys.m_obBranch)
            {
                if (Branch.m_UpstreamDev == null)
                {
                    ltAddDev.Add(Branch);
                }
            }

            //增加转换器管路到视图列表（如果已经在视图里头了，就不再增加）
            if (!m_obInrPipingGroup.Any(grp => grp.m_Root.m_PipeDev.m_DevType == DevType.Translator))
            {
                // The main-pipe group is recognised by a group whose root element wraps a
                // Translator device. When no such group exists, InitMainPing adds it again, which
                // covers the case where a deletion removed it.
                InitMainPing();
            }

            //确定主机连接内机的管路不在管路图列表里面
            var WaittedNewObjs = ltAddDev.Where(
                Dev => !m_obInrPipingGroup.Any(
                    grp => grp.m_Root.m_PipeDev.m_GuidSelf == Dev.m_GuidSelf
                    )
                );
            //根据新增的设备信息，创建元件组件图
            foreach (var ele in WaittedNewObjs)
            {
                // The Where filter is lazy, so each candidate is checked against the collection as
                // it stands at that moment, including groups added earlier in this loop. A device
                // whose GUID already matches a group root is skipped.
                PipingGroup grp = CreateIdrPipingGroup(ele);
                m_obInrPipingGroup.Add(grp);
            }

            //对于没有指定坐标的IDU，先不做布局处理
            var AddWaittedNewObjs = ltAddWaittedIDU.Where(
                Dev => !m_obWaitedIDU.Any(
                    IDU => IDU.m_GuidSelf == Dev.m_GuidSelf
                    )
                );
            // Waiting IDUs are matched by GUID, so an IDU that is already listed is not added
            // twice; IDUs that now have positions are left for AddIDUToCanvas to remove.
            foreach (var IDU in AddWaittedNewObjs)
            {
                m_obWaitedIDU.Add(IDU);
            }
        }

        /// <summary>
        /// Each call appends another group and replaces m_MainPipe; it does not remove an earlier
        /// main group. UpdateIdrPipingGroup checks for an existing Translator-rooted group before
        /// calling it.
        /// </summary>
        public void InitMainPing()
        {
            //内机主管路分块           
            PipingGroup Idr_MainPingGrp = CreateIdrPipingGroup(this._HWPipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev);
            // The group starts at the device the main pipe leads to, not at the main pipe itself;
            // the main pipe is shown through m_MainPipe instead.
            m_obInrPipingGroup.Add(Idr_MainPingGrp);

            //主管路
            m_MainPipe = new VP_MainPipe(_HWPipingSys.m_OutdoorPipingSys.m_MainPipe);
        }

        /// <summary>
        /// 当主机发生变化是，重新创建管路图
        /// </summary>
        public override void InitConnection()
        {
            // Clears all view collections first, because InitPipingGroup only appends.
            m_obWaitedIDU.Clear();
            m_obInrPipingGroup.Clear();
            m_obOdrPipingGroup.Clear();
            // The system is reset before it is reconnected, so the new connection starts from a
            // clean state rather than from the old topology.
            this._HWPipingSys.Reset();
            this._HWPipingSys.InitConnection();
            // The view is rebuilt only after the system has been reconnected, so the groups
            // reflect the new connections, and then the piping checks run.
            InitPipingGroup();
            this.PipingCommHandler();
        }

        /// <summary>
        /// 当删除管路，重置管路，刷新管路显示，并检查管路前后处理是否通过
        /// </summary>
        public override void Reset()
        {
            // The same as InitConnection except that the system is not reconnected after its
            // reset; the view is rebuilt from whatever the reset left.
            m_obWaitedIDU.Clear();
            m_obInrPipingGroup.Clear();
            m_obOdrPipingGroup.Clear();
            this._HWPipingSys.Reset();
            InitPipingGroup();
            this.PipingCommHandler();
        }

        /// <summary>
        /// 更新主管位置
        /// </summary>
        public override void UpdateMainPipePosition()
        {
            // The main pipe position is held by the piping system, so this only delegates to it.
            _HWPipingSys.UpdateMainPipePosition();
        }

        /// <summary>
        /// 管路支管的添加
        /// </summary>
        /// <param name="pt">添加的位置</param>
        /// <param name="ltIDU">添加的内机数量</param>
        /// <param name="CanvasWidth">界面宽度</param>
        public override void AddIDUToCanvas(Point pt, List<P_IDU> ltIDU, double CanvasWidth)
        {
            // An empty list adds nothing and leaves the waiting list unchanged.
            if (ltIDU.Count > 0)
            {
                // The drop point is converted to grid reference coordinates, and every placed IDU
                // is offset from this cell.
                System.Windows.Point RootReferPoistion = GridHelper.GetReferPosition(pt);
                // Columns are based on 240 units per column, minus one. Convert.ToInt32 rounds to
                // the nearest integer, so a width of 1000 gives 4.17, then 4, then maxCol 3. A
                // width whose ratio rounds to 1, such as 300, gives maxCol 0, and the modulo below
                // throws DivideByZeroException.
                int maxCol = Convert.ToInt32(CanvasWidth / 240d) - 1;
                for (int i = 0; i < ltIDU.Count; i++)
                {
                    int Col = i % maxCol;
                    int Row = i / maxCol;
                    P_IDU IDU = ltIDU[i];
                    // IDUs fill rows left to right, two grid units apart. With maxCol 3, IDU index
                    // 4 gets Col 1 and Row 1, so it lands at (X + 2, Y + 1).
                    IDU.m_ReferPoisiton = new Point(RootReferPoistion.X + Col * 2, RootReferPoistion.Y + Row);
                    // Once the IDU has a position it leaves the waiting list, and it is drawn at
                    // once as a single-IDU group.
                    m_obWaitedIDU.Remove(IDU);

                    PipingGroup grp = CreateIdrPipingGroup(IDU);
                    m_obInrPipingGroup.Add(grp);
                }
            }
        }

        /// <summary>
        /// 管路组件的添加
        /// </summary>
        /// <param name="pt">添加的位置</param>
        /// <param name="Component">组件</param>
        /// <param name="IsMetric">单位</param>
        /// <returns>添加的对象</returns>
        public override BaseConnDev AddConnComponent(Point pt, VRFSelector.ViewModel.Model.PipingModel.ConnComponent Component, bool IsMetric = true)
        {
            // The component is placed at the grid cell under the drop point.
            System.Windows.Point RootReferPoistion = GridHelper.GetReferPosition(pt);

            BaseConnDev bcRet = null;
            switch (Component.m_Type)
            {
                case PipingCompoentType.BranchY:
                    {                        
                        // The empty branch is added to the indoor subsystem with no connections;
                        // it is drawn below as a root group of its own.
                        bcRet = _HWPipingSys.m_IndoorPipingSys.AddEmptyBranch(DevType.BranchY, RootReferPoistion);
                        break;
                    }
                case PipingCompoentType.BranchT4:
                    {
                        bcRet = _HWPipingSys.m_IndoorPipingSys.AddEmptyBranch(DevType.BranchT4, RootReferPoistion);
                        break;
                    }
                case PipingCompoentType.BranchT8:
                    {
                        bcRet = _HWPipingSys.m_IndoorPipingSys.AddEmptyBranch(DevType.BranchT8, RootReferPoistion);
                        break;
                    }
                default:
                    // Component types other than the three branch kinds create nothing, so bcRet
                    // stays null.
                    break;
            }

            // A group is drawn only when the system actually created a device.
            if (bcRet != null)
            {
                PipingGroup grp = CreateIdrPipingGroup(bcRet);
                m_obInrPipingGroup.Add(grp);
            }
            // Returns null when no branch was created, so callers must allow for that.
            return bcRet;
        }

        /// <summary>
        /// 更新界面配对元件的位置
        /// </summary>
        /// <param name="Dev">管路元件</param>
        public override void UpdateConnComponent(BaseConnDev Dev)
        {
            //不需要更新
        }

        /// <summary>
        /// 类似元件的替换可行判定(界面拖拽时)
        /// </summary>
        /// <param name="xDev"></param>
        /// <param name="ReplacedDev"></param>
        /// <returns></returns>
        public override bool IsXDevCanBeReplace(XDev xDev, BaseConnDev ReplacedDev)
        {
            // The checks run in order and the first match wins. A replaced device hanging directly
            // from the main pipe is always refused, even when the XDev sits under the translator.
            bool bCanBeReplace = true;
            if (ReplacedDev.m_UpstreamDev is P_MainPipe)
            {
                //把主管末端的类似元件删除，主管上不得挂元件
                //“移除对此管路系统产生影响的元件”
                bCanBeReplace = false;
            }
            else if (xDev.m_UpstreamDev is P_Translator)
            {
                //因为自动查找的是可以接上的管路，而且取得是第一个，所以再判定一次上层
                bCanBeReplace = true;
            }
            else
            {
                // Only when neither special case applies is the decision left to the indoor
                // subsystem's own rules.
                bCanBeReplace = _HWPipingSys.m_IndoorPipingSys.IsXDevCanBeReplace(xDev, ReplacedDev);
            }
            return bCanBeReplace;
        }

        /// <summary>
        /// 替换类似元件
        /// </summary>
        /// <param name="xEle">类似元件界面对象</param>
        /// <param name="ReplaceEle">被替换对象</param>
        /// <returns>true：替换成功 false：替换失败</returns>
        public override bool ReplacedXDev(VP_XEle xEle, VP_BaseDevELe ReplaceEle)
        {
            // The view element's device is cast with as, so a device that is not an XDev arrives
            // as null.
            XDev xDev = xEle.m_PipeDev as XDev;
            BaseConnDev ReplaceDev = ReplaceEle.m_PipeDev;
            if (IsXDevCanBeReplace(xDev, ReplaceDev))
            {
                // An XDev directly under the translator is swapped by reconnecting the replacing
                // device to the translator, and the main group is then rebuilt to show it.
                if (xDev.m_UpstreamDev is P_Translator)
                {
                    //类似元件直接连接在转换器下面
                    _HWPipingSys.ConnectIdrToTranslator(ReplaceDev);
                    InitMainPing();
                }
                else
                {
                    // The indoor subsystem performs the swap and returns the device whose subtree
                    // now needs drawing, or null if there is none.
                    BaseConnDev AddedDev = _HWPipingSys.m_IndoorPipingSys.ReplaceXDev(xDev, ReplaceDev);
                    if (AddedDev != null)
                    {
                        // A device that now hangs from the main pipe is part of the main group, so
                        // the main group is rebuilt instead of adding a separate group.
                        if (AddedDev.m_UpstreamDev is P_MainPipe)
                        {
                            InitMainPing();
                        }
                        else
                        {
                            PipingGroup grp = CreateIdrPipingGroup(AddedDev);
                            m_obInrPipingGroup.Add(grp);
                        }
                    }
                }
                // Both old groups are removed by ID after the new group has been added. If the two
                // elements shared one group, the second removal finds nothing and has no effect.
                RemoveIdrPipingGroup(ReplaceEle.m_grpID);
                RemoveIdrPipingGroup(xEle.m_grpID);
                // The piping checks run only after a successful replacement; a refused replacement
                // changes nothing and returns false.
                this.PipingCommHandler();
                return true;
            }
            //此地的处理是真正的替换失败
            return false;
        }

        /// <summary>
        /// 管路元件的删除
        /// </summary>
        /// <param name="dicDelEle">管路元件</param>
        public override void DelDev(Dictionary<Guid, List<VP_BaseDevELe>> dicDelEle)
        {
            // An empty dictionary does nothing, and the incremental update is skipped as well.
            if (dicDelEle.Count > 0)
            {
                foreach (KeyValuePair<Guid, List<VP_BaseDevELe>> dic in dicDelEle)
                {
                    Guid grpID = dic.Key;
                    // This is the same list as dic.Value; each key is the ID of the group its
                    // elements belong to.
                    List<VP_BaseDevELe> ltDelEle = dicDelEle[grpID];
                    foreach (var Ele in ltDelEle)
                    {
                        // Calls the private overload, which deletes the device from the indoor
                        // subsystem only.
                        DelDev(Ele.m_PipeDev);
                    }
                    // The whole group is dropped even if only some of its elements were deleted;
                    // the rescan below draws whatever is left as new roots.
                    RemoveIdrPipingGroup(grpID);
                }
                //管路图的维护更新
                UpdateIdrPipingGroup();
            }
        }

        public override bool IsPipingSysConnComplated()
        {
            // The completeness test is done by the HW translator check helper against the whole
            // piping system.
            return VRFProject.Piping.Helper.HW_TranslatorCheckHelper.CheckPipingConnectionComplated(_HWPipingSys);
        }

        public override List<VP_BasePipeEle> GetPipesWithoutLength(bool IsConnComplated)
        {
            // Collects view pipe elements whose calculated length is exactly 0. The main pipe is
            // checked first, then either a tree walk or a flat scan of the branches.
            List<VP_BasePipeEle> ltPipes = new List<VP_BasePipeEle>();

            //判断主管是否计算了
            if (this.m_MainPipe.m_Pipe.m_douLength.CalcValue == 0)
            {
                // The main pipe element is listed first whenever its calculated length is 0.
                ltPipes.Add(m_MainPipe);
            }

            // When the system is fully connected, the tree is walked from the device below the
            // main pipe; otherwise every branch in both subsystems is scanned without following
            // any connections.
            if (IsConnComplated)
            {
                //主管末端有内机的场合
                GetPipesWithoutLength(this.m_MainPipe.m_PMainPipe.m_Pipe.m_NextDev, ltPipes);
            }
            else
            {
                GetPipesWithoutLength(ltPipes);
            }

            return ltPipes;
        }

        /// <summary>
        /// 内机侧管路是否计算了
        /// </summary>
        /// <param name="Dev">终端部件</param>
        /// <param name="ltPipes">管路列表</param>
        /// <returns></returns>
        private List<VP_BasePipeEle> GetPipesWithoutLength(BaseConnDev Dev, List<VP_BasePipeEle> ltPipes)
        {
            // Translator and BranchY cases walk further down; BranchT4 and BranchT8 check their
            // own outlet pipes but do not walk beyond them. Other device types end the walk.
            switch (Dev.m_DevType)
            {
                case DevType.Translator:
                    {
                        P_Translator pTranslator = Dev as P_Translator;                        
                        // The view element is looked up by the device GUID. If none is found, this
                        // device and everything below it are skipped.
                        VP_BaseDevELe ele = VRFSelector.View.PipingCompoent.PipingCompoentFactory.GetVPEle(pTranslator.m_GuidSelf);
                        if (!Object.Equals(ele, null))
                        {
                            VP_Translator vpTranslator = ele as VP_Translator;

                            //水罐侧管路是否计算了
                            if (pTranslator.m_ToWaterTank.m_douLength.CalcValue == 0)
                            {
                                // Both translator pipes are checked on their own. Only the indoor
                                // side is walked further, so devices on the tank side are not
                                // visited.
                                ltPipes.Add(vpTranslator.m_PipeToWaterTank);
                            }
                            //转换器侧管路是否计算了
                            if (pTranslator.m_ToIndoor.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpTranslator.m_PipeToIdr);
                            }
                            GetPipesWithoutLength(pTranslator.m_ToIndoor.m_NextDev, ltPipes);
                        }
                        break;
                    }
                case DevType.BranchY:
                    {
                        BranchY pBranchY = Dev as BranchY;
                        VP_BaseDevELe ele = VRFSelector.View.PipingCompoent.PipingCompoentFactory.GetVPEle(pBranchY.m_GuidSelf);
                        if (!Object.Equals(ele, null))
                        {
                            VP_BranchY vpBranchY = ele as VP_BranchY;
                            if (pBranchY.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchY.m_Pipe1);
                            }
                            if (pBranchY.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchY.m_Pipe2);
                            }
                            // For Translator → Y → two IDUs where only Y's pipe 2 has a length of
                            // 0, the list ends with vpBranchY.m_Pipe2; the IDU leaves then hit the
                            // default case.
                            GetPipesWithoutLength(pBranchY.m_Pipe1.m_NextDev, ltPipes);
                            GetPipesWithoutLength(pBranchY.m_Pipe2.m_NextDev, ltPipes);
                        }
                        break;
                    }
                case DevType.BranchT4:
                    {
                        BranchT4 pBranchT4 = Dev as BranchT4;
                        VP_BaseDevELe ele = VRFSelector.View.PipingCompoent.PipingCompoentFactory.GetVPEle(pBranchT4.m_GuidSelf);
                        if (!Object.Equals(ele, null))
                        {
                            VP_BranchT4 vpBranchT4 = ele as VP_BranchT4;
                            if (pBranchT4.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchT4.m_Pipe1);
                            }
                            if (pBranchT4.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchT4.m_Pipe2);
                            }
                            if (pBranchT4.m_Pipe3.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchT4.m_Pipe3);
                            }
                            if (pBranchT4.m_Pipe4.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchT4.m_Pipe4);
                            }
                        }
                        break;
                    }
                case DevType.BranchT8:
                    {
                        BranchT8 pBranchT8 = Dev as BranchT8;
                        VP_BaseDevELe ele = VRFSelector.View.PipingCompoent.PipingCompoentFactory.GetVPEle(pBranchT8.m_GuidSelf);
                        if (!Object.Equals(ele, null))
                        {
                            VP_BranchT8 vpBranchT8 = ele as VP_BranchT8;
                            if (pBranchT8.m_Pipe1.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchT8.m_Pipe1);
                            }
                            if (pBranchT8.m_Pipe2.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchT8.m_Pipe2);
                            }
                            if (pBranchT8.m_Pipe3.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchT8.m_Pipe3);
                            }
                            if (pBranchT8.m_Pipe4.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchT8.m_Pipe4);
                            }
                            if (pBranchT8.m_Pipe5.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchT8.m_Pipe5);
                            }
                            if (pBranchT8.m_Pipe6.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchT8.m_Pipe6);
                            }
                            if (pBranchT8.m_Pipe7.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchT8.m_Pipe7);
                            }
                            if (pBranchT8.m_Pipe8.m_douLength.CalcValue == 0)
                            {
                                ltPipes.Add(vpBranchT8.m_Pipe8);
                            }
                        }
                        break;
                    }
                default:
                    break;
            }
            return ltPipes;
        }

        /// <summary>
        /// 外机侧管路是否计算了
        /// </summary>
        /// <param name="ltPipes">管路列表</param>
        /// <returns></returns>
        private List<VP_BasePipeEle> GetPipesWithoutLength(List<VP_BasePipeEle> ltPipes)
        {
            //内机侧管路是否计算了
            foreach (var IdrBranch in this._HWPipingSys.m_IndoorPipingSys.m_obBranch)
            {
                // The flat scan visits every indoor branch whether it is connected or not.
                // Translator pipes are not checked on this path.
                switch (IdrBranch.m_DevType)
                {
                    case DevType.BranchY:
                        {
                            BranchY BranchY = IdrBranch as BranchY;
                            VP_BaseDevELe ele = VRFSelector.View.PipingCompoent.PipingCompoentFactory.GetVPEle(BranchY.m_GuidSelf);
                            if (!Object.Equals(ele, null))
                            {
                                VP_BranchY vpBranchY = ele as VP_BranchY;
                                if (BranchY.m_Pipe1.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchY.m_Pipe1);
                                }
                                if (BranchY.m_Pipe2.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchY.m_Pipe2);
                                }
                            }
                            break;
                        }
                    case DevType.BranchT4:
                        {
                            BranchT4 pBranchT4 = IdrBranch as BranchT4;
                            VP_BaseDevELe ele = VRFSelector.View.PipingCompoent.PipingCompoentFactory.GetVPEle(pBranchT4.m_GuidSelf);
                            if (!Object.Equals(ele, null))
                            {
                                VP_BranchT4 vpBranchT4 = ele as VP_BranchT4;
                                if (pBranchT4.m_Pipe1.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchT4.m_Pipe1);
                                }
                                if (pBranchT4.m_Pipe2.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchT4.m_Pipe2);
                                }
                                if (pBranchT4.m_Pipe3.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchT4.m_Pipe3);
                                }
                                if (pBranchT4.m_Pipe4.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchT4.m_Pipe4);
                                }
                            }
                            break;
                        }
                    case DevType.BranchT8:
                        {
                            BranchT8 pBranchT8 = IdrBranch as BranchT8;
                            VP_BaseDevELe ele = VRFSelector.View.PipingCompoent.PipingCompoentFactory.GetVPEle(pBranchT8.m_GuidSelf);
                            if (!Object.Equals(ele, null))
                            {
                                VP_BranchT8 vpBranchT8 = ele as VP_BranchT8;
                                if (pBranchT8.m_Pipe1.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchT8.m_Pipe1);
                                }
                                if (pBranchT8.m_Pipe2.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchT8.m_Pipe2);
                                }
                                if (pBranchT8.m_Pipe3.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchT8.m_Pipe3);
                                }
                                if (pBranchT8.m_Pipe4.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchT8.m_Pipe4);
                                }
                                if (pBranchT8.m_Pipe5.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchT8.m_Pipe5);
                                }
                                if (pBranchT8.m_Pipe6.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchT8.m_Pipe6);
                                }
                                if (pBranchT8.m_Pipe7.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchT8.m_Pipe7);
                                }
                                if (pBranchT8.m_Pipe8.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchT8.m_Pipe8);
                                }
                            }
                            break;
                        }
                    default:
                        break;
                }
            }

            //外机侧管路是否计算了
            foreach (var OdrBranch in this._HWPipingSys.m_OutdoorPipingSys.m_obBranch)
            {
                // Only Y branches are checked on the outdoor side; any other device type is
                // skipped.
                switch (OdrBranch.m_DevType)
                {
                    case DevType.BranchY:
                        {
                            // Assigned without a cast, so the outdoor branch collection is typed
                            // as BranchY.
                            BranchY BranchY = OdrBranch;
                            VP_BaseDevELe ele = VRFSelector.View.PipingCompoent.PipingCompoentFactory.GetVPEle(BranchY.m_GuidSelf);
                            if (!Object.Equals(ele, null))
                            {
                                VP_BranchY vpBranchY = ele as VP_BranchY;
                                if (BranchY.m_Pipe1.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchY.m_Pipe1);
                                }
                                if (BranchY.m_Pipe2.m_douLength.CalcValue == 0)
                                {
                                    ltPipes.Add(vpBranchY.m_Pipe2);
                                }
                            }
                            break;
                        }
                    default:
                        break;
                }
            }

            // Returns the same list instance that was passed in, now extended.
            return ltPipes;
        }

        #region IDU删除
        /// <summary>
        /// 创建管路删除一个内机
        /// </summary>
        /// <param name="DelDev">管路对象</param>
        private void DelDev(BaseConnDev DelDev)
        {
            // Only the indoor subsystem is changed here; removing the view groups is left to the
            // caller, DelDev(Dictionary).
            _HWPipingSys.m_IndoorPipingSys.DelDev(DelDev,false);
        }
        #endregion

        /// <summary>
        /// 检查管路前后处理是否通过
        /// </summary>
        public override void PipingCommHandler()
        {
            // Runs the system's checks; tips they raise reach the view through
            // m_Tips_CollectionChanged.
            this._HWPipingSys.PipingCommHandler();
        }

        /// <summary>
        /// 冷媒充注计算相关逻辑处理
        /// </summary>
        /// <returns>
        /// false: 能直接计算的
        /// true: 不能计算冷媒的
        /// </returns>
        public override bool CheckSafetyOfRefrigerant()
        {
            // The result is passed straight through from the piping system.
            return this._HWPipingSys.CheckSafetyOfRefrigerant();
        }

        public override void Refresh()
        {
            // Rebuilds every group from scratch, but unlike the outdoor-change handler it does not
            // call PipingNamed.
            UpdatePipingGroup();
        }
        public override void RefreshIDU()
        {
            // An incremental refresh: existing groups are kept and only roots that are not drawn
            // yet are added.
            UpdateIdrPipingGroup();
        }

        /// <summary>
        /// 取得系统外机类型
        /// </summary>
        /// <returns>外机类型</returns>
        public override ODUType GetSystemODUType()
        {
            // Reads the type from the outdoor subsystem's system ODU.
            return this._HWPipingSys.m_OutdoorPipingSys.m_SysODU.m_ODUType;
        }
    }
}
