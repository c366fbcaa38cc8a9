/*
 * Edits user preferences on a working copy. The constructor builds a Preference either from
 * Preference.ini, the first time, or from the settings of the active
 * PageConst.PreferenceUnitsModel, and the many bool and double properties bind window controls
 * straight onto that copy. SavePreference writes the language, the ini sections and the report
 * chapter check states back. Pipe-diameter availability is kept in two lists, a copy of the
 * project's states and the database states, with m_IsEnabled derived from neighbouring entries.
 * Get reads the chapter tree from disk for report output and falls back to a fixed key list when
 * no settings file exists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FileUtility;
using VRFCommon.Helper;
using VRFCommon.Units.Enum;
using VRFCommon.Views;
using VRFCommon;
using VRFModel.Common;
using VRFDataBase;
using VRFModel.Piping;
using VRFProject;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.ReportModel;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 偏好设置：单位、视图、价格、计算设置，登录信息（语言），项目与数据库的配管管径可用状态
    /// </summary>
    public class VmPreference : BaseViewModel
    {
        private Preference preferenceInfo;
        private ObservableCollection<PipingDiaState> pipingDiaList = new ObservableCollection<PipingDiaState>();
        private ObservableCollection<PipingDiaState> pipingDiaDBList = new ObservableCollection<PipingDiaState>();
        private bool cancelAuthorize;

        /// <summary>
        /// 以当前生效的设置的副本为起点（首次时为 Preference.ini 中保存的设置），确定后才生效
        /// </summary>
        public VmPreference()
        {
            // Null the first time preferences are opened; afterwards this is the model whose
            // settings are in effect.
            VmPreference current = PageConst.PreferenceUnitsModel;
            IniHelper ini = new IniHelper(AppDataPathHelper.GetUserConfigFilePath("Preference.ini"));
            // Sections turns the current settings, or defaults, into text dictionaries.
            // IniReadDictionary is applied to them only when no current model exists, so later
            // opens start from the live settings rather than from the file.
            Dictionary<string, Dictionary<string, string>> sections = Sections(ini, current != null ? current.PreferenceInfo : new Preference());
            if (current == null) ini.IniReadDictionary(sections);
            // DicToObject rebuilds new objects from the text, so edits made in the window go to
            // this copy and not to the live Preference objects.
            preferenceInfo = new Preference
            {
                Units = ini.DicToObject<PreferenceUnits>(sections["Units"]),
                Views = ini.DicToObject<PreferenceView>(sections["Views"]),
                Prices = ini.DicToObject<PreferencePrices>(sections["Prices"]),
                m_CalcSetting = ini.DicToObject<CalcSetting>(sections["CalcSetting"]),
                LanguageStr = current != null ? current.PreferenceInfo.LanguageStr : null
            };
            if (current != null)
            {
                // Sections keeps only properties convertible from string, so these two options are
                // copied directly from the live settings. On first open they keep whatever
                // DicToObject produced.
                preferenceInfo.m_CalcSetting.m_IdrModifyFactorOption = current.PreferenceInfo.m_CalcSetting.m_IdrModifyFactorOption;
                preferenceInfo.m_CalcSetting.m_OdrModifyFactorOption = current.PreferenceInfo.m_CalcSetting.m_OdrModifyFactorOption;
            }
            // Reusing the current login object means SavePreference updates the same user info the
            // rest of the program holds.
            vmLogin = current != null ? current.vmLogin : new VmLogin();
            Chapters = ReadChapters();
            InitPipingDiaList();
        }

        /// <summary>
        /// Preference.ini 的各节：单位、显示、价格、计算设置中能以文本读回的值（CAD版本列表与修正选项不在其中）
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> Sections(IniHelper ini, Preference info)
        {
            Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();
            // The section names are both the ini section keys and the keys the constructor looks
            // up.
            foreach (var part in new Dictionary<string, object> { { "Units", info.Units }, { "Views", info.Views }, { "Prices", info.Prices }, { "CalcSetting", info.m_CalcSetting } })
            {
                // A value is kept only when its property's type has a TypeConverter that accepts
                // strings; the rest are left out of both writing and rebuilding.
                sections.Add(part.Key, ini.objConverDic(part.Value, false)
                    .Where(item => TypeDescriptor.GetConverter(part.Value.GetType().GetProperty(item.Key).PropertyType).CanConvertFrom(typeof(string)))
                    .ToDictionary(item => item.Key, item => item.Value));
            }
            return sections;
        }

        /// <summary>
        /// 报告章节树（PreferenceSetting.xml 的 SelectTab/Current，元素名为章节键，Name 为语言键，Checked 为是否输出）；没有设置时为空
        /// </summary>
        private static ObservableCollection<NodeXChapter> ReadChapters()
        {
            string chapterPath = AppDataPathHelper.GetUserConfigFilePath("PreferenceSetting.xml");
            // A missing file, SelectTab element or Current element all yield an empty tree.
            XElement current = File.Exists(chapterPath) ? XDocument.Load(chapterPath).Root.Element("SelectTab")?.Element("Current") : null;
            return current != null ? ReadChapters(current, null) : new ObservableCollection<NodeXChapter>();
        }

        private static ObservableCollection<NodeXChapter> ReadChapters(XElement parent, NodeXChapter parentNode)
        {
            ObservableCollection<NodeXChapter> nodes = new ObservableCollection<NodeXChapter>();
            foreach (XElement item in parent.Elements())
            {
                bool isChecked;
                // The element name becomes the chapter key and the Name attribute, or else the
                // element name, is translated for display. A missing or non-boolean Checked
                // attribute gives null.
                NodeXChapter node = new NodeXChapter
                {
                    m_DealText = item.Name.LocalName,
                    Name = LanguageHelper.GetControlLanguage((string)item.Attribute("Name") ?? item.Name.LocalName),
                    Checked = bool.TryParse((string)item.Attribute("Checked"), out isChecked) ? isChecked : (bool?)null
                };
                // Recursion builds the tree depth-first, and Parent is null for top-level
                // chapters.
                node.Nodes = ReadChapters(item, node);
                node.Parent = parentNode;
                nodes.Add(node);
            }
            return nodes;
        }

        private static IEnumerable<NodeXChapter> AllChapters(IEnumerable<NodeXChapter> nodes)
        {
            // Flattens in pre-order, each node followed by its descendants, which is the same
            // order as XElement.Descendants; SavePreference relies on that when it pairs the two.
            return nodes.SelectMany(node => new[] { node }.Concat(AllChapters(node.Nodes)));
        }

        public Preference PreferenceInfo
        {
            get { return preferenceInfo; }
            set { UpdateProperty(ref preferenceInfo, value, "PreferenceInfo"); }
        }

        public VmLogin vmLogin { get; set; }

        /// <summary>
        /// 报告输出的章节（确定时写回 PreferenceSetting.xml）
        /// </summary>
        public ObservableCollection<NodeXChapter> Chapters { get; set; }

        /// <summary>
        /// 取消认可（确定时清除登录账户）
        /// </summary>
        public bool CancelAuthorize
        {
            get { return cancelAuthorize; }
            set { UpdateProperty(ref cancelAuthorize, value, "CancelAuthorize"); }
        }

        #region 窗口绑定：单位（选中时写入 PreferenceInfo.Units）

        /// <summary>
        /// Each pair of radio-button properties maps onto one enum. Setters act only on true, so
        /// the false sent to the other button of the pair changes nothing and the last checked
        /// button wins.
        /// </summary>
        public bool IsSelectedSi { get { return PreferenceInfo.Units.CalcType == CalcType.Metric; } set { if (value) PreferenceInfo.Units.CalcType = CalcType.Metric; } }
        public bool IsSelectedNonSi { get { return PreferenceInfo.Units.CalcType == CalcType.Imperial; } set { if (value) PreferenceInfo.Units.CalcType = CalcType.Imperial; } }
        public bool IsSelectedC { get { return PreferenceInfo.Units.TemperatureUnit == TemperatureUnit.C; } set { if (value) PreferenceInfo.Units.TemperatureUnit = TemperatureUnit.C; } }
        public bool IsSelectedF { get { return PreferenceInfo.Units.TemperatureUnit == TemperatureUnit.F; } set { if (value) PreferenceInfo.Units.TemperatureUnit = TemperatureUnit.F; } }
        public bool IsSelectedM { get { return PreferenceInfo.Units.LengthUnit == LengthUnit.m; } set { if (value) PreferenceInfo.Units.LengthUnit = LengthUnit.m; } }
        public bool IsSelectedFt { get { return PreferenceInfo.Units.LengthUnit == LengthUnit.ft; } set { if (value) PreferenceInfo.Units.LengthUnit = LengthUnit.ft; } }
        public bool IsSelectedKw { get { return PreferenceInfo.Units.PowerUnit == EnergyUnit.kW; } set { if (value) PreferenceInfo.Units.PowerUnit = EnergyUnit.kW; } }
        public bool IsSelectedkBtuh { get { return PreferenceInfo.Units.PowerUnit == EnergyUnit.kBtu; } set { if (value) PreferenceInfo.Units.PowerUnit = EnergyUnit.kBtu; } }
        public bool IsSelectedMM { get { return PreferenceInfo.Units.PipeDimensionUnit == PipeDimensionUnit.Decimal; } set { if (value) PreferenceInfo.Units.PipeDimensionUnit = PipeDimensionUnit.Decimal; } }
        public bool IsSelectedInch { get { return PreferenceInfo.Units.PipeDimensionUnit == PipeDimensionUnit.Fraction; } set { if (value) PreferenceInfo.Units.PipeDimensionUnit = PipeDimensionUnit.Fraction; } }
        public bool IsSelectedKg { get { return PreferenceInfo.Units.WeightUnit == WeightUnit.kg; } set { if (value) PreferenceInfo.Units.WeightUnit = WeightUnit.kg; } }
        public bool IsSelectedLbs { get { return PreferenceInfo.Units.WeightUnit == WeightUnit.Lbs; } set { if (value) PreferenceInfo.Units.WeightUnit = WeightUnit.Lbs; } }
        public bool IsSelectedPa { get { return PreferenceInfo.Units.PressureUnit == PressureUnit.Pa; } set { if (value) PreferenceInfo.Units.PressureUnit = PressureUnit.Pa; } }
        public bool IsSelectedInWg { get { return PreferenceInfo.Units.PressureUnit == PressureUnit.inWG; } set { if (value) PreferenceInfo.Units.PressureUnit = PressureUnit.inWG; } }
        public bool IsSelectedL { get { return PreferenceInfo.Units.VolumeUnit == VolumeUnit.L; } set { if (value) PreferenceInfo.Units.VolumeUnit = VolumeUnit.L; } }
        public bool IsSelectedGal { get { return PreferenceInfo.Units.VolumeUnit == VolumeUnit.gal; } set { if (value) PreferenceInfo.Units.VolumeUnit = VolumeUnit.gal; } }
        public bool IsSelectedM_H { get { return PreferenceInfo.Units.WindVolUnit == WindVolUnit.m3h; } set { if (value) PreferenceInfo.Units.WindVolUnit = WindVolUnit.m3h; } }
        public bool IsSelectedCFM { get { return PreferenceInfo.Units.WindVolUnit == WindVolUnit.CFM; } set { if (value) PreferenceInfo.Units.WindVolUnit = WindVolUnit.CFM; } }
        public bool IsSelectedW_M2 { get { return PreferenceInfo.Units.HeatLoadUnit == HeatLoadUnit.w_m2; } set { if (value) PreferenceInfo.Units.HeatLoadUnit = HeatLoadUnit.w_m2; } }
        public bool IsSelectedBtu_ft2_h { get { return PreferenceInfo.Units.HeatLoadUnit == HeatLoadUnit.Btu_ft2_h; } set { if (value) PreferenceInfo.Units.HeatLoadUnit = HeatLoadUnit.Btu_ft2_h; } }
        public bool IsSelectedW_M3H { get { return PreferenceInfo.Units.WaterFlowUnit == WaterFlowUnit.m3h; } set { if (value) PreferenceInfo.Units.WaterFlowUnit = WaterFlowUnit.m3h; } }
        public bool IsSelectedGal_minute { get { return PreferenceInfo.Units.WaterFlowUnit == WaterFlowUnit.GPM; } set { if (value) PreferenceInfo.Units.WaterFlowUnit = WaterFlowUnit.GPM; } }
        public bool IsSelectedM2 { get { return PreferenceInfo.Units.AreaUnit == AreaUnit.m2; } set { if (value) PreferenceInfo.Units.AreaUnit = AreaUnit.m2; } }
        public bool IsSelectedFt2 { get { return PreferenceInfo.Units.AreaUnit == AreaUnit.ft2; } set { if (value) PreferenceInfo.Units.AreaUnit = AreaUnit.ft2; } }
        #endregion

        #region 窗口绑定：选型（冷媒项显示方式、室内机安全系数）

        /// <summary>
        /// The same radio-button pattern applied to the three display modes of m_DiaSet.
        /// </summary>
        public bool S_REAutoSelect { get { return PreferenceInfo.m_CalcSetting.m_DiaSet == RE_Set.S_RE; } set { if (value) PreferenceInfo.m_CalcSetting.m_DiaSet = RE_Set.S_RE; } }
        public bool NS_REAutoSelect { get { return PreferenceInfo.m_CalcSetting.m_DiaSet == RE_Set.NS_RE; } set { if (value) PreferenceInfo.m_CalcSetting.m_DiaSet = RE_Set.NS_RE; } }
        public bool S_REInfoAutoSelect { get { return PreferenceInfo.m_CalcSetting.m_DiaSet == RE_Set.S_REInfo; } set { if (value) PreferenceInfo.m_CalcSetting.m_DiaSet = RE_Set.S_REInfo; } }
        /// <summary>
        /// Fixed 0 to 1 limits for the three indoor safety factors. gG reads and writes
        /// m_IdrSafeFactor_C, gC writes m_IdrSafeFactor_H, and SHc writes m_IdrSafeFactor_SH.
        /// </summary>
        public double ColdMin { get { return 0; } }
        public double ColdMax { get { return 1; } }
        public double HotMin { get { return 0; } }
        public double HotMax { get { return 1; } }
        public double SHMin { get { return 0; } }
        public double SHMax { get { return 1; } }
        public double gG { get { return PreferenceInfo.m_CalcSetting.m_IdrSafeFactor_C; } set { PreferenceInfo.m_CalcSetting.m_IdrSafeFactor_C = value; } }
        public double gC { get { return PreferenceInfo.m_CalcSetting.m_IdrSafeFactor_H; } set { PreferenceInfo.m_CalcSetting.m_IdrSafeFactor_H = value; } }
        public double SHc { get { return PreferenceInfo.m_CalcSetting.m_IdrSafeFactor_SH; } set { PreferenceInfo.m_CalcSetting.m_IdrSafeFactor_SH = value; } }
        #endregion

        #region 窗口绑定：显示、保存与报告图片（PreferenceInfo.Views）

        public bool IsTotal { get { return PreferenceInfo.Views.CheckAll_IDU; } set { PreferenceInfo.Views.CheckAll_IDU = value; } }
        public bool IsIDUName { get { return PreferenceInfo.Views.IDUName; } set { PreferenceInfo.Views.IDUName = value; } }
        public bool IsIDUModel { get { return PreferenceInfo.Views.IDUModel; } set { PreferenceInfo.Views.IDUModel = value; } }
        public bool IsRatedCoolCap { get { return PreferenceInfo.Views.RatedCoolCap; } set { PreferenceInfo.Views.RatedCoolCap = value; } }
        public bool IsActualCoolCap { get { return PreferenceInfo.Views.ActualCoolCap; } set { PreferenceInfo.Views.ActualCoolCap = value; } }
        public bool IsSenCoolCap { get { return PreferenceInfo.Views.SenCoolCap; } set { PreferenceInfo.Views.SenCoolCap = value; } }
        public bool IsRatedHeatCap { get { return PreferenceInfo.Views.RatedHeatCap; } set { PreferenceInfo.Views.RatedHeatCap = value; } }
        public bool IsAcutalHeatCap { get { return PreferenceInfo.Views.AcutalHeatCap; } set { PreferenceInfo.Views.AcutalHeatCap = value; } }
        public bool IsPipeName { get { return PreferenceInfo.Views.PipeName; } set { PreferenceInfo.Views.PipeName = value; } }
        public bool IsPipeDiameter { get { return PreferenceInfo.Views.PipeDiameter; } set { PreferenceInfo.Views.PipeDiameter = value; } }
        public bool IsPipeLength { get { return PreferenceInfo.Views.PipeLength; } set { PreferenceInfo.Views.PipeLength = value; } }
        public bool IsPipe_90degree { get { return PreferenceInfo.Views.Elbows; } set { PreferenceInfo.Views.Elbows = value; } }
        public bool BackupStatus { get { return PreferenceInfo.Views.BackUp; } set { PreferenceInfo.Views.BackUp = value; } }
        /// <summary>
        /// This is the only pass-through here that raises a change notification, so a path set from
        /// code shows up in the window.
        /// </summary>
        public string SavePath { get { return PreferenceInfo.Views.SavePath; } set { PreferenceInfo.Views.SavePath = value; OnPropertyChanged("SavePath"); } }
        public double TimeSpan { get { return PreferenceInfo.Views.TimeSpan; } set { PreferenceInfo.Views.TimeSpan = value; } }
        /// <summary>
        /// Unchecking selects ImageClarity.Default.
        /// </summary>
        public bool IsSubmittalHD { get { return PreferenceInfo.Views.m_ImageClarity == ImageClarity.HD; } set { PreferenceInfo.Views.m_ImageClarity = value ? ImageClarity.HD : ImageClarity.Default; } }
        #endregion

        /// <summary>
        /// 项目的配管管径（副本，确定时写回项目）
        /// </summary>
        public ObservableCollection<PipingDiaState> PipingDiaList
        {
            get { return pipingDiaList; }
            set { UpdateProperty(ref pipingDiaList, value, "PipingDiaList"); }
        }

        /// <summary>
        /// 数据库的配管管径
        /// </summary>
        public ObservableCollection<PipingDiaState> PipingDiaDBList
        {
            get { return pipingDiaDBList; }
            set { UpdateProperty(ref pipingDiaDBList, value, "PipingDiaDBList"); }
        }

        /// <summary>
        /// 由当前项目与数据库读入管径列表
        /// </summary>
        public void InitPipingDiaList()
        {
            var project = ProjectContainerHelpr.GetInstance().GetCurrProject();
            // Items are copied with Copy, so edits in the window do not reach the project until
            // SavePipingDiaToProj.
            PipingDiaList = new ObservableCollection<PipingDiaState>();
            // A new project gets its states from the database first, as Project.GetAvailablePipingDia does.
            if (project != null && project.m_pipingDiaStates == null) ProjectContainerHelpr.GetInstance().UpdateProjectPipingDiaStates(project);
            if (project != null && project.m_pipingDiaStates != null)
            {
                foreach (var item in project.m_pipingDiaStates)
                    PipingDiaList.Add(item.Copy());
            }
            PipingDiaDBList = new ObservableCollection<PipingDiaState>();
            // Each database thickness record gives its dimension, its metric and imperial display
            // diameters, and availability as the inverse of IsUnAvailable.
            var thicknesses = DBPipingThicknessHelper.GetInstance().GetPipingThicknesses();
            foreach (var thick in thicknesses)
            {
                PipingDiaState state = new PipingDiaState();
                state.m_PipingDim = thick.PipingDim;
                state.m_PipingDiaM = VRFCommon.Units.PipeDimensionCvrt.GetPipingDia(thick.PipingDim, VRFCommon.Units.Enum.CalcType.Metric);
                state.m_PipingDiaI = VRFCommon.Units.PipeDimensionCvrt.GetPipingDia(thick.PipingDim, VRFCommon.Units.Enum.CalcType.Imperial);
                state.m_IsAvailable = !thick.IsUnAvailable;
                PipingDiaDBList.Add(state);
            }
            // Enabled flags are computed only after both lists are complete, because each flag
            // depends on the entries beside it.
            UpdateEnabled(PipingDiaList);
            UpdateEnabled(PipingDiaDBList);
        }

        /// <summary>
        /// 勾选或取消一个管径后设置相邻管径能否再改：不可用的管径的相邻管径必须保持可用
        /// </summary>
        public void SetpPipingDiaInEnable(int index, bool isAvailable, bool isProject)
        {
            var list = isProject ? PipingDiaList : PipingDiaDBList;
            // An out-of-range index is ignored.
            if (index < 0 || index >= list.Count) return;
            // Only the given index is recomputed; its neighbours keep their flags. An entry stays
            // editable only when it is available, its neighbours are available, and it is not the
            // last entry. For example, in A, B, C with B unavailable, A becomes disabled because
            // its next neighbour is unavailable, and C is disabled because it is last.
            list[index].m_IsEnabled = isAvailable && IsNeighbourAvailable(list, index) && index != list.Count - 1;
        }

        private static bool IsNeighbourAvailable(ObservableCollection<PipingDiaState> list, int index)
        {
            // A missing neighbour at either end counts as available.
            bool prev = index == 0 || list[index - 1].m_IsAvailable;
            bool next = index == list.Count - 1 || list[index + 1].m_IsAvailable;
            return prev && next;
        }

        private static void UpdateEnabled(ObservableCollection<PipingDiaState> list)
        {
            // Applies the same rule to every entry. For four available entries the flags come out
            // true, true, true, false.
            for (int i = 0; i < list.Count; i++)
                list[i].m_IsEnabled = list[i].m_IsAvailable && IsNeighbourAvailable(list, i) && i != list.Count - 1;
        }

        public void SavePipingDiaToProj(ObservableCollection<PipingDiaState> pipingDiaStates)
        {
            var project = PageConst.ProjectHelper.GetCurrProject();
            if (project == null) return;
            // The project receives copies, so later edits to the passed list do not reach it; with
            // no current project nothing happens.
            project.m_pipingDiaStates = new ObservableCollection<PipingDiaState>(pipingDiaStates.Select(item => item.Copy()));
        }

        public void SavePipingDiaToDB()
        {
            DBPipingThicknessHelper.GetInstance().UpdatePipingThickness(PipingDiaDBList);
        }

        /// <summary>
        /// 把项目的管径可用状态设为数据库的（保存按钮）
        /// </summary>
        public void UpdateProjectPipingDiaToDatabase()
        {
            foreach (var dbItem in PipingDiaDBList)
            {
                // Entries are matched by m_PipingDim. Database entries with no project counterpart
                // keep their state, and then the whole database list is saved.
                var item = PipingDiaList.FirstOrDefault(m => m.m_PipingDim == dbItem.m_PipingDim);
                if (item != null)
                {
                    dbItem.m_IsAvailable = item.m_IsAvailable;
                    dbItem.m_IsEnabled = item.m_IsEnabled;
                }
            }
            SavePipingDiaToDB();
        }

        /// <summary>
        /// 保存语言（登录设置中按语言列表的序号保存）、Preference.ini 中的偏好设置与报告章节
        /// </summary>
        public void SavePreference(string language)
        {
            PreferenceInfo.LanguageStr = language;
            // The language's position in languageList's keys is saved to the login. An unknown
            // language (-1) skips the login update, though LanguageStr is still set.
            int index = LanguageHelper.languageList.Keys.ToList().IndexOf(language);
            if (vmLogin != null && vmLogin.userInfo != null && index >= 0)
            {
                vmLogin.userInfo.Language = index;
                vmLogin.SaveLastTime();
            }
            IniHelper ini = new IniHelper(AppDataPathHelper.GetUserConfigFilePath("Preference.ini"));
            // Writing uses the same Sections filter as reading, so the file holds only
            // string-convertible values.
            ini.IniWriteDictionary(Sections(ini, PreferenceInfo));
            string chapterPath = AppDataPathHelper.GetUserConfigFilePath("PreferenceSetting.xml");
            // A missing chapter file is not created. If Current is missing the method returns,
            // after the ini file has already been written.
            if (File.Exists(chapterPath))
            {
                XDocument doc = XDocument.Load(chapterPath);
                XElement current = doc.Root.Element("SelectTab")?.Element("Current");
                if (current == null) return;
                // Pairs the XML descendants with the flattened chapter nodes, both in document
                // order; Zip stops at the shorter sequence. A null Checked removes the attribute
                // through SetAttributeValue.
                foreach (var pair in current.Descendants().Zip(AllChapters(Chapters), (item, node) => new { item, node }))
                    pair.item.SetAttributeValue("Checked", pair.node.Checked);
                doc.Save(chapterPath);
            }
        }

        /// <summary>
        /// 报告的章节设置：PreferenceSetting.xml 中 SelectTab/Current 下各章节是否输出；没有设置文件时输出全部章节
        /// </summary>
        public ChapterSetting Get()
        {
            ChapterSetting setting = new ChapterSetting();
            // Reads the file again rather than using Chapters, so unsaved edits in the window are
            // not seen here.
            ObservableCollection<NodeXChapter> chapters = ReadChapters();
            if (chapters.Count == 0)
            {
                // Without settings, a fixed set of chapter keys is used. Each key becomes a
                // top-level node with no Checked value and an empty child list, so code walking
                // Nodes never meets null.
                string keys = "RT2 RT2.1 RT2.2 RT2.3 RT3 VRF VRF3.1 VRF3.2 VRF3.3 VRF3.4 VRF3.5 VRF3.6 VRF3.7 Umatch Umatch3.1 Umatch3.1.1 Umatch3.1.2 Umatch3.1.3 "
                    + "Umatch3.2 Umatch3.3 Umatch3.3.1 Umatch3.3.2 RoofTop RT3.1 RT3.1.1 RT3.1.2 RT3.2 RT4 RT5 RT6 RT7 RT8 RT9";
                foreach (string key in keys.Split(' '))
                    chapters.Add(new NodeXChapter { m_DealText = key, Nodes = new ObservableCollection<NodeXChapter>() });
            }
            setting.LoadSetting(chapters);
            return setting;
        }
    }
}
