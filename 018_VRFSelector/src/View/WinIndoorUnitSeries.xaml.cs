/*
 * A single-instance WPF window that lists indoor-unit series and, for the chosen series, its
 * models in a grid whose columns depend on the series type. Selecting a series rebuilds the column
 * definitions and rebinds the grid. Double-clicking a model copies it into the view model's
 * current indoor selection, and the submittal button asks VmSubmittal for a preview. CreateWindows
 * hands out the one instance held in a static field, and Closing clears that field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFCommon.OEMConfigManager;

namespace VRFSelector.View
{
    /// <summary>
    /// WinIndoorUnitSeries.xaml 的交互逻辑
    /// </summary>
    public partial class WinIndoorUnitSeries : BaseWindow
    {
        /// <summary>
        /// Shared view model and DataContext; it supplies the series lists and receives the
        /// double-clicked model.
        /// </summary>
        private VmIndoor vmIndoor;
        /// <summary>
        /// Column definitions for the model grid, replaced by the Init methods each time a series
        /// is shown.
        /// </summary>
        private ObservableCollection<DataGridColumnModel> DgIndoorUnit;
        /// <summary>
        /// The open instance, if any; CreateWindows returns it, and BaseWindow_Closing resets it.
        /// </summary>
        private static WinIndoorUnitSeries winIndoorSeries;
        /// <summary>
        /// Unit labels for column headers, read once at construction, so later preference changes
        /// are not shown by this instance.
        /// </summary>
        private PreferenceUnits Units;
        private ConfigInfo configInfo;

        /// <summary>
        /// ctor
        /// </summary>
        private WinIndoorUnitSeries(VmIndoor _vm)
        {
            configInfo = ConfigInfo.GetInstance();
            InitializeComponent();
            LanguageHelper.GetElement(this);
            vmIndoor = _vm;
            DataContext = vmIndoor;
            Units = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            // The submittal panel shows only when the project area is Europe and the configuration
            // enables submittals; in every other case it is collapsed.
            if (PageConst.ProjectHelper.GetCurrArea() == Area.Europe)
            {
                if (configInfo.getShowSubmittal())
                    SubmittalPanel.Visibility = Visibility.Visible;
                else
                    SubmittalPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                SubmittalPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// While an instance exists it is returned as is, so the _vm of a later call goes unused.
        /// </summary>
        public static WinIndoorUnitSeries CreateWindows(VmIndoor _vm)
        {
            if (winIndoorSeries == null)
            {
                winIndoorSeries = new WinIndoorUnitSeries(_vm);
            }

            return winIndoorSeries;
        }

        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // VRF selection lists the view model's series; any other selector type lists the
            // series of the current indoor selection.
            if (vmIndoor.m_SelectorType == VRFCommon.SelectorType.VRF)
            {
                listBoxIndoorSeries.ItemsSource = vmIndoor.IndoorUnitSeriesCollection;
            }
            else
            {
                listBoxIndoorSeries.ItemsSource = vmIndoor.CurrentSelectIndoor.IndoorSeriesCollection;
            }
            TbIDUList.Text = LanguageHelper.GetControlLanguage("W40001");
            Win_IndoorUnitSeries.Title = LanguageHelper.GetControlLanguage("Win_IndoorUnitSeries");
            BaseIDUSeries idu;
            // The grid is filled only when the list already has a selected series on load.
            idu = listBoxIndoorSeries.SelectedItem as BaseIDUSeries;
            if (idu != null)
                ShowDataGrid(idu);
        }

        private void listBoxIndoorSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BaseIDUSeries idu;
            idu = listBoxIndoorSeries.SelectedItem as BaseIDUSeries;
            if (idu != null)
                ShowDataGrid(idu);
        }

        /// <summary>
        /// Copies the double-clicked model into the current selection. Capacities are copied only
        /// for an automatic selection or when Cooling is still 0, so a manual entry of 5.6 keeps
        /// the user's values. When copied, Sensible is reset to 0.
        /// </summary>
        private void normalIndoorList_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IndoorInfo model = (IndoorInfo)normalIndoorList.SelectedItem;
            if (model != null)
            {
                vmIndoor.CurrentSelectIndoor.IndoorModel = model;
                vmIndoor.CurrentSelectIndoor.ModelName = model.ModelName;
                if (!vmIndoor.CurrentSelectIndoor.IsManualSelection || vmIndoor.CurrentSelectIndoor.Cooling == 0)
                {
                    vmIndoor.CurrentSelectIndoor.Cooling = Convert.ToDouble(model.Tc.ToString());
                    vmIndoor.CurrentSelectIndoor.Heating = Convert.ToDouble(model.Hc.ToString());
                    vmIndoor.CurrentSelectIndoor.Sensible = 0;
                }
            }
        }

        /// <summary>
        /// Five columns: model name, cooling, heating, the Sc field, and sound in dB(A).
        /// </summary>
        private void InitNormalIndoorList()
        {
            DgIndoorUnit = new System.Collections.ObjectModel.ObservableCollection<DataGridColumnModel>
            {
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13005","ModelName"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13025","Tc","1",Units.PowerUnitStr,""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13023","Hc","1",Units.PowerUnitStr,""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13041","Sc","1",Units.WeightUnitStr,""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13029","Sound","1","dB(A)","")
            };
        }

        private void InitFreshAirList()
        {
            DgIndoorUnit = new System.Collections.ObjectModel.ObservableCollection<DataGridColumnModel>()
            {
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13005","ModelName"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13033","PressureRange","1",Units.PressureUnitStr,""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W30019","Airflow","1",Units.WindVolUnitStr,""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13029","Sound","1","dB(A)","")
            };
        }

        private void InitAhuList()
        {
            DgIndoorUnit = new System.Collections.ObjectModel.ObservableCollection<DataGridColumnModel>()
            {
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13005","ModelName"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W14063","Tc","1",Units.PowerUnitStr,"W13046"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13054","CoolRange","1",PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PowerUnitStr,""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13055","HeatRange","1",Units.PowerUnitStr,""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13056","SensibleRange","1",Units.PowerUnitStr,""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13058","WindRange","1",Units.WindVolUnitStr,"")
            };
        }

        /// <summary>
        /// Duct and Umatch_Duct series get the normal columns plus a pressure-range column.
        /// Fresh-air and AHU-kit series get their own column sets. The grid is then rebuilt and
        /// bound to the series' models.
        /// </summary>
        private void ShowDataGrid(BaseIDUSeries currentIndoorSeries)
        {
            if (currentIndoorSeries.IndoorSeriesType == IndoorSeriesTypeEnum.NormalIndoorUnit)
            {
                if (currentIndoorSeries.IduType == IDUType.Duct || currentIndoorSeries.IduType == IDUType.Umatch_Duct)
                {
                    InitNormalIndoorList();
                    DgIndoorUnit.Add(new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13033", "PressureRange", "1", Units.PressureUnitStr, ""));
                }
                else
                {
                    InitNormalIndoorList();
                }
            }
            else if (currentIndoorSeries.IndoorSeriesType == IndoorSeriesTypeEnum.FreshAir)
            {
                InitFreshAirList();
            }
            else if (currentIndoorSeries.IndoorSeriesType == IndoorSeriesTypeEnum.AhuKit)
            {
                InitAhuList();
            }
            // Old columns are removed first so that they do not pile up across series changes.
            DataGridHelper.RemoveColumns(normalIndoorList);

            DataGridHelper.CreateColumns(DgIndoorUnit, normalIndoorList);
            normalIndoorList.ItemsSource = currentIndoorSeries.IndoorCollection;
        }

        private void BaseWindow_Closing(object sender, CancelEventArgs e)
        {
            // Clearing the static lets the next CreateWindows call build a new window.
            winIndoorSeries = null;
        }

        /// <summary>
        /// Previews the submittal for the selected model as an IDU. On failure it shows the text
        /// for the returned code, followed by each extra line on its own line. With nothing
        /// selected it shows the W40003 message.
        /// </summary>
        private void SubmittalBtn_Click(object sender, RoutedEventArgs e)
        {
            IndoorInfo indoor = (IndoorInfo)normalIndoorList.SelectedItem;
            if (indoor != null)
            {
                List<string> previewModel = new List<string>();
                previewModel.Add(indoor.ModelName);
                string _Code;
                List<String> otherInfo = new List<string>();
                var result = VmSubmittal.PreviewSubmittal("IDU", previewModel,otherInfo, out _Code);
                if (result)
                {
                }
                else
                {
                    string info = "";
                    foreach (var item in otherInfo)
                    {
                        info += "\n" + item;
                    }
                    MessageBox.Show(LanguageHelper.GetControlLanguage(_Code) + info);
                }
            }
            else
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("W40003"));
            }
        }
    }
}
