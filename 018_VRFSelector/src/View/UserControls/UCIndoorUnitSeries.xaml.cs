/*
 * A WPF control that lists indoor unit series and, for the chosen series, rebuilds the unit grid's
 * columns and shows that series' units. Both a data context change and a list selection change
 * lead to ShowDataGrid. ShowDataGrid picks a column set by series type, stores it in the shared
 * DgIndoorUnit field and recreates the grid columns from it. Init must run before any series is
 * shown, because the column builders read unit labels from the Units field it sets.
 * Double-clicking a unit copies it into the view model's current indoor, and the submittal button
 * previews a document for the selected model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using static VRFSelector.Common.PageConst;
using VRFCommon.OEMConfigManager;
using VRFCommon;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UCIndoorUnitSeries.xaml 的交互逻辑
    /// </summary>
    public partial class UCIndoorUnitSeries : UserControl
    {
        /// <summary>
        /// Column definitions for normalIndoorList. One of the Init*List methods replaces this on
        /// each ShowDataGrid call, before the definitions are turned into real grid columns.
        /// </summary>
        private ObservableCollection<DataGridColumnModel> DgIndoorUnit = null;

        /// <summary>
        /// Preference units captured in Init. The column builders dereference this for unit labels,
        /// so a series shown before Init runs would hit a null reference.
        /// </summary>
        private PreferenceUnits Units = null;

        /// <summary>
        /// Config singleton fetched in Init and read there only to decide whether the submittal
        /// panel is visible.
        /// </summary>
        ConfigInfo configInfo=null;

        public UCIndoorUnitSeries()
        {
            InitializeComponent();

            LanguageHelper.GetElement(this);

            // Lets the series list source and the grid be rebuilt each time a new view model is
            // assigned to the control.
            this.DataContextChanged += UCIndoorUnitSeries_DataContextChanged;
        }

        /// <summary>
        /// 如果在切换页面时（比如切换到Result）listboxIndoorSeries默认选中的那个系列不是Manual系列则在点击listboxIndoorSeries中的Manual系列时，不会触发选择改变事例，会导致切换回来后ListboxIndoor显示的不是Manual的内部机列表 则必须绑定DataContext改变事件，重新给DataContext赋值，但是不知道为什么如果在Manual中切换到RefNo再切换回来RefNo处的DataContext一定是原来的DataContext并且VmIndoor.m_SelectorType==SelectorType.General,不明白为什么,导致listboxIndoorSeries中的ItemSource必须赋值为原来的AvailableIndoorUnitSeries而不能是FilteredIndoor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UCIndoorUnitSeries_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            VmIndoor vmIndoor = this.DataContext as VmIndoor;
            if (vmIndoor != null)
            {
                // The VRF selector binds the whole allowed series collection. Every other selector
                // type binds the series held by the current indoor.
                if (vmIndoor.m_SelectorType == SelectorType.VRF)
                {
                    listBoxIndoorSeries.ItemsSource = vmIndoor.IndoorUnitSeriesAllowCollection;
                }
                else
                {
                    //VmIndoorUnit contained in VmIndoor
                    listBoxIndoorSeries.ItemsSource = vmIndoor.CurrentSelectIndoor.IndoorSeriesCollection;
                }
                
                // After ItemsSource is replaced, whatever the list now reports as selected drives
                // the grid. With no selection the grid keeps its old columns and rows.
                BaseIDUSeries baseIDUSeries = listBoxIndoorSeries.SelectedItem as BaseIDUSeries;
                if (baseIDUSeries == null)
                    return;

                ShowDataGrid(baseIDUSeries);
            }
        }

        public void Init()
        {
            configInfo = ConfigInfo.GetInstance();
            Units = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
            // The submittal panel is visible only when the area is North American and the config
            // enables submittals. In every other case it is collapsed.
            if(ProjectHelper.GetCurrArea()==VRFModel.Enum.Area.North_American)
            {
                if(configInfo.getShowSubmittal())
                {
                    SubmittalPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    SubmittalPanel.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                SubmittalPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 根据选择的系列  显示相应的属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void listBoxIndoorSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Takes the same path as the data context handler. A cleared selection returns early
            // and leaves the grid unchanged.
            BaseIDUSeries baseIDUSeries = listBoxIndoorSeries.SelectedItem as BaseIDUSeries;
            if (baseIDUSeries == null)
                return;

            ShowDataGrid(baseIDUSeries);
        }
        
        /// <summary>
        /// 双击选择室内机 并在详细信息中显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void normalIndoorList_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            VmIndoor vmIndoor = this.DataContext as VmIndoor;
            // This is a direct cast, so the selected row must be an IndoorInfo or null.
            IndoorInfo indoorInfo = (IndoorInfo)normalIndoorList.SelectedItem;
            if (indoorInfo != null)
            {
                //VmIndoor --> VmIndoorUnit
                vmIndoor.CurrentSelectIndoor.IndoorModel = indoorInfo;
                vmIndoor.CurrentSelectIndoor.ModelName = indoorInfo.ModelName;

                //通过设置CurrentSelectIndoor的CoolingCapacity赋值?
                //还是通过SizingPreview手动 计算 之后赋值 更有利于形成族
                if (!vmIndoor.CurrentSelectIndoor.IsManualSelection || vmIndoor.CurrentSelectIndoor.Cooling == 0)
                {
                    // Tc and Hc are turned into text and then parsed back to double. Sensible is
                    // reset to 0 whenever the capacities are taken from the catalog row.
                    vmIndoor.CurrentSelectIndoor.Cooling = Convert.ToDouble(indoorInfo.Tc.ToString());
                    //预报能力的单位 也取决于首选项
                    vmIndoor.CurrentSelectIndoor.Heating = Convert.ToDouble(indoorInfo.Hc.ToString());
                    vmIndoor.CurrentSelectIndoor.Sensible = 0;
                }
            }
        }

        /// <summary>
        /// 根据IduSeries（Maunal中是IndoorInfo） Type初始化DataGrid的列
        /// </summary>
        private void InitNormalIndoorList()
        {
            // Five columns. ShowDataGrid appends a sixth for duct-type series.
            DgIndoorUnit = new ObservableCollection<DataGridColumnModel>
            {
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13005", "ModelName"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13025", "Tc", "1", Units.PowerUnitStr, ""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13023", "Hc", "1", Units.PowerUnitStr, ""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13041", "Sc", "1", Units.WeightUnitStr, ""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13029", "Sound", "1", "dB(A)", "")
            };
        }

        /// <summary>
        /// 根据IduSeries（Maunal中是IndoorInfo） Type初始化DataGrid的列
        /// </summary>
        private void InitFreshAirList()
        {
            // Fresh air series show pressure range, airflow and sound instead of capacities.
            DgIndoorUnit = new ObservableCollection<DataGridColumnModel>
            {
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13005", "ModelName"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13033", "PressureRange", "1", Units.PressureUnitStr, ""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W30019", "Airflow", "1", Units.WindVolUnitStr, ""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13029", "Sound", "1", "dB(A)", "")
            };
        }

        /// <summary>
        /// 根据IduSeries（Maunal中是IndoorInfo） Type初始化DataGrid的列
        /// </summary>
        private void InitAhuList()
        {
            // Six AHU columns. Only the Tc column passes a non-empty final argument.
            DgIndoorUnit = new ObservableCollection<DataGridColumnModel>
            {
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13005", "ModelName"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W14063", "Tc", "1", Units.PowerUnitStr, "W13046"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13054", "CoolRange", "1", PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PowerUnitStr, ""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13055", "HeatRange", "1", Units.PowerUnitStr, ""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13056", "SensibleRange", "1", Units.PowerUnitStr, ""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13058", "WindRange", "1", Units.WindVolUnitStr, "")
            };
        }

        private void ShowDataGrid(BaseIDUSeries currentIndoorSeries)
        {
            // The series type chooses the column set. A type outside these three branches keeps
            // whatever DgIndoorUnit the previous call built.
            if (currentIndoorSeries.IndoorSeriesType == IndoorSeriesTypeEnum.NormalIndoorUnit)
            {
                //绝大部分IDU为5列
                //特殊的为6列
                if (currentIndoorSeries.IduType == VRFModel.Enum.IDUType.Duct || currentIndoorSeries.IduType == VRFModel.Enum.IDUType.Umatch_Duct)
                {
                    this.InitNormalIndoorList();
                    this.DgIndoorUnit.Add(new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13033", "PressureRange", "1", Units.PressureUnitStr, ""));
                }
                else
                {
                    this.InitNormalIndoorList();
                }
            }
            else if (currentIndoorSeries.IndoorSeriesType == IndoorSeriesTypeEnum.FreshAir)
            {
                this.InitFreshAirList();
            }
            else if (currentIndoorSeries.IndoorSeriesType == IndoorSeriesTypeEnum.AhuKit)
            {
                this.InitAhuList();
            }

            //删除DataGrid再重新创建 如果DataGrid中的列已经加了Binding，则通过添加列再初始化的方式不会改变原来DataGridColumn中的Binding（因为加了Binding之后再初始化的话只会修改Binding模式为默认的，并不会重新对Binding赋值）
            // 初始化normalIndoorList前先删除其下所有列
            DataGridHelper.RemoveColumns(this.normalIndoorList);
            // Columns are rebuilt before the new rows are assigned, so the rows are shown under
            // the current series' columns.
            DataGridHelper.CreateColumns(this.DgIndoorUnit, this.normalIndoorList);
            normalIndoorList.ItemsSource = currentIndoorSeries.IndoorCollection;
        }

        private void SubmittalBtn_Click(object sender, RoutedEventArgs e)
        {
            // get model
            IndoorInfo indoorInfo = (IndoorInfo)normalIndoorList.SelectedItem;
            if (indoorInfo != null)
            {
                // set parameter
                List<string> modelList = new List<string>();
                modelList.Add(indoorInfo.ModelName);
                string info;
                List<string> errList = new List<string>();

                // call interface
                bool ret = VmSubmittal.PreviewSubmittal("IDU", modelList, errList, out info);
                if (ret)
                {
                    // preview ok
                }
                else
                {
                    // preview fail
                    string errStr = "";
                    // Each error goes on its own line after the localized message. With two errors
                    // the text is the message, a newline and the first error, then a newline and
                    // the second.
                    foreach(string value in errList)
                    {
                        errStr += "\n"+value;
                    }
                    MessageBox.Show(LanguageHelper.GetControlLanguage(info) + errStr);
                }
            }
            else
            {
                // Shown when no grid row is selected.
                MessageBox.Show(LanguageHelper.GetControlLanguage("W40003"));
            }
        }
    }
}
