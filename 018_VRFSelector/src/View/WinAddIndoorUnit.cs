/*
 * Builds the dialog that adds one or more indoor units or edits the selected one, and binds its
 * controls to vm.CurrentSelectIndoor. The constructor picks a layout from three inputs. isCanvas
 * decides whether the series panel is shown. isEdit decides between loading stored defaults and
 * showing the existing unit's drop and AHU type. num picks the confirm button's text. It also
 * binds two quick-pick labels to the first two design conditions in vm.vmIdrDgnCnd and keeps them
 * in step through a collection-changed handler. The property-changed subscription made here is
 * removed again by the Closing handler.
 */
using VRFCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;
using VRFProject;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.View.Dialog;
using VRFSelector.View.UserControls;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.IndoorModel;
using System.Windows.Controls.Primitives;

namespace VRFSelector.View
{
    /// <summary>
    /// WinAddIndoorUnit.xaml 的交互逻辑
    /// </summary>
    public partial class WinAddIndoorUnit :BaseWindow 
    {
        /// <summary>
        /// Shared view model; CurrentSelectIndoor is the unit being added or edited and is the
        /// window's DataContext.
        /// </summary>
        private VmIndoor vm;
        private bool isEdit;
        private bool isCanvas;
        /// <summary>
        /// Reads and writes IndoorDesignCondition.xml, so the values last confirmed become the
        /// defaults for the next add.
        /// </summary>
        private XmlHelper xml = new XmlHelper();
        /// <summary>
        /// 设计工况
        /// </summary>
        DataSet ds = null;

        /// <summary>
        /// Count of validation errors reported by bound controls other than the five load boxes;
        /// Add_Error raises and lowers it.
        /// </summary>
        private int countError = 0;
        /// <summary>
        /// Count of load boxes that have an error and sit in a visible panel; UpdateErrorCount
        /// recomputes it. The add button is enabled only while this plus countError is zero.
        /// </summary>
        private int countChangeError = 0;
        private Dictionary<string, int> dicErrorControl = new Dictionary<string, int>();
        VRFProject.Project.iProjectContainerHelpr ProjectHelepr = ProjectContainerHelpr.GetInstance();
        private Guid pageid = Guid.NewGuid();
        /// <summary>
        /// True when the user chose a custom name; passed to CreateIndName and
        /// AddIndoorUnitCollection, and it skips the duplicate-name warning.
        /// </summary>
        private bool Nameflag;
        /// <summary>
        /// 室内机系列页面
        /// </summary>
        private WinIndoorUnitSeries win;

