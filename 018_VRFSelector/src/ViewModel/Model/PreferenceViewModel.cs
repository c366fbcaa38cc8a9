/*
 * View-model and data classes for the selector's preferences and project records. They cover
 * display units, view and file options, floor-heating rows, outdoor-unit series, water-system
 * choices, and project, customer, designer, user and controller details. The BaseViewModel classes
 * mostly send their setters through UpdateProperty under the property's own name; ProjectInfo,
 * OduSeries, OduType and UserInfo are plain holders with no notification. Each unit enum is paired
 * with a ...Str property whose getter returns a UnitsSymbol value instead of its stored string.
 * FloorHeating keeps RoomCount in step with its collection, and the CloneObject methods build new
 * instances that can be edited without touching the source.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VRFSelector.Model;
using VRFCommon.Views;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFCommon.Helper;
using System.Collections.ObjectModel;
using VRFModel;
using VRFModel.Enum;
using VRFModel.HotWater;
using VRFCommon.OEMConfigManager;
namespace VRFSelector.ViewModel.Model
{
    [Serializable]
    public class PreferenceUnits : BaseViewModel
    {
        /// <summary>
        /// Each unit has an enum field and a string field. The enum setter writes the enum name
        /// into the string field, but no ...Str getter reads its string field back.
        /// </summary>
        private bool handSetting;
        private VolumeUnit volumeUnit;
        private string volumeUnitStr;
        private EnergyUnit powerUnit;
        private string powerUnitStr;
        private WindVolUnit windVolUnit;
        private string windVolUnitStr;
        private PressureUnit pressureUnit;
        private string pressureUnitStr;
        private TemperatureUnit temperatureUnit;
        private string temperatureUnitStr;
        private WeightUnit weightUnit;
        private string weightUnitStr;
        private PipeDimensionUnit pipeDimensionUnit;
        private string pipeDimensionUintStr;
        private LengthUnit lengthUnit;
        private string lengthUnitStr;
        private CalcType calcType;
        private string calcTypeStr;
        private HeatLoadUnit heatLoadUnit;
        private string heatLoadUnitStr;
        private AreaUnit areaUnit;
        private string areaUnitStr;
        private WringDiaUnit wringDiaUnit;
        private string wringDiaUnitStr;
        private WaterFlowUnit waterFlowUnit;
        private string waterFlowUnitStr;
        public PreferenceUnits()
        {
        }

        public bool HandSetting 
        {
            get { return handSetting; }
            set { UpdateProperty(ref handSetting, value, "HandSetting"); }
        }


        public CalcType CalcType
        {
            get { return calcType; }
            // After the enum is stored, writing CalcTypeStr sends that name through UpdateProperty
            // as well. A change to CalcType is therefore reported for both properties, even though
            // the stored string is only the enum name.
            set { UpdateProperty(ref calcType, value, "CalcType");this.CalcTypeStr = calcType.ToString(); }
        }

        public string CalcTypeStr
        {
            // Returns UnitsSymbol.CapacitySymbol, the same symbol PowerUnitStr returns, whatever
            // CalcType holds.
            get { return UnitsSymbol.CapacitySymbol; }
            set { UpdateProperty(ref calcTypeStr, value, "CalcTypeStr"); }
        }


        public VolumeUnit VolumeUnit
        {
            get { return volumeUnit; }
            set { UpdateProperty(ref volumeUnit, value, "VolumeUnit");this.VolumeUnitStr = volumeUnit.ToString(); }
        }

        public string VolumeUnitStr
        {
            // Like every ...Str getter here except PipeDimensionUnitStr, this returns the
            // UnitsSymbol value current at the moment of reading. Changing the symbol elsewhere
            // shows up on the next read without any setter being called.
            get { return UnitsSymbol.VolumeSymbol; }
            set { UpdateProperty(ref volumeUnitStr, value, "VolumeUnitStr"); }
        }


        public EnergyUnit PowerUnit
        {
            get { return powerUnit; }
            // Unlike most unit setters in this class, this one writes no ...Str property, so a
            // change only goes through UpdateProperty as PowerUnit.
            set { UpdateProperty(ref powerUnit, value, "PowerUnit");}
        }

        public string PowerUnitStr
        {
            get { return UnitsSymbol.CapacitySymbol; }
            set { UpdateProperty(ref powerUnitStr, value, "PowerUnitStr"); }
        }


        public WindVolUnit WindVolUnit
        {
            get { return windVolUnit; }
            set { UpdateProperty(ref windVolUnit, value, "WindVolUnit"); this.WindVolUnitStr = windVolUnit.ToString(); }
        }

        public string WindVolUnitStr
        {
            get { return UnitsSymbol.WindVolSymbol; }
            set { UpdateProperty(ref windVolUnitStr, value, "WindVolUnitStr"); }
        }

        public WaterFlowUnit WaterFlowUnit
        {
            get { return waterFlowUnit; }
            set { UpdateProperty(ref waterFlowUnit,value,"WaterFlowUnit");this.WaterFlowUnitStr=waterFlowUnit.ToString();}
        }

        public string WaterFlowUnitStr
        {
            get { return UnitsSymbol.WaterFlowSymbol; }
            set { UpdateProperty(ref waterFlowUnitStr,value,"WaterFlowUnitStr");}
        }

        public PressureUnit PressureUnit
        {
            get { return pressureUnit; }
            set { UpdateProperty(ref pressureUnit, value, "PressureUnit");this.PressureUnitStr = pressureUnit.ToString(); }
        }

        public string PressureUnitStr
        {
            get { return UnitsSymbol.PressureSymbol; }
            set { UpdateProperty(ref pressureUnitStr, value, "PressureUnitStr"); }
        }


        public TemperatureUnit TemperatureUnit
        {
            get { return temperatureUnit; }
            set { UpdateProperty(ref temperatureUnit, value, "TemperatureUnit");this.TemperatureUnitStr = temperatureUnit.ToString(); }
        }

        public string TemperatureUnitStr
        {
            get { return UnitsSymbol.TemperatureSymbol; }
            set { UpdateProperty(ref temperatureUnitStr, value, "TemperatureUnitStr"); }
        }

        public WeightUnit WeightUnit
        {
            get { return weightUnit; }
            set { UpdateProperty(ref weightUnit, value, "WeightUnit"); this.WeightUnitStr = weightUnit.ToString(); }
        }

        public string WeightUnitStr
        {
            get { return UnitsSymbol.WeightSymbol; }
            set { UpdateProperty(ref weightUnitStr, value, "WeightUnitStr"); }
        }

        public PipeDimensionUnit PipeDimensionUnit
        {
            get { return pipeDimensionUnit; }
            // Reads the enum back through the PipeDimensionUnit property, which already holds the
            // value stored on the line before.
            set { UpdateProperty(ref pipeDimensionUnit, value, "PipeDimensionUnit"); this.PipeDimensionUnitStr = PipeDimensionUnit.ToString(); }
        }

        public string PipeDimensionUnitStr
        {
            get {
               
                    // This is the only ...Str getter that derives its text from the stored enum,
                    // by comparing the enum's name. Decimal gives "mm", Fraction gives "inch", and
                    // any other member gives "NaN". Renaming either member would make this fall
                    // through to "NaN".
                    if (pipeDimensionUnit.ToString() == "Decimal")
                        return "mm";
                    else if (pipeDimensionUnit.ToString() == "Fraction")
                        return "inch";
                    else
                        return "NaN";
                
            }
            set { UpdateProperty(ref pipeDimensionUintStr, value, "PipeDimensionUnitStr"); }
        }

        public LengthUnit LengthUnit
        {
            get { return lengthUnit; }
            set { UpdateProperty(ref lengthUnit, value, "LengthUnit"); this.LengthUnitStr = lengthUnit.ToString(); }
        }

        public string LengthUnitStr
        {
            get { return UnitsSymbol.LengthSymbol; }
            set { UpdateProperty(ref lengthUnitStr, value, "LengthUnitStr"); }
        }

        public string NosieUnit
        {
            // Getter only, with no backing field, so it always reflects UnitsSymbol.NosieSymbol at
            // read time and stores nothing.
            get { return UnitsSymbol.NosieSymbol; }
        }

        public string dm3
        {
            // Fixed text that does not depend on any selected unit; the superscript three is a
            // literal character in the string.
            get { return "dm³"; }
        }

        public HeatLoadUnit HeatLoadUnit
        {
            get { return heatLoadUnit; }
            set { UpdateProperty(ref heatLoadUnit, value, "HeatLoadUnit"); this.HeatLoadUnitStr = heatLoadUnit.ToString(); }
        }

        public string HeatLoadUnitStr
        {
            get { return UnitsSymbol.HeatLoadSymbol; }
            set { UpdateProperty(ref heatLoadUnitStr, value, "HeatLoadUnitStr"); }
        }

        public AreaUnit AreaUnit
        {
            get { return areaUnit; }
            // Like PowerUnit, this setter writes no AreaUnitStr, so only AreaUnit goes through
            // UpdateProperty.
            set { UpdateProperty(ref areaUnit, value, "AreaUnit"); }
        }

        public string AreaUnitStr
        {
            get { return UnitsSymbol.AreaSymbol; }
            set { UpdateProperty(ref areaUnitStr, value, "AreaUnitStr"); }
        }

        public WringDiaUnit WringDiaUnit
        {
            get { return wringDiaUnit; }
            set
            {
                // Same pattern as the other unit setters: store the enum, then pass
                // WringDiaUnitStr through UpdateProperty. That property's getter still returns
                // UnitsSymbol.WringDiaSymbol.
                UpdateProperty(ref wringDiaUnit, value, "WringDiaUnit"); WringDiaUnitStr = WringDiaUnit.ToString();
            }
        }

        public string WringDiaUnitStr
        {
            get { return UnitsSymbol.WringDiaSymbol; }
            set { UpdateProperty(ref wringDiaUnitStr, value, "WringDiaUnitStr"); }
        }
    }
    /// <summary>
    /// Holds bool flags named after indoor-unit and pipe fields, plus backup, save, CAD, submittal
    /// and image settings. CheckAll_IDU and CheckAll_Pipe are independent flags; nothing in this
    /// class sets the individual flags from them.
    /// </summary>
    [Serializable]
    public class PreferenceView : BaseViewModel
    {
        private bool iDUName;
        private bool iDUModel;
        private bool ratedCoolCap;
        private bool actualCoolCap;
        private bool senCoolCap;
        private bool ratedHeatCap;
        private bool acutalHeatCap;


        private bool pipeName;
        private bool pipeDiameter;
        private bool pipeLength;
        private bool elbows;

        private bool checkAll_Pipe;
        private bool checkAll_IDU;

        private bool backUp;
        private string savePath;
        private double timeSpan;
        private string cadPath;
        private List<string> cadVer;
        private string submittalPath;

        private ImageClarity m_imageClarity;

        private Visibility _ShowOutdoorActPara;
        /// <summary>
        /// configInfo is used only by the SubmittalPath getter, which may both read and write it.
        /// </summary>
        ConfigInfo configInfo;
        public PreferenceView()
        {
            // cadVer starts as the list EnumToList returns for YearEnum, so CADVer is filled
            // before anything reads it. The config instance is fetched once here and reused.
            cadVer = VRFSelector.Common.EnumHelper.EnumToList<YearEnum>();
            configInfo = ConfigInfo.GetInstance();
        }


        public bool IDUName
        {
            get { return iDUName; }
            set { UpdateProperty(ref iDUName, value, "IDUName"); }
        }

        public bool IDUModel
        {
            get { return iDUModel; }
            set { UpdateProperty(ref iDUModel, value, "IDUModel"); }
        }

        public bool RatedCoolCap
        {
            get { return ratedCoolCap; }
            set { UpdateProperty(ref ratedCoolCap, value, "RatedCoolCap"); }
        }

        public bool ActualCoolCap
        {
            get { return actualCoolCap; }
            set { UpdateProperty(ref actualCoolCap, value, "ActualCoolCap"); }
        }

        public bool SenCoolCap
        {
            get { return senCoolCap; }
            set { UpdateProperty(ref senCoolCap, value, "SenCoolCap"); }
        }

        public bool RatedHeatCap
        {
            get { return ratedHeatCap; }
            set { UpdateProperty(ref ratedHeatCap, value, "RatedHeatCap"); }
        }

        public bool AcutalHeatCap
        {
            get { return acutalHeatCap; }
            set { UpdateProperty(ref acutalHeatCap, value, "AcutalHeatCap"); }
        }
 

        public bool PipeName
        {
            get { return pipeName; }
            set { UpdateProperty(ref pipeName, value, "PipeName"); }
        }

        public bool PipeDiameter
        {
            get { return pipeDiameter; }
            set { UpdateProperty(ref pipeDiameter, value, "PipeDiameter"); }
        }

        public bool PipeLength
        {
            get { return pipeLength; }
            set { UpdateProperty(ref pipeLength, value, "PipeLength"); }
        }

        public bool Elbows
        {
            get { return elbows; }
            set { UpdateProperty(ref elbows, value, "Elbows"); }
        }

        public bool CheckAll_Pipe
        {
            get { return checkAll_Pipe; }
            set { UpdateProperty(ref checkAll_Pipe, value, "CheckAll_Pipe"); }
        }

        public bool CheckAll_IDU
        {
            get { return checkAll_IDU; }
            set { UpdateProperty(ref checkAll_IDU, value, "CheckAll_IDU"); }
        }

        public bool BackUp
        {
            get { return backUp; }
            set { UpdateProperty(ref backUp, value, "BackUp"); }
        }

        public string SavePath
        {
            get 
            {
                // A null, empty or all-whitespace stored path falls back to AppDataPathHelper's
                // project cache folder. The fallback is returned but not stored, so savePath stays
                // empty and every such read asks the helper again.
                if (string.IsNullOrWhiteSpace(savePath))
                {
                    return AppDataPathHelper.GetProjectCacheFolder();
                }
                return savePath; 
            }
            set { UpdateProperty(ref savePath, value, "SavePath"); }
        }

        public double TimeSpan
        {
            get { return timeSpan; }
            set { UpdateProperty(ref timeSpan, value, "TimeSpan"); }
        }

        public string CADPath
        {
            get { return cadPath; }
            set { UpdateProperty(ref cadPath, value, "CADPath"); }
        }


        public List<string> CADVer
        {
            get { return cadVer; }
            set { UpdateProperty(ref cadVer, value, "CADVer"); }
        }

        /// <summary>
        /// Plain auto-property: setting CADIndex does not go through UpdateProperty, unlike its
        /// neighbours.
        /// </summary>
        public Int32 CADIndex { get; set; }

        public string SubmittalPath
        {
            get 
            { 
                // Resolves the path lazily in up to three steps: the stored value if non-empty,
                // otherwise the "SubmittalPath" config entry, otherwise a default under the base
                // directory. Example: with nothing stored and no config entry, the first read
                // builds the default, keeps it in the field and writes it to the config; later
                // reads return the field.
                if (string.IsNullOrEmpty(submittalPath))
                {
                    // The assignment inside the test stores the config value straight into the
                    // field, bypassing UpdateProperty, so this lazy fill is never reported as a
                    // change.
                    if (string.IsNullOrEmpty(submittalPath = configInfo.GetPath("SubmittalPath")))
                    {
                        // Plain string concatenation. The result is the application's base
                        // directory with Resourse\Submittal appended, so this depends on
                        // BaseDirectory ending in a separator.
                        submittalPath = AppDomain.CurrentDomain.BaseDirectory + "Resourse\\Submittal";
                        // Writing the default back means that if the field is later emptied, the
                        // config lookup above finds this path on the next read.
                        configInfo.SetPath("SubmittalPath", submittalPath);
                    }
                }
                return submittalPath; 
            }
            set
            {
                // An empty value set here does not stick: the next read runs the lookup above
                // again.
                UpdateProperty(ref submittalPath, value, "SubmittalPath"); 
            }
        }

        public ImageClarity m_ImageClarity
        {
            get { return m_imageClarity; }
            set { UpdateProperty(ref m_imageClarity, value, "m_ImageClarity"); }
        }

        public Visibility m_ShowOutdoorActPara
        {
            get { return _ShowOutdoorActPara; }
            // Until set, this holds Visibility.Visible, the enum's zero value.
            set { UpdateProperty(ref _ShowOutdoorActPara, value, "m_ShowOutdoorActPara"); }
        }
    }
    /// <summary>
    /// Holds a single string that is reported through UpdateProperty; the constructor leaves
    /// PriceStr null.
    /// </summary>
    [Serializable]
    public class PreferencePrices : BaseViewModel
    {

        private string priceStr;

        public PreferencePrices()
        {
 
        }



        public string PriceStr
        {
            get { return priceStr; }
            set { UpdateProperty(ref priceStr, value, "PriceStr"); }
        }
    }

    [Serializable]
    public class FloorHeating : BaseViewModel
    {
        private double totalLoadOfHeating;
        private double roomCount;
        private string _roomType;

        public FloorHeating()
        {
            // The collection and its counting handler are set up here, so every instance, clones
            // included, keeps RoomCount tied to its rows. Only this collection is watched: one
            // assigned later through the FloorHeatingCollection setter gets no handler.
            FloorHeatingCollection = new ObservableCollection<HeatingRoomModel>();
            FloorHeatingCollection.CollectionChanged += FloorHeatingCollection_CollectionChanged;
        }

        /// <summary>
        /// Recounts from scratch on any add, remove, replace, move or reset, counting only rows
        /// whose HeatLoadIndex is above zero. Example: rows with 2.5, 0 and 1.2 give RoomCount 2.
        /// Changing HeatLoadIndex on a row already in the collection raises no CollectionChanged,
        /// so the count waits for the next structural change.
        /// </summary>
        void FloorHeatingCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            int num = 0;
            foreach (HeatingRoomModel item in FloorHeatingCollection)
            {
                if (item.HeatLoadIndex > 0.0)
                {
                    num++;
                }
            }
            RoomCount = num;
        }

        public double TotalLoadOfHeating
        {
            get { return totalLoadOfHeating; }
            // Stored as given; nothing in this class sums it from the rows.
            set { UpdateProperty(ref totalLoadOfHeating, value, "TotalLoadOfHeating"); }
        }

        public double RoomCount
        {
            get { return roomCount; }
            set { UpdateProperty(ref roomCount, value, "RoomCount"); }
        }

        public ObservableCollection<HeatingRoomModel> FloorHeatingCollection { get; set; }

        public List<HeatingRoom> HeatingRoomList 
        {
            get
            {
                // Builds a new list on every read from each row's RoomClone, in collection order.
                // Adding to or removing from the returned list leaves the collection unchanged.
                List<HeatingRoom> heatingRoomList = new List<HeatingRoom>();
                foreach (HeatingRoomModel item in FloorHeatingCollection)
                {
                    heatingRoomList.Add(item.RoomClone);
                }
                return heatingRoomList;
            }
        }

        /// <summary>
        /// 楼面采暖计算结果负荷总和——楼面采暖数据clone
        /// </summary>
        public FloorHeating CloneObject()
        {
            // The new instance's constructor attaches the counting handler, so each Add below
            // recomputes the clone's RoomCount; that is why RoomCount is not copied.
            // TotalLoadOfHeating is copied as stored.
            FloorHeating floorHeatingModel = new FloorHeating();
            floorHeatingModel.TotalLoadOfHeating = this.TotalLoadOfHeating;
            foreach (HeatingRoomModel item in this.FloorHeatingCollection)
            {
                // Each row is a new model, so editing the clone leaves these rows alone. The row's
                // own CloneObject is not used: it copies the room-type list, which
                // SetFloorCollection or SetHRFloorCollection fills again, and it loses Room while
                // that list is empty.
                floorHeatingModel.FloorHeatingCollection.Add(new HeatingRoomModel { HeatLoadIndex = item.HeatLoadIndex, RoomArea = item.RoomArea, Room = item.Room });
            }
            return floorHeatingModel;
        }
    }
    /// <summary>
    /// Plain holder for an outdoor-unit series, with no change notification. The date fields are
    /// strings and are copied as text.
    /// </summary>
    [Serializable]
    public class OduSeries
    {
        public OduSeries()
        {
            // The list is created here so CloneObject can iterate it. If the property is later set
            // to null, CloneObject throws NullReferenceException at its foreach.
            this.m_MultiSeriesList = new List<Int32>();
        }
        public int DisplayOrder { get; set; }
        public string SeriesName { get; set; }
        public int SeriesID { get; set; }
        public ODUType m_ODUType { get; set; }
        public string SeriesFlag { get; set; }
        public string SeriesNameLang { get; set; }
        public int ModuleCount { get; set; }
        public bool IsFresh { get; set; }
        public bool IsERV { get; set; }
        public bool IsXRZ { get; set; }

        public string FreshDate { get; set; }
        public string ERVDate { get; set; }
        public string XRZDate { get; set; }
        /// <summary>
        /// 室外机鲜风热回收亚洲上架时间
        /// </summary>
        public string ODU_FreshDate { get; set; }
        /// <summary>
        ///室外机 全热交换热回收亚洲上架时间
        /// </summary>
        public string ODU_ERVDate { get; set; }
        /// <summary>
        /// 室外机新能源亚洲上架时间
        /// </summary>
        public string ODU_XRZDate { get; set; }
        /// <summary>
        /// 系列二级选型型号
        /// </summary>
        public string m_SeriesUnitModel { get; set; }
        /// <summary>
        /// 客户系列选型型号
        /// </summary>
        public string m_SeriesUnitModelCustomer { get; set; }
        public bool m_IsMultiSeriesSelection { get; set; }
        public List<int> m_MultiSeriesList { get; set; }

        public OduSeries CloneObject()
        {
            // Copies the properties one by one, so a property added to this class must also be
            // added here or clones will carry its default. The series IDs go into the clone's own
            // list, so adding to or removing from one list leaves the other unchanged.
            OduSeries odu = new OduSeries();
            odu.DisplayOrder = this.DisplayOrder;
            odu.SeriesName = this.SeriesName;

            odu.SeriesFlag = this.SeriesFlag;
            odu.SeriesNameLang = this.SeriesNameLang;
            odu.ModuleCount = this.ModuleCount;

            odu.SeriesID = this.SeriesID;
            odu.m_ODUType = this.m_ODUType;
            odu.IsFresh = this.IsFresh;
            odu.IsERV = this.IsERV;
            odu.IsXRZ = this.IsXRZ;
            odu.FreshDate = this.FreshDate;
            odu.ERVDate = this.ERVDate;
            odu.XRZDate = this.XRZDate;

            odu.m_SeriesUnitModel = this.m_SeriesUnitModel;
            odu.m_SeriesUnitModelCustomer = this.m_SeriesUnitModelCustomer;
            odu.ODU_FreshDate = this.ODU_FreshDate;
            odu.ODU_ERVDate = this.ODU_ERVDate;
            odu.ODU_XRZDate = this.ODU_XRZDate;

             odu.m_IsMultiSeriesSelection= this.m_IsMultiSeriesSelection;
            foreach (int key in this.m_MultiSeriesList)
            {
                  odu.m_MultiSeriesList.Add(key);
            }
            return odu;
        }
    }
    [Serializable]
    public class OduType
    {
        /// <summary>
        /// Only a name and a separate NameLang string, with no behaviour.
        /// </summary>
        public string Name { get; set; }
        public string NameLang { get; set; }
    }
    [Serializable]
    public class WaterSystemDesign : BaseViewModel
    {
        private bool _isSolarPowerConnetion;
        private bool _IsSelectedHotWater;
        private bool _IsSelectedFloorHeating;
        public WaterSystemDesign()
        {
            // Both sub-models are created here, so they are non-null from construction and
            // CloneObject can call into them.
            HotWaterModel = new HotWater();
            FloorHeatingModel = new FloorHeating();
            IsSelectedHotWater = true;
            IsSelectedFloorHeating = true;//默认进入时构建默认查找对象models
        }

        /// <summary>
        /// 热水改造模型
        /// </summary>
        public HotWater HotWaterModel { get; set; }

        /// <summary>
        /// 楼板采暖模型
        /// </summary>
        public FloorHeating FloorHeatingModel { get; set; }

        /// <summary>
        /// Not stored: each read follows the static PageConst path to the current preference units.
        /// This object therefore reports the shared units, and a clone points at the same object
        /// rather than a copy.
        /// </summary>
        public PreferenceUnits Units { get { return VRFSelector.Common.PageConst.PreferenceUnitsModel.PreferenceInfo.Units; } }

        /// <summary>
        /// 是否太阳能多层公寓
        /// </summary>
        public bool IsSolarPowerConnetion
        {
            get { return _isSolarPowerConnetion; }
            set { UpdateProperty(ref _isSolarPowerConnetion, value, "IsSolarPowerConnetion"); }
        }
        /// <summary>
        /// 判断是否选择了热水改造
        /// </summary>
        public bool IsSelectedHotWater
        {
            get { return _IsSelectedHotWater; }
            set { UpdateProperty(ref _IsSelectedHotWater, value, "IsSelectedHotWater"); }
        }

        /// <summary>
        /// 判断是否选择了楼板采暖
        /// </summary>
        public bool IsSelectedFloorHeating
        {
            get { return _IsSelectedFloorHeating; }
            set { UpdateProperty(ref _IsSelectedFloorHeating, value, "IsSelectedFloorHeating"); }
        }

        /// <summary>
        /// 克隆界面历史数据=热水机组部分
        /// </summary>
        public WaterSystemDesign CloneObject()
        {
            // The new instance's constructor builds default HotWater and FloorHeating models,
            // which the lines below replace with clones of this object's models. If either model
            // here has been set to null, its clone call throws.
            WaterSystemDesign waterSystemDesignModel = new WaterSystemDesign();
            waterSystemDesignModel.IsSolarPowerConnetion = this.IsSolarPowerConnetion;
            waterSystemDesignModel.IsSelectedHotWater = this.IsSelectedHotWater;
            waterSystemDesignModel.IsSelectedFloorHeating = this.IsSelectedFloorHeating;
            waterSystemDesignModel.HotWaterModel = this.HotWaterModel.CloneObject();
            waterSystemDesignModel.FloorHeatingModel = this.FloorHeatingModel.CloneObject();
            return waterSystemDesignModel;
        }
    }
    /// <summary>
    /// Plain project header with no change notification: each setter only assigns its field. name
    /// is also a public field, so it can be changed without going through Name.
    /// </summary>
    [Serializable]
    public class ProjectInfo
    {
        public String name;
        private String location;
        private DateTime designTime;
        private String contractNo;
        private String remark;
        private FrequenceType frequency;

        private string initialVersion;
        private string currentVersion;

        public ProjectInfo()
        {
            // DesignTime starts at the local clock time when the object is built and keeps it
            // until a caller assigns another.
            this.DesignTime = DateTime.Now;
        }

        public string InitialVersion
        {
            get { return initialVersion; }
            set { initialVersion = value; }

        }

        public string CurrentVersion
        {
            get { return currentVersion; }
            set { currentVersion = value; }
        }


        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        public String Location
        {
            get { return location; }
            set { location = value; }
        }

        public DateTime DesignTime
        {
            get { return designTime; }
            set { designTime = value; }
        }

        public String ContractNo
        {
            get { return contractNo; }
            set { contractNo = value; }
        }

        public String Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        public FrequenceType Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }
    }

    /// <summary>
    /// The contact strings report changes through UpdateProperty. index is a plain auto-property
    /// and IsLastTime assigns its field directly, so neither goes through UpdateProperty.
    /// </summary>
    [Serializable]
    public class CustomerInfo : BaseViewModel
    {
        public int index { get; set; }
        private string customerName;
        private string customerJob;
        private string customerCompany;
        private string customerAddress;
        private string customerPhone;
        private string customerFax;
        private bool isLastTime;

        public string CustomerName
        {
            get { return this.customerName; }
            set { UpdateProperty(ref customerName, value, "CustomerName"); }
        }

        public string CustomerJob
        {
            get { return this.customerJob; }
            set { UpdateProperty(ref customerJob, value, "CustomerJob"); }
        }

        public string CustomerCompany
        {
            get { return this.customerCompany; }
            set { UpdateProperty(ref customerCompany, value, "CustomerCompany"); }
        }

        public string CustomerAddress
        {
            get { return this.customerAddress; }
            set { UpdateProperty(ref customerAddress, value, "CustomerAddress"); }
        }

        public string CustomerPhone
        {
            get { return this.customerPhone; }
            set { UpdateProperty(ref customerPhone, value, "CustomerPhone"); }
        }

        public string CustomerFax
        {
            get { return this.customerFax; }
            set { UpdateProperty(ref customerFax, value, "CustomerFax"); }
        }

        public bool IsLastTime
        {
            get { return this.isLastTime; }
            set { this.isLastTime = value; }
        }
    }

    /// <summary>
    /// Same shape as CustomerInfo but without an index. The six contact strings go through
    /// UpdateProperty; IsLastTime does not.
    /// </summary>
    [Serializable]
    public class DesignerInfo : BaseViewModel
    {
        private string designerName;
        private string designerJob;
        private string designerCompany;
        private string designerAddress;
        private string designerPhone;
        private string designerFax;
        private bool isLastTime;

        public string DesignerName
        {
            get { return this.designerName; }
            set { UpdateProperty(ref designerName, value, "DesignerName"); }
        }
      
        public string DesignerJob
        {
            get { return this.designerJob; }
            set { UpdateProperty(ref designerJob, value, "DesignerJob"); }
        }

        public string DesignerCompany
        {
            get { return this.designerCompany; }
            set { UpdateProperty(ref designerCompany, value, "DesignerCompany"); }
        }

        public string DesignerAddress
        {
            get { return this.designerAddress; }
            set { UpdateProperty(ref designerAddress, value, "DesignerAddress"); }
        }

        public string DesignerPhone
        {
            get { return this.designerPhone; }
            set { UpdateProperty(ref designerPhone, value, "DesignerPhone"); }
        }

        public string DesignerFax
        {
            get { return this.designerFax; }
            set { UpdateProperty(ref designerFax, value, "DesignerFax"); }
        }

        public bool IsLastTime
        {
            get { return this.isLastTime; }
            set { this.isLastTime = value; }
        }
    }

    [Serializable]
    public class UserInfo
    {
        public UserInfo()
        {
            // UserName and Password start as empty strings, so they are non-null from
            // construction. RePassword and UserGuid start null, and Area and Language start at
            // zero.
            UserName = "";
            Password = "";
        }
        public int Area { get; set; }
        public int Language { get; set; }
        public String UserName { get; set; }
        public string Password { get; set; }
        public string RePassword { get; set; }
        public bool IsChecked { get; set; }
        public String UserGuid { get; set; }
    }
    // 面板类型
    [Serializable]
    public class ControllerSeries : BaseViewModel
    {               
        // 面板机型

        private string m_strModel;
        /// <summary>
        /// Each of the four properties stores into its m_ field and reports through UpdateProperty
        /// under its own name.
        /// </summary>
        public string StrModel
        {
            get { return m_strModel; }
            set { UpdateProperty(ref m_strModel, value, "StrModel"); }
        }
        // 面板客用机型
        private string m_strModelCustomer;
        public string StrModelCustomer
        {
            get { return m_strModelCustomer; }
            set { UpdateProperty(ref m_strModelCustomer, value, "StrModelCustomer"); }
        }
        private string m_strImgName;
        public string StrImgName
        {
            get { return m_strImgName; }
            set { UpdateProperty(ref m_strImgName, value, "StrImgName"); }
        }

        private bool m_bDefault;
        /// <summary>
        /// Nothing in this class limits how many series can have BDefault set; each instance keeps
        /// its own flag.
        /// </summary>
        public bool BDefault
        {
            get { return m_bDefault; }
            set { UpdateProperty(ref m_bDefault, value, "BDefault"); }
        }
    }
}
