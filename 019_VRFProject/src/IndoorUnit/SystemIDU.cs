/*
 * Models one indoor unit in a system: the chosen catalogue unit (m_IDUInfo), its design inputs
 * (m_IDUDgnContext), controllers, safety alarms, linked rooms and the DeviceData used for drawing.
 * SelectUnit drives selection: it refreshes Umatch or RoofTop outdoor data, loads series for the
 * project's current area and frequency, picks a unit manually or automatically, attaches an EXV,
 * and on success rebuilds DeviceData. InitDeviceData copies name, model and dimensions into
 * DeviceData and pulls display settings from the series database. Register attaches the DeviceData
 * change handler and runs both from InitDeviceData and after deserialization. The Copy overloads
 * build a new unit with a fresh Guid, and the XRZ and AHU helpers preset the context or take a
 * fixed catalogue unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFCommon;
using VRFModel.BMS;
using VRFSelectionLogic;
using VRFSelectionLogic.IndoorDesignContext;
using VRFModel.OutdoorUnit;
using VRFModel.Common;
using System.Collections.ObjectModel;
using VRFModel.Canvas;
using VRFModel.IndoorUnit;
using VRFModel.Enum;
using VRFSelectionCanvas.Model;
using VRFSelectionCanvas.Enum;
using VRFDataBase;
using VRFDataBase.Interface;
using VRFProject.Project;

namespace VRFProject.IndoorUnit
{
    /// <summary>
    /// Serializable, so after loading, OnDeserializingMethod restores the room context and the
    /// DeviceData handler.
    /// </summary>
    [Serializable()]
    public class SystemIDU : BaseModel
    {
        public SystemIDU()
            : base()
        {
            // Every new unit starts with an empty room context; the other collections and info
            // objects come from field initializers.
            this.m_RoomContext = new RoomContext();
        }

        [System.Runtime.Serialization.OnDeserialized()]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
        {
            // Guarantees m_RoomContext is not null after loading, then calls Register so the
            // DeviceData handler is attached.
            if (m_RoomContext == null)
            {
                m_RoomContext = new RoomContext();
            }

            Register();
        }

        /// <summary>
        /// 初始化DeviceData
        /// </summary>
        /// <param name="IsCopy"></param>
        public void InitDeviceData(bool IsCopy)
        {
            if (this.m_DeviceData == null)
            {
                this.m_DeviceData = new DeviceData();
            }

            // Requires m_IDUInfo to be set, since name, model and customer model are read from it
            // directly.
            this.m_DeviceData.m_Name = this.m_IDUName;
            this.m_DeviceData.m_Model = this.m_IDUInfo.m_strModel;
            this.m_DeviceData.m_CustomerModel = this.m_IDUInfo.m_strModelCustomer;
            // For series IDs 23, 20 and 98, width stays width while catalogue length and height
            // become the device's height and length; every other series swaps width and length
            // instead. Example: Width 800, Length 600, Height 250 gives device Width 600, Height
            // 250, Length 800 in the else branch, and Width 800, Height 600, Length 250 for series
            // 23.
            if (this.m_IDUInfo.m_iSeriesID == 23 || this.m_IDUInfo.m_iSeriesID == 20 || this.m_IDUInfo.m_iSeriesID == 98)
            {
                this.m_DeviceData.m_Width = this.m_IDUInfo.m_Width;
                this.m_DeviceData.m_Height = this.m_IDUInfo.m_Length;
                this.m_DeviceData.m_Length = this.m_IDUInfo.m_Height;
            }
            else
            {
                this.m_DeviceData.m_Width = this.m_IDUInfo.m_Length;
                this.m_DeviceData.m_Height = this.m_IDUInfo.m_Height;
                this.m_DeviceData.m_Length = this.m_IDUInfo.m_Width;
            }
            // Must run before the assignments below: it reads the series from the database and
            // stores pipe connection, wind mode, top view type and cassette flag on this object,
            // which are then copied into DeviceData.
            GetWindModeAndPipeConnectModel();
            
            this.m_DeviceData.m_BlockType = BlockType.Indoor;

            // A copy is detached from system, floor and layer by clearing those Guids on
            // DeviceData; Copy sets the system Guid only on the new SystemIDU itself.
            if (IsCopy)
            {
                m_DeviceData.m_SysGuid = Guid.Empty;
                this.m_DeviceData.m_FloorGuid = Guid.Empty;
                this.m_DeviceData.m_LayerGuid = Guid.Empty;
            }
            else
                m_DeviceData.m_SysGuid = m_Guid_Sys;

            // DeviceData carries this unit's Guid, linking the drawn block back to this object.
            this.m_DeviceData.m_DeviceGuid = m_GuidSelf;
            this.m_DeviceData.m_DeviceWindMode = m_WindMode;
            this.m_DeviceData.m_DeviceConnectMode = m_PipeConnectModel;
            this.m_DeviceData.m_TopViewType = m_TopViewType;
            this.m_DeviceData.m_IsCassette = m_IsCassette;
            Register();
        }

        private void Register()
        {
            // Unsubscribes before subscribing, so repeated calls from InitDeviceData and
            // deserialization leave exactly one subscription.
            if (this.m_DeviceData != null)
            {
                this.m_DeviceData.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(M_DeviceData_PropertyChanged);
                this.m_DeviceData.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(M_DeviceData_PropertyChanged);
            }
        }

        void M_DeviceData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        public DeviceData m_DeviceData
        {
            get
            {
                // Never returns null: a missing backing field is replaced by a new DeviceData on
                // read, so callers can assign its members without checking.
                if (this._DeviceData == null)
                {
                    this._DeviceData = new DeviceData();
                }
                return _DeviceData;
            }
            set
            {
                UpdateProper<DeviceData>(ref _DeviceData, value, "m_DeviceData");
            }
        }

        private DeviceData _DeviceData;
        /// <summary>
        /// 选型类型（标准，非标，回收模块）
        /// </summary>
        public VRFCommon.SelectorType m_SelectorType
        {
            get
            {
                return _selectorType;
            }
            set
            {
                UpdateProper<VRFCommon.SelectorType>(ref _selectorType, value, "m_SelectorType");
            }
        }
        private VRFCommon.SelectorType _selectorType;

        /// <summary>
        /// 本对象Guid
        /// </summary>
        public Guid m_GuidSelf
        {
            get
            {
                return _GuidSelf;
            }
            set
            {
                UpdateProper<Guid>(ref _GuidSelf, value, "m_GuidSelf");
            }
        }
        /// <summary>
        /// Each new instance gets a fresh Guid; both Copy overloads assign another one to the
        /// clone.
        /// </summary>
        private Guid _GuidSelf = Guid.NewGuid();

        /// <summary>
        /// 本对象属于的system Guid
        /// </summary>
        public Guid m_Guid_Sys
        {
            get
            {
                return _Guid_Sys;
            }
            set
            {
                UpdateProper<Guid>(ref _Guid_Sys, value, "m_Guid_Sys");
            }
        }
        /// <summary>
        /// Empty until the unit is assigned to a system; the Copy overloads set it from their
        /// sysGuid argument.
        /// </summary>
        private Guid _Guid_Sys = Guid.Empty;

        /// <summary>
        /// 室内机名称
        /// </summary>
        public string m_IDUName
        {
            get
            {
                return _strIDUName;
            }
            set
            {
                UpdateProper<string>(ref _strIDUName, value, "m_IDUName");
                // Keeps the drawn block's name in step with the unit name; reading m_DeviceData
                // here creates it if absent.
                m_DeviceData.m_Name = m_IDUName;
            }
        }
        private string _strIDUName;

        /// <summary>
        /// 备注
        /// </summary>
        public string m_Remark
        {
            get
            {
                return _strRemark;
            }
            set
            {
                UpdateProper<string>(ref _strRemark, value, "m_Remark");
            }
        }
        private string _strRemark;

        /// <summary>
        /// 室内机信息
        /// </summary>
        public BaseIDUInfo m_IDUInfo
        {
            get
            {
                return _IDUInfo;
            }
            set
            {
                UpdateProper<BaseIDUInfo>(ref _IDUInfo, value, "m_IDUInfo");
            }
        }
        private BaseIDUInfo _IDUInfo = new BaseIDUInfo();

        /// <summary>
        /// 室内机设计输入
        /// </summary>
        public BaseIDUDgnContext m_IDUDgnContext
        {
            get
            {
                return _IDUDgnContext;
            }
            set
            {
                UpdateProper<BaseIDUDgnContext>(ref _IDUDgnContext, value, "m_IDUDgnContext");
            }
        }
        private BaseIDUDgnContext _IDUDgnContext = new BaseIDUDgnContext();

        /// <summary>
        /// 控制器
        /// </summary>
        public ObservableCollection<Controller> m_obController
        {
            get
            {
                return _obController;
            }
            set
            {
                UpdateProper<ObservableCollection<Controller>>(ref _obController, value, "m_obController");
            }
        }
        private ObservableCollection<Controller> _obController = new ObservableCollection<Controller>();

        /// <summary>
        /// 安全报警器件
        /// </summary>
        public ObservableCollection<SafetyAlarms> m_obSafetyAlarms
        {
            get
            {
                // Recreated on read when null, so callers such as SelectSafetyAlarms and
                // ChangeSafetyAlarms always get a collection.
                if (_obSafetyAlarms == null)
                {
                    _obSafetyAlarms = new ObservableCollection<SafetyAlarms>();
                }
                return _obSafetyAlarms;
            }
            set
            {
                UpdateProper<ObservableCollection<SafetyAlarms>>(ref _obSafetyAlarms, value, "m_obSafetyAlarms");
            }
        }
        private ObservableCollection<SafetyAlarms> _obSafetyAlarms = new ObservableCollection<SafetyAlarms>();

        /// <summary>
        /// 运行时提示信息
        /// </summary>
        public Mes m_Mes
        {
            get
            {
                return _Mes;
            }
            set
            {
                UpdateProper<Mes>(ref _Mes, value, "m_Mes");
            }
        }
        private Mes _Mes = new Mes();

        /// <summary>
        /// 室内机类型
        /// </summary>
        public string IndoorType { get; set; }

        /// <summary>
        /// 电源
        /// </summary>
        public string Power { get; set; }

        /// <summary>
        /// 室外机类型
        /// </summary>
        public string OutdoorType { get; set; }

        /// <summary>
        /// 室内机选择时使用
        /// </summary>
        public int m_IDUIndex
        {
            get
            {
                return _IDUIndex;
            }
            set
            {
                UpdateProper<int>(ref _IDUIndex, value, "m_IDUIndex");
            }
        }
        private int _IDUIndex = 0;


        /// <summary>
        /// Set by the constructor and after deserialization; AddRoom, RemoveRoom and
        /// ReSetRoomIduGuid forward to it.
        /// </summary>
        public RoomContext m_RoomContext
        {
            get
            {
                return _RoomContext;
            }
            set
            {
                UpdateProper<RoomContext>(ref _RoomContext, value, "m_RoomContext");
            }
        }
        private RoomContext _RoomContext;

        /// <summary>
        /// 室内机电源选择
        /// </summary>
        private string _indoorPowerSelect;

        /// <summary>
        /// This and the next three properties set plain fields without going through UpdateProper;
        /// GetWindModeAndPipeConnectModel fills them and InitDeviceData copies them into
        /// DeviceData.
        /// </summary>
        public DeviceConnectMode m_PipeConnectModel { 
            get{
                return _PipeConnectModel;
            }
            set
            {
                _PipeConnectModel = value;
            }
        }
        private DeviceConnectMode _PipeConnectModel;
        
        public WindMode m_WindMode
        {
            get
            {
                return _WindMode;
            }
            set
            {
                _WindMode = value;
            }
        }
        private WindMode _WindMode;
        
        public string m_TopViewType
        {
            get
            {
                return _TopViewType;
            }
            set
            {
                _TopViewType = value;
            }
        }
        private string _TopViewType;
        
        public bool m_IsCassette
        {
            get
            {
                return _IsCassette;
            }
            set
            {
                _IsCassette = value;
            }
        }
        private bool _IsCassette;
         

        /// <summary>
        /// 选择室内机
        /// </summary>
        public void SelectUnit(bool isAdd = false)
        {
            IDUSelectHelper idush = IDUSelectHelper.GetInstance();

            // Area and frequency of the current project choose which database data every lookup
            // below uses.
            iProjectContainerHelpr iprojMgr = ProjectContainerHelpr.GetInstance();
            Area currArea = iprojMgr.GetCurrArea();
            FrequenceType currFreq = iprojMgr.GetCurrFreq();
             //更新Umatch室内机信息
            UpdataUmatchIduInfo(currArea, currFreq);
            

            IDBIDUSeriesHelper iDBIDUSeriesHelper = DBIDUSeriesHelper.GetInstance(currArea,currFreq );
            CalcSetting Setting = iprojMgr.GetCalcSetting();
            
            // Looks up the series of the currently held unit for this selector type; the result
            // can be null.
            List<IDUSeries> allSeries = iDBIDUSeriesHelper.GetIDUSeries(m_IDUInfo.m_iSeriesID, m_SelectorType);
            
            if (isAdd && allSeries == null)//当allSeries为空时，触发感受器需添加室内机时，没有感受器通信，通过设计context重新捞表
            {
                allSeries = iDBIDUSeriesHelper.GetIDUSeries(m_IDUDgnContext.m_strSeriesFlag);
            }

            // Keeps the previous unit so it can be put back if selection yields no model.
            BaseIDUInfo iduInfo = m_IDUInfo;
            AHUKIT myahu = m_IDUInfo as AHUKIT;

            // Manual selection first recalculates the current unit's actual capacity through
            // CalcUnit and then matches it within the series; automatic selection chooses from the
            // series by the design inputs and can record tips in m_Mes.
            if (m_IDUDgnContext.m_IsManualSelected)
            {
                CalcUnit(Setting);
                m_IDUInfo = idush.SelectUnit(allSeries, m_IDUInfo, m_IDUDgnContext);
            }
            else
            {
                m_IDUInfo = idush.SelectUnit(Setting, allSeries, m_IDUDgnContext , m_Mes, m_SelectorType);
            }

            // Attaches an EXV to the newly chosen unit before the result is checked.
            SelectEXV(m_IDUInfo); 
            // An empty model means no match: the previous unit is restored and the exception key
            // comes from the tips, checking Error014 first, then Error013, else Dgn0011. Example:
            // tips holding both Error013 and Error014 give Error014.
            if (m_IDUInfo.m_strModel == "")
            {
                m_IDUInfo = iduInfo;  

                if (m_Mes.m_Tips.Count(item=>item.m_LangKey == "Error014") > 0)
                {
                    throw new Exception("Error014");
                }
                else if (m_Mes.m_Tips.Count(item=>item.m_LangKey == "Error013") > 0)
                {
                    throw new Exception("Error013");
                }
                else
                {
                    throw new Exception("Dgn0011");//无法找到相应的室内机 
                }
            }
            // AHU kits take their AHU type from the design context.
            if (m_IDUInfo.m_IDUType == IDUType.AHUKIT)
            {
                m_IDUInfo.m_AhuType = m_IDUDgnContext.m_AhuType;                  
            }
            // Not a copy, so DeviceData keeps this unit's system Guid.
            InitDeviceData(false); 
        }

        /// <summary>
        /// Only acts on units flagged for an EXV: it fetches one by the unit's calculated capacity
        /// for the current area and frequency and stores it, or clears the flag when none is
        /// returned, so the flag and m_EXV stay consistent.
        /// </summary>
        private void SelectEXV(BaseIDUInfo  idu)
        {
            if (idu.m_IsSelectEXV)
            {
                iProjectContainerHelpr iprojMgr = ProjectContainerHelpr.GetInstance();
                Area currArea = iprojMgr.GetCurrArea();
                FrequenceType currFreq = iprojMgr.GetCurrFreq();
                DBIDUSeriesHelper iduhelp = DBIDUSeriesHelper.GetInstance(currArea, currFreq);
                EXV exv = iduhelp.GetEXV(idu.m_douUnitCapa.CalcValue);
                if (exv != null)
                {
                    idu.m_EXV = exv;
                }
                else
                {
                    idu.m_IsSelectEXV = false;
                }
            }
        
        }

        /// <summary>
        ///  更新Umatch室内机信息
        /// </summary>
        /// <param name="AreaID"></param>
        /// <param name="Freq"></param>
        public void UpdataUmatchIduInfo(Area AreaID, FrequenceType Freq)
        {
            ProjectContainerHelpr proj = ProjectContainerHelpr.GetInstance();

            // Only the Umatch and RoofTop selector types are handled; any other type returns
            // without changes, and both branches stop early when the unit has no series flag.
            if (m_SelectorType == VRFCommon.SelectorType.Umatch)
            {
                DBIDUSeriesHelper iDBIDUSeriesHelper = DBIDUSeriesHelper.GetInstance(AreaID, Freq);

                if (m_IDUInfo.m_strSeriesFlag == "")
                    return;

                // Takes the series list stored for the unit's series flag in the current area's
                // collection.
                List<IDUSeries> allSeries = iDBIDUSeriesHelper.GetAllIDUSeriesForCurrArea()[m_IDUInfo.m_strSeriesFlag];
                // The results are cast to UmatchIDU, so every unit returned for this selector must
                // be of that type or Cast throws.
                List<UmatchIDU> ltUmatchIDU = VRFSelectionLogic.IDUSelectHelper.GetInstance().GetAllIndoorUnits(allSeries, m_SelectorType, true).Cast<UmatchIDU>().ToList();

                foreach (UmatchIDU umatchidu in ltUmatchIDU)
                {
                    // Picks the outdoor option whose electric source text equals Power with '~'
                    // turned into '-' and 'V' removed. Example: Power "220~240V" is compared as
                    // "220-240"; no match leaves null.
                    umatchidu.m_UmatchODUInfo = umatchidu.m_UmatchODUList.FirstOrDefault(p => p.m_ElectricSource.ToString() == Power.ToString().Replace("~", "-").Replace("V", ""));
                }
            }
            else if (m_SelectorType == VRFCommon.SelectorType.RoofTop)
            {
                DBIDUSeriesHelper iDBIDUSeriesHelper = DBIDUSeriesHelper.GetInstance(AreaID, Freq);

                if (m_IDUInfo.m_strSeriesFlag == "")
                    return;

                List<IDUSeries> allSeries = iDBIDUSeriesHelper.GetAllIDUSeriesForCurrArea()[m_IDUInfo.m_strSeriesFlag];
                List<RoofTop> ltUmatchIDU = VRFSelectionLogic.IDUSelectHelper.GetInstance().GetAllIndoorUnits(allSeries, m_SelectorType, true).Cast<RoofTop>().ToList(); ;

                foreach (RoofTop umatchidu in ltUmatchIDU)
                {
                    // Same matching as the Umatch branch, but keyed on the unit's own electric
                    // source instead of Power.
                    umatchidu.m_RoofTopODUInfo = umatchidu.m_RoofTopList.FirstOrDefault(p => p.m_ElectricSource.ToString() == m_IDUInfo.m_ElectricSource.ToString().Replace("~", "-").Replace("V", ""));                   
                }
            }
        }

        /// <summary>
        /// 选择新风
        /// </summary>
        public void SelectXRZ()
        {
            IDUSelectHelper idush = IDUSelectHelper.GetInstance();

            iProjectContainerHelpr iprojMgr = ProjectContainerHelpr.GetInstance();
            Area currArea = iprojMgr.GetCurrArea();
            FrequenceType currFreq = iprojMgr.GetCurrFreq();
            IDBIDUSeriesHelper iDBIDUSeriesHelper = DBIDUSeriesHelper.GetInstance(currArea, currFreq);
            CalcSetting Setting = iprojMgr.GetCalcSetting();
            // Replaces the unit outright with a catalogue copy instead of running selection, so
            // any previous unit data is discarded regardless of the unit's own series or selector
            // type.
            List<IDUSeries> allSeries = iDBIDUSeriesHelper.GetIDUSeries(84, SelectorType.VRF);
            // Always takes a copy of the first unit of the first series from series 84.
            m_IDUInfo = allSeries[0].m_ltIDU[0].Copy();
        }

        public void InitXRZ(int Index)
        {
            // Names the unit "XRZ " plus the index, so Index 3 gives "XRZ 3", then presets the
            // design context.
            this.m_IDUName = "XRZ " + Index.ToString();
            InitXRZContext();
        }

        public void InitXRZContext()
        {            
            // Marks the context as manually selected under the hidden XRZ series flag, so a later
            // SelectUnit takes the manual path through CalcUnit.
            this.m_IDUDgnContext.m_IsAboveOdu = DropFromIdu.Zero;
            this.m_IDUDgnContext.m_strSeriesFlag = "XRZModel(Hidden)";
            this.m_IDUDgnContext.m_IsManualSelected = true;
        }

        /// <summary>
        /// Fills the unit from an AHU instead of the catalogue. The AHU type adds a suffix to the
        /// name: unit "A1" with type 1 becomes "A1(F)", type 2 "A1(M)", any other type stays "A1".
        /// Models and capacities come from the AHU, and the context is marked as manually selected
        /// under the SpecialAHUKIT series flag.
        /// </summary>
        public void InitSystemIDUByAHU(AHU ahu, BaseIDUDgnContext iduContext,string name)
        {
            // Writes into the caller's context object, which also becomes this unit's context
            // below, so the caller sees these changes.
            iduContext.m_AhuType = ahu.m_AhuType;
            if (iduContext.m_AhuType == 1)
            {
                this.m_IDUName = ahu.UnitName + "(F)";
            }
            else if (iduContext.m_AhuType == 2)
            {
                this.m_IDUName = ahu.UnitName + "(M)";
            }
            else
            {
                this.m_IDUName = ahu.UnitName;
            }

            this.m_IDUDgnContext = iduContext;
            this.m_SelectorType = VRFCommon.SelectorType.VRF;

            this.m_IDUInfo.m_AHU = ahu;
            this.m_IDUInfo.m_strComponentModelCustomer = ahu.UnitModel;
            this.m_IDUInfo.m_strModelCustomer = ahu.UnitModel;
            this.m_IDUInfo.m_strModel = ahu.UnitModel;
            this.m_IDUInfo.m_AhuType = ahu.m_AhuType; 
            iduContext.m_strSeriesFlag = "SpecialAHUKIT";
            iduContext.m_IsManualSelected = true;
            this.m_IDUInfo.m_strAHUCapaSwitch = ahu.UnitCapaCity.ToString();
            VRFCommon.Units.Energy unitCapa = new VRFCommon.Units.Energy();
            // The AHU capacity is divided by 10 to give kW, so 56 becomes 5.6 kW, while the
            // undivided value is kept as text in m_strAHUCapaSwitch; cooling and heating
            // capacities are taken as kW unchanged.
            unitCapa.SetValue(ahu.UnitCapaCity / 10d, VRFCommon.Units.Enum.EnergyUnit.kW);
            this.m_IDUInfo.m_douUnitCapa = unitCapa;
            VRFCommon.Units.Energy capaCooling = new VRFCommon.Units.Energy();
            capaCooling.SetValue(ahu.SelectCapacity_Cooling, VRFCommon.Units.Enum.EnergyUnit.kW);
            this.m_IDUInfo.m_douCapa_C = capaCooling;
            VRFCommon.Units.Energy capaHeating = new VRFCommon.Units.Energy();
            capaHeating.SetValue(ahu.SelectCapacity_Heating, VRFCommon.Units.Enum.EnergyUnit.kW);
            this.m_IDUInfo.m_douCapa_H = capaHeating;
            // Power input is set to a new Energy object with no value assigned.
            this.m_IDUInfo.m_douPI = new VRFCommon.Units.Energy() { };
        }

        /// <summary>
        /// 选择AHU，确认是否存在AHUKit
        /// </summary>
        public void SelectAHU()
        {
            IDUSelectHelper idush = IDUSelectHelper.GetInstance();

            iProjectContainerHelpr iprojMgr = ProjectContainerHelpr.GetInstance();
            Area currArea = iprojMgr.GetCurrArea();
            FrequenceType currFreq = iprojMgr.GetCurrFreq();
            IDBIDUSeriesHelper iDBIDUSeriesHelper = DBIDUSeriesHelper.GetInstance(currArea, currFreq);
            CalcSetting Setting = iprojMgr.GetCalcSetting();
            // Like SelectXRZ, takes a copy of the first unit of the first series, here from series
            // 116 under the VRF selector.
            List<IDUSeries> allSeries = iDBIDUSeriesHelper.GetIDUSeries(116, SelectorType.VRF);
            m_IDUInfo = allSeries[0].m_ltIDU[0].Copy();
        }

        /// <summary>
        /// 获取室内机容量
        /// </summary>
        public void CalcUnit(VRFModel.Common.CalcSetting Setting)
        {
            VRFSelectionLogic.Common.IDUCalcHelper idcalchp = VRFSelectionLogic.Common.IDUCalcHelper.GetInstance();
            // Gets the actual capacity of the current unit from the calc helper for the given
            // settings and design context.
            BaseIDUInfo idu = idcalchp.CalcUnitActualCapa(Setting, m_IDUInfo, m_IDUDgnContext);
            // The result is stored through VRFHelper.DeepCopy rather than assigned directly.
            m_IDUInfo = VRFHelper.DeepCopy<BaseIDUInfo>(idu);
        }

        /// <summary>
        /// 确认安全报警器
        /// </summary>
        public void SelectSafetyAlarms()
        {
            DBSafetyAlarmsHelper dbsafetyalarmshelper = DBSafetyAlarmsHelper.GetInstance();

            // Loads the allowed alarm plan for the safety alarm group of the unit's series.
            List<SafetyAlarms> SafetyAlarmsPlan = dbsafetyalarmshelper.GetSafetyAlarmsPlan(m_IDUInfo.m_IDUSeriesType.m_SAGroup);

            // Loops over a ToList snapshot so that removing from the observable collection does
            // not disturb the loop. This step only removes: an alarm goes when its ID is absent
            // from the plan, or when it is non-standard and the series' m_IsRefSensorBuiltIn is
            // false.
            foreach (SafetyAlarms item in this.m_obSafetyAlarms.ToList())
            {
                if (SafetyAlarmsPlan.FirstOrDefault(sa => sa.m_ID == item.m_ID) == null
                    || (!item.m_IsStandardSensors && !this.m_IDUInfo.m_IDUSeriesType.m_IsRefSensorBuiltIn))
                {
                    this.m_obSafetyAlarms.Remove(item);
                }
            }
        }

        /// <summary>
        /// 选择标准控制器
        /// </summary>
        public void SelectStandardController()
        {
            try
            {
                DBControllerHelper dbhp = DBControllerHelper.GetInstance();
                iProjectContainerHelpr iprojMgr = ProjectContainerHelpr.GetInstance();
                Area AreaID = iprojMgr.GetCurrArea();
                Controller ctr = null;
                // VRF units copy the controller set on the series type of the first series found;
                // other selector types ask the controller database by area and unit.
                if (m_SelectorType == VRFCommon.SelectorType.VRF)
                {
                    DBIDUSeriesHelper iDBIDUSeriesHelper = DBIDUSeriesHelper.GetInstance(iprojMgr.GetCurrArea(), iprojMgr.GetCurrFreq());
                    List<IDUSeries> allSeries = iDBIDUSeriesHelper.GetIDUSeries(m_IDUInfo.m_iSeriesID, VRFCommon.SelectorType.VRF);
                    if (allSeries != null && allSeries[0].m_IDUSeriesType.m_Controller != null)
                    {
                        ctr = allSeries[0].m_IDUSeriesType.m_Controller.Copy();
                    }
                }
                else
                {
                    // The area enum is passed as its integer value.
                    ctr = dbhp.GetStandardController((int)AreaID, m_IDUInfo);
                }

                // Cleared only after the lookup has finished, so a failed lookup keeps the old
                // list; a null result leaves no controllers at all, including non-standard ones.
                this.m_obController.Clear();

                if (ctr != null)
                {
                    this.m_obController.Add(ctr);
                }
            }
            catch (Exception)
            {
                // Any exception above is replaced by one carrying only the key Dgn0017, so the
                // original cause is not passed on.
                throw new Exception("Dgn0017");//无法找到相应的控制器
            }
        }

        public void ChangeController(List<Controller> ltController)
        {
            // Replaces all controllers with the given list in its order; unlike DelController,
            // standard controllers get no protection here.
            m_obController.Clear();
            foreach (Controller item in ltController)
            {
                m_obController.Add(item);
            }
        }

        public void ChangeSafetyAlarms(List<SafetyAlarms> ltSafetyAlarms)
        {
            // Replaces all safety alarms with the given list in its order, without checking them
            // against the alarm plan.
            m_obSafetyAlarms.Clear();
            foreach (SafetyAlarms item in ltSafetyAlarms)
            {
                m_obSafetyAlarms.Add(item);
            }
        }

        public void DelController(Controller controller)
        {
            // Matches by Guid_New and removes only non-standard controllers; a standard or unknown
            // controller leaves the list as it is.
            Controller ctr = this.m_obController.FirstOrDefault(item => item.Guid_New == controller.Guid_New);
            if (ctr != null)
            {
                if (!ctr.m_IsStandard)
                {
                    this.m_obController.Remove(ctr);
                }
                else
                {
                    //标准控制器不可删除
                }
            }
        }

        /// <summary>
        /// 增加室内机的房间
        /// </summary>
        /// <param name="room"></param>
        public void AddRoom(Room room)
        {
            // The room is linked under this unit's own Guid.
            m_RoomContext.AddRoom(m_GuidSelf, room);
        }

        /// <summary>
        /// 移除室内机的房间
        /// </summary>
        /// <param name="room"></param>
        public void RemoveRoom(Room room)
        {
            // Removes the link by the room's Guid, not by object identity.
            m_RoomContext.DelRoom(room.m_RoomGuid);
        }

        public void ReSetRoomIduGuid()
        {
            // Points every room entry at this unit's current m_GuidSelf, keeping the links in step
            // when that Guid changes.
            m_RoomContext.ReSetIduGuid(m_GuidSelf);
        }

        public SystemIDU Copy(Guid sysGuid, ref Dictionary<Guid, BaseModel> ListOfGuid, ref Dictionary<Guid, Controller> ListofMultiControl)
        {
            // Duplicates the unit into system sysGuid. Controllers are copied through the shared
            // ListofMultiControl map, DeviceData is rebuilt as a detached copy, and the old Guid
            // is mapped to the new unit in ListOfGuid. The new unit starts with an empty room
            // context and an empty alarm list.
            SystemIDU iGroup = new SystemIDU();
            // Backing fields are written directly, bypassing the property setters, so m_IDUName's
            // setter does not touch DeviceData here; InitDeviceData copies the name later.
            iGroup._GuidSelf = Guid.NewGuid();
            iGroup._Guid_Sys = sysGuid;
            iGroup._strIDUName = _strIDUName;
            iGroup._strRemark = _strRemark; 			
            iGroup._IDUInfo = _IDUInfo.Copy(); 
            iGroup._IDUDgnContext = _IDUDgnContext.Copy();
            // Gives the copied context's AHU the same AHUGuid as the copied unit's AHU, so the two
            // stay linked in the copy.
            iGroup._IDUDgnContext.m_AHU.AHUGuid = iGroup._IDUInfo.m_AHU.AHUGuid;
 
            foreach (Controller item in _obController)
            {
                iGroup._obController.Add(item.Copy(ref ListofMultiControl ));
            }
            iGroup._Mes = _Mes.Copy();
            iGroup._selectorType = _selectorType;
            iGroup._indoorPowerSelect = _indoorPowerSelect;
            iGroup.IndoorType = IndoorType;
            iGroup.Power = Power;
            iGroup.OutdoorType = OutdoorType; 
            iGroup.m_PipeConnectModel = m_PipeConnectModel;
            iGroup.m_WindMode = m_WindMode;
            iGroup.m_TopViewType = m_TopViewType;
            // Builds DeviceData without system, floor or layer; it also reloads wind mode, pipe
            // connection, top view type and cassette flag from the series database, replacing the
            // values set just above.
            iGroup.InitDeviceData(true);
            // Dictionary.Add throws if this unit's Guid was already mapped during the same copy
            // run.
            ListOfGuid.Add(_GuidSelf, iGroup);

            return iGroup;
        }

        public SystemIDU Copy(Guid sysGuid, string name)
        {
            // A lighter copy. The name gets "_" plus name, so "IDU1" with "B" gives "IDU1_B",
            // controllers use the plain Copy, and DeviceData and the four display fields are not
            // set, so they keep defaults until InitDeviceData runs.
            SystemIDU iGroup = new SystemIDU();
            iGroup._GuidSelf = Guid.NewGuid();
            iGroup._Guid_Sys = sysGuid;
            iGroup._strIDUName = _strIDUName + "_" + name;
            iGroup._strRemark = _strRemark;
            iGroup._IDUInfo = _IDUInfo.Copy();
            iGroup._IDUDgnContext = _IDUDgnContext.Copy();
            iGroup._IDUDgnContext.m_AHU.AHUGuid = iGroup._IDUInfo.m_AHU.AHUGuid;

            foreach (Controller item in _obController)
            {
                iGroup._obController.Add(item.Copy());
            }
            iGroup._Mes = _Mes.Copy();
            iGroup._selectorType = _selectorType;
            iGroup._indoorPowerSelect = _indoorPowerSelect;
            iGroup.IndoorType = IndoorType;
            iGroup.Power = Power;
            iGroup.OutdoorType = OutdoorType; 
            return iGroup;
        }

        public SystemIDU GetWindModeAndPipeConnectModel()
        {
            iProjectContainerHelpr iprojMgr = ProjectContainerHelpr.GetInstance();
            Area currArea = iprojMgr.GetCurrArea();
            FrequenceType currFreq = iprojMgr.GetCurrFreq();
            DBIDUSeriesHelper iDBIDUSeriesHelper = DBIDUSeriesHelper.GetInstance(currArea, currFreq);
            List<IDUSeries> allSeries = iDBIDUSeriesHelper.GetIDUSeries(m_IDUInfo.m_iSeriesID, m_SelectorType);
            // When the first lookup gives null, GetIndoorSeriesInfo is called and the lookup is
            // repeated; the first series found then supplies the four display values.
            if (allSeries == null)
            {
                iDBIDUSeriesHelper.GetIndoorSeriesInfo(m_IDUInfo.m_iSeriesID, m_SelectorType);
                allSeries = iDBIDUSeriesHelper.GetIDUSeries(m_IDUInfo.m_iSeriesID, m_SelectorType);
            }
            m_PipeConnectModel = allSeries[0].m_PipeConnectModel;
            m_WindMode = allSeries[0].m_WindMode;
            m_TopViewType = allSeries[0].m_TopViewType;
            m_IsCassette = allSeries[0].m_IsCassette;
            // Returns this unit so calls can be chained.
            return this;
        }

    }
}
