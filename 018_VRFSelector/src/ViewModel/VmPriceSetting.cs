/*
 * Backs the device price settings page: it loads unit prices for a chosen device type and
 * selection type from the price database, filters them by series and model text, and writes edited
 * prices back. The constructor first decides metric or imperial from the preference units. It then
 * reads the Prices section of Preference.ini, builds the device and selection type lists, loads
 * the price rows and derives the series list from those rows, in that order, because each step
 * reads what the step before it set. UpdateDevicePrice applies the rows placed in
 * m_DevicePriceChangeCollection through DataTable filters built by CreateSql. The Excel export and
 * import move every device type's prices to and from an .xls workbook, with one sheet per device
 * type in the order of m_DeviceTypeCollection.
 */
using FileUtility;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using VRFCommon;
using VRFCommon.Helper;
using VRFCommon.Units.Enum;
using VRFDataBase;
using VRFModel.DevicePrice;
using VRFModel.Enum;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.PriceModel;

namespace VRFSelector.ViewModel
{
    public class VmPriceSetting : BaseViewModel
    {
        /// <summary>
        /// Shared by all instances and fetched again from DBDevicePriceHelper.GetInstance at the
        /// start of each database operation.
        /// </summary>
        private static DBDevicePriceHelper DPHelper;
        /// <summary>
        /// Reader and writer for Preference.ini. InitXmlData creates it and SavePriceSetting reuses
        /// it, so SavePriceSetting depends on InitXmlData having run first.
        /// </summary>
        private IniHelper PreferenceMessage;
        private VRFCommon.OEMConfigManager.ConfigInfo configInfo;
        /// <summary>
        /// Maps ini section names to key/value pairs; only the Prices section is used here.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> PreferenceDic = new Dictionary<string, Dictionary<string, string>>();
        private LangKeyDisplay _CurrentSelectionType;
        private LangKeyDisplay _CurrentSeriesType;
        private bool _IsMetric = true;
        private bool _IsSeriesComboxEnable = true;
        /// <summary>
        /// A List raises no change events when items are added, unlike the ObservableCollection
        /// used for series.
        /// </summary>
        private List<LangKeyDisplay> _SelectionTypeCollection = new List<LangKeyDisplay>();
        private ObservableCollection<LangKeyDisplay> _SeriesTypeCollection = new ObservableCollection<LangKeyDisplay>();
        private LangKeyDisplay _CurrentDeviceType;
        private List<LangKeyDisplay> _DeviceTypeCollection = new List<LangKeyDisplay>();
        /// <summary>
        /// Rows shown in the grid, each a PriceSetting wrapping one DevicePrice loaded from the
        /// database.
        /// </summary>
        private ObservableCollection<PriceSetting> _DevicePriceCollection = new ObservableCollection<PriceSetting>();
        /// <summary>
        /// Working list for export. It is reassigned for each device type, so after an export it
        /// holds the last type's rows.
        /// </summary>
        private ObservableCollection<DevicePrice> _ExcelPriceCollection = new ObservableCollection<DevicePrice>();
        /// <summary>
        /// Edited rows waiting to be written by UpdateDevicePrice. InitDevicePriceCollection clears
        /// it on every reload.
        /// </summary>
        private ObservableCollection<PriceSetting> _DevicePriceChangeCollection = new ObservableCollection<PriceSetting>();
        private string _TemplatePath;

        public VmPriceSetting(VmPreference vmPreference)
        {
            this.configInfo = VRFCommon.OEMConfigManager.ConfigInfo.GetInstance();
            this.PreferenceInfo = vmPreference.PreferenceInfo;
            // CalcType.Metric sets m_IsMetric; every other calc type is imperial.
            // This flag picks the price rows, the update tables and the unit suffixes below.
            switch (this.PreferenceInfo.Units.CalcType)
            {
                case CalcType.Metric:
                    this.m_IsMetric = true;
                    break;

                default:
                    this.m_IsMetric = false;
                    break;
            }

            // InitComplexList sets the current device and selection types that
            // InitDevicePriceCollection reads, and InitSeriesTypeCollection builds the series list
            // from the rows just loaded. m_CurrentSeriesType is still null during this first load,
            // so no series filter applies.
            this.InitXmlData();
            this.InitComplexList();
            this.InitDevicePriceCollection("");
            this.InitSeriesTypeCollection();
        }

