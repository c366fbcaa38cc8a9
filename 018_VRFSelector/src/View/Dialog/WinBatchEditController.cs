/*
 * Lets the user pick a controller type for one outdoor system, tick indoor units in a grid and
 * open a controller editor for the ticked units as a batch. The constructor prepares the system's
 * controller-type data, binds the window to the system, builds the grid columns, syncs the "check
 * all" box and subscribes to the system's property changes, in that order. When the selected
 * controller type changes, the handler rebuilds the list of selectable units and redraws the grid.
 * Tick state lives on the units themselves, so the grid, the check-all box and the edit button all
 * read and write the same IsCheck flags.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.WringModel;
using System.ComponentModel;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinBatchEditController.xaml 的交互逻辑
    /// </summary>
    public partial class WinBatchEditController
    {
        /// <summary>
        /// The system being edited; it is the window's data context, and its SelectIduConllection
        /// is the list the grid and the check-all box work on.
        /// </summary>
        private OutdoorSystemWring currentSystem;
        private ObservableCollection<DataGridColumnModel> IndoorUnitcolumn;

        public WinBatchEditController(OutdoorSystemWring System)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);

            // Runs on the incoming system before anything binds to it, so the controller-type data
            // exists when InitSystem sets the data context.
            System.InitIDUControllerType();
           
            currentSystem = System;

           

            Init();
        }

        private void Init()
        {
            InitSystem();
            InitUI();
            // Subscribing comes last, so building the UI does not itself run the controller-type
            // handler.
            Register();
        }
        /// <summary>
        /// 初始化UI
        /// </summary>
        private void InitUI()
        {
            InitShowList();
            InitCheckAll();
        }
        /// <summary>
        /// 注册事件
        /// </summary>
        private void Register()
        {
            currentSystem.PropertyChanged += CurrentSystemPropertyChanged;
        }
        /// <summary>
        /// 初始化显示列表
        /// </summary>
        private void InitShowList()
        {
            // The check column binds to each unit's IsCheck and the text columns to Name, Model
            // and ControllerList, with headers taken from language keys.
            IndoorUnitcolumn = new ObservableCollection<DataGridColumnModel>()
            {
                new DataGridColumnModel(DataGridColumnEnum.DataGridCheckBoxColumn,"","IsCheck","1",""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W50014"),"Name","1",""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W50015"),"Model","1",""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W12021"),"ControllerList","1",""),
            };

            // This runs again after type changes and batch edits, so the old columns are removed
            // before the list is recreated on the grid.
            DataGridHelper.RemoveColumns(DgIndoorUnits);
            DataGridHelper.CreateColumns(IndoorUnitcolumn, DgIndoorUnits);
        }
        /// <summary>
        /// 初始化选择室内机
        /// </summary>
        private void InitCheckAll()
        {
            //判断是否全选
            if (currentSystem.SelectIduConllection.All(p => p.IsCheck))
            {
                // Enumerable.All returns true for an empty collection, so the box is ticked when
                // no unit is listed; three units with one unticked give false.
                ChkCheckAllIDU.IsChecked = true;
            }
            else
            {
                ChkCheckAllIDU.IsChecked = false;
            }
        }
        /// <summary>
        /// 初始化系统
        /// </summary>
        private void InitSystem()
        {
            WBEC.DataContext = currentSystem;
        }
        /// <summary>
        /// 当前系统属性值改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentSystemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the selected controller type rebuilds the list; other property
            // changes are ignored.
            if (e.PropertyName == "SelectIDUControllerType")
            {
                // Units match when the text of their controller type equals the selected type's
                // Name.
                List<IndoorUnits> list = currentSystem.IduCollection.Where(p => p.IDUControllerType.ToString() == currentSystem.SelectIDUControllerType.Name).ToList();
                currentSystem.SelectIduConllection.Clear();
                foreach (IndoorUnits item in list)
                {

                    // A unit with any multi-control controller is left out, so it never appears in
                    // this batch list.
                    if (item.ControllerCollection.FirstOrDefault(p => p.m_IsMultiControl) == null)
                    {
                        currentSystem.SelectIduConllection.Add(item);
                    }
                }
                // The new list can differ in tick state, so the check-all box is synced before the
                // grid is rebuilt.
                InitCheckAll();
                InitShowList();
            }
        }
        /// <summary>
        /// 选择室内机复选框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkCheckAllIDU_Checked(object sender, RoutedEventArgs e)
        {

            // Copies the box's current state to every listed unit, so the same code ticks all of
            // them or unticks all of them.
            foreach (var item in currentSystem.SelectIduConllection)
            {
                if (ChkCheckAllIDU.IsChecked == true)
                {
                    item.IsCheck = true;
                }
                else
                {
                    item.IsCheck = false;
                }
            }
        }
        /// <summary>
        /// 室内机PreviewMouseUp事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgIndoorUnits_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            IndoorUnits selectValue = DgIndoorUnits.SelectedItem as IndoorUnits;

            if (selectValue != null)
            {
                // The selected row is looked up by reference in the full unit collection; if it is
                // not found there, nothing is toggled.
                IndoorUnits _currentIndoorUnits = currentSystem.IduCollection.FirstOrDefault(item => item == selectValue);
                // Flips the tick, so each mouse-up on the selected row switches the unit between
                // ticked and unticked.
                if (_currentIndoorUnits != null) _currentIndoorUnits.IsCheck = (_currentIndoorUnits.IsCheck) ? false : true;
            }

            // Runs even when no row is selected, so the check-all box always matches the units
            // after a click.
            InitCheckAll();            
        }
        /// <summary>
        /// 批量编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Only ticked units are passed to the editor; if none are ticked, the button does
            // nothing.
            List<IndoorUnits> iduCollection = currentSystem.SelectIduConllection.Where(item => item.IsCheck == true).ToList();
            if (iduCollection.Count > 0)
            {
                WinController win = new WinController(currentSystem, iduCollection);

                // Owning the editor by this window keeps it on top of the batch dialog while it is
                // shown.
                win.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(win);
                // The editor can change the units' controllers, so the columns are rebuilt to show
                // the new controller lists.
                InitShowList();
            }
        }
        /// <summary>
        /// 关闭窗体事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
