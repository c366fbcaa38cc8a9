/*
 * Abstract base for a piping system. It holds pending pipes, branches and mode converters, a
 * lock-guarded list of check results, a message object, and a lazily computed extra-refrigerant
 * weight. CheckPipingSysTypeSuccess tests whether the concrete subclass matches the project
 * system's outdoor-unit function type. RaisePipingSysHaveDoneEnevt reports progress through two
 * flags. Connection, sizing, limit checks, length and refrigerant calculations, canvas wiring and
 * copying are all left abstract, so each piping variant supplies its own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Common;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFModel.Enum;
using System.Linq;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using System.Runtime.Serialization;

namespace VRFProject.Piping.PipingSys
{
    /// <summary>
    /// Subscribers receive two flags: whether the pipe-limit check has finished and whether pipe
    /// selection has finished.
    /// </summary>
    public delegate void PipingSysHaveDoneHandler(bool bCheckPipeLimitDone,bool bPipeSelectionDone);

    [Serializable]
    public abstract class BasePipingSys : BaseModel
    {
        /// <summary>
        /// Backing store for m_WaitPipe. Its public setter, like those of the two collections
        /// below, passes the property name to UpdateProper rather than assigning directly.
        /// </summary>
        private ObservableCollection<BasePipe> _WaitPipe = new ObservableCollection<BasePipe>();
        private ObservableCollection<BaseBranch> _WaitBranch = new ObservableCollection<BaseBranch>();
        private ObservableCollection<BaseModeCvert> _WaitModeCvert = new ObservableCollection<BaseModeCvert>();
        private ObservableCollection<PipingCheckItem> _CheckItems = new ObservableCollection<PipingCheckItem>();
        private Mes _Mes = new Mes();
        /// <summary>
        /// Guards every access to _CheckItems. Field initializers do not run when an object is
        /// restored by deserialization, so OnDeserializingMethod recreates this lock if it comes
        /// back null.
        /// </summary>
        private object lock_checkItem = new object();
        public List<VariablePipe> VarPipeList { get; set; }

        /// <summary>
        /// Marked NonSerialized, so a deserialized instance holds null here until something assigns
        /// it.
        /// </summary>
        [NonSerialized]
        private ReleaseRefrigerantDeviceCount _ReleaseRefrigerantDeviceCount;

        public ReleaseRefrigerantDeviceCount m_ReleaseRefrigerantDeviceCount {
            get { return _ReleaseRefrigerantDeviceCount; }
            set { _ReleaseRefrigerantDeviceCount = value; }
        }

        public event PipingSysHaveDoneHandler PipingSysHaveDoneEnevt;

        #region Properties
        public ObservableCollection<BasePipe> m_WaitPipe
        {
            get
            {
                #region
                // Rebuilds an empty collection when the field is null, so this getter never
                // returns null. The getters of m_WaitBranch and m_WaitModeCvert have no such
                // guard.
                if (this._WaitPipe == null)
                {
                    this._WaitPipe = new ObservableCollection<BasePipe>();
                }

                return this._WaitPipe;
                #endregion
            }
            set { this.UpdateProper(ref this._WaitPipe, value, "m_WaitPipe"); }
        }

        public ObservableCollection<BaseBranch> m_WaitBranch
        {
            get { return this._WaitBranch; }
            set { this.UpdateProper(ref this._WaitBranch, value, "m_WaitBranch"); }
        }

        public ObservableCollection<BaseModeCvert> m_WaitModeCvert
        {
            get { return this._WaitModeCvert; }
            set { this.UpdateProper(ref this._WaitModeCvert, value, "m_WaitModeCvert"); }
        }

        public ObservableCollection<PipingCheckItem> m_CheckItems
        {
            get
            {
                // The lock covers only handing out the reference. Adds and clears go through
                // CheckItemsAddItem and CheckItemsClear, which take the same lock around the
                // mutation.
                lock (lock_checkItem)
                {
                    return this._CheckItems;
                }
            }
            protected set
            {
                lock (lock_checkItem)
                {
                    this._CheckItems = value;
                }
            }
        }

        public Mes m_Mes
        {
            get { return this._Mes; }
            set { this.UpdateProper(ref this._Mes, value, "m_Mes"); }
        }
        private Weight extraRefrigerant;
        public Weight ExtraRefrigerant
        {
            get
            {
                // A cached weight whose CalcValue is 0 counts as not computed, so a layout that
                // truly needs no extra refrigerant is recalculated on every read; setting a zero
                // weight forces the next read to recompute.
                if (extraRefrigerant.CalcValue == 0)
                {
                    // CalcRefrigerant is abstract, so the concrete piping system decides how the
                    // weight is derived.
                    extraRefrigerant = this.CalcRefrigerant();
                }
                return extraRefrigerant;
            }
            set
            {
                extraRefrigerant = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Runs after the serializer has filled the fields, which is when a missing lock object can
        /// be detected and replaced.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized()]
        internal void OnDeserializingMethod(StreamingContext Context)
        {
            if (lock_checkItem == null)
                lock_checkItem = new object();
        }

        public void CheckItemsAddItem(PipingCheckItem checkItem)
        {
            lock (lock_checkItem)
            {
                // Appends under the lock, so an add cannot interleave with CheckItemsClear or
                // GetCheckItemByType.
                m_CheckItems.Add(checkItem);
            }
        }

        public void CheckItemsClear()
        {
            lock (lock_checkItem)
            {
                this._CheckItems.Clear();
            }
        }

        /// <summary>
        /// Returns the first non-null item whose m_CheckType equals the given type, or null if none
        /// matches. If several items share a type, the earliest added wins.
        /// </summary>
        public PipingCheckItem GetCheckItemByType(PipingCheckItemType type)
        {
            lock (lock_checkItem)
            {
                PipingCheckItem item = _CheckItems.FirstOrDefault(m =>
                {
                    if (m != null && m.m_CheckType == type)
                        return true;

                    return false;
                });

                return item;
            }
        }

        /// <summary>
        /// Starts at true, so function types not listed in the switch always pass. The type tests
        /// use "is", so a subclass of the expected class also passes.
        /// </summary>
        public bool CheckPipingSysTypeSuccess(ProjectSystem PrjSys)
        {
            bool Flag = true;

            switch (PrjSys.m_ODUInfo.m_ODUType.m_FuncType)
            {
                case FuncType.CoolingOnly:
                case FuncType.Heatpump:
                case FuncType.WaterHeatpump:
                    {
                        Flag = this is HeatPumpPipingSys;
                    }
                    break;

                case FuncType.HeatRecovery:
                case FuncType.WaterHeatRecovery:
                    {
                        // A heat-recovery system counts as the hot-water variant only when a
                        // hot-water subsystem exists and has heating or hot water turned on. For
                        // example, m_bHeating false and m_bHotWater true still requires
                        // HWHeatRecoveryPipingSys. A null subsystem requires
                        // HeatRecoveryPipingSys.
                        if (PrjSys.m_HRHotWaterSystem != null
                            && (PrjSys.m_HRHotWaterSystem.m_bHeating || PrjSys.m_HRHotWaterSystem.m_bHotWater))
                        {
                            Flag = this is HWHeatRecoveryPipingSys;
                        }
                        else
                        {
                            Flag = this is HeatRecoveryPipingSys;
                        }
                    }
                    break;

                case FuncType.HeatWater:
                    {
                        // Only the first generator decides the expected class. This case needs
                        // m_HotWaterSystem to be non-null and to hold at least one generator.
                        if (PrjSys.m_HotWaterSystem.m_obGenerator[0].m_GeneratorType == GeneratorType.Translator)
                        {
                            Flag = this is HeatWater_TranslatorPipingSys;
                        }
                        else
                        {

                            Flag = this is HeatWater_GeneratorPipingSys;
                        }
                    }
                    break;

                default:
                    break;
            }

            return Flag;
        }

        public bool CheckCapaRatio()
        {
            // Passes this whole system to the shared helper, which performs the capacity-ratio
            // check.
            return PipingHelper.CheckCapaRatio(this);
        }

        public void RaisePipingSysHaveDoneEnevt(bool bCheckPipeLimitDone,bool bPipeSelectionDone)
        {
            // Nothing happens when no handler is attached. If a handler throws, the exception
            // reaches the caller and any handlers after it in the invocation list do not run.
            if (this.PipingSysHaveDoneEnevt != null)
            {
                try
                {
                    this.PipingSysHaveDoneEnevt(bCheckPipeLimitDone,bPipeSelectionDone);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        #endregion

        #region Abstract Methods

        public abstract void UpdateAHUKIT();

        public abstract ObservableCollection<P_ODU> GetListOfPODU();

        public abstract String GetSystemName();

        public abstract SelectorType GetSystemSelectorType();

        public abstract void InitConnection();

        public abstract void Reset();

        public abstract void UpdateMainPipePosition();

        public abstract Boolean CheckPipingConnection();

        public abstract void CheckPipingOutdoorException();

        public abstract Boolean PipingSelect();

        public abstract Boolean CheckPipingLengthIsInputed();

        public abstract Boolean CheckPipingLengthLimit();

        public abstract Boolean CheckBranchDiaAndVariablePipe();

        public abstract Boolean CheckSafetyOfRefrigerant();

        /// <summary>
        /// Supplies the value cached by ExtraRefrigerant whenever the cached weight's CalcValue is
        /// zero.
        /// </summary>
        public abstract Weight CalcRefrigerant();

        public abstract Weight CalcAllRefrigerant();

        public abstract ProjectSystem GetProjectSystem();

        public abstract List<P_ODU> GetAllOutdoors();

        public abstract List<P_IDU> GetAllIndoors();

        /// <summary>
        /// By default the result includes pipes on the outdoor side. Pass false to leave them out.
        /// </summary>
        public abstract List<CuPipe> GetAllPipes(bool IsIncludeOutdoor = true);

        public abstract void CheckPipingDiaIsAvailable();

        public abstract void ClearAllBlockValveRefrigerant();

        public abstract P_MainPipe GetMainPipe();

        public abstract void PipingNamed();

        public abstract void VariablePipingNamed();

        public abstract Length CalcWringTotallLength();

        public abstract Length CalcODUToFastestIDUEquiveLength();

        public abstract Length MaxFall_IDU_ODU();

        public abstract Length CalcIDUToODUEquiveLength(SystemIDU IDU);

        public abstract Length CalcIDUToODUActualLength(SystemIDU IDU);

        public abstract Length CalcIDUToFirstBranchEquiveLength(SystemIDU IDU);

        public abstract Length CalcIDUToFirstBranchActualLength(SystemIDU IDU);

        public abstract Length CalcIDUToNearestBranchEquiveLength(SystemIDU IDU);

        public abstract Length CalcIDUToNearestBranchActualLength(SystemIDU IDU);

        //接口
        public abstract void PipingCommHandler();

        /// <summary>
        /// IsRecursion defaults to false for an outside call. The flag lets an implementation tell
        /// a nested call apart from that outside call.
        /// </summary>
        public abstract void CanvasConnect(DeviceVm device, DeviceVmPipe pipe, PointPosition position, bool IsRecursion = false);

        public abstract void CanvasDisConnect(DeviceVm device, DeviceVmPipe vmPipe, PointPosition position, bool IsRecursion = false);

        /// <summary>
        /// The dictionary is passed by ref and keyed by Guid, so one map of models can be shared
        /// and filled across the whole copy.
        /// </summary>
        public abstract BasePipingSys Copy(ProjectSystem PrjSys, ref Dictionary<Guid, BaseModel> ListOfGuid);

        #endregion
    }
}
