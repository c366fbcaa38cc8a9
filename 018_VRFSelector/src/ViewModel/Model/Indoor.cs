/*
 * Holds the editable data for indoor units as bindable view-model objects. Indoor describes one
 * unit with its design temperatures, loads, selected series and refrigerant choices, and two
 * design-condition classes carry cooling and heating temperatures that an Indoor clones along with
 * itself. Each property setter hands its backing field, the new value and the property's name
 * string to the inherited UpdateProperty. Validation goes through IDataErrorInfo: the indexer
 * passes the queried name to ValidateProperty together with a private metadata class whose
 * attributes hold the limits. IndoorUnits is a separate record that keeps controller and
 * safety-alarm lists and flattens the controllers into one text field.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VRFCommon;
using VRFModel.Enum;
using VRFProject.IndoorUnit;
using VRFSelector.Model;
using VRFSelector.View.ValidationClass;

namespace VRFSelector.ViewModel.Model
{
	/// <summary>
	/// One indoor unit as edited on screen; it derives from BaseViewModel for UpdateProperty and
	/// ValidateProperty and implements IDataErrorInfo, so a binding can ask for the error text of
	/// each property by name.
	/// </summary>
	[Serializable]
	public class Indoor:BaseViewModel,IDataErrorInfo
	{
		/// <summary>
		/// Plain auto-property with no change notice of its own; the constructor gives each
		/// instance a new PreferenceUnits and CloneObject does not copy it, so a clone keeps its
		/// own fresh one.
		/// </summary>
		public PreferenceUnits CurrentUnit { get; set; }

		/// <summary>
		/// Sets defaults in an order that matters: IduSeries is assigned first, so its setter
		/// already copies m_IsSupportEXV from the new BaseIDUSeries. IndoorModel and RoomContext
		/// get fresh objects and Id a new Guid, but CoolingDesignCondition and
		/// HeatingDesignCondition stay null until a caller sets them.
		/// </summary>
		public Indoor()
		{
            IduSeries = new BaseIDUSeries();
			IndoorModel = new IndoorInfo();
			Id = Guid.NewGuid();
			
			// The handler body is empty, so this subscription changes no value when a property is
			// set.
			this.PropertyChanged += Indoor_PropertyChanged;

			CurrentUnit = new PreferenceUnits();

			// Starts at 1 rather than the int default 0; CloneObject copies whatever value it
			// holds at the time.
			AhuType = 1;
			RoomContext = new RoomContext();
		}

		private void Indoor_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}


        public string aa
        {
            get
            {
                return "AA";
            }
        }

        private int _ahuType;
        public int AhuType
        {
            get { return _ahuType; }
            // Every setter in these classes follows this shape, passing the property name as a
            // plain string, so that string has to be kept in step with the property name when
            // renaming.
            set { UpdateProperty<int>(ref _ahuType, value, "AhuType"); }
        }

        private bool _IsImport;
        public bool IsImport
        {
            get { return _IsImport; }
            set { UpdateProperty<bool>(ref _IsImport, value, "IsImport"); }
        }

        private int _windLevelind;
        public int WindLevelind
        {
            get { return _windLevelind; }
            set { UpdateProperty<int>(ref _windLevelind, value, "WindLevelind"); }
        }

		/// <summary>
		/// Plain auto-property without change notice; CloneObject copies it, so a clone carries the
		/// same Id as its source rather than a new one.
		/// </summary>
		public Guid Id { get; set; }

		private string name;

		public string Name
		{
			get { return name; }
			set {UpdateProperty<string>(ref name, value, "Name"); }
		}

		private string remark;

		public string Remark
		{
			get { return remark; }
			set { UpdateProperty<string>(ref remark, value, "Remark"); }
		}

		private double dryBulb;

		public double DryBulb
		{
			get { return dryBulb; }
			set { UpdateProperty<double>(ref dryBulb, value, "DryBulb"); }
		}

		private double wetBulb;

		public double WetBulb
		{
			get { return wetBulb; }
			set { UpdateProperty<double>(ref wetBulb, value, "WetBulb"); }
		}

		/// <summary>
		/// Kept as a string while the temperatures around it are doubles; IndoorMetaData still
		/// gives it a numeric range attribute with 30.0 and 100.
		/// </summary>
		private string humidity;

		public string Humidity
		{
			get { return humidity; }
			set { UpdateProperty<string>(ref humidity, value, "Humidity"); }
		}

		private double heatDryBulb;

		public double HeatDryBulb
		{
			get { return heatDryBulb; }
			set { UpdateProperty<double>(ref heatDryBulb, value, "HeatDryBulb"); }
		}

        private bool _IsIncludeGateWay;
        public bool m_IsIncludeGateWay
        {
            get { return _IsIncludeGateWay; }
            set { UpdateProperty<bool>(ref _IsIncludeGateWay, value, "m_IsIncludeGateWay"); }
        }

        private bool _IsSupportEXV;
        /// <summary>
        /// Besides direct assignment, this flag is overwritten from the series whenever a non-null
        /// IduSeries is assigned, so a value set here lasts only until the next series change.
        /// </summary>
        public bool m_IsSupportEXV
        {
            get { return _IsSupportEXV; }
            set { UpdateProperty<bool>(ref _IsSupportEXV, value, "m_IsSupportEXV"); }
        }

        private bool _IsSelectEXV;
        public bool m_IsSelectEXV
        {
            get { return _IsSelectEXV; }
            set { UpdateProperty<bool>(ref _IsSelectEXV, value, "m_IsSelectEXV"); }
        }

        private RefrigerantType _refrigerantSelected;
        public RefrigerantType m_RefrigerantSelected
        {
            get { return _refrigerantSelected; }
            set { UpdateProperty<RefrigerantType>(ref _refrigerantSelected, value, "m_RefrigerantSelected"); }
        }

        /// <summary>
        /// Both design conditions are plain auto-properties and null after construction;
        /// CloneObject calls CloneObject on each, so both must be set before an Indoor is cloned.
        /// </summary>
        public OutdoorCoolingDesignCondition CoolingDesignCondition { get; set; }

		public OutdoorHeatingDesignCondition HeatingDesignCondition { get; set; }

		private BaseIDUSeries iduSeries;

		public BaseIDUSeries IduSeries
		{
			get { return iduSeries; }
			set
            {
                UpdateProperty<BaseIDUSeries>(ref iduSeries, value, "IduSeries");

                // The series is stored first and only then read, so the flag follows the series
                // just assigned, e.g. a series with m_IsSupportEXV true sets this unit's flag to
                // true even if it was false; a null series leaves the flag at its previous value.
                if(iduSeries!=null)             
                    m_IsSupportEXV = iduSeries.m_IsSupportEXV;                
            }
		}

		/// <summary>
		/// Option lists for the selection controls; none of the four collections of this kind is
		/// created by the constructor or copied by CloneObject, so they are null on a new or cloned
		/// Indoor until assigned.
		/// </summary>
		public ObservableCollection<BaseIDUSeries> IndoorSeriesCollection { get; set; }

		private IduType indoorType;

		public IduType IndoorType
		{
			get { return indoorType; }
			set { UpdateProperty<IduType>(ref indoorType, value, "IndoorType"); }
		}

		public ObservableCollection<IduType> IndoorTypeCollection { get; set; }

		private string power;

		public string Power
		{
			get { return power; }
			set { UpdateProperty<string>(ref power, value, "Power"); }
		}

		public ObservableCollection<string> PowerCollection { get; set; }

		private OduType outdoorType;
		/// <summary>
		/// 使用如意配是为了传类型进去
		/// </summary>
		public OduType OutdoorType
		{
			get { return outdoorType; }
			set { UpdateProperty<OduType>(ref outdoorType, value, "OutdoorType"); }
		}

		
		/// <summary>
		/// 如意配时传室内机类型进去
		/// </summary>
		public ObservableCollection<OduType> OutdoorTypeCollection { get; set; }

		private bool isManualSelection;
		/// <summary>
		/// 使用制冷量还是选择的机型计算冷媒
		/// </summary>
		public bool IsManualSelection
		{
			get { return isManualSelection; }
			set { UpdateProperty<bool>(ref isManualSelection, value, "IsManualSelection"); }
		}


		/// <summary>
		/// The setter accepts null, but CloneObject calls IndoorInfo.CloneObject on this value, so
		/// it must be non-null whenever an Indoor is cloned.
		/// </summary>
		private IndoorInfo indoorModel;
		/// <summary>
		/// 制冷量和选机都用该属性
		/// </summary>
		public IndoorInfo IndoorModel
		{
			get { return indoorModel; }
			set { UpdateProperty<IndoorInfo>(ref indoorModel, value, "IndoorModel"); }
		}


		private string modelName;

		public string ModelName
		{
			get { return modelName; }
			set { UpdateProperty<string>(ref modelName, value, "ModelName"); }
		}

		private double cooling;
		/// <summary>
		/// 冷量
		/// </summary>
		public double Cooling
		{
			get { return cooling; }
			set { UpdateProperty<double>(ref cooling, value, "Cooling"); }
		}

		private double sensible;
		/// <summary>
		/// 负荷——显热
		/// </summary>
		public double Sensible
		{
			get { return sensible; }
			set { UpdateProperty<double>(ref sensible, value, "Sensible"); }
		}

		private double heating;
		/// <summary>
		/// 热量
		/// </summary>
		public double Heating
		{
			get { return heating; }
			set { UpdateProperty<double>(ref heating, value, "Heating"); }
		}

		private double staticPressure;
		/// <summary>
		/// 外静压
		/// </summary>
		public double StaticPressure
		{
			get { return staticPressure; }
			set { UpdateProperty<double>(ref staticPressure, value, "StaticPressure"); }
		}

		private double freshAir;
		/// <summary>
		/// 新风量
		/// </summary>
		public double FreshAir
		{
			get { return freshAir; }
			set { UpdateProperty<double>(ref freshAir, value, "FreshAir"); }
		}


		private double dropFromOdu;
		/// <summary>
		/// 室内机与外机的落差
		/// </summary>
		public double DropFromOdu
		{
			get { return dropFromOdu; }
			set { UpdateProperty<double>(ref dropFromOdu, value, "DropFromOdu"); }
		}


		private DropFromIdu isAboveOdu;

		/// <summary>
		/// 是否在外机上方
		/// </summary>
		public DropFromIdu IsAboveOdu
		{
			get { return isAboveOdu; }
			set { UpdateProperty<DropFromIdu>(ref isAboveOdu, value, "IsAboveOdu"); }
		}

		private bool sensibleIsVisible;

		public bool SensibleIsVisible
		{
			get { return sensibleIsVisible; }
			set { UpdateProperty<bool>(ref sensibleIsVisible, value, "SensibleIsVisible"); }
		}



        /// <summary>
        /// Builds a new Indoor through the constructor and copies values across through the
        /// setters, so each copy also passes through UpdateProperty. Numbers, flags, enums and
        /// strings are copied directly; IndoorModel, both design conditions and RoomContext are
        /// replaced by the results of their own CloneObject, while IduSeries is assigned as the
        /// same reference the source holds. All four cloned members must be non-null, or a
        /// NullReferenceException is thrown partway through.
        /// </summary>
        public Indoor CloneObject()
        {
            Indoor result = new Indoor();

            // Overwrites the Guid the constructor just generated, so source and clone carry the
            // same Id.
            result.Id = this.Id;
            result.Name = this.Name;
            result.Remark = this.Remark;
            result.DryBulb = this.DryBulb;
            result.WetBulb = this.WetBulb;
            result.Humidity = this.Humidity;
            result.HeatDryBulb = this.HeatDryBulb;
            result.IsManualSelection = this.IsManualSelection;
            result.IndoorModel = this.IndoorModel.CloneObject();
            result.ModelName = this.ModelName;
            result.Cooling = this.Cooling;
            result.Sensible = this.Sensible;
            result.Heating = this.Heating;
            result.StaticPressure = this.StaticPressure;
            result.FreshAir = this.FreshAir;
            result.DropFromOdu = this.DropFromOdu;
            result.IsAboveOdu = this.IsAboveOdu;
            result.m_IsSelectEXV = this.m_IsSelectEXV;
            result.m_RefrigerantSelected = this.m_RefrigerantSelected;
            result.SensibleIsVisible = this.SensibleIsVisible;
            result.AhuType = this.AhuType;
            result.IsImport = this.IsImport;
            result.WindLevelind = this.WindLevelind;
            result.OutdoorType = this.OutdoorType;
            result.Power = this.Power;
            result.IndoorType = this.IndoorType;
            // Assigning the series through its setter is what sets the clone's m_IsSupportEXV,
            // which is not copied on its own; with a null source series the clone keeps the flag
            // taken from the constructor's new BaseIDUSeries.
            result.IduSeries = this.IduSeries;
            result.CoolingDesignCondition = this.CoolingDesignCondition.CloneObject();
            result.HeatingDesignCondition = this.HeatingDesignCondition.CloneObject();
            result.m_IsIncludeGateWay = this.m_IsIncludeGateWay;
            // Like the design conditions, RoomContext is cloned rather than shared, so edits to
            // the clone's room data do not reach the source.
            result.RoomContext = this.RoomContext.CloneObject();
            return result;
        }


		private RoomContext roomContext;

		public RoomContext RoomContext
		{
			get
			{
				return roomContext;
			}

			set
			{
				UpdateProperty<RoomContext>(ref roomContext, value, "RoomContext");
			}
		}

        /// <summary>
        /// Mirrors Indoor's properties by name so that the attributes on each one give the rule for
        /// the same-named Indoor property; the class is passed to ValidateProperty only as a type
        /// argument.
        /// </summary>
        private class IndoorMetaData
        {
            /// <summary>
            /// Each attribute is given two numbers, the first below the second (16.0 and 45 for
            /// DryBulb, -7.0 and 30 for HeatDryBulb), plus an ErrorMessage string; how they are
            /// applied is decided by the attribute class.
            /// </summary>
            [Length(1, 20, ErrorMessage = "ErrorMessage003")]
            public string Name { get; set; }
            [Length(0, 100, ErrorMessage = "ErrorMessage003")]
            public string Remark { get; set; }
            [TemperatureRange(16.0, 45, ErrorMessage = "ErrorMessage001")]
            public double DryBulb { get; set; }
            [TemperatureRange(0.0, 99, ErrorMessage = "ErrorMessage001")]
            public double WetBulb { get; set; }
            [NumberRange(30.0, 100, ErrorMessage = "ErrorMessage002")]
            public string Humidity { get; set; }
            [TemperatureRange(-7.0, 30, ErrorMessage = "ErrorMessage001")]
            public double HeatDryBulb { get; set; }
            [EnergyRange(0, 400, ErrorMessage = "ErrorMessage001")]
            public string Cooling { get; set; }
            [EnergyRange(0, 400, ErrorMessage = "ErrorMessage001")]
            public double Sensible { get; set; }
            [EnergyRange(0, 400, ErrorMessage = "ErrorMessage001")]
            public double Heating { get; set; }
            [PressureRange(0, 500, ErrorMessage = "ErrorMessage001")]
            public double StaticPressure { get; set; }
            [WindRange(0.0, 5000, ErrorMessage = "ErrorMessage001")]
            public double FreshAir { get; set; }
            [LengthRangeValidtion(0, 110, ErrorMessage = "ErrorMessage001")]
            public double DropFromOdu { get; set; }

        }
        /// <summary>
        /// Returns null, so no error is reported for the object as a whole and all error text comes
        /// from the indexer per property.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// A binding that validates through IDataErrorInfo calls this with a property name, which
        /// goes unchanged to ValidateProperty, so a rule is found only by matching that name
        /// against IndoorMetaData.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return this.ValidateProperty<IndoorMetaData>(columnName);
            }
        }
    }


    /// <summary>
    /// Cooling design temperatures attached to an Indoor; it uses the same setter and validation
    /// pattern, and its CloneObject copies every value field into a new instance.
    /// </summary>
    [Serializable]
    public class OutdoorCoolingDesignCondition : BaseViewModel,IDataErrorInfo
    {
        /// <summary>
        /// Its properties carry no attributes, and IndoorWebBulb is not listed in it.
        /// </summary>
        private class OutdoorCoolMetaData
        {
            public double IndoorDryBulb { get; set; }

            public double OutdoorDryBulb { get; set; }

            public double IndoorHumidity { get; set; }
        }

        public string Error
        {
            get
            {
                return null;
            }
        }

        public string this[string columnName]
        {
            get
            {
                return this.ValidateProperty<OutdoorCoolMetaData>(columnName);
            }
        }

        private double indoorDryBulb;

        public double IndoorDryBulb
        {
            get { return indoorDryBulb; }
            set { UpdateProperty<double>(ref indoorDryBulb, value, "IndoorDryBulb"); }
        }

        private double indoorWebBulb;

        public double IndoorWebBulb
        {
            get { return indoorWebBulb; }
            set { UpdateProperty<double>(ref indoorWebBulb, value, "IndoorWebBulb"); }
        }

        private double indoorHumidity;

        public double IndoorHumidity
        {
            get { return indoorHumidity; }
            set { UpdateProperty<double>(ref indoorHumidity, value, "IndoorHumidity"); }
        }

        private double outdoorDryBulb;

        public double OutdoorDryBulb
        {
            get { return outdoorDryBulb; }
            set { UpdateProperty<double>(ref outdoorDryBulb, value, "OutdoorDryBulb"); }
        }

        public OutdoorCoolingDesignCondition CloneObject()
        {
            OutdoorCoolingDesignCondition result = new OutdoorCoolingDesignCondition();
            result.IndoorDryBulb = this.IndoorDryBulb;
            result.IndoorWebBulb = this.IndoorWebBulb;
            result.IndoorHumidity = this.IndoorHumidity;
            result.OutdoorDryBulb = this.OutdoorDryBulb;
            return result;
        }

    }

    /// <summary>
    /// Heating design temperatures attached to an Indoor; its metadata class carries no attributes
    /// and does not list OutdoorDryBulb.
    /// </summary>
    [Serializable]
    public class OutdoorHeatingDesignCondition : BaseViewModel,IDataErrorInfo
    {
        private class OutdoorHeatMetaData
        {
            public double IndoorDryBulb { get; set; }

            public double OutdoorWebBulb { get; set; }

            public double OutdoorHumidity { get; set; }
        }
        public string Error
        {
            get
            {
                return null;
            }
        }

        public string this[string columnName]
        {
            get
            {
                return this.ValidateProperty<OutdoorHeatMetaData>(columnName);
            }
        }

        private double indoorDryBulb;

        public double IndoorDryBulb
        {
            get { return indoorDryBulb; }
            set { UpdateProperty<double>(ref indoorDryBulb, value, "IndoorDryBulb"); }
        }

        private double outdoorDryBulb;

        public double OutdoorDryBulb
        {
            get { return outdoorDryBulb; }
            set { UpdateProperty<double>(ref outdoorDryBulb, value, "OutdoorDryBulb"); }
        }

        private double outdoorWebBulb;

        public double OutdoorWebBulb
        {
            get { return outdoorWebBulb; }
            set { UpdateProperty<double>(ref outdoorWebBulb, value, "OutdoorWebBulb"); }
        }

        private double outdoorHumidity;

        public double OutdoorHumidity
        {
            get { return outdoorHumidity; }
            set { UpdateProperty<double>(ref outdoorHumidity, value, "OutdoorHumidity"); }
        }

        /// <summary>
        /// Copies all four doubles through the setters into a fresh instance, so source and clone
        /// share no references.
        /// </summary>
        public OutdoorHeatingDesignCondition CloneObject()
        {
            OutdoorHeatingDesignCondition result = new OutdoorHeatingDesignCondition();
            result.IndoorDryBulb = this.IndoorDryBulb;
            result.OutdoorDryBulb = this.OutdoorDryBulb;
            result.OutdoorWebBulb = this.OutdoorWebBulb;
            result.OutdoorHumidity = this.OutdoorHumidity;
            return result;
        }
    }

    /// <summary>
    /// One indoor unit entry carrying lists of ControllerWring and SafetyAlarmsWring items plus
    /// text fields for display; unlike Indoor it does not implement IDataErrorInfo.
    /// </summary>
    [Serializable]
    public class IndoorUnits : BaseViewModel
    {
        private ObservableCollection<VRFSelector.ViewModel.Model.WringModel.ControllerWring> controllerCollection;

        private ObservableCollection<VRFSelector.ViewModel.Model.WringModel.SafetyAlarmsWring> safetyAlarmsCollection;

        public ObservableCollection<VRFSelector.ViewModel.Model.WringModel.ControllerWring> ControllerCollection
        {
            get { return controllerCollection; }
            set { UpdateProperty<ObservableCollection<VRFSelector.ViewModel.Model.WringModel.ControllerWring>>(ref controllerCollection, value, "ControllerCollection"); }
        }

        public ObservableCollection<VRFSelector.ViewModel.Model.WringModel.SafetyAlarmsWring> SafetyAlarmsCollection
        {
            get { return safetyAlarmsCollection; }
            set { UpdateProperty<ObservableCollection<VRFSelector.ViewModel.Model.WringModel.SafetyAlarmsWring>>(ref safetyAlarmsCollection, value, "SafetyAlarmsCollection"); }
        }

        /// <summary>
        /// Only ControllerCollection is created; SafetyAlarmsCollection stays null until assigned,
        /// and ControllerList relies on ControllerCollection being non-null.
        /// </summary>
        public IndoorUnits()
        {
            ControllerCollection = new ObservableCollection<VRFSelector.ViewModel.Model.WringModel.ControllerWring>();
        }
        private Guid id;

        public Guid ID
        {
            get { return id; }
            set { UpdateProperty<Guid>(ref id, value, "ID"); }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { UpdateProperty<string>(ref name, value, "Name"); }
        }

        private string controllerGroup;

        public string ControllerGroup
        {
            get { return controllerGroup; }
            set { UpdateProperty<string>(ref controllerGroup, value, "ControllerGroup"); }
        }

        private string safetyAlarmsGroup;

        public string SafetyAlarmsGroup
        {
            get { return safetyAlarmsGroup; }
            set { UpdateProperty<string>(ref safetyAlarmsGroup, value, "SafetyAlarmsGroup"); }
        }

        private string model;

        public string Model
        {
            get { return model; }
            set { UpdateProperty<string>(ref model, value, "Model"); }
        }

        private string electricSource;

        public string ElectricSource
        {
            get { return electricSource; }
            set { UpdateProperty<string>(ref electricSource, value, "ElectricSource"); }
        }

        private string image;

        public string Image
        {
            get { return image; }
            set { UpdateProperty<string>(ref image, value, "Image"); }
        }

        private string electric;

        public string Electric
        {
            get { return electric; }
            set { UpdateProperty<string>(ref electric, value, "Electric"); }
        }

        private string line;

        public string Line
        {
            get { return line; }
            set { UpdateProperty<string>(ref line, value, "Line"); }
        }

        private string h1h2;

        public string H1h2
        {
            get { return h1h2; }
            set { UpdateProperty<string>(ref h1h2, value, "H1h2"); }
        }

        private string d1d2;

        public string D1d2
        {
            get { return d1d2; }
            set { UpdateProperty<string>(ref d1d2, value, "D1d2"); }
        }

        /// <summary>
        /// Built on each read from Name and Model with one space between, e.g. Name "IDU-1" and
        /// Model "M36" give "IDU-1 M36"; string.Format turns a null part into an empty string, so a
        /// null Name gives " M36".
        /// </summary>
        public string GroupName
        {
            get { return string.Format("{0} {1}", Name, Model); }
        }

        /// <summary>
        /// 节点类型
        /// </summary>
        public IDUType IDUType
        {
            get { return iduType; }
            set { UpdateProperty<IDUType>(ref iduType, value, "IDUType"); }
        }

        private IDUType iduType;
        /// <summary>
        /// 页面上是否选择
        /// </summary>
        public bool IsCheck
        {
            get { return isCheck; }
            set { UpdateProperty<bool>(ref isCheck, value, "IsCheck"); }
        }

        private bool isCheck;

        string controllerList;

        /// <summary>
        /// The getter rebuilds the text from ControllerCollection on every read, wrapping each
        /// item's m_ModelCustomer in brackets: controllers A and B give "[A][B]", an empty
        /// collection gives "". A value passed to the setter is therefore replaced at the next
        /// read, and reading throws if ControllerCollection has been set to null.
        /// </summary>
        public string ControllerList
        {
            get
            {
                controllerList = "";
                foreach (VRFSelector.ViewModel.Model.WringModel.ControllerWring item in ControllerCollection)
                {
                    controllerList += "[" + item.m_ModelCustomer + "]";
                }
                return controllerList;
            }
            set { UpdateProperty<string>(ref controllerList, value, "ControllerList"); }
        }

        private IDUControllerTypeEnum iduControllerType;

        public IDUControllerTypeEnum IDUControllerType
        {
            get { return iduControllerType; }
            set { UpdateProperty<IDUControllerTypeEnum>(ref iduControllerType, value, "IDUControllerType"); }
        }

        private VRFCommon.SelectorType _selectorType;

        public VRFCommon.SelectorType m_SelectorType
        {
            get { return _selectorType; }
            set { UpdateProperty<VRFCommon.SelectorType>(ref _selectorType, value, "m_SelectorType"); }
        }
    }
}