        /// <summary>
        /// winIdrDgnCnd
        /// </summary>
        private WinIdrDgnCnd winIdrDgnCnd;
        private VmRoomDevManagement VmManagement;
        /// <summary>
        /// Height after layout, used as the base so the AHUKIT extra 10 units is added once and can
        /// be undone.
        /// </summary>
        private double OldHeight;
        /// <summary>
        /// num equal to 2 picks button text key W00001, any other value W70006; _isEdit and
        /// _isCanvas stay fixed for the window's life.
        /// </summary>
        public WinAddIndoorUnit(VmIndoor _vm, int num = 0, bool _isEdit = false, bool _isCanvas = false)
        {
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            Nameflag = false;
            vm = _vm;
            isEdit = _isEdit;
            isCanvas = _isCanvas;
            InitializeComponent();

            LanguageHelper.GetElement(this);
            WindLeve1.Visibility = Visibility.Collapsed;
            VmManagement = new VmRoomDevManagement(true, true, false);
            VmManagement.m_IDU = vm.CurrentSelectIndoor;

            // A stored drop of exactly 0 preselects the Zero option; in add mode InitControlValue
            // later sets the drop layout again from the stored defaults.
            if (vm.CurrentSelectIndoor.DropFromOdu == 0)
            {
                this.Zero.IsChecked = true;
                this.TxtDropODU.Text = "0";
            }

            // Outside the canvas the series panel is hidden, and the allowed series are rebuilt
            // for the view model's current refrigerant before the combo box is filled.
            if (!isCanvas)
            {
                IndoorSeriesPanel.Visibility = Visibility.Collapsed;
                vm.CurrentSelectIndoor.m_RefrigerantSelected = vm.m_RefrigerantType;
                vm.InitAllowCollectionIDUSerice(isEdit);
            }
            else
            {
                this.Height = 690;
            }

            if (!isEdit)
            {
                if (isCanvas)
                {
                    InPutTextView.Visibility = Visibility.Collapsed;
                }
                else
                {
                    InPutTextView.Visibility = Visibility.Visible;
                    //胖按钮
                    Btn_Cancel.Margin = new Thickness(20, 0, 10, 0);
                    BtnAddIndu.Margin = new Thickness(10, 12, 0, 12);
                }
               
                // Add mode: a generated name is set before the stored defaults are loaded, and the
                // refrigerant can still be changed.
                vm.CurrentSelectIndoor.Name = vm.CreateIndName(Nameflag);
                InitControlValue();
                CbIduSeries.ItemsSource = vm.IndoorUnitSeriesAllowCollection; //也可以初始化指定数
                CbIduRefType.IsEnabled = true;
            }
            else
            {
                // Edit mode: the count and series panels are hidden, the existing unit's drop and
                // AHU type are shown, and the refrigerant is locked.
                IndoorSeriesPanel.Visibility = Visibility.Collapsed;
                InPutTextView.Visibility = Visibility.Collapsed;
                if (!isCanvas)
                {
                    Btn_Cancel.Margin = new Thickness(80, 0, 10, 0);
                    BtnAddIndu.Margin = new Thickness(80, 12, 0, 12);
                }
                

                ds = xml.ReadXML("IndoorDesignCondition.xml");
                GetDropODU();
                GetAhuType();
                CbIduSeries.ItemsSource = vm.IndoorUnitSeriesAllowCollection;
                CbIduRefType.IsEnabled = false;
            }
           
            if (num == 2)
            {
                string BtnName = LanguageHelper.GetControlLanguage("W00001");
                BtnAddIndu.Content = BtnName;
            }
            else
            {
                string BtnName = LanguageHelper.GetControlLanguage("W70006");
                BtnAddIndu.Content = BtnName;
            }
              
            // Every change to the unit is passed on to vm.UpdateIndoorSeries through this handler
            // until the window closes.
            vm.CurrentSelectIndoor.PropertyChanged += CurrentSelectIndoor_PropertyChanged;
            vm.CurrentSelectIndoor.CurrentUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
           
            this.DataContext = vm.CurrentSelectIndoor;
            ChkEXV.DataContext = vm.CurrentSelectIndoor;

            // The two labels show at most the first two design conditions; when the list is
            // shorter, a label keeps its XAML visibility.
            vm.vmIdrDgnCnd.m_ObIdrDgnCnd.CollectionChanged += this.m_ObIdrDgnCnd_CollectionChanged;
            if (vm.vmIdrDgnCnd.m_ObIdrDgnCnd.Count >= 1)
            {
                txDgn_1.DataContext = vm.vmIdrDgnCnd.m_ObIdrDgnCnd[0];
                txDgn_1.Visibility =Visibility.Visible;
            }

            if (vm.vmIdrDgnCnd.m_ObIdrDgnCnd.Count >= 2)
            {
                txDgn_2.DataContext = vm.vmIdrDgnCnd.m_ObIdrDgnCnd[1];
                txDgn_2.Visibility =Visibility.Visible;
            }

            vm.UpdateIndoorSeries("", false);
            UCIndoorSeries.Init();
            UCIndoorSeries.DataContext = vm;
            CbIduRefType.DataContext = vm;

            // After this line Height equals OldHeight, so an AHUKIT unit always opens 10 units
            // taller.
            OldHeight = Height;

            //2020.9.22解决R32新风型熔断片没有显示的BUG,该BUG原因是DataContext错位了
            if (Height == OldHeight && vm.CurrentSelectIndoor != null && vm.CurrentSelectIndoor.IduSeries.IduType == IDUType.AHUKIT)
            {
                this.Height = this.Height + 10;
            }
        }

        /// <summary>
        /// Rebinds txDgn_1 and txDgn_2 to items 0 and 1 when conditions are added, removed or
        /// moved. Add and Remove also hide a label whose item no longer exists, for example both
        /// labels when the list is empty. Replace and Reset actions leave the labels as they are.
        /// </summary>
        private void m_ObIdrDgnCnd_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                if (vm.vmIdrDgnCnd.m_ObIdrDgnCnd.Count >= 1)
                {
                    txDgn_1.DataContext = vm.vmIdrDgnCnd.m_ObIdrDgnCnd[0];
                    txDgn_1.Visibility = Visibility.Visible;
                }
                else
                {
                    txDgn_1.Visibility = Visibility.Hidden;
                }
                if (vm.vmIdrDgnCnd.m_ObIdrDgnCnd.Count >= 2)
                {
                    txDgn_2.DataContext = vm.vmIdrDgnCnd.m_ObIdrDgnCnd[1];
                    txDgn_2.Visibility = this.Visibility;
                }
                else
                {
                    txDgn_2.Visibility = Visibility.Hidden;
                }
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Move)
            {
                if (vm.vmIdrDgnCnd.m_ObIdrDgnCnd.Count >= 1)
                {
                    txDgn_1.DataContext = vm.vmIdrDgnCnd.m_ObIdrDgnCnd[0];
                    txDgn_1.Visibility = Visibility.Visible;
                }
                if (vm.vmIdrDgnCnd.m_ObIdrDgnCnd.Count >= 2)
                {
                    txDgn_2.DataContext = vm.vmIdrDgnCnd.m_ObIdrDgnCnd[1];
                    txDgn_2.Visibility = Visibility.Visible;
                }
            }
        }
    }
}
