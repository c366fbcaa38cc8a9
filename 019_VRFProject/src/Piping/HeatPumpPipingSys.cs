/*
 * Keeps the piping model of one project system as two linked halves: an outdoor piping subsystem
 * that owns the main pipe, and an indoor piping subsystem whose head device hangs off that main
 * pipe. It subscribes to the project system's property changes, so that a change of m_ODUInfo
 * updates or replaces the outdoor half and then starts the piping calculation on a background
 * task. That calculation runs checks, diameter selection, the refrigerant charge, the safety check
 * and naming, and writes its results into m_Mes and ExtraRefrigerant. Length, fall and refrigerant
 * queries are delegated to the two subsystems and to helper singletons. In canvas design mode it
 * maps canvas view-model devices and pipes onto business objects held in the waiting pipe, branch
 * and mode-convert collections, and connects or disconnects them recursively. Two lock objects
 * serialize diameter selection and variable-pipe naming (_lock) and pipe naming (_lock_name).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.OutdoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingSys;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.IndoorUnit;
using System.Windows;
using System.Collections.ObjectModel;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;

namespace VRFProject.Piping
{
    /// <summary>
    /// 制冷系统管路
    /// </summary>
    [Serializable]
    public class HeatPumpPipingSys : BasePipingSys
    {
        #region 字段
        /// <summary>
        /// Owning project system. It supplies the ODU info, the SystemIDU list, the design mode,
        /// the selector type, vertical pipes and the ResetWringSys call. It is held by reference
        /// and subscribed to in the constructor, after deserialization and in Copy.
        /// </summary>
        private ProjectSystem _PrjSys;

        /// <summary>
        /// 室外机管路
        /// </summary>
        private BaseOutdoorPipingSys _OutdoorPipingSys;

        /// <summary>
        /// 室内机管路系统
        /// </summary>
        private HP_IndoorPipingSys _IndoorPipingSys;

        /// <summary>
        /// Guards PipingSelect, CheckBranchDiaAndVariablePipe and VariablePipingNamed, so diameter
        /// selection, branch and variable checks, and variable-pipe naming never interleave on one
        /// instance. Both lock fields are recreated in the constructor and in the deserialization
        /// callback, so every instance ends up with its own lock objects.
        /// </summary>
        public object _lock = new object();
        /// <summary>
        /// Separate lock used only by PipingNamed. Pipe naming therefore does not wait on a
        /// selection that holds _lock, and the reverse also holds.
        /// </summary>
        public object _lock_name = new object();
        #endregion

        #region 属性
        /// <summary>
        /// 室外机管路
        /// </summary>
        public BaseOutdoorPipingSys m_OutdoorPipingSys
        {
            // Read by almost every method here. In Process mode the ODU-change handler replaces
            // the whole object through the setter below.
            get { return this._OutdoorPipingSys; }
            // The setter goes through UpdateProper with the property name, unlike the constructor
            // and Copy, which assign the backing field directly.
            set { this.UpdateProper(ref this._OutdoorPipingSys, value, "m_OutdoorPipingSys"); }
        }

        /// <summary>
        /// 室内机管路系统
        /// </summary>
        public HP_IndoorPipingSys m_IndoorPipingSys
        {
            // Indoor half of the system. Length, fall, selection and canvas connection calls all
            // go through this object.
            get { return this._IndoorPipingSys; }
            set
            {
                // Routed through UpdateProper with its property name, the same way as the outdoor
                // setter.
                this.UpdateProper(ref this._IndoorPipingSys, value, "m_IndoorPipingSys");
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Builds both subsystems from the project system before InitConnection runs.
        /// InitConnection links the indoor head device to the outdoor main pipe, so both objects
        /// must already exist. The indoor subsystem is built from m_SysIDU and m_SysXRZ with a
        /// false flag.
        /// </summary>
        public HeatPumpPipingSys(ProjectSystem PrjSys)
        {
            this._PrjSys = PrjSys;

            // The outdoor subsystem is built from the current ODU info, which also supplies its
            // main pipe and outdoor branches.
            this._OutdoorPipingSys = new BaseOutdoorPipingSys(this._PrjSys.m_ODUInfo);

            this._IndoorPipingSys = new HP_IndoorPipingSys(this._PrjSys.m_SysIDU, this._PrjSys.m_SysXRZ, false);

            // Subscribes before the initial connection, so later ODU changes reach this instance.
            // A "ReleaseListening" notification removes the subscription again.
            this._PrjSys.PropertyChanged += this.PrjSys_PropertyChanged;

            //初始化管路之间的关系
            this.InitConnection();

            // VarPipeList starts empty here. It is refilled only by VariablePipingNamed, after a
            // successful calculation.
            this.VarPipeList = new List<VariablePipe>();

            // Reassigned even though the field initializers already created lock objects, which
            // leaves both locks fresh at the end of construction.
            this._lock = new object();
            this._lock_name = new object();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public HeatPumpPipingSys()
        { }
        #endregion

        #region 反序列化回调
        /// <summary>
        /// Runs after the serializer has restored the whole object graph. It repairs ODU
        /// references, fills a missing VarPipeList, adds a warning for CombineKIT units, re-links
        /// the project system's wiring and event handler, and recreates the locks. _PrjSys must
        /// already be restored at this point, because several steps dereference it.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
        {
            // Only the first P_ODU is inspected. If its m_ODU is still null after loading, every
            // ODU reference is refilled from the project system's current ODU info.
            if (this.m_OutdoorPipingSys.m_obODU.Count > 0 && this.m_OutdoorPipingSys.m_obODU[0].m_ODU == null)
            {
                //pipingsys反序列化对象时没有找到ODU。以为引用是二次引用，只有在引用第一次存在的时候才会能引用到。由于PipingSys是项目的第一个节点，所以会碰到引用问题。
                //增加代码，反序列化之后重新填充每一个需要的对象。
                this._OutdoorPipingSys.RefreshODU(this._PrjSys.m_ODUInfo);
            }

            // Copy iterates VarPipeList and VariablePipingNamed overwrites it, so a loaded graph
            // without a list gets an empty one rather than null.
            if (this.VarPipeList == null)
            {
                this.VarPipeList = new List<VariablePipe>();
            }

            // Adds warning code P30002 to the project system's messages when any piping IDU has
            // device type CombineKIT.
            if (this.m_IndoorPipingSys.m_obIDU.Any(p => p.m_DevType == DevType.CombineKIT))
            {
                this._PrjSys.m_Mes.Add(MesType.Warn, "P30002");
            }

            //如果在这里不重置就会引起 首页上删除所有之后再添加一个新的PrjSys 可能会触发这里
            this._PrjSys.ResetWringSys();//把外面初始化的AC和机组对象对应起来
            // Re-attaches the handler after loading, so later m_ODUInfo changes on the project
            // system reach this loaded instance.
            this._PrjSys.PropertyChanged += this.PrjSys_PropertyChanged;

            // Lock objects are recreated after loading, so each loaded instance holds its own
            // locks.
            this._lock = new object();
            this._lock_name = new object();
        }
        #endregion

        #region 处理系统相关事件
        /// <summary>
        /// 属性发生修改响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrjSys_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only two property names are handled. Any other property change on the project system
            // is ignored.
            switch (e.PropertyName)
            {
                case "m_ODUInfo":
                    #region 室外机被序列化之后再次加载时会调用这个方法。机组如果是UMatch机组，需要ODU的机组类型为VENT，否则不进行一下操作
                    // When the piping system type check for the project system fails, nothing is
                    // rebuilt, no messages are written and no calculation starts.
                    if (CheckPipingSysTypeSuccess(this._PrjSys) == false)
                    {
                        return;
                    }
                    #endregion

                    // The branch below follows the current project's design mode from the project
                    // container. InitConnection instead reads the mode stored on _PrjSys.
                    Project.Project localProject = ProjectContainerHelpr.GetInstance().GetCurrProject();
                    switch (localProject.m_SelectionDesignMode)
                    {
                        case SelectionDesignMode.Canvas:
                            // In canvas mode the existing outdoor subsystem is updated in place.
                            // Objects already linked from canvas drawings stay the same instances.
                            this.m_OutdoorPipingSys.ChangeOutdoorUnit(this._PrjSys.m_ODUInfo);
                            break;
                        case SelectionDesignMode.Process:
                        default:
                            HeatPumpPipingSys heatPump = this;
                            // In Process mode a new outdoor subsystem is built. It takes over the
                            // old main pipe, the stop valve and the outdoor branch pipe data, and
                            // is then assigned through the property setter. heatPump is only
                            // another name for this.
                            this.m_OutdoorPipingSys = heatPump.ChangeOdrPipingSys(this._PrjSys.m_ODUInfo);
                            break;
                    }

                    // When the ODU model string is null or empty, no calculation runs. The
                    // messages of the project system's piping system are cleared and replaced by
                    // warning code P20013.
                    if (string.IsNullOrEmpty(this._PrjSys.m_ODUInfo.m_strModel))
                    {
                        //ODU型号是空的，那么显示消息
                        this._PrjSys.m_PipingSys.m_Mes.Clear();
                        this._PrjSys.m_PipingSys.m_Mes.Add(MesType.Warn, "P20013");
                    }
                    else
                    {
                        // Returns at once. The checks, the selection and the refrigerant
                        // calculation continue on a thread-pool task.
                        this.PipingCommHandler();
                    }

                    break;
                case "ReleaseListening":
                    // Stops listening. After this, neither ODU changes nor another
                    // "ReleaseListening" reach this instance.
                    this._PrjSys.PropertyChanged -= this.PrjSys_PropertyChanged;
                    break;
            }
        }

        /// <summary>
        /// 复制一个新的制冷管路系统
        /// </summary>
        /// <param name="PrjSys"></param>
        /// <returns></returns>
        public override BasePipingSys Copy(ProjectSystem PrjSys, ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            // Uses the parameterless constructor, so InitConnection does not run and the copy
            // keeps the copied connection graph. The same ListOfGuid dictionary is passed by
            // reference through the outdoor and indoor copies, and the caller gets it back filled
            // by both. Check items, messages, the extra refrigerant and every variable pipe are
            // copied through their own Copy methods. The handler is attached to the new project
            // system, not to this instance's one.
            HeatPumpPipingSys copy = new HeatPumpPipingSys();
            copy._PrjSys = PrjSys;
            copy._OutdoorPipingSys = this._OutdoorPipingSys.Copy(ref ListOfGuid);
            copy._IndoorPipingSys = (HP_IndoorPipingSys)this._IndoorPipingSys.Copy(copy._PrjSys, ref ListOfGuid);

            foreach (PipingCheckItem SubItem in this.m_CheckItems)
            {
                copy.m_CheckItems.Add(SubItem.Copy());
            }

            copy.m_Mes = this.m_Mes.Copy();

            copy.ExtraRefrigerant = this.ExtraRefrigerant.Copy();

            copy.VarPipeList = new List<VariablePipe>();
            foreach (VariablePipe pipe in this.VarPipeList)
            {
                copy.VarPipeList.Add(pipe.Copy());
            }

            copy._PrjSys.PropertyChanged += copy.PrjSys_PropertyChanged;
            return copy;
        }
        #endregion

        #region 获取组件
        /// <summary>
        /// 获取管路系统中所有OD列表
        /// </summary>
        /// <returns></returns>
        public override ObservableCollection<P_ODU> GetListOfPODU()
        {
            // The ObservableCollection constructor copies the items. Adding to or removing from
            // the returned collection does not change m_obODU, although the P_ODU objects
            // themselves are shared.
            return new ObservableCollection<P_ODU>(m_OutdoorPipingSys.m_obODU);
        }

        /// <summary>
        /// 获取名称
        /// </summary>
        /// <returns></returns>
        public override string GetSystemName()
        {
            // The system name comes from the project system's ODU name field, not from anything
            // stored in the piping objects.
            return _PrjSys.m_ODUName;
        }

        public override SelectorType GetSystemSelectorType()
        {
            // This selector type decides between the Umatch and the general paths in selection,
            // length checks and refrigerant calculation.
            return _PrjSys.m_SelectorType;
        }
        #endregion

        #region 处理AHUKIT
        /// <summary>
        /// 更新AHUKIT
        /// 将AHUKIT的风机转换为IDU的方式展示
        /// AHUKIT的IDU由于是AHU附加的，不能做客户端管理
        /// </summary>
        /// <returns></returns>
        public override void UpdateAHUKIT()
        {
            // Removes every piping IDU whose unit type is AHUKIT but which is neither a
            // P_CombineKIT nor a P_AHUKIT, together with the matching SystemIDU. The removed
            // SystemIDUs are then added back, and each removed IDU that has an upstream device is
            // replaced by a P_AHUKIT with the same unit GUID, if one is found in m_obIDU.
            ObservableCollection<SystemIDU> remove = new ObservableCollection<SystemIDU>();
            ObservableCollection<P_IDU> pRemove = new ObservableCollection<P_IDU>();

            // The index advances only when nothing is removed, because RemoveAt shifts the next
            // element into position i. Example: for [A(plain AHUKIT), B, C], A is removed at i=0,
            // B is then checked at i=0, C at i=1, and the loop ends at i=2.
            for (int i = 0; i < this._IndoorPipingSys.m_obIDU.Count;)
            {
                P_IDU idu = this._IndoorPipingSys.m_obIDU[i];
                if (idu.m_IDU.m_IDUInfo.m_IDUType == IDUType.AHUKIT && (idu is P_CombineKIT) == false && idu is P_AHUKIT == false)
                {
                    pRemove.Add(this._IndoorPipingSys.m_obIDU[i]);
                    this._IndoorPipingSys.m_obIDU.RemoveAt(i);

                    // The SystemIDU is matched by the unit's GUID. When none matches, only the
                    // piping IDU is removed.
                    SystemIDU m = this._IndoorPipingSys.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == idu.m_IDU.m_GuidSelf);
                    if (m != null)
                    {
                        remove.Add(m);
                        this._IndoorPipingSys.m_SysIDU.Remove(m);
                    }
                }
                else
                {
                    i++;
                }
            }

            // Each removed SystemIDU is appended again at the end of m_SysIDU, so it stays in the
            // list but changes position.
            foreach (SystemIDU sys in remove)
            {
                this._IndoorPipingSys.m_SysIDU.Add(sys);
            }

            foreach (P_IDU pidu in pRemove)
            {
                // The lookup runs against m_obIDU after the re-add above, so it can only find
                // P_AHUKIT objects present at that point. as yields null for any other type.
                P_AHUKIT cidu = this._IndoorPipingSys.m_obIDU.FirstOrDefault(item => item.m_IDU.m_GuidSelf == pidu.m_IDU.m_GuidSelf) as P_AHUKIT;
                if (cidu != null)
                {
                    // Only a removed IDU that had an upstream device is replaced in the indoor
                    // graph. An unconnected one is simply dropped.
                    if (pidu.m_UpstreamDev != null)
                        this._IndoorPipingSys.ReplaceAHUKIT(pidu, cidu);
                }
            }
        }
        #endregion

        #region 管路初始化
        /// <summary>
        /// 初始化管路系统关系
        /// </summary>
        public override void InitConnection()
        {
            // An XDev serves as the placeholder head. In canvas mode it stays in place, so the
            // main pipe points at an XDev until a canvas connection replaces it.
            BaseConnDev lastDev = new XDev();

            switch (this._PrjSys.m_SelectionDesignMode)
            {
                case SelectionDesignMode.Process:
                    //初始化室内机管路对象
                    lastDev = this.m_IndoorPipingSys.InitConnection();
                    break;
                case SelectionDesignMode.Canvas:
                    break;
            }

            // Links the head device to the main pipe in both directions, then lays out the indoor
            // side from the main pipe's indoor point.
            this.ConnectIdrToMainPipe(lastDev);

            this.SetIdrPipingSysPosition(this.m_OutdoorPipingSys.m_MainPipe);
        }

        /// <summary>
        /// 重置
        /// </summary>
        public override void Reset()
        {
            // Clears this system's messages, resets the outdoor subsystem, clears the project
            // system's ODU design context and resets the indoor subsystem, in that order.
            this.m_Mes.Clear();

            this.m_OutdoorPipingSys.Reset();
            this._PrjSys.m_ODUDgnContext.Clear();

            this.m_IndoorPipingSys.Reset();
        }

        /// <summary>
        /// 更新主管位置，给画布使用(被关掉的模块，之前的是不会被添加到集合中的)
        /// </summary>
        public override void UpdateMainPipePosition()
        {
            // Recomputes the indoor anchor point from the main pipe's current upstream device and
            // stop valve, then re-lays the indoor side.
            this.SetIdrPipingSysPosition(this.m_OutdoorPipingSys.m_MainPipe);
        }

        /// <summary>
        /// 检查室外机管路异常，位置不对时交换分支
        /// </summary>
        public override void CheckPipingOutdoorException()
        {
            // The outdoor branches are exchanged only when CheckOutdoorUnitPosition finds an
            // outdoor BranchY in the wrong order.
            if (this.CheckOutdoorUnitPosition())
            {
                this.m_OutdoorPipingSys.ExchangeBranch12();
            }
        }

        /// <summary>
        /// 检查室外机位置是否需要交换
        /// </summary>
        /// <returns></returns>
        private bool CheckOutdoorUnitPosition()
        {
            // Scans outdoor branches in list order and stops at the first problem found. It
            // returns false when there are no outdoor branches.
            bool result = false;

            if (this.m_OutdoorPipingSys.m_obBranch.Count >= 1)
            {
                foreach (BranchY branch in this.m_OutdoorPipingSys.m_obBranch)
                {
                    // A BranchY whose second pipe leads into another branch needs exchanging,
                    // whatever the positions are.
                    if (branch.m_Pipe2.m_NextDev is BaseBranch)
                    {
                        result = true;
                        break;
                    }

                    // The branches are also exchanged when the device on pipe 1 lies left of the
                    // device on pipe 2. Example: X of 3 against X of 5 gives 3 < 5, so true. Equal
                    // X values do not count.
                    if (branch.m_Pipe1.m_NextDev.m_ReferPoisiton.X < branch.m_Pipe2.m_NextDev.m_ReferPoisiton.X)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }
        #endregion

        #region 计算管路
        /// <summary>
        /// 检查管路连接是否完整
        /// </summary>
        /// <returns></returns>
        public override bool CheckPipingConnection()
        {
            // Returns false and adds warning code P20000 when the helper reports the connection
            // graph as incomplete.
            bool result = true;

            if (HP_PipingCheckHelper.CheckPipingConnectionComplated(this) == false)
            {
                result = false;
                this.m_Mes.Add(MesType.Warn, "P20000");
            }

            return result;
        }

        /// <summary>
        /// 检查管路长度是否已输入
        /// </summary>
        /// <returns></returns>
        public override bool CheckPipingLengthIsInputed()
        {
            // Both the indoor and the outdoor length checks always run, with no short circuit.
            // Either failure gives a single P20001 warning and false.
            bool result = true;

            if (HP_PipingCheckHelper.CheckIdrPipingLengthIsInputed(this.m_IndoorPipingSys) == false)
            {
                result = false;
            }

            if (PipingHelper.CheckOdrPipingLengthIsInputed(this.m_OutdoorPipingSys) == false)
            {
                result = false;
            }

            if (result == false)
            {
                this.m_Mes.Add(MesType.Warn, "P20001");
            }

            return result;
        }

        /// <summary>
        /// 管路计算内置方法
        /// </summary>
        /// <returns></returns>
        public override void PipingCommHandler()
        {
            // Fire-and-forget: the caller is not told when this finishes, and results arrive only
            // through m_Mes, ExtraRefrigerant, VarPipeList and the done event. The order is
            // capacity ratio check, connection check, length limits, diameter selection,
            // refrigerant calculation, safety check, then naming on a further task.
            Task.Factory.StartNew(() =>
            {
                /*************************************************添加延长配管计算时可能的添加过的提示信息会丢失************************************************/
                this.m_Mes.Clear();// 先清除消息列表中元素
                /*************************************************添加延长配管计算时可能的添加过的提示信息会丢失************************************************/

                bool result = this.CheckCapaRatio();
                // The connection check runs only when the capacity ratio check has passed. A
                // failure in either skips the whole calculation below.
                if (result) result = this.CheckPipingConnection();
                //如果检查没有通过，那么将会停止计算,除了longpipe会继续计算
                if (result)
                {
                    // Both of these always run once the checks above have passed. The selection
                    // runs even if the length limit failed, and both flags are handed to the
                    // event.
                    bool bCheckPipingLengthLimit = this.CheckPipingLengthLimit();
                    bool bPipeSelect = this.PipingSelect();
                    try
                    {
                        //管路计算完成再次检查，检查添加延长配管添加的提示信息，和出错误组成的提示信息
                        this.RaisePipingSysHaveDoneEnevt(bCheckPipingLengthLimit, bPipeSelect);
                        // Refrigerant is calculated only when the length limits passed and the
                        // selection returned true. Otherwise ExtraRefrigerant becomes an empty
                        // Weight.
                        if (bCheckPipingLengthLimit && bPipeSelect)
                        {
                            this.ExtraRefrigerant = this.CalcRefrigerant();
                            // For refrigerant types other than R32 the safety check returns true,
                            // so naming always follows for them.
                            if (this.CheckSafetyOfRefrigerant())
                            {
                                // 管路并没有命名->命名方法是不是同时获取一份list在遍历，哪怕是有添加或者删除，只要在这一份副本中是没问题的
                                Task.Run(() =>
                                {
                                    // Runs on its own task, outside the try below, so an exception
                                    // raised here does not reach the catch that adds Dgn0012. Pipe
                                    // names are set before the branch and variable check, under
                                    // the naming lock.
                                    this.PipingNamed();
                                    if (this.CheckBranchDiaAndVariablePipe())
                                    {
                                        // Messages gathered so far in this run are cleared again,
                                        // so after a successful check only the final message
                                        // remains.
                                        this.m_Mes.Clear();
                                        // Naming of branches and variable pipes runs last, after
                                        // the branch and variable check has used the unnamed
                                        // state.
                                        this.VariablePipingNamed();

                                        if (string.IsNullOrEmpty(_PrjSys.m_ODUInfo.m_strModel))
                                        {
                                            //ODU型号是空的，那么显示消息
                                            this.m_Mes.Add(MesType.Warn, "P20013");
                                        }
                                        else
                                        {
                                            // Reports the extra refrigerant in display units as
                                            // info code Info003, with the weight unit symbol as
                                            // its second argument.
                                            this.m_Mes.Add(MesType.Warn, "Info003", this.ExtraRefrigerant.UIValue, UnitsSymbol.WeightSymbol);
                                        }
                                    }
                                });
                            }
                        }
                        else
                        {
                            this.ExtraRefrigerant = new Weight();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the length check, the event, the refrigerant
                        // calculation or the safety check ends up as warning code Dgn0012.
                        // ExtraRefrigerant then keeps whatever value it held.
                        this.m_Mes.Add(MesType.Warn, "Dgn0012");
                    }
                }
                else
                {
                    // A failed capacity or connection check leaves zero extra refrigerant and
                    // re-links the project system's wiring objects.
                    this.ExtraRefrigerant = new Weight();
                    this._PrjSys.ResetWringSys();
                }
            });
        }

        /// <summary>
        /// 管径选择
        /// </summary>
        /// <returns></returns>
        public override bool PipingSelect()
        {
            // Everything below runs under _lock. The order matters: the main pipe is sized first
            // because the 40 m rule compares indoor gas-low sizes against it. The availability
            // pass runs after any upsizing, and branch and variable selection runs last on the
            // final diameters. The method always returns true.
            lock (_lock)
            {
                //获取管路适配策略，设置管路可用管路表，默认标准表
                ProjectContainerHelpr PrjContainer = ProjectContainerHelpr.GetInstance();
                // Sets the list of usable diameters for the converter from the current project
                // before any pipe is sized. Every later step reads sizes against this list.
                PipeDimensionCvrt.SetDiaAvailable(PrjContainer.GetCurrProject().GetAvailablePipingDia());

                #region 室外干管选型

                this.OutdoorSelect();

                #endregion

                #region 室内管路选型

                this.IndoorSelect();

                #endregion

                #region 检查室内机第一分歧到最远室内机过长时（管路超过40m时），大根管要增大1档
                this.CheckIndoorFirstBranchToFarthestIndoorOver40m();
                #endregion

                // Runs after the upsizing above, so increased sizes also pass through IsAvailable.
                this.CheckPipingDiaIsAvailable();

                this.BranchAndVariablePipeSelect();
            }

            return true;
        }

        /// <summary>
        /// 检查管路的管径是否适应方案表，如果方案表里面没有直接取消管路
        /// </summary>
        public override void CheckPipingDiaIsAvailable()
        {
            // Covers every outdoor and indoor pipe. Each one gets the three-pipe flag and has each
            // of its three dimensions replaced by the value IsAvailable returns for it.
            List<CuPipe> allPipes = this.GetAllPipes();

            // True when at least one SystemIDU of the project system has unit type AHUKIT. The
            // same flag is then set on all pipes, not only on those leading to that unit.
            bool isThreePipe = this._PrjSys.m_SysIDU.Count(item => item.m_IDUInfo.m_IDUType == IDUType.AHUKIT) > 0;

            foreach (CuPipe pipe in allPipes)
            {
                pipe.m_IsThreePipe = isThreePipe;
                pipe.m_douLiquid = pipe.m_douLiquid.IsAvailable();
                pipe.m_douGaseLow = pipe.m_douGaseLow.IsAvailable();
                pipe.m_douGaseHigh = pipe.m_douGaseHigh.IsAvailable();
            }
        }

        /// <summary>
        /// 延长配管限制
        /// </summary>
        /// <returns></returns>
        public override bool CheckPipingLengthLimit()
        {
            bool result = true;

            // The helper limit checks run only when all pipe lengths have been entered. Otherwise
            // false is returned and P20001 comes from CheckPipingLengthIsInputed.
            result = this.CheckPipingLengthIsInputed();

            if (result)
            {
                Helper.HP_PipingCheckHelper helper = VRFProject.Piping.Helper.HP_PipingCheckHelper.GetInstance();

                // Umatch systems use their own limit check, and every other selector type uses the
                // general one.
                if (this._PrjSys.m_SelectorType == SelectorType.Umatch)
                {
                    result = helper.UmatchPipeSysCheck(this);
                }
                else
                {
                    result = helper.PipeSysCheck(this);
                }
            }

            return result;
        }

        /// <summary>
        /// 分歧管和变径选择
        /// </summary>
        public override bool CheckBranchDiaAndVariablePipe()
        {
            // Takes _lock, so the check cannot run while PipingSelect or VariablePipingNamed holds
            // it on the same instance.
            bool result = true;

            lock (_lock)
            {
                Helper.HP_PipingCheckHelper helper = VRFProject.Piping.Helper.HP_PipingCheckHelper.GetInstance();

                result = helper.CheckBranchAndVariable(this);
            }

            return result;
        }

        /// <summary>
        /// 制冷剂安全性检查
        /// </summary>
        public override bool CheckSafetyOfRefrigerant()
        {
            // Only R32 is checked. Every other refrigerant type returns true without calling the
            // helper.
            bool result = true;

            switch (this._PrjSys.m_ODUInfo.m_ODUType.m_RefrigerantType)
            {
                case RefrigerantType.R32:
                    HP_PipingCheckHelper helper = HP_PipingCheckHelper.GetInstance();
                    result = helper.CheckSafetyOfRefrigerant(this);
                    break;
            }

            return result;
        }

        /// <summary>
        /// 计算追加制冷剂
        /// </summary>
        /// <returns></returns>
        public override Weight CalcRefrigerant()
        {
            // Both branches pass the outdoor SystemODU, a list snapshot of the indoor SystemIDUs
            // and every pipe including the outdoor ones. Only the helper method differs, chosen by
            // selector type.
            Helper.AddRefrigerantHelper helper = VRFProject.Piping.Helper.AddRefrigerantHelper.GetInstance();

            if (this._PrjSys.m_SelectorType == SelectorType.Umatch)
            {
                return helper.Umatch_CalcRefrigerant(this._OutdoorPipingSys.m_SysODU, this._IndoorPipingSys.m_SysIDU.ToList(), this.GetAllPipes());
            }
            else
            {
                return helper.HP_HR_CalcRefrigerant(this._OutdoorPipingSys.m_SysODU, this._IndoorPipingSys.m_SysIDU.ToList(), this.GetAllPipes());
            }
        }

        /// <summary>
        /// 计算总追加制冷剂（包含室外机）
        /// </summary>
        /// <returns></returns>
        public override Weight CalcAllRefrigerant()
        {
            // Also overwrites ExtraRefrigerant with a fresh calculation. Each P_ODU's basic unit
            // charge is then added to the value that is returned. Example: 2.5 extra plus charges
            // of 10 and 12 gives 24.5.
            this.ExtraRefrigerant = this.CalcRefrigerant();
            Weight allRefrigerant = this.ExtraRefrigerant;
            foreach (P_ODU odu in this.m_OutdoorPipingSys.m_obODU)
            {
                allRefrigerant.CalcValue += odu.m_BasicUnit.m_RefCharge.CalcValue;
            }
            return allRefrigerant;
        }

        /// <summary>
        /// 获取PrjSys
        /// </summary>
        /// <returns></returns>
        public override ProjectSystem GetProjectSystem()
        {
            return this._PrjSys;
        }
        #endregion

        #region 获取管路内容（室外机，室内机）
        public override List<P_ODU> GetAllOutdoors()
        {
            // Returns a new list, so the caller can change it without touching m_obODU.
            return m_OutdoorPipingSys.m_obODU.ToList();
        }

        public override List<P_IDU> GetAllIndoors()
        {
            // A snapshot of the piping IDUs, in the order of m_obIDU.
            return m_IndoorPipingSys.m_obIDU.ToList();
        }
        /// <summary>
        /// Outdoor pipes come first, then indoor pipes. Passing false leaves out the outdoor side,
        /// main pipe included if the outdoor subsystem returns it.
        /// </summary>
        public override List<CuPipe> GetAllPipes(bool IsIncludeOutdoor = true)
        {
            var pipes = new List<CuPipe>();

            if (IsIncludeOutdoor == true)
            {
                pipes.AddRange(this.m_OutdoorPipingSys.GetAllPipes());
            }

            pipes.AddRange(this.m_IndoorPipingSys.GetAllPipes());

            return pipes;
        }
        /// <summary>
        /// Clears the upstream SSV mark on every IDU, the released refrigerant on every indoor
        /// block valve and that of the main pipe.
        /// </summary>
        public override void ClearAllBlockValveRefrigerant()
        {
            // 室内机集合
            foreach (var indoor in this.m_IndoorPipingSys.m_obIDU)
            {
                indoor.ClearUpstreamExistSSV();
            }

            // Y分支集合
            foreach (var blockValve in this.m_IndoorPipingSys.m_obBlockValve)
            {
                blockValve.ClearReleasedRefrigerant();
            }

            // 室外机
            this.m_OutdoorPipingSys.m_MainPipe.ClearReleasedRefrigerant();
        }
        public override P_MainPipe GetMainPipe()
        {
            // The main pipe always belongs to the outdoor subsystem, even though its downstream
            // device is the indoor head.
            return this.m_OutdoorPipingSys.m_MainPipe;
        }
        #endregion

        #region 命名
        /// <summary>
        /// 管路命名(执行顺序: 影响管阻力->选管->分支和变径筛选以及配置->制冷剂安全检查->命名->计算制冷剂)
        /// </summary>
        public override void PipingNamed()
        {
            // Naming starts at the main pipe. A new, empty DevType-to-int dictionary is passed on
            // every call, so nothing it gathers carries over between runs.
            lock (this._lock_name)
            {
                Helper.PipingHelper.Named(this.m_OutdoorPipingSys.m_MainPipe, new Dictionary<DevType, int>());
            }
        }

        /// <summary>
        /// 支管和变径管命名(这方法需要放到最后,不然会影响分支和变径的过滤)
        /// </summary>
        public override void VariablePipingNamed()
        {
            // Branch names are assigned first. VarPipeList is then rebuilt from the current branch
            // pipes, so it always matches the branches named in the same call.
            lock (this._lock)
            {
                PipingHelper.Named(this.GetAllBranch());
                this.VarPipeList = this.GetAllVariablePipe();
            }
        }

        /// <summary>
        /// 获取室内外所有分支
        /// </summary>
        /// <returns></returns>
        private List<BaseBranch> GetAllBranch()
        {
            // Outdoor branches first, then indoor ones. This order fixes the order of the variable
            // pipes collected from them.
            List<BaseBranch> result = new List<BaseBranch>();

            result.AddRange(this.m_OutdoorPipingSys.m_obBranch);
            result.AddRange(this.m_IndoorPipingSys.m_obBranch);

            return result;
        }

        /// <summary>
        /// 获取所有变径
        /// </summary>
        /// <returns></returns>
        private List<VariablePipe> GetAllVariablePipe()
        {
            // Collects the variable pipes of every outdoor and indoor branch, in branch order.
            List<VariablePipe> result = new List<VariablePipe>();

            foreach (var branch in this.GetAllBranch())
            {
                result.AddRange(this.AnalyzeBranch(branch));
            }

            return result;
        }

        /// <summary>
        /// The number of branch pipes read depends on the branch type: 3 for BranchY, BranchA and
        /// BranchYCombinedKIT, 5 for BranchT4, 9 for BranchT8, 1 for BranchYCombined, and none for
        /// GeneratorBranch or any other type. Example: one BranchT4 can add up to 5 × 3 = 15
        /// variable pipes.
        /// </summary>
        private List<VariablePipe> AnalyzeBranch(BaseBranch branch)
        {
            List<VariablePipe> result = new List<VariablePipe>();

            switch (branch.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    // BranchA is handled through the BranchY type and must therefore be an
                    // instance of it.
                    BranchY branchY = branch as BranchY;
                    result.AddRange(AnalyzeBranchPipe(branchY.m_branchTotal));
                    result.AddRange(AnalyzeBranchPipe(branchY.m_Branch_W));
                    result.AddRange(AnalyzeBranchPipe(branchY.m_Branch_Z));
                    break;
                case DevType.BranchT4:
                    BranchT4 branchT4 = branch as BranchT4;
                    result.AddRange(AnalyzeBranchPipe(branchT4.m_branchTotal));
                    result.AddRange(AnalyzeBranchPipe(branchT4.m_Branch1));
                    result.AddRange(AnalyzeBranchPipe(branchT4.m_Branch2));
                    result.AddRange(AnalyzeBranchPipe(branchT4.m_Branch3));
                    result.AddRange(AnalyzeBranchPipe(branchT4.m_Branch4));
                    break;
                case DevType.BranchT8:
                    BranchT8 branchT8 = branch as BranchT8;
                    result.AddRange(AnalyzeBranchPipe(branchT8.m_branchTotal));
                    result.AddRange(AnalyzeBranchPipe(branchT8.m_Branch1));
                    result.AddRange(AnalyzeBranchPipe(branchT8.m_Branch2));
                    result.AddRange(AnalyzeBranchPipe(branchT8.m_Branch3));
                    result.AddRange(AnalyzeBranchPipe(branchT8.m_Branch4));
                    result.AddRange(AnalyzeBranchPipe(branchT8.m_Branch5));
                    result.AddRange(AnalyzeBranchPipe(branchT8.m_Branch6));
                    result.AddRange(AnalyzeBranchPipe(branchT8.m_Branch7));
                    result.AddRange(AnalyzeBranchPipe(branchT8.m_Branch8));
                    break;
                case DevType.BranchYCombined:
                    BranchCombined branchCombined = branch as BranchCombined;
                    result.AddRange(AnalyzeBranchPipe(branchCombined.m_branchTotal));
                    break;
                case DevType.BranchYCombinedKIT:
                    BranchYCombinedKIT yComb = branch as BranchYCombinedKIT;
                    result.AddRange(AnalyzeBranchPipe(yComb.m_branchTotal));
                    result.AddRange(AnalyzeBranchPipe(yComb.m_Branch_W));
                    result.AddRange(AnalyzeBranchPipe(yComb.m_Branch_Z));
                    break;
                case DevType.GeneratorBranch:
                    break;
                default:
                    break;
            }

            return result;
        }

        private List<VariablePipe> AnalyzeBranchPipe(BranchPipe bp)
        {
            List<VariablePipe> result = new List<VariablePipe>();

            // Only variable pipes with a model string are kept, in the order gas-high, gas-low,
            // liquid. A branch pipe with three empty models adds nothing.
            if (!string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel))
            {
                result.Add(bp.m_varPipe_GH);
            }
            if (!string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel))
            {
                result.Add(bp.m_varPipe_GL);
            }
            if (!string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
            {
                result.Add(bp.m_varPipe_L);
            }

            return result;
        }
        #endregion

        #region 计算相当长度或实际长度等相关计算
        /// <summary>
        /// 计算室外机到IDU的相当长度
        /// </summary>
        /// <returns></returns>
        public override Length CalcODUToFastestIDUEquiveLength()
        {
            // Adds the indoor value from the first branch to the farthest IDU, the main pipe's
            // length, and 0.5 m for each main pipe elbow. Example: 30 + 20 m + 4 elbows × 0.5 = 52
            // m.
            double idrLen = 0;

            //获取相当长度（包括分支和弯头个数：每一个分支/弯头算作0.5m）
            idrLen += this.m_IndoorPipingSys.FirstBranchToFarestIDULength(1);
            idrLen += this.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue + this.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows * 0.5;

            return new Length()
            {
                CalcValue = idrLen,
            };
        }

        /// <summary>
        /// 计算IDU到ODU的相当长度
        /// </summary>
        /// <returns></returns>
        public override Length CalcIDUToODUEquiveLength(SystemIDU IDU)
        {
            // Looks up the piping IDU by unit GUID and returns 0 when none matches. The four other
            // IDU length methods call the same helper and differ only in the three flags; this one
            // uses (false, true, true).
            double value = 0;

            P_IDU idu = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);

            if (idu != null)
            {
                value = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(idu, false, true, true);//获取相当长度（包括分支和弯头个数：每一个分支/弯头算作0.5m）
            }

            return new Length()
            {
                CalcValue = value
            };
        }

        /// <summary>
        /// 计算室内机（参数内指定）到ODU的实际长度
        /// </summary>
        /// <param name="IDU"></param>
        /// <returns></returns>
        public override Length CalcIDUToODUActualLength(SystemIDU IDU)
        {
            // Same lookup as the equivalent-length version, but the last flag is false, giving
            // (false, true, false). An unknown IDU gives 0.
            double value = 0;

            P_IDU idu = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);

            if (idu != null)
            {
                value = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(idu, false, true, false);
            }

            return new Length()
            {
                CalcValue = value
            };
        }

        /// <summary>
        /// 计算IDU到第一个分歧的相当长度
        /// </summary>
        /// <returns></returns>
        public override Length CalcIDUToFirstBranchEquiveLength(SystemIDU IDU)
        {
            // Flags (false, false, true): the middle flag is false here, unlike in the two methods
            // above. An unknown IDU gives 0.
            double value = 0;

            P_IDU idu = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);

            if (idu != null)
            {
                value = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(idu, false, false, true);//获取相当长度（包括分支和弯头个数：每一个分支/弯头算作0.5m）
            }

            return new Length()
            {
                CalcValue = value
            };
        }

        /// <summary>
        /// 计算IDU到第一个分歧的实际长度
        /// </summary>
        /// <returns></returns>
        public override Length CalcIDUToFirstBranchActualLength(SystemIDU IDU)
        {
            // Flags (false, false, false), the actual-length counterpart of the method above. An
            // unknown IDU gives 0.
            double value = 0;

            P_IDU idu = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);

            if (idu != null)
            {
                value = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(idu, false, false, false);
            }

            return new Length()
            {
                CalcValue = value
            };
        }

        /// <summary>
        /// 计算IDU到最近分歧的相当长度
        /// </summary>
        /// <returns></returns>
        public override Length CalcIDUToNearestBranchEquiveLength(SystemIDU IDU)
        {
            // Flags (true, false, true): the first flag is set only in this method and the next
            // one. An unknown IDU gives 0.
            double value = 0;

            P_IDU idu = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);

            if (idu != null)
            {
                value = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(idu, true, false, true);
            }

            return new Length()
            {
                CalcValue = value
            };
        }

        /// <summary>
        /// 计算IDU到最近分歧的实际长度
        /// </summary>
        /// <returns></returns>
        public override Length CalcIDUToNearestBranchActualLength(SystemIDU IDU)
        {
            // Flags (true, false, false), differing from the method above only in the last flag.
            // An unknown IDU gives 0.
            double value = 0;

            P_IDU idu = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);

            if (idu != null)
            {
                value = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(idu, true, false, false);
            }

            return new Length()
            {
                CalcValue = value
            };
        }

        /// <summary>
        /// 计算最大室外机和室内机之间的落差
        /// </summary>
        /// <returns></returns>
        public override Length MaxFall_IDU_ODU()
        {
            // Of the two fall values from the indoor subsystem, returns the one with the larger
            // magnitude, keeping its sign. Example: above 12 and below -15 gives -15. On a tie the
            // below value wins.
            Length fall = new Length();

            double idu_Above = this.m_IndoorPipingSys.MaxFall_IDU_ODU_Above();
            double idu_Below = this.m_IndoorPipingSys.MaxFall_IDU_ODU_Below();

            //比较距离大小
            double absIduAbove = System.Math.Abs(idu_Above);
            double absIduBelow = System.Math.Abs(idu_Below);

            if (absIduAbove > absIduBelow)
            {
                fall.CalcValue = idu_Above;
            }
            else
            {
                fall.CalcValue = idu_Below;
            }

            return fall;
        }

        /// <summary>
        /// Sums the plain length of every pipe on both sides. Elbows and branches are not counted,
        /// unlike the equivalent-length methods.
        /// </summary>
        public override Length CalcWringTotallLength()
        {
            List<CuPipe> allLine = this.GetAllPipes();
            double len = 0;

            foreach (CuPipe pipe in allLine)
            {
                len += pipe.m_douLength.CalcValue;
            }

            return new Length { CalcValue = len };
        }

        #endregion

        #region 管路选择
        /// <summary>
        /// Runs last in PipingSelect, after the availability pass, so branch and variable pipe
        /// choices see the final diameters.
        /// </summary>
        private void BranchAndVariablePipeSelect()
        {
            HP_PipingSelectHelper helper = VRFProject.Piping.Helper.HP_PipingSelectHelper.GetInstance();
            helper.BranchDiaAndVariablePipeSelect(this);
        }

        /// <summary>
        /// Indoor sizing runs after the main pipe is sized, since both are steps of PipingSelect in
        /// that order.
        /// </summary>
        private void IndoorSelect()
        {
            HP_PipingSelectHelper helper = VRFProject.Piping.Helper.HP_PipingSelectHelper.GetInstance();
            helper.InoodrPipingSelect(this);
        }

        /// <summary>
        /// Applies only when the outdoor piping type is HP_F. If the path from the first indoor
        /// branch to the farthest IDU is longer than 40, each copper pipe on that path whose
        /// gas-low size is below the main pipe's gets one size larger. Example: a 45 m path upsizes
        /// every smaller gas-low pipe on it once.
        /// </summary>
        private void CheckIndoorFirstBranchToFarthestIndoorOver40m()
        {
            //当室外机为Y独立时
            if (m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_F)
            {
                // Captured before the loop. The main pipe's gas-low size is the fixed reference
                // for all path pipes.
                PipeDimension dimension = m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow;
                List<BasePipe> pipes = new List<BasePipe>();

                // Fills pipes with the pipes along the longest path. Only that path is considered,
                // not every indoor pipe.
                double len = m_IndoorPipingSys.FirstBranchToFarestIDULength(0, ref pipes);
                if (len > 40)
                {
                    foreach (var pipe in pipes)
                    {
                        CuPipe cuPipe = pipe as CuPipe;
                        if (cuPipe != null)
                        {
                            // A pipe already equal to or larger than the main pipe's gas-low size
                            // is left as it is.
                            if (cuPipe.m_douGaseLow.IsLessThanOtherPipe(dimension))
                            {
                                cuPipe.m_douGaseLow = cuPipe.m_douGaseLow.IncreaseSize();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Umatch systems size the main pipe with their own helper method, all others with the
        /// general one.
        /// </summary>
        private void OutdoorSelect()
        {
            HP_PipingSelectHelper helper = VRFProject.Piping.Helper.HP_PipingSelectHelper.GetInstance();
            if (this._PrjSys.m_SelectorType == SelectorType.Umatch)
            {
                helper.UMatchMainPipeSelect(this);
            }
            else
            {
                helper.MainPipeSelect(this);
            }
        }

        /// <summary>
        /// 修改室内机管路坐标(通过主管修改)
        /// </summary>
        /// <param name="MainPipe"></param>
        private void SetIdrPipingSysPosition(P_MainPipe MainPipe)
        {
            // Fixes the grid point from which the indoor side is laid out: y is 3 under an
            // upstream BranchY, otherwise 2; x is 2 when stop valve 1 exists, otherwise 1.
            // Example: BranchY with a valve gives (2, 3), and a plain ODU without a valve gives
            // (1, 2).
            double x = 0;
            double y = 0;

            if (MainPipe.m_UpstreamDev is BranchY)
            {
                y = 3;
            }
            else
            {
                y = 2;
            }

            if (MainPipe.m_BlockValve1 != null)
            {
                x = 2;
            }
            else
            {
                x = 1;
            }

            MainPipe.m_IdrPoint = new Point(x, y);

            PipingHelper.SetPosition_Idr(MainPipe, MainPipe.m_IdrPoint);
        }

        /// <summary>
        /// 切换室外机管路系统（当室外机被更换时）
        /// </summary>
        /// <param name="SysODU"></param>
        private BaseOutdoorPipingSys ChangeOdrPipingSys(BaseODUInfo SysODU)
        {
            // Builds a new outdoor subsystem for the new ODU and keeps the indoor connection. The
            // existing main copper pipe, together with its downstream device, moves to the new
            // main pipe, and stop valve 1 is carried over. For each branch index present in both
            // old and new, the branch pipe info is copied. The old object is returned to nobody
            // and stays unchanged apart from the links below.
            BaseOutdoorPipingSys pipingSys = new BaseOutdoorPipingSys(SysODU);

            P_MainPipe oldMainPipe = this._OutdoorPipingSys.m_MainPipe;
            P_MainPipe newMainPipe = pipingSys.m_MainPipe;

            //更新主管
            newMainPipe.m_Pipe = oldMainPipe.m_Pipe;
            // The downstream indoor device must point back at the new main pipe. Otherwise upward
            // walks from the indoor side would reach the discarded one.
            newMainPipe.m_Pipe.m_NextDev.m_UpstreamDev = newMainPipe;
            // The upstream device of the old main pipe is redirected to the new main pipe, through
            // its own upstream reference.
            oldMainPipe.m_UpstreamDev.m_UpstreamDev = pipingSys.m_MainPipe;

            //更新stop阀
            newMainPipe.m_BlockValve1 = oldMainPipe.m_BlockValve1;

            // Positioning must follow the valve transfer, because x depends on whether stop valve
            // 1 exists.
            SetIdrPipingSysPosition(newMainPipe);

            //更新2023.2.28隐藏Y分支总管会连接的问题  需要保存原来的管路长度
            for (int i = 0; i < pipingSys.m_obBranch.Count; i++)
            {
                // Only indexes present in both lists are copied. Example: 2 old branches and 3 new
                // ones copy indexes 0 and 1, and index 2 keeps its defaults.
                if (i < this._OutdoorPipingSys.m_obBranch.Count)
                {
                    BranchY oldBranchY = this._OutdoorPipingSys.m_obBranch[i];

                    BranchY newBranchY = pipingSys.m_obBranch[i];

                    //换机，在旧版机组上使用，新的Y分支管，管路长度不是继承于Y分支管的长度的时候，产品显示会异常
                    PipingHelper.SetPipingInfo(newBranchY.m_Pipe1, oldBranchY.m_Pipe1);
                    PipingHelper.SetPipingInfo(newBranchY.m_Pipe2, oldBranchY.m_Pipe2);
                }
            }
            return pipingSys;
        }
        #endregion

        #region 画布处理
        //vm---组件类型
        //vmPIpe---管路组件对象
        //position--管路连接点（组件是业务BD上真正的组件）
        public override void CanvasConnect(DeviceVm device, DeviceVmPipe pipe, PointPosition position, bool IsRecursion = false)
        {
            // Maps one canvas connection onto business objects. The business pipe is the waiting
            // pipe whose GUID matches the canvas pipe's device GUID, and nothing happens when
            // there is none. Vertical pipe devices go through the project system's VerticalPipe
            // records; other devices are resolved by block type against the IDU, ODU, waiting
            // branch and waiting mode-convert lists. On success the method recurses into connected
            // devices with IsRecursion set; on failure the connection is undone.
            bool result = true;

            //将画布生成的管路连接对象(第一个管路)，关联到真正的组件上
            BasePipe connectPipe = this.m_WaitPipe.FirstOrDefault(item => item.m_GuidSelf == pipe.m_PipeData.m_DeviceGuid);
            List<BasePipe> otherPipes = this.m_WaitPipe.Where(item => item.m_GuidSelf == pipe.m_PipeData.m_DeviceGuid).ToList();
            //首先判断这个管路是否连接上了(只有被连接上的才会有值，比如主管)
            BasePipe OpPipe = null;

            if (connectPipe == null)
            {
                result = true;
            }
            else
            {
                #region 当组件通过竖管连接时（室外机、室内机和分支管都可能通过竖管连接）
                // Vertical pipe devices take the branch below. Every other device type goes to the
                // non-vertical branch further down.
                DeviceVmVerticalPipe dvVm = device as DeviceVmVerticalPipe;
                if (dvVm != null)
                {
                    CuPipe vertpipe = null;
                    // The VerticalPipe record is looked up by the canvas device GUID. Without a
                    // record, or when the business pipe is not a CuPipe, nothing is connected.
                    VerticalPipe fromVerticalPipe = _PrjSys.GetVerticalPipe(device.m_DeviceData.m_DeviceGuid);
                    if (fromVerticalPipe != null)
                    {
                        CuPipe dvPipe = connectPipe as CuPipe;
                        if (dvPipe != null)
                        {
                            BaseConnDev upDev;
                            BaseConnDev nextDev;

                            CanvasPipeType pipeType = pipe.m_CanvasPipeType;
                            switch (pipeType)
                            {
                                // The canvas pipe runs back to the outdoor side. The vertical pipe
                                // takes dvPipe as its connection, and the upstream device is then
                                // found for the main pipe.
                                case CanvasPipeType.VerticalPipeBackWithOutdoorUnit:
                                    //室外机的下游为竖管，且没有下游组件
                                    upDev = null;
                                    nextDev = null;
                                    fromVerticalPipe.UpdateConnectDeviceAndPipe(true, dvPipe);

                                    // With no recorded upstream connection, the upstream device is
                                    // found from the canvas outdoor end: an ODU in m_obODU, or a
                                    // BranchY among the outdoor branches.
                                    if (fromVerticalPipe.m_ConnectUpStreamDev == null)
                                    {
                                        switch (pipe.m_OutdoorDev.m_BlockType)
                                        {
                                            case BlockType.Outdoor:
                                                P_ODU branchYToConnect = this.m_OutdoorPipingSys.m_obODU.FirstOrDefault(item => item.m_GuidSelf == pipe.m_OutdoorDev.m_DeviceData.m_DeviceGuid);
                                                if (branchYToConnect != null)
                                                {
                                                    upDev = branchYToConnect;
                                                }
                                                break;
                                            case BlockType.BranchY:
                                                BranchY branchToConnect = this.m_OutdoorPipingSys.m_obBranch.FirstOrDefault(item => item.m_GuidSelf == pipe.m_OutdoorDev.m_DeviceData.m_DeviceGuid);
                                                if (branchToConnect != null)
                                                {
                                                    upDev = branchToConnect;
                                                }

                                                if (upDev == null)
                                                {
                                                    // A BranchY not yet known to the outdoor subsystem
                                                    // is taken from the waiting branches and added to
                                                    // the outdoor branch list on first use.
                                                    BranchY branchToConnect1 = this.m_WaitBranch.FirstOrDefault(item => item.m_GuidSelf == pipe.m_OutdoorDev.m_DeviceData.m_DeviceGuid) as BranchY;
                                                    if (branchToConnect1 != null)
                                                    {
                                                        upDev = branchToConnect1;
                                                        m_OutdoorPipingSys.m_obBranch.Add(branchToConnect1);
                                                    }
                                                }

                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // When the vertical pipe already hangs off the main pipe,
                                        // the main pipe's own upstream device is used, so the main
                                        // pipe is re-linked to the same device.
                                        P_MainPipe mPipe = fromVerticalPipe.m_ConnectUpStreamDev as P_MainPipe;
                                        if (mPipe != null)
                                        {
                                            upDev = mPipe.m_UpstreamDev;
                                        }
                                    }

                                    nextDev = fromVerticalPipe.m_ConnectNextDev;

                                    vertpipe = fromVerticalPipe.m_ConnectPipe;

                                    // The main pipe now takes the vertical pipe's connection pipe,
                                    // with upDev above it and the vertical pipe's next device
                                    // below it.
                                    CanvasConnectIdrToMainPipe(vertpipe, upDev, nextDev);

                                    break;
                                default:
                                    //组件的下游为竖管的情况，或者分支管为竖管上游
                                    upDev = null;
                                    nextDev = null;
                                    // Only Indoor and Outdoor vertical pipes pick up a next device
                                    // and connection pipe. Of the two, only the first,
                                    // non-recursive call updates the vertical pipe's connection.
                                    // For other types vertpipe stays null.
                                    switch (dvVm.m_IndoorOutdoorType)
                                    {
                                        case IndoorOutdoorType.Outdoor:
                                        case IndoorOutdoorType.Indoor:
                                            if (IsRecursion == false)
                                            {
                                                fromVerticalPipe.UpdateConnectDeviceAndPipe(true, dvPipe);
                                            }
                                            nextDev = fromVerticalPipe.m_ConnectNextDev;
                                            vertpipe = fromVerticalPipe.m_ConnectPipe;
                                            break;
                                    }

                                    if (vertpipe != null)
                                    {
                                        //假如分支管为竖管上游
                                        BranchY tempbranchY = fromVerticalPipe.m_ConnectUpStreamDev as BranchY;
                                        if (tempbranchY != null)
                                        {
                                            if (fromVerticalPipe.m_BranchY != tempbranchY)
                                            {
                                                // The branch leg to replace is matched by GUID,
                                                // first against vertpipe, then against dvPipe, and
                                                // last against the current pipe of the upstream
                                                // vertical pipe. Pipe 1 is tried before pipe 2 at
                                                // each step, and a leg without pipe data never
                                                // matches.
                                                if (tempbranchY.m_Pipe1.m_PipeData != null && vertpipe.m_PipeData.m_DeviceGuid == tempbranchY.m_Pipe1.m_PipeData.m_DeviceGuid)
                                                {
                                                    tempbranchY.ReplaceCanvasBranchPipe(PointPosition.Branch1, vertpipe);
                                                }
                                                else if (tempbranchY.m_Pipe2.m_PipeData != null && vertpipe.m_PipeData.m_DeviceGuid == tempbranchY.m_Pipe2.m_PipeData.m_DeviceGuid)
                                                {
                                                    tempbranchY.ReplaceCanvasBranchPipe(PointPosition.Branch2, vertpipe);
                                                }
                                                else
                                                {
                                                    if (tempbranchY.m_Pipe1.m_PipeData != null && dvPipe.m_PipeData.m_DeviceGuid == tempbranchY.m_Pipe1.m_PipeData.m_DeviceGuid)
                                                    {
                                                        tempbranchY.ReplaceCanvasBranchPipe(PointPosition.Branch1, vertpipe);
                                                    }
                                                    else if (tempbranchY.m_Pipe2.m_PipeData != null && dvPipe.m_PipeData.m_DeviceGuid == tempbranchY.m_Pipe2.m_PipeData.m_DeviceGuid)
                                                    {
                                                        tempbranchY.ReplaceCanvasBranchPipe(PointPosition.Branch2, vertpipe);
                                                    }
                                                    else
                                                    {
                                                        VerticalPipe updv = _PrjSys.GetVerticalPipe(dvVm.m_UpstreamDev.m_DeviceData.m_DeviceGuid);
                                                        if (updv != null)
                                                        {
                                                            if (updv.m_PipeCurrent != null)
                                                            {
                                                                if (tempbranchY.m_Pipe1.m_PipeData != null && updv.m_PipeCurrent.m_PipeData.m_DeviceGuid == tempbranchY.m_Pipe1.m_PipeData.m_DeviceGuid)
                                                                {
                                                                    tempbranchY.ReplaceCanvasBranchPipe(PointPosition.Branch1, vertpipe);
                                                                }
                                                                else if (tempbranchY.m_Pipe2.m_PipeData != null && updv.m_PipeCurrent.m_PipeData.m_DeviceGuid == tempbranchY.m_Pipe2.m_PipeData.m_DeviceGuid)
                                                                {
                                                                    tempbranchY.ReplaceCanvasBranchPipe(PointPosition.Branch2, vertpipe);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // After the leg swap, the vertical connection pipe
                                                // is connected to the next device on the indoor
                                                // side. The result decides whether recursion
                                                // continues.
                                                result = this.m_IndoorPipingSys.CanvasConnect(vertpipe, nextDev);
                                            }
                                            else
                                            {
                                                // When the canvas pipe ends at this vertical pipe,
                                                // the matching leg belongs to the upstream vertical
                                                // pipe's own BranchY, or, without one, to that
                                                // pipe's upstream BranchY. dvPipe is then connected
                                                // to this vertical pipe's BranchY.
                                                if (pipe.m_NextDev == device)
                                                {
                                                    //如果分支管的下游是这个竖管，那么这个分支管下游管路可能会发生变化，更新变化后的管路对象
                                                    VerticalPipe updv = _PrjSys.GetVerticalPipe(dvVm.m_UpstreamDev.m_DeviceData.m_DeviceGuid);
                                                    if (updv != null)
                                                    {
                                                        BranchY tempbbb = updv.m_BranchY;
                                                        if (tempbbb != null)
                                                        {
                                                            if (tempbbb.m_Pipe1.m_PipeData != null && dvPipe.m_PipeData.m_DeviceGuid == tempbbb.m_Pipe1.m_PipeData.m_DeviceGuid)
                                                            {
                                                                tempbbb.ReplaceCanvasBranchPipe(PointPosition.Branch1, dvPipe);
                                                            }
                                                            else if (tempbbb.m_Pipe2.m_PipeData != null && dvPipe.m_PipeData.m_DeviceGuid == tempbbb.m_Pipe2.m_PipeData.m_DeviceGuid)
                                                            {
                                                                tempbbb.ReplaceCanvasBranchPipe(PointPosition.Branch2, dvPipe);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            //上游可能还是竖管
                                                            BranchY b = updv.m_ConnectUpStreamDev as BranchY;
                                                            if (b != null)
                                                            {
                                                                if (b.m_Pipe1.m_PipeData != null && dvPipe.m_PipeData.m_DeviceGuid == b.m_Pipe1.m_PipeData.m_DeviceGuid)
                                                                {
                                                                    b.ReplaceCanvasBranchPipe(PointPosition.Branch1, dvPipe);
                                                                }
                                                                else if (b.m_Pipe2.m_PipeData != null && dvPipe.m_PipeData.m_DeviceGuid == b.m_Pipe2.m_PipeData.m_DeviceGuid)
                                                                {
                                                                    b.ReplaceCanvasBranchPipe(PointPosition.Branch2, dvPipe);
                                                                }
                                                            }

                                                        }
                                                        result = this.m_IndoorPipingSys.CanvasConnect(dvPipe, fromVerticalPipe.m_BranchY);
                                                    }
                                                }
                                                else
                                                {
                                                    // Otherwise the upstream BranchY leg that matches
                                                    // vertpipe is replaced, and vertpipe is connected to
                                                    // the next device.
                                                    if (tempbranchY.m_Pipe1.m_PipeData != null && vertpipe.m_PipeData.m_DeviceGuid == tempbranchY.m_Pipe1.m_PipeData.m_DeviceGuid)
                                                    {
                                                        tempbranchY.ReplaceCanvasBranchPipe(PointPosition.Branch1, vertpipe);
                                                    }
                                                    else if (tempbranchY.m_Pipe2.m_PipeData != null && vertpipe.m_PipeData.m_DeviceGuid == tempbranchY.m_Pipe2.m_PipeData.m_DeviceGuid)
                                                    {
                                                        tempbranchY.ReplaceCanvasBranchPipe(PointPosition.Branch2, vertpipe);
                                                    }
                                                    result = this.m_IndoorPipingSys.CanvasConnect(vertpipe, nextDev);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Without an upstream BranchY the canvas pipe itself
                                            // is connected to the next device.
                                            result = this.m_IndoorPipingSys.CanvasConnect(dvPipe, nextDev);
                                        }
                                    }
                                    else
                                    {
                                        // With no vertical connection pipe, the same leg matching
                                        // is done with dvPipe. For the pipe ending at this device
                                        // the upstream vertical pipe's BranchY is tried first,
                                        // then that pipe's upstream BranchY, before connecting to
                                        // this pipe's BranchY.
                                        BranchY branch = fromVerticalPipe.m_ConnectUpStreamDev as BranchY;
                                        if (branch != null)
                                        {
                                            if (fromVerticalPipe.m_BranchY != branch)
                                            {
                                                if (branch.m_Pipe1.m_PipeData != null && dvPipe.m_PipeData.m_DeviceGuid == branch.m_Pipe1.m_PipeData.m_DeviceGuid)
                                                {
                                                    branch.ReplaceCanvasBranchPipe(PointPosition.Branch1, dvPipe);
                                                }
                                                else if (branch.m_Pipe2.m_PipeData != null && dvPipe.m_PipeData.m_DeviceGuid == branch.m_Pipe2.m_PipeData.m_DeviceGuid)
                                                {
                                                    branch.ReplaceCanvasBranchPipe(PointPosition.Branch2, dvPipe);
                                                }
                                            }
                                            else
                                            {
                                                if (pipe.m_NextDev == device)
                                                {
                                                    if (dvVm.m_UpstreamDev != null)
                                                    {
                                                        VerticalPipe fromVerticalPipe1 = _PrjSys.GetVerticalPipe(dvVm.m_UpstreamDev.m_DeviceData.m_DeviceGuid);
                                                        if (fromVerticalPipe1 != null)
                                                        {
                                                            BranchY tempbranchY1 = fromVerticalPipe1.m_BranchY;
                                                            if (tempbranchY1 != null)
                                                            {
                                                                if (tempbranchY1.m_Pipe1.m_PipeData != null && dvPipe.m_PipeData.m_DeviceGuid == tempbranchY1.m_Pipe1.m_PipeData.m_DeviceGuid)
                                                                {
                                                                    tempbranchY1.ReplaceCanvasBranchPipe(PointPosition.Branch1, dvPipe);
                                                                }
                                                                else if (tempbranchY1.m_Pipe2.m_PipeData != null && dvPipe.m_PipeData.m_DeviceGuid == tempbranchY1.m_Pipe2.m_PipeData.m_DeviceGuid)
                                                                {
                                                                    tempbranchY1.ReplaceCanvasBranchPipe(PointPosition.Branch2, dvPipe);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                BranchY tempbranchYYY1 = fromVerticalPipe1.m_ConnectUpStreamDev as BranchY;
                                                                if (tempbranchYYY1 != null)
                                                                {
                                                                    if (tempbranchYYY1.m_Pipe1.m_PipeData != null && dvPipe.m_PipeData.m_DeviceGuid == tempbranchYYY1.m_Pipe1.m_PipeData.m_DeviceGuid)
                                                                    {
                                                                        tempbranchYYY1.ReplaceCanvasBranchPipe(PointPosition.Branch1, dvPipe);
                                                                    }
                                                                    else if (tempbranchYYY1.m_Pipe2.m_PipeData != null && dvPipe.m_PipeData.m_DeviceGuid == tempbranchYYY1.m_Pipe2.m_PipeData.m_DeviceGuid)
                                                                    {
                                                                        tempbranchYYY1.ReplaceCanvasBranchPipe(PointPosition.Branch2, dvPipe);
                                                                    }
                                                                }
                                                            }
                                                            result = this.m_IndoorPipingSys.CanvasConnect(dvPipe, fromVerticalPipe.m_BranchY);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    result = this.m_IndoorPipingSys.CanvasConnect(dvPipe, nextDev);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            result = this.m_IndoorPipingSys.CanvasConnect(dvPipe, nextDev);
                                        }
                                    }

                                    // Indoor vertical pipes recurse only from the first call,
                                    // while outdoor ones recurse from every call.
                                    if (result)
                                    {
                                        switch (dvVm.m_IndoorOutdoorType)
                                        {
                                            case IndoorOutdoorType.Indoor:
                                                //只有第一次连接的地方会使用
                                                if (IsRecursion == false)
                                                {
                                                    this.CanvasConnectRecursion(dvVm, null, pipe);
                                                }
                                                break;
                                            case IndoorOutdoorType.Outdoor:
                                                this.CanvasConnectRecursion(dvVm, null, pipe);
                                                break;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                #endregion
                #region 非竖管
                else
                {
                    BaseConnDev dev = null;
                    // An XDev downstream means the business pipe still ends at a placeholder and
                    // needs a real device.
                    if (connectPipe.m_NextDev is XDev)
                    {
                        #region Indoor-Pipe-X(添加State和State需要添加的配件，必须是下游组件是XDev的)
                        // In a recursive call the real device is the canvas pipe's next device,
                        // resolved by block type from the IDU and ODU lists or from the waiting
                        // branch and mode-convert lists.
                        if (IsRecursion == true)
                        {
                            if (pipe.m_NextDev != null)
                            {
                                switch (pipe.m_NextDev.m_BlockType)
                                {
                                    case BlockType.Indoor:
                                        P_IDU iduToConnect = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(item => item.m_IDU.m_GuidSelf == pipe.m_NextDev.m_DeviceData.m_DeviceGuid);
                                        if (iduToConnect != null)
                                        {
                                            dev = iduToConnect;
                                        }
                                        break;
                                    case BlockType.Outdoor:
                                        P_ODU oduToConnec = this.m_OutdoorPipingSys.m_obODU.FirstOrDefault(item => item.m_GuidSelf == pipe.m_NextDev.m_DeviceData.m_DeviceGuid);
                                        if (oduToConnec != null)
                                        {
                                            dev = oduToConnec;
                                        }
                                        break;
                                    case BlockType.BranchY:
                                    case BlockType.BranchT4:
                                    case BlockType.BranchT8:
                                        BaseBranch branch = this.m_WaitBranch.FirstOrDefault(item => item.m_GuidSelf == pipe.m_NextDev.m_DeviceData.m_DeviceGuid);
                                        if (branch != null)
                                        {
                                            dev = branch;
                                        }
                                        break;
                                    case BlockType.ModeCvert:
                                    case BlockType.BlockValve:
                                    case BlockType.BlockValveCombined:
                                    case BlockType.SSV:
                                        BaseModeCvert convert = this.m_WaitModeCvert.FirstOrDefault(item => item.m_GuidSelf == pipe.m_NextDev.m_DeviceData.m_DeviceGuid);
                                        if (convert != null)
                                        {
                                            dev = convert;
                                        }
                                        break;
                                }
                            }
                        }
                        #endregion
                        #region Pipe-X-Pipe
                        else
                        {
                            if (pipe.m_UpstreamDev != null)
                            {
                                // In a first call, when the canvas pipe starts at a device other
                                // than this one and the placeholder has no upstream yet, the
                                // upstream side is connected first, at the position of the pipe's
                                // first connected point.
                                if (pipe.m_UpstreamDev != device && connectPipe.m_NextDev.m_UpstreamDev == null)
                                {
                                    this.CanvasConnect(pipe.m_UpstreamDev, pipe, pipe.Points[0].m_ConnectedPoint.PointPosition, true);
                                }
                            }
                        }
                        #endregion
                    }

                    #region 当组件的下游不是管路时（Device = Y，P-X-P-X-P-Device）
                    // If nothing was resolved, the device itself is resolved. For branches and
                    // mode converts only the Total position makes the device the downstream; any
                    // other position keeps the pipe's current downstream and picks the device's
                    // pipe at that position as OpPipe.
                    if (dev == null)
                    {
                        switch (device.m_BlockType)
                        {
                            case BlockType.Indoor:
                                P_IDU iduToConnect = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(item => item.m_IDU.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                                if (iduToConnect != null)
                                {
                                    dev = iduToConnect;
                                }
                                break;
                            case BlockType.Outdoor:
                                P_ODU oduToConnec = this.m_OutdoorPipingSys.m_obODU.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                                if (oduToConnec != null)
                                {
                                    dev = oduToConnec;
                                }
                                break;
                            case BlockType.BranchY:
                            case BlockType.BranchT4:
                            case BlockType.BranchT8:
                                BaseBranch branch = this.m_WaitBranch.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                                if (branch != null)
                                {
                                    switch (position)
                                    {
                                        case PointPosition.Total://从头来
                                            dev = branch;
                                            break;
                                        default:
                                            dev = connectPipe.m_NextDev;
                                            break;
                                    }
                                    OpPipe = branch.GetBranchPipe(position);
                                }
                                break;
                            case BlockType.ModeCvert:
                            case BlockType.BlockValve:
                            case BlockType.BlockValveCombined:
                            case BlockType.SSV:
                                BaseModeCvert convert = this.m_WaitModeCvert.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                                if (convert != null)
                                {
                                    switch (position)
                                    {
                                        case PointPosition.Total://从头来
                                            dev = convert;
                                            break;
                                        default:
                                            dev = connectPipe.m_NextDev;
                                            break;
                                    }
                                    OpPipe = convert.GetBranchPipe(position);
                                }
                                break;
                        }
                    }
                    else
                    {
                        // When the downstream is already known, only the device's pipe at the
                        // given position is looked up, for the indoor connection below.
                        switch (device.m_BlockType)
                        {
                            case BlockType.BranchY:
                            case BlockType.BranchT4:
                            case BlockType.BranchT8:
                                BaseBranch branch = this.m_WaitBranch.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                                if (branch != null)
                                {
                                    OpPipe = branch.GetBranchPipe(position);
                                }
                                break;
                            case BlockType.ModeCvert:
                            case BlockType.BlockValve:
                            case BlockType.BlockValveCombined:
                            case BlockType.SSV:
                                BaseModeCvert convert = this.m_WaitModeCvert.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                                if (convert != null)
                                {
                                    OpPipe = convert.GetBranchPipe(position);
                                }
                                break;
                        }
                    }
                    #endregion

                    #region 与组件下游对象建立关系
                    BaseConnDev connectDev = null;
                    BaseConnDev opConnectDev = null;

                    CanvasPipeType pipeType = pipe.m_CanvasPipeType;
                    switch (pipeType)
                    {
                        // A pipe that runs back to the outdoor side links the main pipe between
                        // two devices. The outdoor end is resolved from ODUs or outdoor branches;
                        // the indoor end from IDUs or indoor branches, which are taken from the
                        // waiting list and registered on first use.
                        case CanvasPipeType.VerticalPipeBackWithOutdoorUnit:
                            connectDev = null;
                            opConnectDev = null;

                            #region 根据室外机这一端是室外机/分支管建立联系
                            switch (pipe.m_OutdoorDev.m_BlockType)
                            {
                                case BlockType.Outdoor:
                                    P_ODU branchYToConnect = this.m_OutdoorPipingSys.m_obODU.FirstOrDefault(item => item.m_GuidSelf == pipe.m_OutdoorDev.m_DeviceData.m_DeviceGuid);
                                    if (branchYToConnect != null)
                                    {
                                        connectDev = branchYToConnect;
                                    }
                                    break;
                                case BlockType.BranchY:
                                    BranchY branchToConnect = this.m_OutdoorPipingSys.m_obBranch.FirstOrDefault(item => item.m_GuidSelf == pipe.m_OutdoorDev.m_DeviceData.m_DeviceGuid);
                                    if (branchToConnect != null)
                                    {
                                        connectDev = branchToConnect;
                                    }

                                    if (connectDev == null)
                                    {
                                        BranchY branchToConnect1 = this.m_WaitBranch.FirstOrDefault(item => item.m_GuidSelf == pipe.m_OutdoorDev.m_DeviceData.m_DeviceGuid) as BranchY;
                                        if (branchToConnect1 != null)
                                        {
                                            connectDev = branchToConnect1;
                                            m_OutdoorPipingSys.m_obBranch.Add(branchToConnect1);
                                        }
                                    }

                                    break;
                            }
                            #endregion

                            #region 根据室内机这一端是室内机/分支管建立联系
                            switch (pipe.m_IndoorDev.m_BlockType)
                            {
                                case BlockType.Indoor:
                                    P_IDU iduToConnect = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(item => item.m_IDU.m_GuidSelf == pipe.m_IndoorDev.m_DeviceData.m_DeviceGuid);
                                    if (iduToConnect != null)
                                    {
                                        opConnectDev = iduToConnect;
                                    }
                                    break;
                                case BlockType.BranchY:
                                case BlockType.BranchT4:
                                case BlockType.BranchT8:
                                    BaseBranch branch = this.m_IndoorPipingSys.m_obBranch.FirstOrDefault(item => item.m_GuidSelf == pipe.m_IndoorDev.m_DeviceData.m_DeviceGuid);
                                    if (branch != null)
                                    {
                                        opConnectDev = branch;
                                    }

                                    if (opConnectDev == null)
                                    {
                                        BaseBranch toConnectBranch = this.m_WaitBranch.FirstOrDefault(item => item.m_GuidSelf == pipe.m_IndoorDev.m_DeviceData.m_DeviceGuid);
                                        if (toConnectBranch != null)
                                        {
                                            opConnectDev = toConnectBranch;
                                            m_IndoorPipingSys.m_obBranch.Add(toConnectBranch);
                                        }
                                    }

                                    break;
                            }
                            #endregion

                            #region 建立主管和分支管之间的关系
                            // The business pipe becomes the main pipe's copper pipe, with
                            // connectDev above and opConnectDev below.
                            this.CanvasConnectIdrToMainPipe(connectPipe, connectDev, opConnectDev);
                            #endregion
                            break;
                        default:
                            //一般管路，只有室外机和最后一个才会执行，不是室外机和最后一个下游一直为管路
                            switch (device.m_IndoorOutdoorType)
                            {
                                #region 其他
                                // For Default devices the downstream is set directly, with no
                                // subsystem involved and no back link written.
                                case IndoorOutdoorType.Default:
                                    connectPipe.m_NextDev = dev;
                                    break;
                                #endregion
                                #region 室内机
                                case IndoorOutdoorType.Indoor:
                                    if (OpPipe != null)
                                    {
                                        // When the device is a branch or mode convert, its own
                                        // pipe at the position is connected rather than the canvas
                                        // business pipe.
                                        result = this.m_IndoorPipingSys.CanvasConnect(OpPipe, dev);
                                    }
                                    else
                                    {
                                        result = this.m_IndoorPipingSys.CanvasConnect(connectPipe, dev);
                                    }
                                    break;
                                #endregion
                                #region 室外机
                                case IndoorOutdoorType.Outdoor:
                                    result = this.m_OutdoorPipingSys.CanvasConnect(connectPipe, dev);
                                    break;
                                    #endregion
                            }
                            break;
                    }
                    #endregion

                    #region 处理分支自管连接
                    // After a successful link, the branch or mode convert takes the business pipe
                    // as its pipe at the connected position.
                    if (result)
                    {
                        switch (device.m_BlockType)
                        {
                            case BlockType.BranchY:
                            case BlockType.BranchT4:
                            case BlockType.BranchT8:
                                BaseBranch tempbaseBranch = this.m_WaitBranch.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                                if (tempbaseBranch != null)
                                {
                                    tempbaseBranch.ReplaceCanvasBranchPipe(position, connectPipe);
                                }
                                break;
                            case BlockType.ModeCvert:
                            case BlockType.BlockValve:
                            case BlockType.BlockValveCombined:
                            case BlockType.SSV:
                                BaseModeCvert tempbaseConvert = this.m_WaitModeCvert.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                                if (tempbaseConvert != null)
                                {
                                    tempbaseConvert.ReplaceCanvasBranchPipe(position, connectPipe);
                                }
                                break;
                        }
                    }
                    #endregion

                    #region 使用递归方式连接下游模块
                    if (result)
                    {
                        // Recursion: the canvas pipe's downstream is connected from its Total
                        // position unless it is the device just handled. Then the recursion helper
                        // runs for the downstream, indoor and outdoor ends that exist.
                        if (pipe.m_NextDev != null)
                        {
                            if (device != pipe.m_NextDev)
                            {
                                CanvasConnect(pipe.m_NextDev, pipe, PointPosition.Total, true);
                            }
                            CanvasConnectRecursion(pipe.m_NextDev, connectPipe, pipe);
                        }

                        if (pipe.m_IndoorDev != null)
                        {
                            CanvasConnectRecursion(pipe.m_IndoorDev, connectPipe, pipe);
                        }
                        if (pipe.m_OutdoorDev != null)
                        {
                            CanvasConnectRecursion(pipe.m_OutdoorDev, connectPipe, pipe);
                        }
                    }
                    #endregion
                    else
                    {
                        //从管路中断开组件
                        this.CanvasDisConnect(device, pipe, position);
                        // On failure both the business connection and the view-model connection at
                        // this position are removed.
                        device.DisConnect(position);
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 画布连接递归
        /// 因为检测画布变动的对象为组件，所以正常情况只需要广播一次组件的变动，子组件和管路的相关改变可以一次性改变
        /// </summary>
        /// <param name="dvm"></param>
        private void CanvasConnectRecursion(DeviceVm dvm, BasePipe pipe, DeviceVmPipe dvp)
        {
            // Chooses by view-model type what to connect next. ODU and IDU ends are connected at
            // the last point's position only while the business pipe still ends at an XDev. Each
            // branch leg with a downstream device is connected at its own position. Vertical pipes
            // connect their horizontal pipe and vertical pipes depending on side.
            switch (dvm)
            {
                case DeviceVmOutdoor dvOut:
                    #region 当画布管路的下游组件是dvOut时
                    // Only when the canvas pipe ends at this ODU. This case reads dvp and pipe
                    // without a null test.
                    if (dvp.m_NextDev == dvm && pipe.m_NextDev is XDev)
                    {
                        CanvasConnect(dvOut, dvp, dvp.Points.Last().PointPosition, true);
                    }
                    #endregion
                    break;
                case DeviceVmIndoor dvIdr:
                    #region 当画布管路的下游组件为dvIdr时
                    // pipe may be null here, and the null test stops the connection in that case.
                    if (pipe != null && pipe.m_NextDev is XDev)
                    {
                        CanvasConnect(dvIdr, dvp, dvp.Points.Last().PointPosition, true);
                    }
                    #endregion
                    break;
                case DeviceVmBranchY dvBranchY:
                    // Legs are handled in order from Branch1 to Branch2, each only when it has a
                    // downstream device.
                    if (dvBranchY.m_PipeBranch1 != null && dvBranchY.m_PipeBranch1.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchY, dvBranchY.m_PipeBranch1, PointPosition.Branch1, true);
                    }

                    if (dvBranchY.m_PipeBranch2 != null && dvBranchY.m_PipeBranch2.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchY, dvBranchY.m_PipeBranch2, PointPosition.Branch2, true);
                    }
                    break;
                case DeviceVmBranchT4 dvBranchT4:
                    // The same per-leg rule for Branch1 through Branch4.
                    if (dvBranchT4.m_PipeBranch1 != null && dvBranchT4.m_PipeBranch1.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchT4, dvBranchT4.m_PipeBranch1, PointPosition.Branch1, true);
                    }

                    if (dvBranchT4.m_PipeBranch2 != null && dvBranchT4.m_PipeBranch2.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchT4, dvBranchT4.m_PipeBranch2, PointPosition.Branch2, true);
                    }

                    if (dvBranchT4.m_PipeBranch3 != null && dvBranchT4.m_PipeBranch3.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchT4, dvBranchT4.m_PipeBranch3, PointPosition.Branch3, true);
                    }

                    if (dvBranchT4.m_PipeBranch4 != null && dvBranchT4.m_PipeBranch4.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchT4, dvBranchT4.m_PipeBranch4, PointPosition.Branch4, true);
                    }
                    break;
                case DeviceVmBranchT8 dvBranchT8:
                    // The same per-leg rule for Branch1 through Branch8.
                    if (dvBranchT8.m_PipeBranch1 != null && dvBranchT8.m_PipeBranch1.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchT8, dvBranchT8.m_PipeBranch1, PointPosition.Branch1, true);
                    }

                    if (dvBranchT8.m_PipeBranch2 != null && dvBranchT8.m_PipeBranch2.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchT8, dvBranchT8.m_PipeBranch2, PointPosition.Branch2, true);
                    }

                    if (dvBranchT8.m_PipeBranch3 != null && dvBranchT8.m_PipeBranch3.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchT8, dvBranchT8.m_PipeBranch3, PointPosition.Branch3, true);
                    }

                    if (dvBranchT8.m_PipeBranch4 != null && dvBranchT8.m_PipeBranch4.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchT8, dvBranchT8.m_PipeBranch4, PointPosition.Branch4, true);
                    }

                    if (dvBranchT8.m_PipeBranch5 != null && dvBranchT8.m_PipeBranch5.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchT8, dvBranchT8.m_PipeBranch5, PointPosition.Branch5, true);
                    }

                    if (dvBranchT8.m_PipeBranch6 != null && dvBranchT8.m_PipeBranch6.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchT8, dvBranchT8.m_PipeBranch6, PointPosition.Branch6, true);
                    }

                    if (dvBranchT8.m_PipeBranch7 != null && dvBranchT8.m_PipeBranch7.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchT8, dvBranchT8.m_PipeBranch7, PointPosition.Branch7, true);
                    }

                    if (dvBranchT8.m_PipeBranch8 != null && dvBranchT8.m_PipeBranch8.m_NextDev != null)
                    {
                        CanvasConnect(dvBranchT8, dvBranchT8.m_PipeBranch8, PointPosition.Branch8, true);
                    }
                    break;
                case DeviceVmVerticalPipe dvVertical:
                    switch (dvVertical.m_IndoorOutdoorType)
                    {
                        case IndoorOutdoorType.Indoor:
                            //当竖管位置为靠近室内机侧时
                            if (dvVertical.m_HorizontalPipe != null)
                            {
                                // Indoor side: the horizontal pipe is connected at Total only when
                                // it is not the pipe that led here and the vertical pipe has its
                                // own BranchY. The two vertical pipes follow at Branch1 and
                                // Branch2.
                                if (dvp != dvVertical.m_HorizontalPipe && dvVertical.m_VerticalBranchY != null)
                                {
                                    CanvasConnect(dvVertical, dvVertical.m_HorizontalPipe, PointPosition.Total, true);
                                }
                            }

                            if (dvVertical.m_VerticalPipe1 != null && dvVertical.m_VerticalPipe1.m_NextDev != null)
                            {
                                CanvasConnect(dvVertical.m_VerticalPipe1.m_NextDev, dvVertical.m_VerticalPipe1, PointPosition.Branch1, true);
                            }

                            if (dvVertical.m_VerticalPipe2 != null && dvVertical.m_VerticalPipe2.m_NextDev != null)
                            {
                                CanvasConnect(dvVertical.m_VerticalPipe2.m_NextDev, dvVertical.m_VerticalPipe2, PointPosition.Branch2, true);
                            }
                            break;
                        case IndoorOutdoorType.Outdoor:
                            if (dvVertical.m_HorizontalPipe != null)
                            {
                                // Outdoor side: the horizontal pipe's downstream is connected
                                // under the same condition. Otherwise recursion continues into
                                // that downstream with no pipe. Vertical pipe 1 is then connected
                                // at Total.
                                if (dvp != dvVertical.m_HorizontalPipe && dvVertical.m_VerticalBranchY != null)
                                {
                                    CanvasConnect(dvVertical.m_HorizontalPipe.m_NextDev, dvVertical.m_HorizontalPipe, PointPosition.Total, true);
                                }
                                else
                                {
                                    //40、80匹两台室内机之间带分支的情况
                                    CanvasConnectRecursion(dvVertical.m_HorizontalPipe.m_NextDev, null, null);
                                }
                            }

                            if (dvVertical.m_VerticalPipe1 != null && dvVertical.m_VerticalPipe1.m_NextDev != null)
                            {
                                CanvasConnect(dvVertical.m_VerticalPipe1.m_NextDev, dvVertical.m_VerticalPipe1, PointPosition.Total, true);
                            }
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// 断开连接(画布)
        /// </summary>
        /// <param name="vm"></param>
        public override void CanvasDisConnect(DeviceVm device, DeviceVmPipe vmPipe, PointPosition position, bool IsRecursion = false)
        {
            //组件的上游管路
            BasePipe pipe = null;
            //管路的下游组件
            BaseConnDev dev = null;
            //管路的下游组件
            DeviceVm vmDev = null;

            // Undoes a canvas connection. With no device, the call fans out to every end of the
            // canvas pipe. Vertical pipes restore the upstream branch leg and release their
            // current pipe back to the project system. Other devices are resolved by block type
            // and disconnected through the matching subsystem. Finally the legs of a downstream
            // branch are disconnected recursively at position Left.
            if (device == null)
            {
                if (vmPipe != null)
                {
                    if (vmPipe.m_NextDev != null)
                    {
                        CanvasDisConnect(vmPipe.m_NextDev, vmPipe, position, IsRecursion);
                    }

                    if (vmPipe.m_IndoorDev != null)
                    {
                        CanvasDisConnect(vmPipe.m_IndoorDev, vmPipe, position, IsRecursion);
                    }
                    if (vmPipe.m_OutdoorDev != null)
                    {
                        CanvasDisConnect(vmPipe.m_OutdoorDev, vmPipe, position, IsRecursion);
                    }
                }
            }
            else
            {
                if (vmPipe != null)
                {
                    // pipe is the business pipe for the canvas pipe, and vmDev is the device whose
                    // branch legs are cascaded at the end: the canvas pipe's downstream, or the
                    // device itself when no pipe is given.
                    pipe = this.m_WaitPipe.FirstOrDefault(item => item.m_GuidSelf == vmPipe.m_PipeData.m_DeviceGuid);
                    vmDev = vmPipe.m_NextDev;
                }
                else
                {
                    vmDev = device;
                }

                //断开连接时先判断当前节点是否是竖管
                DeviceVmVerticalPipe dvVm = device as DeviceVmVerticalPipe;
                if (dvVm != null)
                {
                    VerticalPipe fromVerticalPipe = _PrjSys.GetVerticalPipe(dvVm.m_DeviceData.m_DeviceGuid);
                    if (fromVerticalPipe != null)
                    {
                        #region 处理分支管
                        // Stays Total when no leg matches. Total is then passed on to
                        // DisConnectBranchOrModeCvert.
                        PointPosition branchPosition = PointPosition.Total;

                        //处理室内机或室外机方向事情
                        if (IsRecursion == false)
                        {
                            BranchY branch = fromVerticalPipe.m_ConnectUpStreamDev as BranchY;
                            if (branch != null)
                            {
                                if (fromVerticalPipe.m_ConnectPipe != null && branch.m_Pipe1.m_PipeData != null && fromVerticalPipe.m_ConnectPipe.m_PipeData.m_DeviceGuid == branch.m_Pipe1.m_PipeData.m_DeviceGuid)
                                {
                                    branchPosition = PointPosition.Branch1;
                                }
                                else if (fromVerticalPipe.m_ConnectPipe != null && branch.m_Pipe2.m_PipeData != null && fromVerticalPipe.m_ConnectPipe.m_PipeData.m_DeviceGuid == branch.m_Pipe2.m_PipeData.m_DeviceGuid)
                                {
                                    branchPosition = PointPosition.Branch2;
                                }
                                else
                                {
                                    // The two checks are not else-linked, so when both legs match
                                    // the pipe's GUID, Branch2 wins.
                                    if (pipe != null)
                                    {
                                        if (branch.m_Pipe1.m_PipeData != null && pipe.m_PipeData.m_DeviceGuid == branch.m_Pipe1.m_PipeData.m_DeviceGuid)
                                        {
                                            branchPosition = PointPosition.Branch1;
                                        }

                                        if (branch.m_Pipe2.m_PipeData != null && pipe.m_PipeData.m_DeviceGuid == branch.m_Pipe2.m_PipeData.m_DeviceGuid)
                                        {
                                            branchPosition = PointPosition.Branch2;
                                        }
                                    }
                                }
                                this.DisConnectBranchOrModeCvert(branch, branchPosition, IndoorOutdoorType.Indoor);

                                // A vertical pipe without its own BranchY first asks a
                                // neighbouring vertical pipe to refresh its BranchY upstream pipe:
                                // the upstream one if it is vertical, otherwise the one below
                                // vertical pipe 1. The branch leg's data is then restored from
                                // this pipe's stored upstream pipe.
                                if (fromVerticalPipe.m_BranchY == null)
                                {
                                    VerticalPipe fromVerticalPipe1 = null;
                                    if (dvVm.m_UpstreamDev != null && dvVm.m_UpstreamDev is DeviceVmVerticalPipe)
                                    {
                                        DeviceVmVerticalPipe up1 = dvVm.m_UpstreamDev as DeviceVmVerticalPipe;
                                        if (up1 != null)
                                        {
                                            fromVerticalPipe1 = this._PrjSys.GetVerticalPipe(up1.m_DeviceData.m_DeviceGuid);
                                            if (fromVerticalPipe1 != null)
                                            {
                                                fromVerticalPipe1.UpdateBranchYUpstreamPipe();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (dvVm.m_VerticalPipe1 != null && dvVm.m_VerticalPipe1.m_NextDev != null && dvVm.m_VerticalPipe1.m_NextDev is DeviceVmVerticalPipe)
                                        {
                                            DeviceVmVerticalPipe down1 = dvVm.m_VerticalPipe1.m_NextDev as DeviceVmVerticalPipe;

                                            if (down1 != null)
                                            {
                                                fromVerticalPipe1 = this._PrjSys.GetVerticalPipe(down1.m_DeviceData.m_DeviceGuid);
                                                if (fromVerticalPipe1 != null)
                                                {
                                                    fromVerticalPipe1.UpdateBranchYUpstreamPipe();
                                                }
                                            }
                                        }
                                    }

                                    PointPosition position1 = branchPosition;
                                    switch (position1)
                                    {
                                        case PointPosition.Branch1:
                                        case PointPosition.Branch2:
                                            branch.ReplaceBranchPipeData(branchPosition, fromVerticalPipe.m_BranchYUpstreamPipe);
                                            break;
                                    }
                                }
                            }

                            // The current pipe is saved before the connection is cleared and then
                            // handed back to the project system's pipes.
                            CuPipe tempPipe = fromVerticalPipe.m_PipeCurrent;

                            fromVerticalPipe.UpdateConnectDeviceAndPipe(false, null);

                            _PrjSys.AddPipe(tempPipe);
                        }
                        else
                        {
                            BranchY upBranch = null;
                            BranchY connectBranch = fromVerticalPipe.m_ConnectUpStreamDev as BranchY;
                            if (connectBranch != null)
                            {
                                // In a recursive call the leg is cleared and restored only when
                                // the upstream BranchY is not the vertical pipe's own one. Its
                                // position is matched the same way as above.
                                if (fromVerticalPipe.m_BranchY != connectBranch)
                                {
                                    upBranch = connectBranch;
                                    if (fromVerticalPipe.m_ConnectPipe != null && connectBranch.m_Pipe1.m_PipeData != null && fromVerticalPipe.m_ConnectPipe.m_PipeData.m_DeviceGuid == connectBranch.m_Pipe1.m_PipeData.m_DeviceGuid)
                                    {
                                        branchPosition = PointPosition.Branch1;
                                    }
                                    else if (fromVerticalPipe.m_ConnectPipe != null && connectBranch.m_Pipe2.m_PipeData != null && fromVerticalPipe.m_ConnectPipe.m_PipeData.m_DeviceGuid == connectBranch.m_Pipe2.m_PipeData.m_DeviceGuid)
                                    {
                                        branchPosition = PointPosition.Branch2;
                                    }
                                    else
                                    {
                                        if (pipe != null)
                                        {
                                            if (connectBranch.m_Pipe1.m_PipeData != null && pipe.m_PipeData.m_DeviceGuid == connectBranch.m_Pipe1.m_PipeData.m_DeviceGuid)
                                            {
                                                branchPosition = PointPosition.Branch1;
                                            }

                                            if (connectBranch.m_Pipe2.m_PipeData != null && pipe.m_PipeData.m_DeviceGuid == connectBranch.m_Pipe2.m_PipeData.m_DeviceGuid)
                                            {
                                                branchPosition = PointPosition.Branch2;
                                            }
                                        }
                                    }

                                    switch (branchPosition)
                                    {
                                        case PointPosition.Branch1:
                                        case PointPosition.Branch2:
                                            this.DisConnectBranchOrModeCvert(upBranch, branchPosition, IndoorOutdoorType.Indoor);
                                            upBranch.ReplaceCanvasBranchPipe(branchPosition, fromVerticalPipe.m_BranchYUpstreamPipe);
                                            break;
                                    }
                                }
                                else
                                {
                                    // For the pipe ending at this vertical pipe, the leg sits on
                                    // the upstream vertical pipe's BranchY, or on that pipe's
                                    // upstream BranchY. It is restored from the upstream vertical
                                    // pipe's stored upstream pipe.
                                    if (pipe != null && vmPipe.m_NextDev == device)
                                    {
                                        VerticalPipe upVerticalPipe = null;
                                        if (dvVm.m_UpstreamDev != null)
                                        {
                                            upVerticalPipe = _PrjSys.GetVerticalPipe(dvVm.m_UpstreamDev.m_DeviceData.m_DeviceGuid);
                                        }

                                        if (upVerticalPipe != null)
                                        {
                                            if (upVerticalPipe.m_BranchY != null)
                                            {
                                                upBranch = upVerticalPipe.m_BranchY;
                                                if (upBranch.m_Pipe1.m_PipeData != null && pipe.m_PipeData.m_DeviceGuid == upBranch.m_Pipe1.m_PipeData.m_DeviceGuid)
                                                {
                                                    branchPosition = PointPosition.Branch1;
                                                }
                                                else if (upBranch.m_Pipe2.m_PipeData != null && pipe.m_PipeData.m_DeviceGuid == upBranch.m_Pipe2.m_PipeData.m_DeviceGuid)
                                                {
                                                    branchPosition = PointPosition.Branch2;
                                                }
                                            }
                                            else
                                            {
                                                //上游可能还是竖管
                                                BranchY upStreamBranch = upVerticalPipe.m_ConnectUpStreamDev as BranchY;
                                                if (upStreamBranch != null)
                                                {
                                                    upBranch = upStreamBranch;
                                                    if (upStreamBranch.m_Pipe1.m_PipeData != null && pipe.m_PipeData.m_DeviceGuid == upStreamBranch.m_Pipe1.m_PipeData.m_DeviceGuid)
                                                    {
                                                        branchPosition = PointPosition.Branch1;
                                                    }
                                                    else if (upStreamBranch.m_Pipe2.m_PipeData != null && pipe.m_PipeData.m_DeviceGuid == upStreamBranch.m_Pipe2.m_PipeData.m_DeviceGuid)
                                                    {
                                                        branchPosition = PointPosition.Branch2;
                                                    }
                                                }
                                            }

                                            switch (branchPosition)
                                            {
                                                case PointPosition.Branch1:
                                                case PointPosition.Branch2:
                                                    this.DisConnectBranchOrModeCvert(upBranch, branchPosition, IndoorOutdoorType.Indoor);
                                                    upBranch.ReplaceCanvasBranchPipe(branchPosition, upVerticalPipe.m_BranchYUpstreamPipe);
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            // With no upstream vertical pipe, the indoor subsystem
                                            // disconnects the connected BranchY alone.
                                            this.m_IndoorPipingSys.CanvasDisConnect(null, connectBranch);
                                        }
                                    }
                                }
                            }
                        }

                        // A canvas pipe that ends at this vertical pipe is also detached on the
                        // indoor side.
                        if (vmPipe != null && vmPipe.m_NextDev == device)
                        {
                            this.m_IndoorPipingSys.CanvasDisConnect(pipe, null);
                        }
                        #endregion
                    }
                }
                else
                {
                    switch (device.m_BlockType)
                    {
                        case BlockType.Indoor:
                            P_IDU iduToConnect = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(item => item.m_IDU.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                            if (iduToConnect != null)
                            {
                                dev = iduToConnect;
                            }
                            break;
                        case BlockType.Outdoor:
                            P_ODU oduToConnec = this.m_OutdoorPipingSys.m_obODU.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                            if (oduToConnec != null)
                            {
                                dev = oduToConnec;
                            }
                            break;
                        case BlockType.BranchY:
                        case BlockType.BranchT4:
                        case BlockType.BranchT8:
                            BaseBranch branch = this.m_WaitBranch.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                            if (branch != null)
                            {
                                // For branches and mode converts, Left and Total detach the whole
                                // device. Any other position clears only that leg and repositions
                                // the device.
                                switch (position)
                                {
                                    case PointPosition.Left:
                                    case PointPosition.Total://从头来
                                        dev = branch;
                                        break;
                                    default:
                                        this.DisConnectBranchOrModeCvert(branch, position, device.m_IndoorOutdoorType);
                                        break;
                                }
                            }
                            break;
                        case BlockType.ModeCvert:
                        case BlockType.BlockValve:
                        case BlockType.BlockValveCombined:
                        case BlockType.SSV:
                            BaseModeCvert convert = this.m_WaitModeCvert.FirstOrDefault(item => item.m_GuidSelf == device.m_DeviceData.m_DeviceGuid);
                            if (convert != null)
                            {
                                switch (position)
                                {
                                    case PointPosition.Left:
                                    case PointPosition.Total://从头来
                                        dev = convert;
                                        break;
                                    default:
                                        this.DisConnectBranchOrModeCvert(convert, position, device.m_IndoorOutdoorType);
                                        break;
                                }
                            }
                            break;
                    }

                    // The pipe and device are detached in the subsystem for the device's side.
                    // Default devices are not detached anywhere.
                    switch (device.m_IndoorOutdoorType)
                    {
                        case IndoorOutdoorType.Indoor:
                            this.m_IndoorPipingSys.CanvasDisConnect(pipe, dev);
                            break;
                        case IndoorOutdoorType.Outdoor:
                            this.m_OutdoorPipingSys.CanvasDisConnect(pipe, dev);
                            break;
                        case IndoorOutdoorType.Default:
                            break;
                    }
                }

                if (vmDev != null)
                {
                    // Vertical pipes are skipped here. Only Y, T4 and T8 branch view models
                    // cascade to their legs' downstream devices.
                    DeviceVmVerticalPipe tempvmPipe1 = vmDev as DeviceVmVerticalPipe;
                    if (tempvmPipe1 != null)
                    {
                    }
                    else
                    {
                        DeviceVmBranchY tempVmBranch1 = vmDev as DeviceVmBranchY;
                        if (tempVmBranch1 != null)
                        {
                            if (tempVmBranch1.m_PipeBranch1 != null && tempVmBranch1.m_PipeBranch1.m_NextDev != null)
                            {
                                // Each leg's downstream device is disconnected as a recursive call
                                // at Left with no pipe, so the whole device goes and the cascade
                                // continues below it.
                                CanvasDisConnect(tempVmBranch1.m_PipeBranch1.m_NextDev, null, PointPosition.Left, true);
                            }

                            if (tempVmBranch1.m_PipeBranch2 != null && tempVmBranch1.m_PipeBranch2.m_NextDev != null)
                            {
                                CanvasDisConnect(tempVmBranch1.m_PipeBranch2.m_NextDev, null, PointPosition.Left, true);
                            }
                        }
                        else
                        {
                            DeviceVmBranchT4 tempVmBranch2 = vmDev as DeviceVmBranchT4;
                            if (tempVmBranch2 != null)
                            {
                                if (tempVmBranch2.m_PipeBranch1 != null && tempVmBranch2.m_PipeBranch1.m_NextDev != null)
                                {
                                    CanvasDisConnect(tempVmBranch2.m_PipeBranch1.m_NextDev, null, PointPosition.Left, true);
                                }

                                if (tempVmBranch2.m_PipeBranch2 != null && tempVmBranch2.m_PipeBranch2.m_NextDev != null)
                                {
                                    CanvasDisConnect(tempVmBranch2.m_PipeBranch2.m_NextDev, null, PointPosition.Left, true);
                                }

                                if (tempVmBranch2.m_PipeBranch3 != null && tempVmBranch2.m_PipeBranch3.m_NextDev != null)
                                {
                                    CanvasDisConnect(tempVmBranch2.m_PipeBranch3.m_NextDev, null, PointPosition.Left, true);
                                }

                                if (tempVmBranch2.m_PipeBranch4 != null && tempVmBranch2.m_PipeBranch4.m_NextDev != null)
                                {
                                    CanvasDisConnect(tempVmBranch2.m_PipeBranch4.m_NextDev, null, PointPosition.Left, true);
                                }
                            }
                            else
                            {
                                DeviceVmBranchT8 tempVmBranch3 = vmDev as DeviceVmBranchT8;
                                if (tempVmBranch3 != null)
                                {
                                    if (tempVmBranch3.m_PipeBranch1 != null && tempVmBranch3.m_PipeBranch1.m_NextDev != null)
                                    {
                                        CanvasDisConnect(tempVmBranch3.m_PipeBranch1.m_NextDev, null, PointPosition.Left, true);
                                    }

                                    if (tempVmBranch3.m_PipeBranch2 != null && tempVmBranch3.m_PipeBranch2.m_NextDev != null)
                                    {
                                        CanvasDisConnect(tempVmBranch3.m_PipeBranch2.m_NextDev, null, PointPosition.Left, true);
                                    }

                                    if (tempVmBranch3.m_PipeBranch3 != null && tempVmBranch3.m_PipeBranch3.m_NextDev != null)
                                    {
                                        CanvasDisConnect(tempVmBranch3.m_PipeBranch3.m_NextDev, null, PointPosition.Left, true);
                                    }

                                    if (tempVmBranch3.m_PipeBranch4 != null && tempVmBranch3.m_PipeBranch4.m_NextDev != null)
                                    {
                                        CanvasDisConnect(tempVmBranch3.m_PipeBranch4.m_NextDev, null, PointPosition.Left, true);
                                    }

                                    if (tempVmBranch3.m_PipeBranch5 != null && tempVmBranch3.m_PipeBranch5.m_NextDev != null)
                                    {
                                        CanvasDisConnect(tempVmBranch3.m_PipeBranch5.m_NextDev, null, PointPosition.Left, true);
                                    }

                                    if (tempVmBranch3.m_PipeBranch6 != null && tempVmBranch3.m_PipeBranch6.m_NextDev != null)
                                    {
                                        CanvasDisConnect(tempVmBranch3.m_PipeBranch6.m_NextDev, null, PointPosition.Left, true);
                                    }

                                    if (tempVmBranch3.m_PipeBranch7 != null && tempVmBranch3.m_PipeBranch7.m_NextDev != null)
                                    {
                                        CanvasDisConnect(tempVmBranch3.m_PipeBranch7.m_NextDev, null, PointPosition.Left, true);
                                    }

                                    if (tempVmBranch3.m_PipeBranch8 != null && tempVmBranch3.m_PipeBranch8.m_NextDev != null)
                                    {
                                        CanvasDisConnect(tempVmBranch3.m_PipeBranch8.m_NextDev, null, PointPosition.Left, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 拆卸分支或变换块
        /// </summary>
        /// <param name="upstreamDev"></param>
        /// <param name="position"></param>
        /// <param name="m_IndoorOutdoorType"></param>
        private void DisConnectBranchOrModeCvert(BaseConnDev upstreamDev, PointPosition position, IndoorOutdoorType m_IndoorOutdoorType)
        {
            // Clears the pipe at the given position of a branch or mode convert. It then
            // repositions that device inside the indoor or outdoor subsystem, as the side demands;
            // Default and Net sides are not repositioned. A null device does nothing.
            if (upstreamDev != null)
            {
                BaseBranch branch = upstreamDev as BaseBranch;
                if (branch != null)
                {
                    branch.ReplaceCanvasBranchPipe(position, null);
                }
                else
                {
                    BaseModeCvert convert = upstreamDev as BaseModeCvert;
                    if (convert != null)
                    {
                        convert.ReplaceCanvasBranchPipe(position, null);
                    }
                }

                switch (m_IndoorOutdoorType)
                {
                    case IndoorOutdoorType.Default:
                        break;
                    case IndoorOutdoorType.Net:
                        break;
                    case IndoorOutdoorType.Indoor:
                        this.m_IndoorPipingSys.CanvasSetUpStreamDevPosition_Idr(upstreamDev);
                        break;
                    case IndoorOutdoorType.Outdoor:
                        this.m_OutdoorPipingSys.CanvasSetUpStreamDevPosition_Odr(upstreamDev);
                        break;
                }
            }
        }

        /// <summary>
        /// 初始化关联主管
        /// </summary>
        /// <param name="pipe"></param>
        public void CanvasConnectIdrToMainPipe(BasePipe pipe, BaseConnDev OutdoorDev, BaseConnDev IndoorDev)
        {
            //初始化室外机管路系统

            this._OutdoorPipingSys.m_MainPipe.m_UpstreamDev = OutdoorDev;
            // The main pipe is linked in both directions to the outdoor device, so OutdoorDev must
            // not be null. The outdoor positions are set up, and the indoor device is then
            // attached below and the indoor side positioned.
            OutdoorDev.m_UpstreamDev = this._OutdoorPipingSys.m_MainPipe;

            // pipe must be a CuPipe. ConnectIdrToMainPipe, called next, writes through this field.
            this._OutdoorPipingSys.m_MainPipe.m_Pipe = pipe as CuPipe;

            this.m_OutdoorPipingSys.InitOdrPosition();

            ConnectIdrToMainPipe(IndoorDev);

            //定位室内机管路
            this.SetIdrPipingSysPosition(this.m_OutdoorPipingSys.m_MainPipe);
        }

        /// <summary>
        /// Writes the link both ways: the main copper pipe's downstream and the device's upstream.
        /// The main pipe must already have a copper pipe and Dev must not be null. In canvas mode
        /// InitConnection passes an XDev placeholder here.
        /// </summary>
        public void ConnectIdrToMainPipe(BaseConnDev Dev)
        {
            this._OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev = Dev;
            Dev.m_UpstreamDev = this._OutdoorPipingSys.m_MainPipe;
        }
        #endregion
    }
}