        public Preference PreferenceInfo
        {
            get;
            set;
        }

        public bool m_IsMetric
        {
            get => this._IsMetric;
            set => base.UpdateProperty<bool>(ref this._IsMetric, value, "m_IsMetric");
        }

        public bool m_IsSeriesComboxEnable
        {
            get => this._IsSeriesComboxEnable;
            set => base.UpdateProperty<bool>(ref this._IsSeriesComboxEnable, value, "m_IsSeriesComboxEnable");
        }

        public LangKeyDisplay m_CurrentSelectionType
        {
            get => this._CurrentSelectionType;
            set => base.UpdateProperty<LangKeyDisplay>(ref this._CurrentSelectionType, value, "m_CurrentSelectionType");
        }

        public LangKeyDisplay m_CurrentSeriesType
        {
            get => this._CurrentSeriesType;
            set => base.UpdateProperty<LangKeyDisplay>(ref this._CurrentSeriesType, value, "m_CurrentSeriesType");
        }

        public List<LangKeyDisplay> m_SelectionTypeCollection
        {
            get => this._SelectionTypeCollection;
            set => base.UpdateProperty<List<LangKeyDisplay>>(ref this._SelectionTypeCollection, value, "m_SelectionTypeCollection");
        }

        public ObservableCollection<LangKeyDisplay> m_SeriesTypeCollection
        {
            get => this._SeriesTypeCollection;
            set => base.UpdateProperty<ObservableCollection<LangKeyDisplay>>(ref this._SeriesTypeCollection, value, "m_SeriesTypeCollection");
        }

        public LangKeyDisplay m_CurrentDeviceType
        {
            get => this._CurrentDeviceType;
            set => base.UpdateProperty<LangKeyDisplay>(ref this._CurrentDeviceType, value, "m_CurrentDeviceType");
        }

        public List<LangKeyDisplay> m_DeviceTypeCollection
        {
            get => this._DeviceTypeCollection;
            set => base.UpdateProperty<List<LangKeyDisplay>>(ref this._DeviceTypeCollection, value, "m_DeviceTypeCollection");
        }

        public ObservableCollection<PriceSetting> m_DevicePriceCollection
        {
            get => this._DevicePriceCollection;
            set => base.UpdateProperty<ObservableCollection<PriceSetting>>(ref this._DevicePriceCollection, value, "m_DevicePriceCollection");
        }

        public ObservableCollection<PriceSetting> m_DevicePriceChangeCollection
        {
            get => this._DevicePriceChangeCollection;
            set => base.UpdateProperty<ObservableCollection<PriceSetting>>(ref this._DevicePriceChangeCollection, value, "m_DevicePriceChangeCollection");
        }

        public ObservableCollection<DevicePrice> m_ExcelPriceCollection
        {
            get => this._ExcelPriceCollection;
            set => base.UpdateProperty<ObservableCollection<DevicePrice>>(ref this._ExcelPriceCollection, value, "m_ExcelPriceCollection");
        }

        public string m_TemplatePath
        {
            get => this._TemplatePath;
            set => base.UpdateProperty<string>(ref this._TemplatePath, value, "m_TemplatePath");
        }

        /// <summary>
        /// 初始化Preference
        /// </summary>
        public void InitXmlData()
        {
            // The ini file is located in the per-user config folder returned by AppDataPathHelper.
            string userConfigFilePath = AppDataPathHelper.GetUserConfigFilePath("Preference.ini");
            this.PreferenceMessage = new IniHelper(userConfigFilePath);
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // Seeds the Prices section with the current Prices object's values before the file is
            // read.
            dictionary = this.PreferenceMessage.objConverDic(this.PreferenceInfo.Prices, false);
            // Dictionary.Add throws if the key is already present, so this method can run only
            // once per instance.
            this.PreferenceDic.Add("Prices", dictionary);
            this.PreferenceMessage.IniReadDictionary(this.PreferenceDic);
            // The indexer throws KeyNotFoundException if the Prices section has no PriceStr entry
            // after the read.
            this.PreferenceInfo.Prices.PriceStr = this.PreferenceDic["Prices"]["PriceStr"];
        }

        /// <summary>
        /// Overwrites the Prices section with the current Prices values and writes the whole
        /// dictionary back to Preference.ini.
        /// </summary>
        public void SavePriceSetting()
        {
            this.PreferenceDic["Prices"] = this.PreferenceMessage.objConverDic(this.PreferenceInfo.Prices, false);
            this.PreferenceMessage.IniWriteDictionary(this.PreferenceDic);
        }

