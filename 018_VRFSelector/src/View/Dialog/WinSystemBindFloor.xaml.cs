/*
 * Lets the user choose which floors a drawing system is bound to, limited to floors of a single
 * building, and applies the changes when OK is pressed. The constructor fills a set of checked
 * floor IDs from the bindings the view model already holds. Each checkbox reads that set when it
 * loads and updates it when toggled. OK then walks every floor, creating or deleting bindings to
 * match the set. BuildGuid holds the building of the checked floors and is shared by the seeding
 * and toggle code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.ViewModel;
namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinSystemBindFloor.xaml 的交互逻辑
    /// </summary>
    public partial class WinSystemBindFloor : BaseWindow
    {
        private VmDrawing Vm;

        private Guid systemGuid;
        /// <summary>
        /// Building that the checked floors belong to. CheckBox_Checked reads it only while
        /// checkedFloors is non-empty, so its empty starting value never blocks the first pick.
        /// </summary>
        private Guid BuildGuid = new Guid();
        /// <summary>
        /// 勾选的楼层（只能是同一栋楼的楼层）
        /// </summary>
        private readonly HashSet<Guid> checkedFloors = new HashSet<Guid>();
        public WinSystemBindFloor(VmDrawing vmDrawing, Guid sysID)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            Vm = vmDrawing;
            systemGuid = sysID;
            // Fills checkedFloors, which CheckBox_Loaded reads to set each box's initial state.
            InitBuildSelected();
            TvBuildDrawing.ItemsSource = Vm.m_VmRoomDevManagement.m_BuildTree.BuildList;
        }
        private IEnumerable<BuildFloorNode> AllFloors()
        {
            return Vm.m_VmRoomDevManagement.m_BuildTree.BuildList.SelectMany(b => b.FloorList);
        }
        /// <summary>
        /// 已绑定到该系统的楼层预先勾选，记下它们所在的楼栋
        /// </summary>
        private void InitBuildSelected()
        {
            foreach (BuildFloorNode floor in AllFloors().Where(f => Vm.GetSystemFloorNode(systemGuid, f.FloorGuid) != null))
            {
                checkedFloors.Add(floor.FloorGuid);
                // If the existing bindings span several buildings, the building of the last floor
                // enumerated is the one kept.
                BuildGuid = floor.BuildGuid;
            }
        }
        private void CheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            BuildFloorNode floor = checkBox.DataContext as BuildFloorNode;
            // A box whose item is not a floor node is always shown unchecked.
            checkBox.IsChecked = floor != null && checkedFloors.Contains(floor.FloorGuid);
        }
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            BuildFloorNode floor = checkBox.DataContext as BuildFloorNode;
            if (floor == null) return;
            if (checkBox.IsChecked == true)
            {
                // 一个系统只绑定一栋楼的楼层
                if (checkedFloors.Count > 0 && floor.BuildGuid != BuildGuid)
                {
                    // A floor from another building is unticked again and not recorded. Once the
                    // set has emptied, any building is accepted and becomes the new BuildGuid.
                    checkBox.IsChecked = false;
                    return;
                }
                checkedFloors.Add(floor.FloorGuid);
                BuildGuid = floor.BuildGuid;
            }
            else
            {
                checkedFloors.Remove(floor.FloorGuid);
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without touching any binding, and the checked set is discarded.
            Close();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // ToList takes the floor sequence before the loop starts, so the loop does not depend
            // on any changes the create and delete calls below make.
            foreach (BuildFloorNode floor in AllFloors().ToList())
            {
                SystemFloorNode bound = Vm.GetSystemFloorNode(systemGuid, floor.FloorGuid);
                // Only differences are written. A floor whose checked state already matches its
                // binding falls through both branches untouched.
                if (checkedFloors.Contains(floor.FloorGuid) && bound == null)
                {
                    Vm.CreateSystemFloor(systemGuid, floor.FloorGuid);
                }
                // 楼层上已有设备时保留绑定，设备经系统楼层的删除菜单移除
                else if (!checkedFloors.Contains(floor.FloorGuid) && bound != null && bound.DeviceList.Count == 0)
                {
                    Vm.DeleteSystemFloor(systemGuid, floor.FloorGuid);
                }
            }
            Close();
        }
    }
}
