/*
 * Process-wide static state for the selector UI: shared window and message references, the unit
 * preferences, the save path, and current-mode properties (flow, colour scheme, selection and
 * project design mode, language) whose setters notify subscribers through static events. All state
 * is static, so every view and view model reads and changes the same values. The notifying setters
 * invoke their event without a null check, so a handler must be attached before the first
 * assignment that raises it. UpdateImperialCalcType and UpdateUnitsSetting copy units out of
 * PreferenceUnitsModel, so that model has to be assigned before either runs.
 */
using System.Data;
using System.IO;
using System.Windows.Controls;
using System.Windows.Xps.Packaging;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Enum;
using VRFProject;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.Common
{

    public class PageConst
    {
        #region 通用
        /// <summary>
        /// MainPage, DsDataGridColumn and TxtMsg start null and can only be used after other code
        /// assigns them.
        /// </summary>
        public static MainWindow MainPage = null;
        public static DataSet DsDataGridColumn = null;
        public static TextBlock TxtMsg = null;
        /// <summary>
        /// Unlike TxtMsg, created when the class is initialized, so it is never null unless
        /// reassigned.
        /// </summary>
        public static TextBlock TxtEditOduMsg = new TextBlock();
        /// <summary>
        /// Shared placeholder text for values that are not available.
        /// </summary>
        public const string NaN = "N/A";
        public static UserInfo UserInfoModel = null;
        // 用于计算单位转换
        public static VmPreference PreferenceUnitsModel = null;
        public static bool IsPreciew;
        public static VRFModel.Enum.RefrigerantType m_RefrigerantTypeLast;
        /// <summary>
        /// 用于打印
        /// </summary>
        public static XpsDocument tempDoc = null;
        /// <summary>
        /// Obtained once, when the class is first used, through ProjectContainerHelpr.GetInstance.
        /// </summary>
        public static ProjectContainerHelpr ProjectHelper = ProjectContainerHelpr.GetInstance();
        public static ReportViewInfo ReportViewInfoInfo = new ReportViewInfo();

        /// <summary>
        /// Backing field for SavingPath; the setter compares the new value against it to find the
        /// old file to delete.
        /// </summary>
        private static string savingPath = null;
        #endregion

        #region 配管选型

        private static string currentFlow;

        #endregion

        #region 其它


        public delegate void Changed(string sender);

        /// <summary>
        /// Raised by the CurrentFlow setter with the new value, only when it differs from the
        /// stored one.
        /// </summary>
        public static event Changed Changedstr;

        /// <summary>
        /// Raised by every CurrentFlowSetColor assignment with the old and new values.
        /// </summary>
        public static event ChangeColorDelegate ChangeColor;

        /// <summary>
        ///     路径保存
        /// </summary>
        public static string SavingPath
        {
            get
            {
                return savingPath;
            }

            set
            {
                // Example: with a.x stored and b.x assigned, a.x is deleted and dropped from
                // history before b.x is stored; assigning a.x again while it is stored deletes
                // nothing.
                if (
                    !string.IsNullOrWhiteSpace(savingPath) &&   //原来保存的有路径 
                    savingPath != value)                        //改变保存的路径的时候 应比较路径
                {
                    // The delete and history removal happen only if the old file still exists; a
                    // missing old file keeps its history entry.
                    if (File.Exists(savingPath))                //文件存在
                    {
                        File.Delete(savingPath);                //删除文件
                        VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.RemovePath(savingPath);    //并从历史记录移除
                    }
                }
                // Stored even when null or blank, which clears the path without adding anything to
                // history.
                savingPath = value;                             //再保存现有路径

                if (!string.IsNullOrWhiteSpace(savingPath))
                {
                    // Each non-blank assignment records the path in history as FileType.Crush, a
                    // repeat of the current path included.
                    VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.SaveHistoryList(FileType.Crush, savingPath);
                }
            }
        }

        public static string CurrentFlow
        {
            get
            {
                return currentFlow;
            }

            set
            {
                // Handlers run before the field is updated, so reading CurrentFlow inside a
                // handler still returns the old value; assigning the same value raises nothing.
                if (value != currentFlow)
                {
                    Changedstr(value);
                }
                currentFlow = value;
            }
        }

        /// <summary>
        /// Switches to imperial: writes a fixed set of imperial units into the preference model
        /// (weight stays kg), then copies them into UnitsSetting.
        /// </summary>
        public static void UpdateImperialCalcType()
        {
            UnitsSetting.CalcType = CalcType.Imperial;
            PreferenceUnitsModel.PreferenceInfo.Units.CalcType = UnitsSetting.CalcType;
            PreferenceUnitsModel.PreferenceInfo.Units.TemperatureUnit = TemperatureUnit.F;
            PreferenceUnitsModel.PreferenceInfo.Units.PowerUnit = EnergyUnit.kBtu;
            PreferenceUnitsModel.PreferenceInfo.Units.PipeDimensionUnit = PipeDimensionUnit.Fraction;
            PreferenceUnitsModel.PreferenceInfo.Units.VolumeUnit = VolumeUnit.gal;
            PreferenceUnitsModel.PreferenceInfo.Units.WindVolUnit = WindVolUnit.CFM;
            PreferenceUnitsModel.PreferenceInfo.Units.WaterFlowUnit = WaterFlowUnit.GPM;
            PreferenceUnitsModel.PreferenceInfo.Units.WeightUnit = WeightUnit.kg;
            PreferenceUnitsModel.PreferenceInfo.Units.LengthUnit = LengthUnit.ft;
            PreferenceUnitsModel.PreferenceInfo.Units.PressureUnit = PressureUnit.inWG;
            PreferenceUnitsModel.PreferenceInfo.Units.HeatLoadUnit = HeatLoadUnit.Btu_ft2_h;
            PreferenceUnitsModel.PreferenceInfo.Units.AreaUnit = AreaUnit.ft2;
            PreferenceUnitsModel.PreferenceInfo.Units.WringDiaUnit = WringDiaUnit.AWG;
            // Without this call the new units would sit only in the preference model while
            // UnitsSetting kept the old ones.
            UpdateUnitsSetting();
        }

        /// <summary>
        /// Copies the preference model's units into UnitsSetting (also at start, from Preference.ini).
        /// </summary>
        public static void UpdateUnitsSetting()
        {
            //默认
            UnitsSetting.CalcType = PreferenceUnitsModel.PreferenceInfo.Units.CalcType;
            UnitsSetting.TemperatureUnit = PreferenceUnitsModel.PreferenceInfo.Units.TemperatureUnit;
            UnitsSetting.PowerUnit = PreferenceUnitsModel.PreferenceInfo.Units.PowerUnit;
            // CapacityUnit has no preference of its own; it always follows PowerUnit.
            UnitsSetting.CapacityUnit = PreferenceUnitsModel.PreferenceInfo.Units.PowerUnit; //制冷能力和制热能力都需要
            UnitsSetting.PipeDimensionUnit = PreferenceUnitsModel.PreferenceInfo.Units.PipeDimensionUnit;
            UnitsSetting.VolumeUnit = PreferenceUnitsModel.PreferenceInfo.Units.VolumeUnit;
            UnitsSetting.WindVolUnit = PreferenceUnitsModel.PreferenceInfo.Units.WindVolUnit;
            UnitsSetting.WaterFlowUnit = PreferenceUnitsModel.PreferenceInfo.Units.WaterFlowUnit;
            UnitsSetting.WeightUnit = PreferenceUnitsModel.PreferenceInfo.Units.WeightUnit;
            UnitsSetting.LengthUnit = PreferenceUnitsModel.PreferenceInfo.Units.LengthUnit;
            UnitsSetting.PressureUnit = PreferenceUnitsModel.PreferenceInfo.Units.PressureUnit;
            UnitsSetting.HeatLoadUnit = PreferenceUnitsModel.PreferenceInfo.Units.HeatLoadUnit;
            UnitsSetting.AreaUnit = PreferenceUnitsModel.PreferenceInfo.Units.AreaUnit;
            UnitsSetting.WringDiaUnit = PreferenceUnitsModel.PreferenceInfo.Units.WringDiaUnit;
            // Replaces the value copied just above, based on CalcType.
            UnitsSetting.WringDiaUnit = UnitsSetting.CalcType == CalcType.Metric ? WringDiaUnit.mm2 : WringDiaUnit.AWG;
        }
        #endregion

        #region 方案配置颜色管理
        /// <summary>
        /// 方案颜色切换委托
        /// </summary>
        public delegate void ChangeColorDelegate(string oldValue, string newValue);
        /// <summary>
        /// 新旧方案颜色
        /// </summary>
        private static string currentFlowSetColor;
        /// <summary>
        /// 新旧方案颜色
        /// </summary>
        public static string CurrentFlowSetColor
        {
            get
            {
                return currentFlowSetColor;
            }

            set
            {
                // Invoked on every assignment, even with an unchanged value, and before the field
                // changes, so handlers get the previous colour as oldValue.
                ChangeColor(currentFlowSetColor, value);
                currentFlowSetColor = value;
            }
        }
        #endregion

        #region 系统选型模式切换
        /// <summary>
        /// 系统选型模式切换委托
        /// </summary>
        /// <param name="sender">当前系统选型模式</param>
        public delegate void ChangeSelectionDesignMode(SelectionDesignMode sender);
        /// <summary>
        /// 系统选型模式切换事件
        /// </summary>
        public static event ChangeSelectionDesignMode changeSelectionDesignMode;
        /// <summary>
        /// 系统选型模式
        /// </summary>
        private static SelectionDesignMode currentSelectionDesignMode;
        /// <summary>
        /// 系统选型模式
        /// </summary>
        public static SelectionDesignMode CurrentSelectionDesignMode
        {
            get
            {
                return currentSelectionDesignMode;
            }

            set
            {
                if (value != currentSelectionDesignMode)
                {
                    // Same order as CurrentFlow: raised only on a real change and before the field
                    // is updated.
                    changeSelectionDesignMode(value);
                }
                currentSelectionDesignMode = value;
            }
        }
        #endregion

        #region 制冷剂切换
        private static RefrigerantType currentRefrigerantType;
        /// <summary>
        /// Plain stored value; unlike the mode and language properties, changing it raises no
        /// event.
        /// </summary>
        public static RefrigerantType CurrentRefrigerantType
        {
            get
            {
                return currentRefrigerantType;
            }

            set
            {
                currentRefrigerantType = value;
            }
        }

        #endregion

        #region 当前设计模式

        /// <summary>
        /// 当前设计模式切换委托
        /// </summary>
        /// <param name="sender"></param>
        public delegate void ChangeDesignMode(SelectionDesignMode sender);

        /// <summary>
        /// 当前设计模式切换事件
        /// </summary>
        public static event ChangeDesignMode changeDesignMode;

        private static SelectionDesignMode projectDesignMode;

        /// <summary>
        /// 当前设计模式
        /// </summary>
        public static SelectionDesignMode ProjectDesignMode
        {
            get
            {
                return projectDesignMode;
            }

            set
            {
                if (value != projectDesignMode)
                {
                    // Raised only on a real change, before projectDesignMode is updated.
                    changeDesignMode(value);
                }
                projectDesignMode = value;
            }
        }

        #endregion

        #region 全局切换产品类型
        /// <summary>
        /// 全局切换产品类型
        /// </summary>
        private static SelectorType currentSelectionType;

        /// <summary>
        /// 全局切换产品类型
        /// </summary>
        public static SelectorType CurrentSelectionType
        {
            get
            {
                return currentSelectionType;
            }

            // Assignment raises no event, so readers have to query the value themselves.
            set
            {
                currentSelectionType = value;
            }
        }
        #endregion

        #region 相关切换事件
        /// <summary>
        /// 切换语言委托
        /// </summary>
        /// <param name="sender"></param>
        public delegate void ChangeLanguageDelegate(int sender);

        /// <summary>
        /// 切换语言事件
        /// </summary>
        public static event ChangeLanguageDelegate ChangeLanguage;

        /// <summary>
        /// 语言
        /// </summary>
        private static int currentLanguage;

        /// <summary>
        /// 语言
        /// </summary>
        public static int CurrentLanguage
        {
            get
            {
                return currentLanguage;
            }

            set
            {
                if (value != currentLanguage)
                {
                    // The field starts at 0, so a first assignment of 0 raises nothing, while
                    // assigning 1 raises ChangeLanguage(1) before the value is stored.
                    ChangeLanguage(value);
                }
                currentLanguage = value;
            }
        }
        #endregion
    }
}