        /// <summary>
        /// Builds the device type list from every DevicePriceType value and the selection type list
        /// from the SelectorType values. Each entry holds the enum number, its name and a label
        /// translated from "DevicePriceType_" plus the name. The first entry of each list becomes
        /// the current selection, which InitDevicePriceCollection needs before it runs.
        /// </summary>
        public void InitComplexList()
        {
            foreach (DevicePriceType item in EnumHelper.EnumToEnumList<DevicePriceType>())
            {
                LangKeyDisplay lang = new LangKeyDisplay();
                lang.EnumNum = (int)item;
                lang.Key = item.ToString();
                lang.DisplayString = LanguageHelper.GetControlLanguage("DevicePriceType_" + item.ToString());
                this.m_DeviceTypeCollection.Add(lang);
            }
            this.m_CurrentDeviceType = this.m_DeviceTypeCollection[0];
            foreach (SelectorType item in EnumHelper.EnumToEnumList<SelectorType>())
            {
                if (item == SelectorType.Umatch && !configInfo.getShow_Umatch())
                {
                    // AHU 选型关闭的时候，不加载AHU的设备单价
                    continue;
                }
                LangKeyDisplay lang = new LangKeyDisplay();
                lang.EnumNum = (int)item;
                lang.Key = item.ToString();
                lang.DisplayString = LanguageHelper.GetControlLanguage("DevicePriceType_" + item.ToString());
                this.m_SelectionTypeCollection.Add(lang);
            }
            this.m_CurrentSelectionType = this.m_SelectionTypeCollection[0];
        }

