/*
 * A WPF dialog for picking the controllers attached to one indoor unit, one generator, or several
 * indoor units at once. The user drags items between the available list (listBoxController) and
 * the selected list (listBoxSelectController). Each PreviewMouseMove handler starts a drag
 * carrying a ControllerWring and shows an adorner while it runs. The drop handlers read the item's
 * Guid_IDU to tell where it came from, then add a clone to, or remove an entry from, the view
 * model's SelectControllerCollection. OK turns that collection into Controller objects, stores
 * them through the view model, and adjusts the system's wiring length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using VRFModel.BMS;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.WringModel;
using MessageBox = System.Windows.MessageBox;

namespace VRFSelector.View
{
    /// <summary>
    /// WinController.xaml 的交互逻辑
    /// </summary>
    public partial class WinController : BaseWindow
    {
        /// <summary>
        /// View model that is also the DataContext; its SelectControllerCollection is the list that
        /// the drop handlers and BtnOk_Click read and change.
        /// </summary>
        public vmController Vm_ControllerList;
        /// <summary>
        /// Item taken from the list during a drag, set by both mouse-move handlers;
        /// listBoxController_Drop reuses it for the entry it removes.
        /// </summary>
        private object currentController = null;
        /// <summary>
        /// Stamped as Guid_IDU on every controller dropped into the selected list; in batch mode it
        /// is the first unit's ID.
        /// </summary>
        private Guid idu_Guid;
        /// <summary>
        /// Picks the single or per-unit branch in BtnOk_Click.
        /// </summary>
        private bool isBatch;
        /// <summary>
        /// Only the batch constructor sets this; in the other modes it stays null and is read only
        /// in the batch branch.
        /// </summary>
        List<IndoorUnits> IDUs { get; set; }
        /// <summary>
        /// Adorner layer of the list a drag started from; set to null once DoDragDrop returns.
        /// </summary>
        private AdornerLayer mAdornerLayer = null;
        public WinController(OutdoorSystemWring outdoorSystem, IndoorUnits IDU)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            Vm_ControllerList = new vmController(outdoorSystem, IDU);
            idu_Guid = IDU.ID;
            DataContext = Vm_ControllerList;
            isBatch = false;
        }
        public WinController(OutdoorSystemWring outdoorSystem, GeneratorUnits Gen)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            Vm_ControllerList = new vmController(outdoorSystem, Gen);
            idu_Guid = Gen.ID;
            DataContext = Vm_ControllerList;
            isBatch = false;
        }
        // 批量设置
        public WinController(OutdoorSystemWring outdoorSystem, List<IndoorUnits> IDUs)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            Vm_ControllerList = new vmController(outdoorSystem, IDUs);
            // The list must hold at least one unit, or indexing element 0 throws.
            idu_Guid = IDUs[0].ID;
            DataContext = Vm_ControllerList;
            this.IDUs = IDUs;
            isBatch = true;
        }
        /// <summary>
        /// Handles a drop on the selected-controllers area. Only items with an empty Guid_IDU,
        /// which come from the available list, are accepted. A clone is added only when
        /// CheckControllerSelectResult allows its type; otherwise the reason it wrote into statuStr
        /// is shown.
        /// </summary>
        private void ControllerControl_Drop(object sender, DragEventArgs e)
        {
            IDataObject data = new DataObject();
            data = e.Data;
            object str = data.GetData(typeof(ControllerWring));
            if (str != null)
            {
                var itemErr = str as ControllerWring;
                if (itemErr.Guid_IDU == Guid.Empty)
                {
                    int overEnergy = Vm_ControllerList.SelectControllerCollection.Count(item => item.m_ControllerType != ControllerType.YK);

                    // The clone, not the dragged catalog item, gets the unit's ID, so the catalog
                    // item still reads as unassigned and can be dropped again.
                    ControllerWring newController = itemErr.CloneObject();
                    newController.Guid_IDU = idu_Guid;
                    string statuStr = "";
                    if (Vm_ControllerList.CheckControllerSelectResult(newController.m_ControllerType, ref statuStr))
                    {
                        Vm_ControllerList.SelectControllerCollection.Add(newController);
                        PageCommon.ShowMsg("");
                    }
                    else { PageCommon.ShowMsg(statuStr); }
                }
            }
        }

        #region DragDrop 拖拽
        /// <summary>
        /// 按下鼠标，开始拖拽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WrapPanel_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (Mouse.LeftButton != MouseButtonState.Pressed)
                return; //不是按着左键移动，就退出。

            ListBox lb = listBoxController;
            // The selection is read first, then replaced by the content of the item under the
            // cursor, so the drag carries what was actually grabbed.
            currentController = lb.SelectedValue;  //获取选中的值

            // Get the current mouse position
            System.Windows.Point mousePos = e.GetPosition(listBoxController);
            // Returns when the pointer is over no visual, so a press on empty space starts no
            // drag.
            HitTestResult hitTestResult = VisualTreeHelper.HitTest(listBoxController, mousePos);
            if (hitTestResult == null)
                return;

            // The hit is usually a text or border inside the template; walking up the tree finds
            // the ListBoxItem that holds it.
            ListBoxItem hitVisual = Utils.FindVisualParent<ListBoxItem>(hitTestResult.VisualHit);
            if (hitVisual == null)
                return;

            if (hitVisual != null)
            {

                currentController = hitVisual.Content;
            }

            // Create our adorner
            DragDropStyle.DragDropAdorner adorner = new DragDropStyle.DragDropAdorner(hitVisual);
            // DoDragDrop blocks until the drag ends, which is why the adorner can be removed right
            // after it.
            mAdornerLayer = AdornerLayer.GetAdornerLayer(listBoxController);
            mAdornerLayer.Add(adorner);

            if (currentController != null)
            {
                // Keying the data by the ControllerWring type lets the drop handlers fetch it with
                // GetData(typeof(ControllerWring)).
                DataObject dragData = new DataObject(currentController as ControllerWring);
                DragDrop.DoDragDrop(lb, dragData, DragDropEffects.Copy);

                mAdornerLayer.Remove(adorner);
                mAdornerLayer = null;
            }
        }

        /// <summary>
        /// Copies each selected ControllerWring into a new Controller and hands the list to the
        /// view model, once in single mode or once per unit in batch mode. Wiring length changes by
        /// 3 for each controller gained or lost. For example, going from 1 to 3 controllers adds 6,
        /// and dropping 2 subtracts 6.
        /// </summary>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!isBatch)
            {
                List<Controller> ctrs = new List<Controller>();
                foreach (var wringCtrs in Vm_ControllerList.SelectControllerCollection)
                {
                    Controller ctr = new Controller();
                    ctr.m_IsStandard = wringCtrs.m_IsStandard;
                    ctr.m_Model = wringCtrs.m_Model;
                    ctr.m_ModelCustomer = wringCtrs.m_ModelCustomer;
                    ctr.m_Image = wringCtrs.m_Image;
                    ctr.m_name = wringCtrs.m_Name;
                    ctr.m_ControllerType = wringCtrs.m_ControllerType;
                    // In single mode the wiring item's Guid is cleared; the batch branch instead
                    // gives it a fresh Guid.
                    wringCtrs.Guid = Guid.Empty;
                    ctrs.Add(ctr);
                }
                // Counting before and after the store measures the net change that the length
                // adjustment below uses.
                var preControllerCount = Vm_ControllerList.CurrentIDUControllerCount(null);
                Vm_ControllerList.SetItControllers(ctrs, Vm_ControllerList.currentSystem.Id, null);
                var curCount = Vm_ControllerList.CurrentIDUControllerCount(null);

                Vm_ControllerList.currentSystem.WringTotallLength += 3 * (curCount - preControllerCount);
            }
            else
            {
                // 循环室内机
                foreach (var ds in IDUs)
                {
                    List<Controller> ctrs = new List<Controller>();
                    // k restarts for each unit, so two controllers on unit "A" are named
                    // A_<label>1 and A_<label>2, with the label taken from language key W17013.
                    int k = 0;
                    foreach (var wringCtrs in Vm_ControllerList.SelectControllerCollection)
                    {
                        Controller ctr = new Controller();
                        k += 1;
                        ctr.m_IsStandard = wringCtrs.m_IsStandard;
                        ctr.m_Model = wringCtrs.m_Model;
                        ctr.m_Image = wringCtrs.m_Image;
                        ctr.m_ModelCustomer = wringCtrs.m_ModelCustomer;
                        ctr.m_name = ds.Name + "_" + LanguageHelper.GetControlLanguage("W17013") + k.ToString() ;
                        ctr.m_ControllerType = wringCtrs.m_ControllerType;
                        ctr.m_ID = wringCtrs.m_ID;
                        ctr.Guid_New = Guid.NewGuid();
                        // This is overwritten on each pass, so after the loop each wiring item
                        // keeps the Guid made for the last unit.
                        wringCtrs.Guid = ctr.Guid_New;
                        ctrs.Add(ctr);
                    }
                    var preControllerCount = Vm_ControllerList.CurrentIDUControllerCount(ds);
                    Vm_ControllerList.BatchSetItControllers(ctrs, ds);
                    var curCount = Vm_ControllerList.CurrentIDUControllerCount(ds);

                    Vm_ControllerList.currentSystem.WringTotallLength += 3 * (curCount - preControllerCount);
                }
            }
            // Removals can push the total below zero; it is clamped at 0.
            if (Vm_ControllerList.currentSystem.WringTotallLength < 0)
            {
                Vm_ControllerList.currentSystem.WringTotallLength = 0;
            }
            Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Called repeatedly during a drag; refreshing the layer redraws the adorner.
        /// </summary>
        private void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            mAdornerLayer.Update();
        }
        /// <summary>
        /// Starts a drag from the selected list, following the same steps as
        /// WrapPanel_PreviewMouseMove.
        /// </summary>
        private void listBoxSelectController_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (Mouse.LeftButton != MouseButtonState.Pressed)
                return; //不是按着左键移动，就退出。

            ListBox lb = listBoxSelectController;
            currentController = lb.SelectedValue;  //获取选中的值

            System.Windows.Point mousePos = e.GetPosition(listBoxSelectController);
            HitTestResult hitTestResult = VisualTreeHelper.HitTest(listBoxSelectController, mousePos);
            if (hitTestResult == null)
                return;

            ListBoxItem hitVisual = Utils.FindVisualParent<ListBoxItem>(hitTestResult.VisualHit);
            if (hitVisual == null)
                return;

            if (hitVisual != null)
            {

                currentController = hitVisual.Content;
            }

            // Create our adorner
            DragDropStyle.DragDropAdorner adorner = new DragDropStyle.DragDropAdorner(hitVisual);
            mAdornerLayer = AdornerLayer.GetAdornerLayer(listBoxSelectController);
            mAdornerLayer.Add(adorner);
            if (currentController != null)
            {
                DataObject dragData = new DataObject(currentController as ControllerWring);
                DragDrop.DoDragDrop(lb, dragData, DragDropEffects.Copy);

                mAdornerLayer.Remove(adorner);
                mAdornerLayer = null;
            }
        }

        /// <summary>
        /// Handles a drop on the available list. An item with a set Guid_IDU came from the selected
        /// list, so the current selection there is unlinked, removed, and the removal is rechecked.
        /// An unassigned item of either listed model also removes the selection, but skips the
        /// recheck.
        /// </summary>
        private void listBoxController_Drop(object sender, DragEventArgs e)
        {
            IDataObject data = new DataObject();
            data = e.Data;
            object str = data.GetData(typeof(ControllerWring));
            if (str != null)
            {
                var itemErr = str as ControllerWring;

                if (itemErr.Guid_IDU != Guid.Empty)
                {
                    if (listBoxSelectController.SelectedValue != null)
                    {
                        currentController = listBoxSelectController.SelectedValue;
                        ControllerWring controllerToDel = currentController as ControllerWring;
                        // Guid_IDU is cleared before removal, so the object reads as unassigned
                        // again.
                        controllerToDel.Guid_IDU = Guid.Empty;
                        Vm_ControllerList.SelectControllerCollection.Remove(controllerToDel);
                        Vm_ControllerList.CheckControllerRemoveResult();
                    }
                }
                else if (itemErr.m_Model == "XE70-11/H" || itemErr.m_Model == "XK57")
                {
                    if (listBoxSelectController.SelectedValue != null)
                    {
                        currentController = listBoxSelectController.SelectedValue;
                        ControllerWring controllerToDel = currentController as ControllerWring;
                        controllerToDel.Guid_IDU = Guid.Empty;
                        Vm_ControllerList.SelectControllerCollection.Remove(controllerToDel);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Maps the chosen tab's name to a ControllerType and reloads the available list for that
        /// type; an unmatched name leaves the default GC.
        /// </summary>
        private void TabControllerType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var curTab = TabControllerType.SelectedItem as System.Windows.Controls.TabItem;
            if (curTab != null)
            {
                var controllerType = ControllerType.GC;
                switch (curTab.Name)
                {
                    case "CtrGC":
                        controllerType = ControllerType.GC;
                        break;
                    case "CtrXK":
                        controllerType = ControllerType.XK;
                        break;
                    case "CtrDB":
                        controllerType = ControllerType.DB;
                        break;
                    case "CtrLC":
                        controllerType = ControllerType.LC;
                        break;
                    case "CtrYK":
                        controllerType = ControllerType.YK;
                        break;
                    case "CtrVA":
                        controllerType = ControllerType.VA;
                        break;
                }

                Vm_ControllerList.InitWringControllerListShow(controllerType);
            }
        }
    }
    internal static class Utils
    {
        /// <summary>
        /// Checks obj itself first, then each visual parent in turn; returns null when obj is null
        /// or no ancestor is a T.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject obj)
where T : class
        {
            while (obj != null)
            {
                if (obj is T)
                    return obj as T;

                obj = VisualTreeHelper.GetParent(obj);
            }
            return null;
        }

    }
}
