/*
 * Hosts the building editor window, which shows a tree of buildings, floors and rooms held by a
 * VmRoomDevManagement view model and writes changes into the current project's m_BuildTree.
 * Selecting a tree item stores it in the view model's m_SelectNode; the resulting PropertyChanged
 * notification calls UpdataPanl, which shows the edit panel matching the node type. Adding goes
 * through a draft node: one of the three "new" panels is bound to an unsaved node, and only
 * BtnAdd_Click turns it into a model object and adds it to the project. NodePand and NewNodePand
 * are shown one at a time, switching between editing the selection and drafting a new item.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VRFModel.Canvas;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;
using VRFSelector.Model;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.DrawingModel;
using VRFCommon;

namespace VRFSelector.View
{
    /// <summary>
    /// WinBuildingEdit.xaml 的交互逻辑
    /// </summary>
    public partial class WinBuildingEdit : BaseWindow
    {
        /// <summary>
        /// Takes the view model that backs the tree and every panel, and keeps it as the window's
        /// DataContext.
        /// </summary>
        public WinBuildingEdit(VmRoomDevManagement vmManagement)
        {
            InitializeComponent();
            // Fills the window's text with the current language before any panel is bound.
            LanguageHelper.GetElement(this);

            // The handler is attached before DataContext is assigned, so the first assignment
            // fires it. That subscribes to the view model and fills the panel for the initial
            // selection; reversing the two lines would leave the panels empty and selection
            // changes ignored.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(WinBuildingEdit_DataContextChanged);
            this.DataContext = vmManagement;
        }

        /// <summary>
        /// Runs on every DataContext change and only acts when the new value is a
        /// VmRoomDevManagement. It subscribes to PropertyChanged and refreshes the panel.
        /// </summary>
        void WinBuildingEdit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;
            if (vmManagement != null)
            {
                vmManagement.PropertyChanged += new PropertyChangedEventHandler(VmManagement_PropertyChanged);

                UpdataPanl();
            }
        }

        /// <summary>
        /// Writes every building, floor and room back to the project and detaches from the view
        /// model, so the window no longer reacts once it is gone.
        /// </summary>
        private void winRoomDevManagement_Closed(object sender, EventArgs e)
        {
            VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;
            if (vmManagement != null)
            {
                UpdataToProject();
                vmManagement.PropertyChanged -= VmManagement_PropertyChanged;
                
            }

            Close();
        }

        /// <summary>
        /// Does the same as closing: the tree is still written back to the project before the
        /// window closes, so edits made so far are kept.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;
            if (vmManagement != null)
            {
                UpdataToProject();
                vmManagement.PropertyChanged -= VmManagement_PropertyChanged;
            }

            Close();
        }

        /// <summary>
        /// Walks the view model's tree depth-first (building, then its floors, then each floor's
        /// rooms) and pushes each node's Getdata() into the project. A parent is written before its
        /// children. It expects DataContext to be a VmRoomDevManagement, because vmManagement is
        /// used without a null check.
        /// </summary>
        private void UpdataToProject()
        {
            VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;
            foreach (BuildNode stBuildNode in vmManagement.m_BuildTree.BuildList)
            {
                ProjectHelper.GetCurrProject().m_BuildTree.EditBuild(stBuildNode.Getdata());
                foreach (BuildFloorNode stBuildFloorNode in stBuildNode.FloorList)
                {
                    ProjectHelper.GetCurrProject().m_BuildTree.EditFloor(stBuildFloorNode.Getdata());
                    foreach (RoomNode stRoomNode in stBuildFloorNode.RoomList)
                    {
                        ProjectHelper.GetCurrProject().m_BuildTree.EditRoom(stRoomNode.Getdata());
                    }
                }
            }
        }

        /// <summary>
        /// Handles the context menu Delete. The menu item's DataContext is the tree node it was
        /// opened on, and it is tested as building, then floor, then room.
        /// </summary>
        private void Del_Click(object sender, RoutedEventArgs e)
        {
            VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;
            MenuItem stMenuItem = sender as MenuItem;

            BuildNode stBuildNode = stMenuItem.DataContext as BuildNode;
            if (stBuildNode != null)
            {
                // A building or floor that is the last of its kind is refused with a localized
                // message, so the tree always keeps at least one building and, per building, one
                // floor. Rooms have no such check.
                if (vmManagement.IsTheLastBuild(stBuildNode))
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("C30010"));
                }
                else
                {
                    // Deletion happens directly in the project's tree and only needs the
                    // building's Guid.
                    ProjectHelper.GetCurrProject().m_BuildTree.DeleteBuild(stBuildNode.BuildGuid);
                }
            }
            else
            {
                BuildFloorNode stFloorNode = stMenuItem.DataContext as BuildFloorNode;
                if (stFloorNode != null)
                {
                    if (vmManagement.IsTheLastFloor(stFloorNode))
                    {
                        MessageBox.Show(LanguageHelper.GetControlLanguage("C30009"));
                    }
                    else
                    {
                        // A floor is identified by its building Guid plus its floor Guid.
                        ProjectHelper.GetCurrProject().m_BuildTree.DeleteFloor(stFloorNode.BuildGuid, stFloorNode.FloorGuid);
                    }
                }
                else
                {
                    RoomNode stRoom = stMenuItem.DataContext as RoomNode;
                    if (stRoom != null)
                    {
                        ProjectHelper.GetCurrProject().m_BuildTree.DeleteRoom(stRoom.m_BuildGuid, stRoom.m_FloorGuid, stRoom.m_RoomGuid);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the context menu New on a tree node and drafts a child one level down: a floor
        /// under a building, or a room under a floor. Nothing is added to the project here;
        /// BtnAdd_Click does that.
        /// </summary>
        private void New_Click(object sender, RoutedEventArgs e)
        {
            MenuItem stMenuItem = sender as MenuItem;
            BuildNode stBuildNode = stMenuItem.DataContext as BuildNode;
            if (stBuildNode != null)
            {
                // The draft floor is tied to the clicked building through its Guid and gets
                // localized default texts.
                BuildFloor stBuildFloor = new BuildFloor(stBuildNode.BuildGuid, LanguageHelper.GetControlLanguage("newFloor"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                BuildFloorNode stFloorNode = new BuildFloorNode(stBuildNode, stBuildFloor);
                stFloorNode.IsShowMenu = true;
                newFloorPanl.DataContext = stFloorNode;
                // Switches to draft mode and hides all three new panels, so the floor panel is
                // then shown alone.
                NewNodePandVisable();
                newFloorPanl.Visibility = Visibility.Visible;
            }
            else
            {
                BuildFloorNode stFloorNode = stMenuItem.DataContext as BuildFloorNode;
                if (stFloorNode != null)
                {
                    // The draft room takes the building and floor Guids of the clicked floor, so
                    // BtnAdd_Click can place it.
                    Room stRoom = new Room(stFloorNode.BuildGuid, stFloorNode.FloorGuid, LanguageHelper.GetControlLanguage("newRoom"));
                    RoomNode stRoomNode = new RoomNode(stRoom);
                    stRoomNode.IsShowMenu = true;
                    // The floor's default room height, default area and lowest flag are copied, so
                    // a new room starts with the values set on its floor.
                    stRoomNode.m_Height = stFloorNode.m_DefRoomHeight;
                    stRoomNode.m_RoomArea = stFloorNode.m_DefRoomArea;
                    stRoomNode.IsLowest = stFloorNode.IsLowest;
                    newRoomPanl.DataContext = stRoomNode;
                    NewNodePandVisable();
                    newRoomPanl.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Stores the tree's new selection in the view model. The panel itself is refreshed through
        /// VmManagement_PropertyChanged, not here.
        /// </summary>
        private void TvBuildDrawing_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;
            vmManagement.m_SelectNode = e.NewValue;
        }

        /// <summary>
        /// Only the m_SelectNode notification matters here; other property names are ignored.
        /// </summary>
        void VmManagement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "m_SelectNode")
            {
                UpdataPanl();
            }
        }

        /// <summary>
        /// Shows the edit panel for the current selection's type and binds it to that node.
        /// NodePandVisable runs first, so any open draft is dismissed. If the selection is none of
        /// the three node types (for example null), the three edit panels keep their previous
        /// visibility. Exceptions are logged and swallowed, so a faulty node cannot close the
        /// window.
        /// </summary>
        private void UpdataPanl()
        {
            try
            {
                VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;

                NodePandVisable();

                BuildNode stBuildNode = vmManagement.m_SelectNode as BuildNode;
                if (stBuildNode != null)
                {
                    BuildingPanl.DataContext = stBuildNode;
                    BuildingPanl.Visibility = Visibility.Visible;
                    FloorPanl.Visibility = Visibility.Hidden;
                    RoomPanl.Visibility = Visibility.Hidden;
                }
                else
                {
                    BuildFloorNode stFloorNode = vmManagement.m_SelectNode as BuildFloorNode;
                    if (stFloorNode != null)
                    {
                        FloorPanl.DataContext = stFloorNode;
                        BuildingPanl.Visibility = Visibility.Hidden;
                        FloorPanl.Visibility = Visibility.Visible;
                        RoomPanl.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        RoomNode stRoom = vmManagement.m_SelectNode as RoomNode;
                        if (stRoom != null)
                        {
                            // Room indoor data is prepared before the room is bound, so the room
                            // panel's bindings read initialized values.
                            stRoom.InitRoomIndoor();

                            RoomPanl.DataContext = stRoom;
                            // These two text boxes get the room as their own DataContext as well
                            // as the room panel.
                            TxtRoomDesignA.DataContext = stRoom;
                            TxtRoomDesignB.DataContext = stRoom;
                            BuildingPanl.Visibility = Visibility.Hidden;
                            FloorPanl.Visibility = Visibility.Hidden;
                            RoomPanl.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

        }

        /// <summary>
        /// Enters draft mode. It hides every new panel, so the caller must make exactly one visible
        /// afterwards.
        /// </summary>
        private void NewNodePandVisable()
        {
            NodePand.Visibility = Visibility.Hidden;
            NewNodePand.Visibility = Visibility.Visible;
            InitNewNodePanlVisable();
        }

        /// <summary>
        /// Returns to edit mode and hides every draft panel. Any unsaved draft stays on a hidden
        /// panel and is never added.
        /// </summary>
        private void NodePandVisable()
        {
            NodePand.Visibility = Visibility.Visible;
            NewNodePand.Visibility = Visibility.Hidden;
            InitNewNodePanlVisable();
        }

        private void InitNewNodePanlVisable()
        {
            newBuildingPanl.Visibility = Visibility.Hidden;
            newFloorPanl.Visibility = Visibility.Hidden;
            newRoomPanl.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Moves the selected node one position up among its siblings in the project tree.
        /// Guid.Empty fills the levels below the node's own: a building passes (building, Empty,
        /// Empty), a floor passes (building, floor, Empty), and a room passes all three Guids. The
        /// final true marks the upward move.
        /// </summary>
        private void ContentUp_Click(object sender, RoutedEventArgs e)
        {
            VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;

            BuildNode stBuildNode = vmManagement.m_SelectNode as BuildNode;
            if (stBuildNode != null)
            {
                ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(stBuildNode.BuildGuid, Guid.Empty, Guid.Empty, true);
            }
            else 
            {
                BuildFloorNode stFloorNode = vmManagement.m_SelectNode as BuildFloorNode;
                if (stFloorNode != null)
                {
                    ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(stFloorNode.BuildGuid, stFloorNode.FloorGuid, Guid.Empty, true);
                }
                else
                {

                    RoomNode stRoomNode = vmManagement.m_SelectNode as RoomNode;
                    if (stRoomNode != null)
                    {
                        ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(stRoomNode.m_BuildGuid, stRoomNode.m_FloorGuid, stRoomNode.m_RoomGuid, true);
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of ContentUp_Click with false as the last argument, moving the node one position
        /// down.
        /// </summary>
        private void ContentDown_Click(object sender, RoutedEventArgs e)
        {
            VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;

            BuildNode stBuildNode = vmManagement.m_SelectNode as BuildNode;
            if (stBuildNode != null)
            {
                ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(stBuildNode.BuildGuid, Guid.Empty, Guid.Empty, false);
            }
            else
            {
                BuildFloorNode stFloorNode = vmManagement.m_SelectNode as BuildFloorNode;
                if (stFloorNode != null)
                {
                    ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(stFloorNode.BuildGuid, stFloorNode.FloorGuid, Guid.Empty, false);
                }
                else
                {

                    RoomNode stRoomNode = vmManagement.m_SelectNode as RoomNode;
                    if (stRoomNode != null)
                    {
                        ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(stRoomNode.m_BuildGuid, stRoomNode.m_FloorGuid, stRoomNode.m_RoomGuid, false);
                    }
                }
            }
        }

        /// <summary>
        /// The add icon drafts a sibling of the selection rather than a child. With no selection or
        /// a building selected, it drafts a building; with a floor selected, another floor in the
        /// same building; with a room selected, another room on the same floor.
        /// </summary>
        private void ImgAddBuid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            NewNodePandVisable();
            VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;
            if (vmManagement.m_SelectNode == null || vmManagement.m_SelectNode is BuildNode)
            {
                Build stBuild = new Build(LanguageHelper.GetControlLanguage("newBuild"));
                // A draft building is given a default floor (and room texts) right away, so it is
                // never shown without a floor.
                stBuild.InitFloor(
                    LanguageHelper.GetControlLanguage("FloorName"), 
                    LanguageHelper.GetControlLanguage("RoomName"), 
                    LanguageHelper.GetControlLanguage("W50051"), 
                    LanguageHelper.GetControlLanguage("C10008"));
                BuildNode stBuildNode = new BuildNode(stBuild);
                stBuildNode.IsShowMenu = true;
                newBuildingPanl.DataContext = stBuildNode;
                newBuildingPanl.Visibility = Visibility.Visible;
            }
            else
            {
                BuildFloorNode stFloorNode = vmManagement.m_SelectNode as BuildFloorNode;
                if (stFloorNode != null)
                {
                    BuildFloor stBuildFloor = new BuildFloor(stFloorNode.BuildGuid, LanguageHelper.GetControlLanguage("newFloor"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                    // The new floor's parent is looked up in the view model by the selected
                    // floor's building Guid, not taken from the selection itself.
                    BuildFloorNode stFloorNode2 = new BuildFloorNode(vmManagement.m_BuildTree.GetBuildNode(stFloorNode.BuildGuid), stBuildFloor);
                    stFloorNode2.IsShowMenu = true;
                    newFloorPanl.DataContext = stFloorNode2;
                    newFloorPanl.Visibility = Visibility.Visible;
                }
                else
                {
                    RoomNode stRoom = vmManagement.m_SelectNode as RoomNode;
                    if (stRoom != null)
                    {
                        Room stRoom2 = new Room(stRoom.m_BuildGuid, stRoom.m_FloorGuid, LanguageHelper.GetControlLanguage("newRoom"));
                        RoomNode stRoomNode = new RoomNode(stRoom2);
                        stRoomNode.IsShowMenu = true;

                        // The containing floor is found by Guid so the room can inherit its
                        // defaults. This assumes the floor exists in the view model's tree.
                        BuildFloorNode stBuildFloorNode = vmManagement.m_BuildTree.GetBuildFloorNode(stRoom.m_FloorGuid);
                        stRoomNode.m_Height = stBuildFloorNode.m_DefRoomHeight;
                        stRoomNode.m_RoomArea = stBuildFloorNode.m_DefRoomArea;
                        stRoomNode.IsLowest = stBuildFloorNode.IsLowest;
                        newRoomPanl.DataContext = stRoomNode;
                        newRoomPanl.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps at most one lowest floor per building. When the box is checked and
        /// IsBuidingExciteLowestFloor reports that the building already has one (passing this
        /// floor's Guid too), the tick is undone. For example, if floor 1 is already lowest and the
        /// user ticks floor 3, floor 3 returns to unchecked.
        /// </summary>
        private void IsLowestFloorCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox stCheckBox = sender as CheckBox;
            if (stCheckBox != null)
            {
                BuildFloorNode stBuildFloorNode = stCheckBox.DataContext as BuildFloorNode;
                VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;

                if (stCheckBox.IsChecked == true && vmManagement.IsBuidingExciteLowestFloor(stBuildFloorNode.BuildGuid, stBuildFloorNode.FloorGuid))
                {
                    stCheckBox.IsChecked = false;
                }
                // The floor is written to the project whether or not the tick was undone, so the
                // project holds the box's final state.
                ProjectHelper.GetCurrProject().m_BuildTree.EditFloor(stBuildFloorNode.Getdata());
            }
        }

        /// <summary>
        /// Saves the edit panel matching the selection type, reading the node from that panel's
        /// DataContext, then refreshes the panel from the updated node.
        /// </summary>
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;
            if (vmManagement.m_SelectNode is BuildNode)
            {
                BuildNode stBuildNode = BuildingPanl.DataContext as BuildNode;
                ProjectHelper.GetCurrProject().m_BuildTree.EditBuild(stBuildNode.Getdata());
                UpdataPanl();
            }
            else if (vmManagement.m_SelectNode is BuildFloorNode)
            {
                BuildFloorNode stFloorNode = FloorPanl.DataContext as BuildFloorNode;
                ProjectHelper.GetCurrProject().m_BuildTree.EditFloor(stFloorNode.Getdata());
                UpdataPanl();
            }
            else if (vmManagement.m_SelectNode is RoomNode)
            {
                RoomNode stRoom = RoomPanl.DataContext as RoomNode;
                ProjectHelper.GetCurrProject().m_BuildTree.EditRoom(stRoom.Getdata());
                UpdataPanl();
            }
        }

        /// <summary>
        /// Cancels a draft: the view goes back to edit mode and the draft node is dropped without
        /// touching the project.
        /// </summary>
        private void BtnNewCancel_Click(object sender, RoutedEventArgs e)
        {
            NodePandVisable();
            VmRoomDevManagement vmManagement = this.DataContext as VmRoomDevManagement;
            if (vmManagement.m_SelectNode is BuildNode)
            {
                newBuildingPanl.Visibility = Visibility.Hidden;
            }
            else if (vmManagement.m_SelectNode is BuildFloorNode)
            {
                newFloorPanl.Visibility = Visibility.Hidden;
            }
            else if (vmManagement.m_SelectNode is RoomNode)
            {
                newRoomPanl.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Commits the visible draft. The building and floor branches require their panel to be
        /// visible and bound to the right node type; the room branch checks only the binding.
        /// </summary>
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (newBuildingPanl.Visibility == Visibility.Visible &&
                newBuildingPanl.DataContext is BuildNode)
            {
                BuildNode stBuildNode = newBuildingPanl.DataContext as BuildNode;
                newBuildingPanl.Visibility = Visibility.Hidden;
                // Only the drafted name is carried over. A fresh Build is created and given its
                // default floor again, so the project always receives a building with one floor.
                Build stBuild = new Build(stBuildNode.Name);
                stBuild.InitFloor(LanguageHelper.GetControlLanguage("FloorName"), LanguageHelper.GetControlLanguage("RoomName"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                ProjectHelper.GetCurrProject().m_BuildTree.AddBuild(stBuild);
            }
            else if (newFloorPanl.Visibility == Visibility.Visible &&
                newFloorPanl.DataContext is BuildFloorNode)
            {

                BuildFloorNode stFloorNode = newFloorPanl.DataContext as BuildFloorNode;
                newFloorPanl.Visibility = Visibility.Hidden;
                
                // A new BuildFloor is built from the draft's building Guid and name, then its
                // flags, room defaults and floor height are copied over one by one.
                BuildFloor stBuildFloor = new BuildFloor(stFloorNode.BuildGuid, stFloorNode.Name, LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                stBuildFloor.IsExpanded = stFloorNode.IsExpanded;
                stBuildFloor.IsLowest = stFloorNode.IsLowest;
                stBuildFloor.IsSelected = stFloorNode.IsSelected;
                stBuildFloor.m_DefRoomArea = stFloorNode.m_DefRoomArea;
                stBuildFloor.m_DefRoomHeight = stFloorNode.m_DefRoomHeight;
                stBuildFloor.m_FloorHeight = stFloorNode.m_FloorHeight;
                // Adds the floor's default room before the floor goes into the project, so every
                // added floor starts with a room.
                stBuildFloor.IintRoom(LanguageHelper.GetControlLanguage("RoomName"));
                ProjectHelper.GetCurrProject().m_BuildTree.AddFloor(stBuildFloor);
            }
            else if (newRoomPanl.DataContext is RoomNode)
            {
                RoomNode stRoomNode = newRoomPanl.DataContext as RoomNode;
                newRoomPanl.Visibility = Visibility.Hidden;
                
                // The room is recreated from the draft's Guids and name, and its height, area,
                // false ceiling, lowest flag and tree state are copied before it is added.
                Room stRoom = new Room(stRoomNode.m_BuildGuid, stRoomNode.m_FloorGuid, stRoomNode.m_RoomName);
                stRoom.m_Height = stRoomNode.m_Height;
                stRoom.m_RoomArea = stRoomNode.m_RoomArea;
                stRoom.m_FalseCeiling = stRoomNode.m_FalseCeiling;
                stRoom.m_IsLowest = stRoomNode.IsLowest;
                stRoom.IsSelected = stRoomNode.IsSelected;
                stRoom.IsExpanded = stRoomNode.IsExpanded;
           
                ProjectHelper.GetCurrProject().m_BuildTree.AddRoom(stRoom);
            }

            // Always ends in edit mode, whichever branch ran, hiding any draft panel still open.
            NodePandVisable();
        }

    }
}