        /// <summary>
        /// Reloads the shown rows for the current unit system, device type, selection type, project
        /// area and frequency. Both the shown list and the pending-change list are cleared first,
        /// so unsaved edits are dropped. A row is kept when sreachText is empty or is a
        /// case-sensitive substring of its customer model. ODU and IDU rows must also match the
        /// current series, unless that series is the "0" entry standing for all.
        /// </summary>
        public void InitDevicePriceCollection(string sreachText = "")
        {
            DPHelper = VRFDataBase.DBDevicePriceHelper.GetInstance();
            this.m_DevicePriceCollection.Clear();
            this.m_DevicePriceChangeCollection.Clear();
            ObservableCollection<DevicePrice> specification = DPHelper.GetListOfDevicePrice(m_IsMetric, (DevicePriceType)this.m_CurrentDeviceType.EnumNum, (SelectorType)this.m_CurrentSelectionType.EnumNum, ProjectHelper.GetCurrArea(), ProjectHelper.GetCurrFreq());
            // A null or empty result leaves both lists empty.
            if (specification != null && specification.Count > 0)
            {
                for (int i = 0; i < specification.Count; i++)
                {
                    if (string.IsNullOrEmpty(sreachText) || specification[i].m_ModelCustomer.ToString().Contains(sreachText))
                    {
                        // Example: with series "A" selected, an IDU row from series "B" is
                        // skipped, while a Pipe row is kept whatever its series.
                        if (this.m_CurrentSeriesType != null
                            && (specification[i].m_DevicePriceType == DevicePriceType.ODU || specification[i].m_DevicePriceType == DevicePriceType.IDU)
                            && this.m_CurrentSeriesType.Key != "0"
                            && this.m_CurrentSeriesType.Key != specification[i].m_SeriesName)
                        {
                            continue;
                        }
                        // The suffix shows the price basis: length-based items are priced per
                        // metre or foot, refrigerant per kilogram or pound, and every other type
                        // per piece. The DevicePrice is modified before it is wrapped.
                        switch (specification[i].m_DevicePriceType)
                        {
                            case DevicePriceType.Pipe:
                            case DevicePriceType.CommunicationWire:
                            case DevicePriceType.PowerCord:
                            case DevicePriceType.HBWP:
                            case DevicePriceType.HBST:
                            case DevicePriceType.SSV:
                                if (this.m_IsMetric)
                                {
                                    specification[i].m_UnitStr = "/m";
                                }
                                else
                                {
                                    specification[i].m_UnitStr = "/ft";
                                }
                                break;
                            case DevicePriceType.Refrigerant:
                                if (this.m_IsMetric)
                                {
                                    specification[i].m_UnitStr = "/kg";
                                }
                                else
                                {
                                    specification[i].m_UnitStr = "/Lbs";
                                }
                                break;
                            default:
                                specification[i].m_UnitStr = "/Pcs.";
                                break;
                        }
                        this.m_DevicePriceCollection.Add(new PriceSetting(specification[i]));
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the series list from the loaded rows. The first entry always has key "0" and
        /// the label for language key C10099, and it becomes the current series. Each distinct
        /// m_SeriesName from rows of any device type is added once, with the series name itself
        /// used as the translation key. The combo box stays disabled when no rows are loaded and is
        /// enabled once any row exists.
        /// </summary>
        public void InitSeriesTypeCollection()
        {
            this.m_IsSeriesComboxEnable = false;
            this.m_SeriesTypeCollection.Clear();
            LangKeyDisplay item = new LangKeyDisplay();
            item.Key = "0";
            item.DisplayString = LanguageHelper.GetControlLanguage("C10099");

            this.m_SeriesTypeCollection.Add(item);
            this.m_CurrentSeriesType = this.m_SeriesTypeCollection[0];
            foreach (var pr in this.m_DevicePriceCollection)
            {
                this.m_IsSeriesComboxEnable = true;
                LangKeyDisplay langKey = new LangKeyDisplay();
                langKey.Key = pr.m_SeriesName;
                langKey.DisplayString = LanguageHelper.GetControlLanguage(pr.m_SeriesName);
                // Searches for an existing entry with the same key, so rows sharing a series
                // collapse into one entry.
                LangKeyDisplay LangKey = m_SeriesTypeCollection.FirstOrDefault(it => it.Key == langKey.Key);
                if (LangKey == null)
                {
                    this.m_SeriesTypeCollection.Add(langKey);
                }
            }
        }

        /// <summary>
        /// Enables the series combo box only for ODU and IDU, the only types
        /// InitDevicePriceCollection filters by series; every other type disables it.
        /// </summary>
        public void InitSeriesTypeComboxIsEnable()
        {
            switch ((DevicePriceType)this.m_CurrentDeviceType.EnumNum)
            {
                case DevicePriceType.ODU:
                case DevicePriceType.IDU:
                    this.m_IsSeriesComboxEnable = true;
                    break;
                default:
                    this.m_IsSeriesComboxEnable = false;
                    break;
            }
        }

        /// <summary>
        /// Writes an .xls workbook with one sheet per entry in m_DeviceTypeCollection, each filled
        /// from the database for the current unit system and selection type. It then saves the
        /// workbook to filePath, shows a message and opens the file. Row 0 holds translated
        /// headers. The rows after it hold selector type number, device price type number, ID,
        /// model, customer model and price, which is the layout the import reads back. Any
        /// exception is caught here, and the catch only closes the stream if one was opened.
        /// </summary>
        public void ExportExcelDevicePriceCollection(string filePath)
        {
            DPHelper = VRFDataBase.DBDevicePriceHelper.GetInstance();
            string fileName = filePath;
            FileStream fileStream = null;
            try
            {
                HSSFWorkbook hSSFWorkbook = new HSSFWorkbook();
                foreach (LangKeyDisplay deviceType in this.m_DeviceTypeCollection)
                {
                    // Uses the same suffix rules as InitDevicePriceCollection, but adds the suffix
                    // to the price column header instead of to each row.
                    string priceUnit = "";
                    switch ((DevicePriceType)deviceType.EnumNum)
                    {
                        case DevicePriceType.Pipe:
                        case DevicePriceType.CommunicationWire:
                        case DevicePriceType.PowerCord:
                        case DevicePriceType.HBWP:
                        case DevicePriceType.HBST:
                        case DevicePriceType.SSV:
                            if (this.m_IsMetric)
                            {
                                priceUnit += "/m";
                            }
                            else
                            {
                                priceUnit += "/ft";
                            }
                            break;

                        case DevicePriceType.Refrigerant:
                            if (this.m_IsMetric)
                            {
                                priceUnit += "/kg";
                            }
                            else
                            {
                                priceUnit += "/Lbs";
                            }
                            break;

                        default:
                            priceUnit += "/Pcs.";
                            break;
                    }
                    // The current selection type applies to every sheet; only the device type
                    // changes from sheet to sheet.
                    this.m_ExcelPriceCollection = DPHelper.GetListOfDevicePrice(m_IsMetric,(DevicePriceType)deviceType.EnumNum, (SelectorType)this.m_CurrentSelectionType.EnumNum, ProjectHelper.GetCurrArea(), ProjectHelper.GetCurrFreq());
                    // Excel does not allow '/' in a sheet name, so a label such as "A/B" becomes
                    // "A, B".
                    ISheet sheet = hSSFWorkbook.CreateSheet(deviceType.DisplayString.Replace("/", ", "));
                    IRow iRow = null;
                    int num = this.m_ExcelPriceCollection.Count;
                    ICellStyle cellStyle = hSSFWorkbook.CreateCellStyle();
                    cellStyle.WrapText = true;
                    // The summary properties are set again on each pass of the loop; the last
                    // assignment is the one saved.
                    NPOI.HPSF.DocumentSummaryInformation documentSummaryInformation = NPOI.HPSF.PropertySetFactory.CreateDocumentSummaryInformation();
                    documentSummaryInformation.Company = "NPOI Team";
                    hSSFWorkbook.DocumentSummaryInformation = documentSummaryInformation;
                    SummaryInformation summaryInformation = NPOI.HPSF.PropertySetFactory.CreateSummaryInformation();
                    summaryInformation.Subject = "NPOI SDK Example";
                    hSSFWorkbook.SummaryInformation = summaryInformation;
                    // Widths are in 1/256 of a character, so 5280 is about 20 characters, 7200
                    // about 28 and 12000 about 47.
                    sheet.SetColumnWidth(0, 5280);
                    sheet.SetColumnWidth(1, 5280);
                    sheet.SetColumnWidth(2, 7200);
                    sheet.SetColumnWidth(3, 12000);
                    sheet.SetColumnWidth(4, 12000);
                    sheet.SetColumnWidth(5, 7200);
                    iRow = sheet.CreateRow(0);
                    ICellStyle cellStyle2 = hSSFWorkbook.CreateCellStyle();
                    HSSFFont hSSFFont = (HSSFFont)hSSFWorkbook.CreateFont();
                    hSSFFont.FontHeightInPoints = 12;
                    hSSFFont.Boldweight = 10;
                    cellStyle2.SetFont(hSSFFont);
                    this.createCell(iRow, 0, cellStyle2, LanguageHelper.GetControlLanguage("L0026") + LanguageHelper.GetControlLanguage("L0031"));
                    this.createCell(iRow, 1, cellStyle2, LanguageHelper.GetControlLanguage("L0027") + LanguageHelper.GetControlLanguage("L0031"));
                    this.createCell(iRow, 2, cellStyle2, LanguageHelper.GetControlLanguage("L0010"));
                    this.createCell(iRow, 3, cellStyle2, LanguageHelper.GetControlLanguage("L0028") + LanguageHelper.GetControlLanguage("L0031"));
                    this.createCell(iRow, 4, cellStyle2, LanguageHelper.GetControlLanguage("L0030") + LanguageHelper.GetControlLanguage("L0031"));
                    this.createCell(iRow, 5, cellStyle2, LanguageHelper.GetControlLanguage("L0029") + priceUnit);
                    int priceIndex = 0;
                    foreach (var Price in this.m_ExcelPriceCollection)
                    {
                        // Data rows start at 1 because row 0 is the header, and priceIndex
                        // restarts at 0 for each sheet.
                        iRow = sheet.CreateRow(priceIndex + 1);
                        // Enums are written as their numbers, and the import passes these numbers
                        // back to DevicePrice as strings.
                        this.createCell(iRow, 0, cellStyle, ((int)Price.m_SelectorType).ToString());
                        this.createCell(iRow, 1, cellStyle, ((int)Price.m_DevicePriceType).ToString());
                        this.createCell(iRow, 2, cellStyle, Price.m_ID.ToString());
                        this.createCell(iRow, 3, cellStyle, Price.m_Model);
                        this.createCell(iRow, 4, cellStyle, Price.m_ModelCustomer);
                        this.createCell(iRow, 5, cellStyle, Price.m_Price);
                        priceIndex++;
                    }
                }
                // The using block disposes the stream after the workbook is written and before the
                // file is opened.
                using (fileStream = File.Create(fileName))
                {
                    hSSFWorkbook.Write(fileStream);
                    PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("L0007"));
                }
                // Opens the saved file with the program the system associates with it.
                Process.Start(fileName);
            }
            catch (Exception)
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Reads an .xls workbook and sends each sheet's rows to
        /// DBDevicePriceHelper.ImportDevicePriceList for the current unit system. The loop runs
        /// once per device type and reads sheets by position, so the workbook needs at least that
        /// many sheets. The device type of each row comes from its own column 1. Success and any
        /// exception each show a translated message.
        /// </summary>
        public void ImportExcelDevicePriceCollection(string filePath)
        {
            DPHelper = VRFDataBase.DBDevicePriceHelper.GetInstance();
            string fileName = filePath;
            try
            {
                using (FileStream fileStream = File.OpenRead(fileName))
                {
                    HSSFWorkbook hSSFWorkbook = new HSSFWorkbook(fileStream);
                    // The workbook constructor has already read the stream, so closing it here
                    // does not affect the loaded sheets.
                    fileStream.Close();
                    if (hSSFWorkbook != null)
                    {
                        int sheetIndex = 0;
                        foreach (LangKeyDisplay deviceType in this.m_DeviceTypeCollection)
                        {
                            ISheet sheetAt = hSSFWorkbook.GetSheetAt(sheetIndex);
                            IRow iRow = null;
                            ObservableCollection<DevicePrice> list = new ObservableCollection<DevicePrice>();
                            // LastRowNum 0 means the sheet holds at most its header row, so
                            // nothing is imported for that sheet.
                            if (sheetAt.LastRowNum == 0)
                            {
                                sheetIndex++;
                            }
                            else
                            {
                                for (int i = 1; i <= sheetAt.LastRowNum; i++)
                                {
                                    iRow = sheetAt.GetRow(i);
                                    // The first missing or empty row ends this sheet, so rows
                                    // after a gap are not read.
                                    if (iRow == null || iRow.Cells.Count == 0)
                                    {
                                        break;
                                    }
                                    // A row that lacks any of its six cells, or has any cell blank
                                    // after trimming, is skipped without ending the sheet.
                                    if (iRow.GetCell(0) == null || iRow.GetCell(1) == null || iRow.GetCell(2) == null || iRow.GetCell(3) == null || iRow.GetCell(4) == null || iRow.GetCell(5) == null || string.IsNullOrEmpty(iRow.GetCell(0).ToString().Trim()) || string.IsNullOrEmpty(iRow.GetCell(1).ToString().Trim()) || string.IsNullOrEmpty(iRow.GetCell(2).ToString().Trim()) || string.IsNullOrEmpty(iRow.GetCell(3).ToString().Trim()) || string.IsNullOrEmpty(iRow.GetCell(4).ToString().Trim()) || string.IsNullOrEmpty(iRow.GetCell(5).ToString().Trim()))
                                    {
                                        continue;
                                    }
                                    string selectorType = iRow.GetCell(0).ToString();
                                    string devicePriceType = iRow.GetCell(1).ToString();
                                    string deviceID = iRow.GetCell(2).ToString();
                                    string model = iRow.GetCell(3).ToString();
                                    string modelChinese = iRow.GetCell(4).ToString();
                                    string price = (iRow.GetCell(5) == null) ? "" : iRow.GetCell(5).ToString();
                                    list.Add(new DevicePrice(selectorType, devicePriceType, deviceID, model, modelChinese, price));
                                }
                                // Also called when every row was skipped, in which case the list
                                // passed is empty.
                                DPHelper.ImportDevicePriceList(list,m_IsMetric);
                                sheetIndex++;
                            }
                        }
                    }
                    PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("L0008"));
                }
            }
            catch (Exception)
            {
                PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("L0009"));
            }
        }

        /// <summary>
        /// Every cell is written as text, including numbers and prices.
        /// </summary>
        private void createCell(IRow row, int index, ICellStyle cellStyle, string value)
        {
            ICell iCell = row.CreateCell(index);
            iCell.CellStyle = cellStyle;
            iCell.SetCellValue(value);
        }

        /// <summary>
        /// Sets m_IsPriceEnable on every shown row; with no rows it does nothing.
        /// </summary>
        public void ChangeDeviceIsPriceEnableStatus(bool status)
        {
            if (this.m_DevicePriceCollection.Count != 0)
            {
                foreach (PriceSetting devicePrice in this.m_DevicePriceCollection)
                {
                    devicePrice.m_IsPriceEnable = status;
                }
            }
        }

        public void UpdateDevicePrice()
        {
            if (this.m_DevicePriceChangeCollection.Count != 0)
            {
                DPHelper = VRFDataBase.DBDevicePriceHelper.GetInstance();
                DataTable specification = new DataTable();
                DataTable specification2 = new DataTable();
                switch ((DevicePriceType)this.m_CurrentDeviceType.EnumNum)
                {
                    case DevicePriceType.ODU:
                    case DevicePriceType.IDU:
                        specification = DPHelper.GetSpecification((DevicePriceType)this.m_CurrentDeviceType.EnumNum, (SelectorType)this.m_CurrentSelectionType.EnumNum, this.m_IsMetric);
                        // Passing !m_IsMetric fetches the other unit system's table, so both
                        // tables get the same price.
                        specification2 = DPHelper.GetSpecification((DevicePriceType)this.m_CurrentDeviceType.EnumNum, (SelectorType)this.m_CurrentSelectionType.EnumNum, !this.m_IsMetric);
                        break;
                    default:
                        // For any other type only the current unit table is fetched, and
                        // specification2 stays the empty table created above.
                        specification = DPHelper.GetSpecification((DevicePriceType)this.m_CurrentDeviceType.EnumNum, (SelectorType)this.m_CurrentSelectionType.EnumNum, this.m_IsMetric);
                        break;
                }
                foreach (PriceSetting devicePriceChange in this.m_DevicePriceChangeCollection)
                {
                    double price = 0.0;
                    if (devicePriceChange.m_Price != "")
                    {
                        price = Convert.ToDouble(devicePriceChange.m_Price);
                    }
                    string filter = this.CreateSql((DevicePriceType)this.m_CurrentDeviceType.EnumNum, (SelectorType)this.m_CurrentSelectionType.EnumNum, devicePriceChange.m_Model);
                    // Select returns every row whose model column equals the edited model, and
                    // each of those rows gets the new price.
                    DataRow[] array = specification.Select(filter);
                    foreach (DataRow dataRow in array)
                    {
                        dataRow["Price"] = price;
                    }
                    // specification2 has rows only for ODU and IDU.
                    if (specification2.Rows.Count != 0)
                    {
                        DataRow[] array2 = specification2.Select(filter);
                        foreach (DataRow dataRow2 in array2)
                        {
                            dataRow2["Price"] = price;
                        }
                    }
                }
                DPHelper.UpdateDevicePrice(specification, (DevicePriceType)this.m_CurrentDeviceType.EnumNum, (SelectorType)this.m_CurrentSelectionType.EnumNum, specification2);
            }
        }

        /// <summary>
        /// Builds a DataTable filter that matches the model in the column that holds it for the
        /// given device type. For example, ODU with model "M'1" gives UnitModel = 'M''1'. Any type
        /// not listed gets an empty string.
        /// </summary>
        private string CreateSql(DevicePriceType devicePriceType, SelectorType selectorType, string model)
        {
            string result = "";
            string value = EscapeFilterValue(model);
            switch (devicePriceType)
            {
                case DevicePriceType.ODU:
                case DevicePriceType.IDU:
                case DevicePriceType.HBG:
                case DevicePriceType.HBWT:
                    result = $"UnitModel = '{value}'";
                    break;
                case DevicePriceType.MEU:
                    result = $"ModeCvertModel = '{value}'";
                    break;
                case DevicePriceType.CentralController:
                    result = $"OptionalController = '{value}'";
                    break;
                case DevicePriceType.Controller:
                    result = $"ControlModel = '{value}'";
                    break;
                case DevicePriceType.Branch:
                    result = $"BranchModel = '{value}'";
                    break;
                case DevicePriceType.REPipe:
                    result = $"VarPipeModel = '{value}'";
                    break;
                case DevicePriceType.HBWP:
                    result = $"PipingDim = '{value}'";
                    break;
                case DevicePriceType.Pipe:
                case DevicePriceType.PowerCord:
                case DevicePriceType.CommunicationWire:
                case DevicePriceType.HBST:
                case DevicePriceType.SA:
                case DevicePriceType.SSV:
                case DevicePriceType.Refrigerant:
                case DevicePriceType.Accessories:
                case DevicePriceType.EXV:
                    result = $"Model = '{value}'";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted DataTable filter literal.
        /// Null is returned unchanged and appears as an empty literal '' in the interpolated
        /// filter.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
