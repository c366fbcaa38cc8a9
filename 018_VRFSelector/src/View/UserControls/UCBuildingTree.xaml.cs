/*
 * Drives a WPF user control that shows a tree of buildings, floors and rooms beside detail and
 * design panels, in one of two modes chosen by the view model's m_IsShowDevPanl. With
 * m_IsShowDevPanl false, the tree selection fills read-only building, floor or room panels, which
 * the Edit buttons unlock. With it true, rooms are ticked to attach them to an indoor unit. The
 * control listens to the VmRoomDevManagement's PropertyChanged: a change of m_SelectNode rebuilds
 * the detail panels through UpdataPanl, and a change of m_DesignPanlSelectNode rebinds the design
 * panels through UpdataDesignPanl. New buildings, floors and rooms start as drafts bound to the
 * new-node forms and reach ProjectHelper.GetCurrProject().m_BuildTree only when the matching add
 * button is pressed, as do edits, deletes and moves. The _isSyncing flag stops checkbox events
 * from feeding back into list selection while code itself changes checkboxes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VRFCommon;
using VRFModel.Canvas;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;
using VRFSelector.Model;
using VRFSelector.View.Dialog;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.DrawingModel;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UCBuildingTree.xaml 的交互逻辑
    /// </summary>
    public partial class UCBuildingTree : UserControl
    {
        public UCBuildingTree()
        {
            InitializeComponent();
            // GetElement is given the control only after InitializeComponent, so the XAML-defined
            // elements already exist when it runs.
            LanguageHelper.GetElement(this);

            // All view-model wiring happens in the DataContextChanged handler, so the control does
            // nothing with the view model until a DataContext is assigned.
            this.DataContextChanged += UCBuildingTree_DataContextChanged;
        }

        /// <summary>
        /// Attaches to the new view model, sizes the control for one of two layouts, and detaches
        /// from the old view model. When the new DataContext is not a VmRoomDevManagement, only the
        /// detach step runs, and size and panels keep their previous state.
        /// </summary>
        private void UCBuildingTree_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is VmRoomDevManagement vm)
            {
                // This subscription is what makes UpdataPanl and UpdataDesignPanl run when the
                // view model reports m_SelectNode or m_DesignPanlSelectNode changes.
                vm.PropertyChanged += VmManagement_PropertyChanged;

                Height = 580d;

                //设备面板
                if (vm.m_IsShowDevPanl)
                {
                    // Device mode hides the control panel and gives the tree 540 of the 580
                    // height; Width is left as it was, unlike room mode, which fixes it at 940.
                    ControlPanl.Visibility = Visibility.Collapsed;
                    TvBuildDrawing.Height = 540d;
                    if (vm.m_IDU.RoomContext.RoomInfos.Count > 0)
                    {
                        // Preselecting the first room of the indoor unit gives DevRoomList a
                        // starting selection; with no rooms nothing is selected.
                        DevRoomList.SelectedItem = vm.m_IDU.RoomContext.RoomInfos[0];
                    }
                }
                else//房间面板
                {
                    // Room mode shows the control panel, and the tree gets 530 of the 580 height.
                    ControlPanl.Visibility = Visibility.Visible;
                    Width = 940d;
                    TvBuildDrawing.Height = 530d;
                }
            }


            if (e.OldValue is VmRoomDevManagement oldVm)
            {
                // Unsubscribing keeps a replaced view model from still calling UpdataPanl and
                // UpdataDesignPanl on this control.
                oldVm.PropertyChanged -= VmManagement_PropertyChanged;
            }
        }




        /// <summary>
        /// Tree selection feeds m_SelectNode only in room mode; in device mode clicking tree items
        /// leaves m_SelectNode unchanged, and room picks go through RoomChexkBox_Checked and
        /// Border_MouseDown instead.
        /// </summary>
        private void TvBuildDrawing_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;
            if (!vm.m_IsShowDevPanl)
            {
                vm.m_SelectNode = e.NewValue;
            }
        }

        /// <summary>
        /// Dispatches on the property name string, so these strings have to match the names the
        /// view model raises; other property changes are ignored.
        /// </summary>
        private void VmManagement_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "m_SelectNode")
            {
                UpdataPanl();
            }
            if(e.PropertyName == "m_DesignPanlSelectNode")
            {
                UpdataDesignPanl();
            }
        }
        /// <summary>
        /// Rebinds the two design panels from m_DesignPanlSelectNode. A null node clears both
        /// panels and disables both pairs of text boxes. A RoomIndoor goes to RoomDesign and a
        /// RoomInfo to IduDesign, each enabling only its own pair while the other panel keeps what
        /// it had. Any other type changes nothing. Exceptions are logged, not rethrown.
        /// </summary>
        private void UpdataDesignPanl()
        {
            try
            {
                VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;

                if (vm.m_DesignPanlSelectNode == null)
                {
                    this.IduDesign.DataContext = null;
                    this.RoomDesign.DataContext = null;
                    this.InitIDUDesignPanlIsEnabled(false);
                    this.InitRoomDesignPanlIsEnabled(false);
                }
                else
                {
                    if (vm.m_DesignPanlSelectNode is RoomIndoor node)
                    {
                        this.RoomDesign.DataContext = node;
                        this.InitRoomDesignPanlIsEnabled(true);
                    }
                    else if (vm.m_DesignPanlSelectNode is RoomInfo node1)
                    {
                        this.IduDesign.DataContext = node1;
                        this.InitIDUDesignPanlIsEnabled(true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// Rebuilds the detail area for vm.m_SelectNode in room mode. It clears the design node and
        /// returns to the detail view. It then shows one of the building, floor or room panels,
        /// bound to the CloneBaseInfo result of the selected node and locked read-only. With a null
        /// or other node the three panels keep their previous visibility and binding. The confirm
        /// and cancel handlers call it again after an edit.
        /// </summary>
        private void UpdataPanl()
        {
            try
            {
                VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;
                // In device mode the detail panels are not used, so nothing is touched.
                if (vm.m_IsShowDevPanl)
                {
                    return;
                }
                // Clearing the design node first leaves the design boxes disabled until a new
                // design node is chosen, such as the first indoor unit selected below.
                vm.m_DesignPanlSelectNode = null;
                // Leaving any open new-node form here means a selection change abandons a draft
                // without adding it to the tree.
                NodePandVisable();

                if (vm.m_SelectNode is BuildNode node1)
                {
                    // The panel is bound to the CloneBaseInfo result rather than the tree node;
                    // Btn_ConfirmBuild_Click later reads this same object back from
                    // BuildingPanl.DataContext.
                    this.BuildingPanl.DataContext = node1.CloneBaseInfo();
                    this.BuildingPanl.Visibility = Visibility.Visible;
                    this.FloorPanl.Visibility = Visibility.Collapsed;
                    this.RoomPanl.Visibility = Visibility.Collapsed;
                    SetBuildPanlIsEnabled(false);
                }
                else if (vm.m_SelectNode is BuildFloorNode node2)
                {
                    this.FloorPanl.DataContext = node2.CloneBaseInfo();
                    this.BuildingPanl.Visibility = Visibility.Collapsed;
                    this.FloorPanl.Visibility = Visibility.Visible;
                    this.RoomPanl.Visibility = Visibility.Collapsed;
                    SetFloorPanlIsEnabled(false);
                }
                else if (vm.m_SelectNode is RoomNode node3)
                {
                    // InitRoomIndoor runs on the tree node before cloning and before RoomIndoors
                    // is read below.
                    node3.InitRoomIndoor();
                    RoomNode node = node3.CloneBaseInfo();
                    this.RoomPanl.DataContext = node;
                    // The two room design text boxes share the room panel's object, so they show
                    // and edit the same values.
                    this.TxtRoomDesignA.DataContext = node;
                    this.TxtRoomDesignB.DataContext = node;
                    this.BuildingPanl.Visibility = Visibility.Collapsed;
                    this.FloorPanl.Visibility = Visibility.Collapsed;
                    this.RoomPanl.Visibility = Visibility.Visible;
                    if (node3.RoomIndoors.Count > 0)
                    {
                        // Selecting the first indoor unit in DevList gives the design panel a
                        // starting node through the list's selection handling; a room with no
                        // indoor units leaves the design panel cleared.
                        DevList.SelectedItem = node3.RoomIndoors[0];
                    }
                    SetRoomPanlIsEnabled(false);
                }
            }
            catch (System.Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }


        /// <summary>
        /// Switches from the detail view to the new-node view with all three new forms hidden.
        /// Callers show the one form they need afterwards, so their call must come after this one.
        /// </summary>
        private void NewNodePandVisable()
        {
            NodePand.Visibility = Visibility.Collapsed;
            NewNodePand.Visibility = Visibility.Visible;

            InitNewNodePanlVisable();
        }

        /// <summary>
        /// Switches back to the detail view and hides all three new-node forms; their DataContext
        /// drafts stay in place until replaced.
        /// </summary>
        private void NodePandVisable()
        {
            NodePand.Visibility = Visibility.Visible;
            NewNodePand.Visibility = Visibility.Collapsed;

            InitNewNodePanlVisable();
        }

        private void InitNewNodePanlVisable()
        {
            this.newBuildingPanl.Visibility = Visibility.Collapsed;
            this.newFloorPanl.Visibility = Visibility.Collapsed;
            this.newRoomPanl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Enables or disables only the C and D boxes of the room design panel; the A and B boxes
        /// are governed by SetRoomPanlIsEnabled.
        /// </summary>
        private void InitRoomDesignPanlIsEnabled(bool isEnable)
        {
            this.TxtRoomDesignC.IsEnabled = isEnable;
            this.TxtRoomDesignD.IsEnabled = isEnable;
        }

        private void InitIDUDesignPanlIsEnabled(bool isEnable)
        {
            this.TxtDesignC.IsEnabled = isEnable;
            this.TxtDesignD.IsEnabled = isEnable;
        }

        /// <summary>
        /// Context-menu delete for a building row, where the menu item's DataContext is the row's
        /// node. The view model refuses to delete the last building, and message C30010 is shown
        /// both then and when the row is not a BuildNode.
        /// </summary>
        private void DelBuild_Click(object sender, RoutedEventArgs e)
        {


            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;
            MenuItem item = sender as MenuItem;
            if (item.DataContext is BuildNode node && !vm.IsTheLastBuild(node))
            {
                ProjectHelper.GetCurrProject().m_BuildTree.DeleteBuild(node.BuildGuid);
            }
            else
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("C30010"));
            }
        }

        /// <summary>
        /// Same pattern for floors: IsTheLastFloor blocks removal of the last floor and message
        /// C30009 is shown instead. The floor is addressed by its building and floor GUIDs.
        /// </summary>
        private void DelFloor_Click(object sender, RoutedEventArgs e)
        {
            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;
            MenuItem item = sender as MenuItem;




            if (item.DataContext is BuildFloorNode node && !vm.IsTheLastFloor(node))
            {
                ProjectHelper.GetCurrProject().m_BuildTree.DeleteFloor(node.BuildGuid, node.FloorGuid);
            }
            else
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("C30009"));
            }
        }

        /// <summary>
        /// Rooms have no last-item guard and no message; a row that is not a RoomNode is ignored
        /// silently.
        /// </summary>
        private void DelRoom_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item.DataContext is RoomNode node)
            {
                ProjectHelper.GetCurrProject().m_BuildTree.DeleteRoom(node.m_BuildGuid, node.m_FloorGuid, node.m_RoomGuid);
            }
        }

        /// <summary>
        /// Creates a draft floor under the clicked building and shows it in the new-floor form;
        /// nothing reaches the build tree until Btn_AddFloor_Click.
        /// </summary>
        private void NewFloor_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;

            if (item.DataContext is BuildNode node)
            {
                BuildFloor m_BuildFloor = new BuildFloor(node.BuildGuid, LanguageHelper.GetControlLanguage("newFloor"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                BuildFloorNode floorNode = new BuildFloorNode(node, m_BuildFloor);

                floorNode.IsShowMenu = true;
                this.newFloorPanl.DataContext = floorNode;

                // NewNodePandVisable hides all new-node forms, so the floor form is made visible
                // only after it.
                NewNodePandVisable();
                this.newFloorPanl.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Creates a draft room on the clicked floor. Like NewFloor_Click, it only fills the
        /// new-room form, and Btn_AddRoom_Click does the actual add.
        /// </summary>
        private void newRoom_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;

            if (item.DataContext is BuildFloorNode node)
            {
                Room room = new Room(node.BuildGuid, node.FloorGuid, LanguageHelper.GetControlLanguage("newRoom"));
                RoomNode roomNode = new RoomNode(room);

                roomNode.IsShowMenu = true;
                // This path sets height, area and the lowest flag from the floor, like the
                // toolbar path.
                roomNode.m_Height = node.m_DefRoomHeight;
                roomNode.m_RoomArea = node.m_DefRoomArea;
                roomNode.IsLowest = node.IsLowest;
                this.newRoomPanl.DataContext = roomNode;

                NewNodePandVisable();
                this.newRoomPanl.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Handles a room checkbox in device mode by syncing the indoor unit's room list with
        /// roomNode.m_IsChecked. Rooms are matched by m_RoomGuid, so checking a room already in
        /// RoomInfos adds nothing and unchecking a room not in it removes nothing.
        /// </summary>
        private void RoomChexkBox_Checked(object sender, RoutedEventArgs e)
        {
            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;
            RoomNode roomNode = (sender as CheckBox).DataContext as RoomNode;

            if (roomNode != null)
            {
                if (roomNode.m_IsChecked)
                {
                    //不存在则添加
                    if (vm.m_IDU.RoomContext.RoomInfos.FirstOrDefault(item => item.m_Room.m_RoomGuid == roomNode.m_RoomGuid) == null)
                    {
                        // The room object comes from the project's build tree by GUID, not from
                        // the tree row. The last RoomInfos entry is then selected in DevRoomList.
                        vm.m_IDU.RoomContext.AddRoom(vm.m_IDU.Id, ProjectHelper.GetCurrProject().m_BuildTree.GetRoom(roomNode.m_RoomGuid));
                        this.DevRoomList.SelectedItem = vm.m_IDU.RoomContext.RoomInfos.Last();
                    }
                }
                else
                {
                    if (vm.m_IDU.RoomContext.RoomInfos.FirstOrDefault(item => item.m_Room.m_RoomGuid == roomNode.m_RoomGuid) != null)
                    {
                        vm.m_IDU.RoomContext.DelRoom(roomNode.m_RoomGuid);
                    }
                }
            }
        }


        /// <summary>
        /// Refuses a new lowest-floor tick by unticking the box when IsBuidingExciteLowestFloor
        /// reports the building already has one. The floor is then written to the build tree
        /// through EditFloor whether the tick stayed, was reverted or was an untick.
        /// </summary>
        private void IsLowestFloorCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                BuildFloorNode node = checkBox.DataContext as BuildFloorNode;
                VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;
                if (checkBox.IsChecked == true && vm.IsBuidingExciteLowestFloor(node.BuildGuid, node.FloorGuid))
                {
                    checkBox.IsChecked = false;
                }
                ProjectHelper.GetCurrProject().m_BuildTree.EditFloor(node.Getdata());
            }
        }

        #region 工具栏事件
        /// <summary>
        /// Opens the building edit dialog for the current view model, owned by the window hosting
        /// this control; nothing happens without a VmRoomDevManagement.
        /// </summary>
        private void BtnEdit_Click(object sender, MouseButtonEventArgs e)
        {
            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;
            if (vm != null)
            {
                WinBuildingEdit win = new WinBuildingEdit(vm);
                win.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(win);
            }
        }

        /// <summary>
        /// Toolbar add, where the kind of draft depends on the current selection. No selection or a
        /// building gives a new building whose initial floor is set up by InitFloor. A floor gives
        /// a sibling floor in the same building. A room gives a sibling room on the same floor with
        /// defaults from that floor. The form is filled, but the tree changes only on the matching
        /// add button.
        /// </summary>
        private void ImgAddBuid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Called before any form is shown, because it hides all three new-node forms.
            NewNodePandVisable();

            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;

            if (vm.m_SelectNode == null || vm.m_SelectNode is BuildNode)
            {
                Build m_Build = new Build(LanguageHelper.GetControlLanguage("newBuild"));
                m_Build.InitFloor(LanguageHelper.GetControlLanguage("FloorName"), LanguageHelper.GetControlLanguage("RoomName"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));

                BuildNode node = new BuildNode(m_Build);
                node.IsShowMenu = true;
                this.newBuildingPanl.DataContext = node;
                this.newBuildingPanl.Visibility = Visibility.Visible;
            }
            else if (vm.m_SelectNode is BuildFloorNode buildFloorNode1)
            {
                BuildFloor m_BuildFloor = new BuildFloor(buildFloorNode1.BuildGuid, LanguageHelper.GetControlLanguage("newFloor"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                // The parent BuildNode is looked up in vm.m_BuildTree by the selected floor's
                // BuildGuid, whereas NewFloor_Click uses the clicked node directly.
                BuildFloorNode floorNode = new BuildFloorNode(vm.m_BuildTree.GetBuildNode(buildFloorNode1.BuildGuid), m_BuildFloor);

                floorNode.IsShowMenu = true;
                this.newFloorPanl.DataContext = floorNode;
                this.newFloorPanl.Visibility = Visibility.Visible;
            }
            else if (vm.m_SelectNode is RoomNode node)
            {
                Room room = new Room(node.m_BuildGuid, node.m_FloorGuid, LanguageHelper.GetControlLanguage("newRoom"));
                RoomNode roomNode = new RoomNode(room);

                roomNode.IsShowMenu = true;
                // The parent floor is found by m_FloorGuid in the view model's tree, and its
                // default height, area and lowest flag become the draft's starting values.
                var parentFloor = vm.m_BuildTree.GetBuildFloorNode(node.m_FloorGuid);
                roomNode.m_Height = parentFloor.m_DefRoomHeight;
                roomNode.m_RoomArea = parentFloor.m_DefRoomArea;
                roomNode.IsLowest = parentFloor.IsLowest;
                this.newRoomPanl.DataContext = roomNode;
                this.newRoomPanl.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region 新增建筑物
        /// <summary>
        /// Cancel changes nothing in the tree; the draft simply stays in the hidden form until
        /// another add replaces it.
        /// </summary>
        private void Btn_newBuildCancel_Click(object sender, RoutedEventArgs e)
        {

            NodePandVisable();
            this.newBuildingPanl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Only the draft's Name is carried over: a fresh Build is created and InitFloor is run
        /// again with the localized names. The form closes even when its DataContext is not a
        /// BuildNode.
        /// </summary>
        private void Btn_AddBuild_Click(object sender, RoutedEventArgs e)
        {

            BuildNode node = this.newBuildingPanl.DataContext as BuildNode;
            if (node != null)
            {

                Build m_Build = new Build(node.Name);
                m_Build.InitFloor(LanguageHelper.GetControlLanguage("FloorName"), LanguageHelper.GetControlLanguage("RoomName"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));

                ProjectHelper.GetCurrProject().m_BuildTree.AddBuild(m_Build);
            }

            NodePandVisable();
            this.newBuildingPanl.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region 新增楼层
        private void Btn_newFloorCancel_Click(object sender, RoutedEventArgs e)
        {

            NodePandVisable();
            this.newFloorPanl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Copies the draft's values into a new BuildFloor, lets IintRoom create its initial room
        /// with the localized room name, then adds the floor to the project's build tree.
        /// </summary>
        private void Btn_AddFloor_Click(object sender, RoutedEventArgs e)
        {

            BuildFloorNode node = this.newFloorPanl.DataContext as BuildFloorNode;
            if (node != null)
            {

                BuildFloor m_BuildFloor = new BuildFloor(node.BuildGuid, node.Name, LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                m_BuildFloor.IsExpanded = node.IsExpanded;
                m_BuildFloor.IsLowest = node.IsLowest;
                m_BuildFloor.IsSelected = node.IsSelected;
                m_BuildFloor.m_DefRoomArea = node.m_DefRoomArea;
                m_BuildFloor.m_DefRoomHeight = node.m_DefRoomHeight;
                m_BuildFloor.m_FloorHeight = node.m_FloorHeight;

                m_BuildFloor.IintRoom(LanguageHelper.GetControlLanguage("RoomName"));
                ProjectHelper.GetCurrProject().m_BuildTree.AddFloor(m_BuildFloor);
            }

            NodePandVisable();
            this.newFloorPanl.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region 新增房间
        private void Btn_newRoomCancel_Click(object sender, RoutedEventArgs e)
        {

            NodePandVisable();
            this.newRoomPanl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Copies name, height, area, false ceiling, lowest flag and tree state from the draft into
        /// a new Room before adding it to the project's build tree; the form closes either way.
        /// </summary>
        private void Btn_AddRoom_Click(object sender, RoutedEventArgs e)
        {
            RoomNode node = this.newRoomPanl.DataContext as RoomNode;
            if (node != null)
            {
                VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;

                Room room = new Room(node.m_BuildGuid, node.m_FloorGuid, node.m_RoomName);
                room.m_Height = node.m_Height;
                room.m_RoomArea = node.m_RoomArea;
                room.m_FalseCeiling = node.m_FalseCeiling;
                room.m_IsLowest = node.IsLowest;
                room.IsSelected = node.IsSelected;
                room.IsExpanded = node.IsExpanded;

                ProjectHelper.GetCurrProject().m_BuildTree.AddRoom(room);
            }

            NodePandVisable();
            this.newRoomPanl.Visibility = Visibility.Collapsed;
        }


        #endregion          


        /// <summary>
        /// Moves the selected item upward through BuidTreeMoveItem, which takes building, floor and
        /// room GUIDs with Guid.Empty for the levels below the item. For a floor the call is
        /// (BuildGuid, FloorGuid, Guid.Empty, true). With nothing selected nothing moves.
        /// </summary>
        private void ContentUp_Click(object sender, RoutedEventArgs e)
        {
            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;

            var build = vm.m_SelectNode as BuildNode;
            if (build != null)
            {
                //build
                ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(build.BuildGuid, Guid.Empty, Guid.Empty, true);
            }
            else
            {
                var floor = vm.m_SelectNode as BuildFloorNode;
                if (floor != null)
                {
                    //floor
                    ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(floor.BuildGuid, floor.FloorGuid, Guid.Empty, true);
                }
                else
                {
                    var room = vm.m_SelectNode as RoomNode;
                    if (room != null)
                    {
                        //room
                        ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(room.m_BuildGuid, room.m_FloorGuid, room.m_RoomGuid, true);
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of ContentUp_Click with false as the last argument; a room moves as (m_BuildGuid,
        /// m_FloorGuid, m_RoomGuid, false).
        /// </summary>
        private void ContentDown_Click(object sender, RoutedEventArgs e)
        {
            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;

            var build = vm.m_SelectNode as BuildNode;
            if (build != null)
            {
                //build
                ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(build.BuildGuid, Guid.Empty, Guid.Empty, false);
            }
            else
            {
                var floor = vm.m_SelectNode as BuildFloorNode;
                if (floor != null)
                {
                    //floor
                    ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(floor.BuildGuid, floor.FloorGuid, Guid.Empty, false);
                }
                else
                {
                    var room = vm.m_SelectNode as RoomNode;
                    if (room != null)
                    {
                        //room
                        ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(room.m_BuildGuid, room.m_FloorGuid, room.m_RoomGuid, false);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the design node to the first newly added item. A change that only removes items
        /// sets it to null even if other rows stay selected. Added rows then get their checkboxes
        /// ticked, while removed rows are not unticked here.
        /// </summary>
        private void List_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;
            if (e.AddedItems.Count > 0)
            {
                vm.m_DesignPanlSelectNode = e.AddedItems[0];
            }
            else
            {
                vm.m_DesignPanlSelectNode = null;
            }

            // While _isSyncing is set, IDUChecked_Checked returns at once, so ticking a box from
            // code does not add to SelectedItems again and re-enter this handler. The finally
            // block resets the flag even if UpdateCheckBox throws.
            _isSyncing = true;
            try
            {
                foreach (var item in e.AddedItems)
                    UpdateCheckBox(DevList, item, true);
            }
            finally { _isSyncing = false; }
            // Runs after the ticks so BtnEditIdu reflects the new checked state.
            IsIDUCHecked();
        }

        /// <summary>
        /// Batch edit of installation height for the ticked indoor units of the selected room.
        /// After confirmation, each ticked unit gets the dialog's height, Duct units also get the
        /// duct outlet height, and the tick is cleared so the next batch starts empty. Nothing
        /// happens when the selection is not a room or the dialog is not confirmed.
        /// </summary>
        private void EditIDUInstell_Click(object sender, RoutedEventArgs e)
        {
            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;
            RoomNode node = vm.m_SelectNode as RoomNode;
            if (node != null)
            {
                VRFSelector.View.Dialog.WinEditIDUInstellHeight dialog = new Dialog.WinEditIDUInstellHeight();
                dialog.Owner = Window.GetWindow(this);

                PageCommon.ShowDialog(dialog);

                if (dialog.IsConfirm)
                {
                    // Set while ticks are cleared in code, so the checkbox handlers do not remove
                    // rows from DevList.SelectedItems in the middle of the loop.
                    _isSyncing = true;
                    foreach (var item in node.RoomIndoors)
                    {
                        if (item.m_IsChecked)
                        {
                            item.m_RoomInfo.m_InstallHeight = dialog.InstellHeight;
                            if (item.m_IDU.m_IDUInfo.m_IDUType == VRFModel.Enum.IDUType.Duct)
                            {
                                item.m_RoomInfo.m_DuctOutletHeight = dialog.ductOutletHeight;
                            }
                            item.m_IsChecked = false;
                        }
                    }
                    _isSyncing = false;
                }
            }
        }

        /// <summary>
        /// Calls the view model's two Init methods before constructing the batch dialog, which
        /// receives the same view model.
        /// </summary>
        private void BtnAddIdu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;
            vm.InitIDUSelected();
            vm.InitIDUNodex();
            VRFSelector.View.Dialog.WinBatchAddIDUToRoom dialog = new Dialog.WinBatchAddIDUToRoom(vm);
            dialog.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(dialog);
        }

        /// <summary>
        /// True makes the building name editable and swaps the Edit button for Cancel and Confirm;
        /// false does the reverse. The floor and room panels below follow the same layout.
        /// </summary>
        private void SetBuildPanlIsEnabled(bool status)
        {
            this.TxtBuildingName.IsEnabled = status;

            if (status == true)
            {
                this.Btn_EditCancelBuild.Visibility = Visibility.Visible;
                this.Btn_ConfirmBuild.Visibility = Visibility.Visible;
                this.Btn_EditBuild.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.Btn_EditCancelBuild.Visibility = Visibility.Collapsed;
                this.Btn_ConfirmBuild.Visibility = Visibility.Collapsed;
                this.Btn_EditBuild.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The floor panel also locks the floor number, the default room height and area, and the
        /// lowest-floor checkbox.
        /// </summary>
        private void SetFloorPanlIsEnabled(bool status)
        {
            this.TxtFloorName.IsEnabled = status;
            this.TxtFloorNumber.IsEnabled = status;
            this.TxtDefRoomHeigh.IsEnabled = status;
            this.TxtDefRoomArea.IsEnabled = status;
            this.CheckIsLowest.IsEnabled = status;

            if (status == true)
            {
                this.Btn_EditCancelFloor.Visibility = Visibility.Visible;
                this.Btn_ConfirmFloor.Visibility = Visibility.Visible;
                this.Btn_EditFloor.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.Btn_EditCancelFloor.Visibility = Visibility.Collapsed;
                this.Btn_ConfirmFloor.Visibility = Visibility.Collapsed;
                this.Btn_EditFloor.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Only name, area and the A and B design boxes are toggled; C and D belong to
        /// InitRoomDesignPanlIsEnabled.
        /// </summary>
        private void SetRoomPanlIsEnabled(bool status)
        {
            this.TxtRoomName.IsEnabled = status;
            this.TxtRoomArea.IsEnabled = status;
            this.TxtRoomDesignA.IsEnabled = status;
            this.TxtRoomDesignB.IsEnabled = status;

            if (status == true)
            {
                this.Btn_EditCancelRoom.Visibility = Visibility.Visible;
                this.Btn_ConfirmRoom.Visibility = Visibility.Visible;
                this.Btn_EditRoom.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.Btn_EditCancelRoom.Visibility = Visibility.Collapsed;
                this.Btn_ConfirmRoom.Visibility = Visibility.Collapsed;
                this.Btn_EditRoom.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Edit buttons only unlock fields; values reach the tree on Confirm.
        /// </summary>
        private void Btn_EditBuild_Click(object sender, RoutedEventArgs e)
        {
            SetBuildPanlIsEnabled(true);
        }

        private void Btn_EditFloor_Click(object sender, RoutedEventArgs e)
        {
            SetFloorPanlIsEnabled(true);
        }

        private void Btn_EditRoom_Click(object sender, RoutedEventArgs e)
        {
            SetRoomPanlIsEnabled(true);
        }

        /// <summary>
        /// Writes the panel's object to the tree via Getdata and EditBuild; UpdataPanl then rebinds
        /// from m_SelectNode and locks the panel again.
        /// </summary>
        private void Btn_ConfirmBuild_Click(object sender, RoutedEventArgs e)
        {
            BuildNode node = this.BuildingPanl.DataContext as BuildNode;
            ProjectHelper.GetCurrProject().m_BuildTree.EditBuild(node.Getdata());
            UpdataPanl();
        }

        private void Btn_ConfirmFloor_Click(object sender, RoutedEventArgs e)
        {
            BuildFloorNode node = this.FloorPanl.DataContext as BuildFloorNode;
            ProjectHelper.GetCurrProject().m_BuildTree.EditFloor(node.Getdata());
            UpdataPanl();
        }

        private void Btn_ConfirmRoom_Click(object sender, RoutedEventArgs e)
        {
            RoomNode node = this.RoomPanl.DataContext as RoomNode;
            ProjectHelper.GetCurrProject().m_BuildTree.EditRoom(node.Getdata());
            UpdataPanl();
        }

        /// <summary>
        /// Cancel makes no tree call; UpdataPanl rebinds the panel to a new CloneBaseInfo result of
        /// the selected node and returns it to read-only.
        /// </summary>
        private void Btn_EditCancelBuild_Click(object sender, RoutedEventArgs e)
        {
            UpdataPanl();
        }

        private void Btn_EditCancelFloor_Click(object sender, RoutedEventArgs e)
        {
            UpdataPanl();
        }

        private void Btn_EditCancelRoom_Click(object sender, RoutedEventArgs e)
        {
            UpdataPanl();
        }

        /// <summary>
        /// Walks up the visual tree starting from current itself, so current is returned when it is
        /// already a T; a null start or no match gives null.
        /// </summary>
        private static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
        {
            for (; current != null; current = VisualTreeHelper.GetParent(current))
            {
                if (current is T t) return t;
            }
            return null;
        }

        // 标志位：同步时禁用事件处理  
        private bool _isSyncing = false;

        #region 事件处理程序  
        /// <summary>
        /// Keeps a DevList row's selection in step with its checkbox: ticking adds the row's data
        /// item to SelectedItems when it is not already there, which raises List_SelectionChanged.
        /// Ignored while _isSyncing is set.
        /// </summary>
        private void IDUChecked_Checked(object sender, RoutedEventArgs e)
        {
            if (_isSyncing) return;
            var listViewItem = FindAncestor<ListViewItem>(sender as DependencyObject);
            if (listViewItem != null && !DevList.SelectedItems.Contains(listViewItem.DataContext))
            {
                DevList.SelectedItems.Add(listViewItem.DataContext);
            }
            IsIDUCHecked();

        }

        /// <summary>
        /// Unticking removes the row's item from SelectedItems; the Contains test skips a Remove of
        /// an item that is not selected.
        /// </summary>
        private void IDUChecked_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_isSyncing) return;
            var listViewItem = FindAncestor<ListViewItem>(sender as DependencyObject);
            if (listViewItem != null && DevList.SelectedItems.Contains(listViewItem.DataContext))
            {
                DevList.SelectedItems.Remove(listViewItem.DataContext);
            }
            IsIDUCHecked();
        }
        #endregion
        #region ListView UI 更新  
        /// <summary>
        /// Ticks or unticks the CheckBox inside the row container for dataItem. ContainerFromItem
        /// gives null when no container exists for the item, such as a row not yet generated, and
        /// then nothing is changed.
        /// </summary>
        private void UpdateCheckBox(ListView listView, object dataItem, bool isChecked)
        {
            var container = listView.ItemContainerGenerator.ContainerFromItem(dataItem) as ListViewItem;
            if (container == null) return;

            var checkBox = FindVisualChild<CheckBox>(container);
            if (checkBox != null)
                checkBox.IsChecked = isChecked;
        }

        /// <summary>
        /// Depth-first search: each child is tested, then its own subtree is searched before the
        /// next sibling, so the first CheckBox in that order wins.
        /// </summary>
        private static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T t) return t;
                var result = FindVisualChild<T>(child);
                if (result != null) return result;
            }
            return null;
        }

        #endregion
        /// <summary>
        /// 检查DevList是否有IDU被选中
        /// </summary>
        private void IsIDUCHecked()
        {
            // The button shows only when a room is selected and at least one of its RoomIndoors is
            // ticked; any other selection hides it.
            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;
            RoomNode node = vm.m_SelectNode as RoomNode;
            if (node != null && node.RoomIndoors.FirstOrDefault(item => item.m_IsChecked) != null)
            {
                BtnEditIdu.Visibility = Visibility.Visible;
            }
            else
            {
                BtnEditIdu.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// In device mode, a click on a ticked room's border makes that room's RoomInfo in the
        /// indoor unit the design node. Unticked rooms and rooms with no matching RoomInfo are
        /// ignored.
        /// </summary>
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            VmRoomDevManagement vm = this.DataContext as VmRoomDevManagement;
            if (vm.m_IsShowDevPanl)
            {
                object obj = ((Border)sender).DataContext;
                if (obj is RoomNode room && room.m_IsChecked)
                {
                    var item = vm.m_IDU.RoomContext.RoomInfos.FirstOrDefault(it => it.m_Room.m_RoomGuid == room.m_RoomGuid);
                    if (item != null)
                    {
                        // Assigning null before the item makes the design node change even when
                        // the same room is clicked again, so UpdataDesignPanl runs for it when the
                        // view model reports the change.
                        vm.m_DesignPanlSelectNode = null;
                        vm.m_DesignPanlSelectNode = item;
                    }
                }
            }
        }
    }
}
