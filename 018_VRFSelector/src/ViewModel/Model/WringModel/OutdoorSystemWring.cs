/*
 * Holds the wiring data for one outdoor system: its outdoor units, indoor units, mode converters,
 * groups and generator units, plus the cable length. InitIDUControllerType first merges the indoor
 * units held by mode converters into IduCollection. It then lists the controller types present and
 * picks the first. After that it fills SelectIduConllection with units of that type that have no
 * multi-control controller. WringLength, WringTotallLength and CustomWringTotallLength together
 * keep the computed length and the length shown to the user in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFSelector.Common;
using VRFCommon;
using VRFCommon.Units;
using System.Linq;

namespace VRFSelector.ViewModel.Model.WringModel
{
    [Serializable]
    public class OutdoorSystemWring : BaseViewModel
    {
        /// <summary>
        /// Computed total length; WringLength copies it into its CalcValue on each read.
        /// </summary>
        private double wringTotallLength;
        /// <summary>
        /// Length shown or typed by the user; it follows the computed total only while
        /// IsCustomLength is false.
        /// </summary>
        private double customwringTotallLength;
        private Length wringLength;

        private bool isCustomLength;

        public OutdoorSystemWring()
        {
            OduCollection = new ObservableCollection<OutdoorUnits>();
            IduCollection = new ObservableCollection<IndoorUnits>();
            ModeConvertersCollection = new List<ModeConverter>();

            lstGroup = new ObservableCollection<Group>();

            GeneratorUnistCollection = new List<GeneratorUnits>();
            // The unit text is read once from the preferences at construction and is not refreshed
            // later.
            LengthUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.LengthUnitStr;
        }

        public SelectorType m_SelectorType
        {
            get { return _selectorType; }
            set { UpdateProperty(ref _selectorType, value, nameof(m_SelectorType)); }
        }
        private SelectorType _selectorType;

        private ObservableCollection<IndoorUnits> selectIduConllection = new ObservableCollection<IndoorUnits>();
        public ObservableCollection<IndoorUnits> SelectIduConllection
        {
            get { return selectIduConllection; }
            set { this.UpdateProperty(ref selectIduConllection, value, nameof(SelectIduConllection)); }
        }

        private IDUControllerType selectIDUControllerType;
        public IDUControllerType SelectIDUControllerType
        {
            get { return selectIDUControllerType; }
            set { this.UpdateProperty(ref selectIDUControllerType, value, nameof(SelectIDUControllerType)); }
        }

        public ObservableCollection<IDUControllerType> IDUControllerTypeList { get; set; }

        public bool IsCustomLength
        {
            get { return isCustomLength; }
            set { UpdateProperty(ref isCustomLength, value, nameof(IsCustomLength)); }
        }

        public Length WringLength
        {
            get
            {
                // Syncing on read means callers always get the current total, even if the Length
                // object was replaced.
                wringLength.CalcValue = wringTotallLength;
                return wringLength;
            }
            set
            {
                UpdateProperty(ref wringLength, value, nameof(WringLength));
            }
        }
        public string LengthUnit { get; set; }

        public string SystemName { get; set; }
        public VRFModel.Enum.FuncType SystemType { get; set; }

        public Guid Id { get; set; }

        public double CustomWringTotallLength
        {
            get { return customwringTotallLength; }
            set { UpdateProperty(ref customwringTotallLength, value, nameof(CustomWringTotallLength)); }
        }
        public double WringTotallLength
        {
            get
            {
                return wringTotallLength;
            }
            set
            {
                // A negative total is stored as 0, so -5 becomes 0.
                if (value < 0)
                {
                    value = 0;
                }
                UpdateProperty(ref wringTotallLength, value, nameof(WringTotallLength));
                // While the length is not custom, the UI value is taken from the Length after its
                // CalcValue is set, so the custom field keeps mirroring the computed one.
                if (!IsCustomLength)
                {
                    wringLength.CalcValue = wringTotallLength;
                    CustomWringTotallLength = wringLength.UIValue;
                }
            }
        }
        public string GlobalController { get; set; }
        public CentralizedCtrlModel LocalCentralController { get; set; }
        public CentralizedCtrlModel LocalGateway { get; set; }
        public ObservableCollection<OutdoorUnits> OduCollection { get; set; }
        public ObservableCollection<IndoorUnits> IduCollection { get; set; }

        public List<ModeConverter> ModeConvertersCollection { get; set; }

        public ObservableCollection<Group> lstGroup;

        public List<GeneratorUnits> GeneratorUnistCollection { get; set; }
        public void InitIDUControllerType()
        {
            if (ModeConvertersCollection.Count > 0)
            {
                foreach (ModeConverter item in ModeConvertersCollection)
                {
                    // Each converter's ContainIndoors entries carry lists of indoor units. The
                    // Contains check keeps a unit shared by several converters from being added
                    // twice.
                    foreach (var iduitem in item.ContainIndoors)
                    {
                        foreach (var controlitem in iduitem.Value)
                        {
                            if (!IduCollection.Contains(controlitem))
                            {
                                IduCollection.Add(controlitem);
                            }
                        }
                    }
                }
            }
            // Cleared before the type check, so with no indoor units the selection ends empty and
            // IDUControllerTypeList keeps its earlier value.
            SelectIduConllection.Clear();
            if (IduCollection.Count > 0)
            {
                IDUControllerTypeList = GetIDUControllerType();
                // IduCollection.Count > 0 alone does not make the list non-empty: if every unit is
                // XRZ, the list is empty and nothing is selected.
                if (IDUControllerTypeList.Count == 0)
                {
                    return;
                }
                SelectIDUControllerType = IDUControllerTypeList[0];
                // Units are matched by the enum name of their controller type against the selected
                // entry's Name.
                var lstWringIdu = IduCollection.Where(p => p.IDUControllerType.ToString() == SelectIDUControllerType.Name).ToList();
                foreach (var item in lstWringIdu)
                {
                    // Units that already have a multi-control controller are left out of the
                    // selection.
                    if (item.ControllerCollection.FirstOrDefault(it => it.m_IsMultiControl) == null && (!SelectIduConllection.Contains(item)))
                    {
                        SelectIduConllection.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the IDUControllerTypeEnum names in the order EnumToList gives, skipping XRZ. A
        /// type is added only when at least one unit in IduCollection has it, with its display name
        /// looked up by the enum name. So the first entry is the first type present in that order.
        /// </summary>
        private ObservableCollection<IDUControllerType> GetIDUControllerType()
        {
            ObservableCollection<IDUControllerType> lst = new ObservableCollection<IDUControllerType>();
            var list = EnumHelper.EnumToList<IDUControllerTypeEnum>();
            foreach (var item in list)
            {
                if (item == IDUControllerTypeEnum.XRZ.ToString())
                {
                    continue;
                }
                var iduList = from p in IduCollection
                              where p.IDUControllerType.ToString() == item
                              select p;
                if (iduList.Count() > 0)
                {
                    var value = new IDUControllerType();
                    value.Name = item;
                    value.NameLang = LanguageHelper.GetControlLanguage(item);
                    lst.Add(value);
                }
            }
            return lst;
        }
    }

    /// <summary>
    /// Name holds the enum name used for matching units; NameLang holds its localized display text.
    /// </summary>
    [Serializable]
    public class IDUControllerType
    {
        public string Name { get; set; }
        public string NameLang { get; set; }
    }
}
