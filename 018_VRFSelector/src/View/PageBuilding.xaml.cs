/*
 * Code-behind for a WPF page where the user edits a building, floor and room tree and assigns
 * indoor units to rooms. Tree selection is stored in the view model's m_SelectNode. The view
 * model's PropertyChanged event is routed back here by property name, which rebuilds the detail
 * panels. Every property change on the bound building, floor or room node is written straight into
 * the current project's m_BuildTree. New nodes are first built as drafts in a separate panel and
 * are only added to the tree when the matching Add button is clicked. A shared _isSyncing flag
 * keeps checkbox handlers from re-entering while many indoor units are checked or unchecked at
 * once.
 */
using System.Linq;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using VRFSelector.Common;
using VRFModel.Enum;
using VRFModel.Canvas;
using VRFCommon;
using VRFSelector.Model;
using VRFSelector.ViewModel;
using VRFSelector.View.Dialog;
using VRFSelector.ViewModel.Model.DrawingModel;
using System.Windows;
using VRFDataBase;
using System.ComponentModel;
namespace VRFSelector.View
{
    public partial class PageBuilding : Page
    {
        /// <summary>
        /// View model for this page, also set as the DataContext in the constructor; all handlers
        /// read the current selection and the device-panel mode from it.
        /// </summary>
        private VmRoomDevManagement vm = null;
        /// <summary>
        /// Piping page instance obtained once at construction; its comm handler is refreshed when
        /// this page unloads.
        /// </summary>
        PagePiping pagePiping;
        public PageBuilding()
        {
            // Sets the page language to the current culture so bindings format numbers and dates
            // by the user's locale; it is set before InitializeComponent so the parsed XAML picks
            // it up.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            LanguageHelper.GetElement(this);
            // Series helpers are keyed by the project's current area and frequency; both series
            // lists are loaded here before the view model is created.
            DBIDUSeriesHelper IDUSeriesDB = DBIDUSeriesHelper.GetInstance(PageConst.ProjectHelper.GetCurrArea(), PageConst.ProjectHelper.GetCurrFreq());
            DBODUSeriesHelper ODUSeriesDB = DBODUSeriesHelper.GetInstance(PageConst.ProjectHelper.GetCurrArea(), PageConst.ProjectHelper.GetCurrFreq());
            IDUSeriesDB.GetAllIDUSeriesForCurrArea();
            ODUSeriesDB.GetAllODUSeriesForCurrArea();
            ThreadManager.IsClose();
            // The view model is created before the PropertyChanged subscription, so changes raised
            // during its construction do not reach VmManagement_PropertyChanged.
            vm = new VmRoomDevManagement(false, true,true);
            this.DataContext = vm;
            vm.PropertyChanged += VmManagement_PropertyChanged;
            PageConst.CurrentFlowSetColor = "BtnBuilding";
            pagePiping = PagePiping.CreateInstance();
        }

        /// <summary>
        /// Tree selection only updates m_SelectNode while the device panel is hidden; in
        /// device-panel mode clicks in the tree are ignored here.
        /// </summary>
        private void TvBuildDrawing_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (vm.m_IsShowDevPanl == false)
            {
                vm.m_SelectNode = e.NewValue;
                if (Panl.Visibility==Visibility.Collapsed)
                {
                    // Copies the page's own Visibility rather than forcing Visible, so the panel
                    // follows whatever state the page itself is in.
                    Panl.Visibility = this.Visibility;
                }
                // Hides the three confirm buttons of the new-node drafts, because changing the
                // selection leaves any open draft.
                newBuildBtn.Visibility = Visibility.Collapsed;
                newFloorBtn.Visibility = Visibility.Collapsed;
                newRoomBtn.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Dispatches on exact property-name strings, so a renamed view-model property silently
        /// stops refreshing its panel.
        /// </summary>
        private void VmManagement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "m_SelectNode")
            {
                UpdatePanel();
            }
            else if (e.PropertyName == "m_DesignPanlSelectNode")
            {
                UpdataDesignPanl();
            }
            else if (e.PropertyName == "m_OldSelectNode")
            {
                SelectNodePropertyChangedDispose();
            }
        }
        /// <summary>
        /// Binds the design panel to the item selected in the device list. RoomIndoor goes to
        /// RoomDesign and RoomInfo goes to IduDesign. A null selection clears and disables both. A
        /// non-null selection changes only one panel and leaves the other's old DataContext in
        /// place.
        /// </summary>
        private void UpdataDesignPanl()
        {
            try
            {
                if (vm.m_DesignPanlSelectNode == null)
                {
                    IduDesign.DataContext = null;
                    RoomDesign.DataContext = null;
                    InitIDUDesignPanlIsEnabled(false);
                    InitRoomDesignPanlIsEnabled(false);
                    
                }
                else if (vm.m_DesignPanlSelectNode is RoomIndoor)
                {
                    RoomIndoor room = vm.m_DesignPanlSelectNode as RoomIndoor;
                    if (room != null)
                    {
                        RoomDesign.DataContext = room;
                        InitRoomDesignPanlIsEnabled(true);
                    }
                }
                else if (vm.m_DesignPanlSelectNode is RoomInfo)
                {
                    RoomInfo room = vm.m_DesignPanlSelectNode as RoomInfo;
                    if(room!=null)
                    {
                        IduDesign.DataContext = room;
                        InitIDUDesignPanlIsEnabled(true);
                    }
                  
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }
        /// <summary>
        /// Runs only when m_OldSelectNode is set. The type checks go building, then floor, then
        /// room, and the handler for the first type that matches m_SelectNode is removed.
        /// </summary>
        private void SelectNodePropertyChangedDispose()
        {
            if (vm.m_OldSelectNode != null)
            {
                BuildNode buildNode = vm.m_SelectNode as BuildNode;
                if (buildNode != null)
                {
                    buildNode.PropertyChanged -= BuildNode_PropertyChanged;
                }
                else
                {
                    BuildFloorNode floorNode = vm.m_SelectNode as BuildFloorNode;
                    if (floorNode != null)
                    {
                        floorNode.PropertyChanged -= BuildFloorNode_PropertyChanged;
                    }
                    else
                    {
                        RoomNode roomNode = vm.m_SelectNode as RoomNode;
                        if (roomNode != null)
                        {
                            roomNode.PropertyChanged -= RoomNode_PropertyChanged;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the detail panel for the selected node. The design-panel selection is cleared
        /// first so a stale indoor unit or room stays unbound, and the method stops early in
        /// device-panel mode.
        /// </summary>
        private void UpdatePanel()
        {
            try
            {
                vm.m_DesignPanlSelectNode = null;
                if (vm.m_IsShowDevPanl)
                {
                    return;
                }
                NodePandVisable();
                BuildNode build = vm.m_SelectNode as BuildNode;
                if (build != null)
                {
                    // Removing before adding keeps exactly one subscription even when the same
                    // node is selected again; removing a handler that is not attached does
                    // nothing.
                    build.PropertyChanged -= BuildNode_PropertyChanged;
                    build.PropertyChanged += BuildNode_PropertyChanged;
                    BuildingPanl.DataContext = build;
                    BuildingPanl.Visibility = Visibility.Visible;
                    FloorPanl.Visibility = Visibility.Collapsed;
                    RoomPanl.Visibility = Visibility.Collapsed;
                    SetPanlIsEnabled(false);
                }
                else
                {
                    BuildFloorNode floor = vm.m_SelectNode as BuildFloorNode;
                    if (floor != null)
                    {
                        floor.PropertyChanged -= BuildFloorNode_PropertyChanged;
                        floor.PropertyChanged += BuildFloorNode_PropertyChanged;
                        FloorPanl.DataContext = floor;
                        BuildingPanl.Visibility = Visibility.Collapsed;
                        FloorPanl.Visibility = Visibility.Visible;
                        RoomPanl.Visibility = Visibility.Collapsed;
                        SetPanlIsEnabled(false);
                    }
                    else
                    {
                        RoomNode room = vm.m_SelectNode as RoomNode;
                        if (room != null)
                        {
                            room.PropertyChanged -= RoomNode_PropertyChanged;
                            room.PropertyChanged += RoomNode_PropertyChanged;
                            // Refreshes the room's indoor-unit list and clears every checked flag,
                            // so the edit button state and multi-check start fresh for each room
                            // shown.
                            room.InitRoomIndoor();
                            room.ClearRoomIndoorCheckedStatus();
                            RoomNode roomPanl = room;
                            RoomPanl.DataContext = roomPanl;
                           
                            // The two room design fields are bound to the room node itself, unlike
                            // the C and D fields, which are bound through RoomDesign.
                            TxtRoomDesignA.DataContext = roomPanl;
                            TxtRoomDesignB.DataContext = roomPanl;
                            BuildingPanl.Visibility = Visibility.Collapsed;
                            FloorPanl.Visibility = Visibility.Collapsed;
                            RoomPanl.Visibility = Visibility.Visible;
                            if (room.RoomIndoors.Count > 0)
                            {
                                // Pre-selects the first indoor unit so the device list is not
                                // empty-selected when the room has units; with zero units, no
                                // selection is made.
                                DevList.SelectedItem = room.RoomIndoors[0];
                            }
                            // SetPanlIsEnabled forces its flag to true, so this call enables the
                            // fields for the node type and shows the confirm and cancel buttons.
                            SetPanlIsEnabled(false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        private void RoomNode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdataToProject(sender);
        }

        private void BuildFloorNode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdataToProject(sender);
        }

        private void BuildNode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdataToProject(sender);

        }
        /// <summary>
        /// Shared write-back for the three node handlers. Any property change on a bound node sends
        /// that node's Getdata snapshot to the matching Edit method, checking building, floor and
        /// room in that order. Senders of any other type are ignored.
        /// </summary>
        private void UpdataToProject(object sender)
        {
            BuildNode buildNode = sender as BuildNode;
            if (buildNode != null)
            {
                //接收modle信息，在project中修改
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.EditBuild(buildNode.Getdata());
            }
            else
            {
                BuildFloorNode floorNode = sender as BuildFloorNode;
                if (floorNode != null)
                {
                    PageConst.ProjectHelper.GetCurrProject().m_BuildTree.EditFloor(floorNode.Getdata());
                }
                else
                {
                    RoomNode roomNode = sender as RoomNode;
                    if (roomNode != null)
                    {
                        PageConst.ProjectHelper.GetCurrProject().m_BuildTree.EditRoom(roomNode.Getdata());
                    }
                }
            }
        }

        /// <summary>
        /// Switches from the node detail panel to the new-node panel and hides all three draft
        /// panels; each caller then shows the one it needs.
        /// </summary>
        private void NewNodePandVisable()
        {
            Panl.Visibility = Visibility.Visible;
            NodePand.Visibility = Visibility.Collapsed;
            NewNodePand.Visibility = Visibility.Visible;
            InitNewNodePanlVisable();
        }
        /// <summary>
        /// Returns to the node detail panel. The outer Panl is collapsed only when nothing is
        /// selected, so an existing selection keeps it open.
        /// </summary>
        private void NodePandVisable()
        {
            NodePand.Visibility = Visibility.Visible;
            if (vm.m_SelectNode == null)
            {
                Panl.Visibility = Visibility.Collapsed;
            }
            NewNodePand.Visibility = Visibility.Collapsed;
            InitNewNodePanlVisable();
        }
        private void InitNewNodePanlVisable()
        {
            newBuildingPanl.Visibility = Visibility.Collapsed;
            newFloorPanl.Visibility = Visibility.Collapsed;
            newRoomPanl.Visibility = Visibility.Collapsed;
        }

        private void InitRoomDesignPanlIsEnabled(bool isEnable)
        {
            TxtRoomDesignC.IsEnabled = isEnable;
            TxtRoomDesignD.IsEnabled = isEnable;
          
        }
        private void InitIDUDesignPanlIsEnabled(bool isEnable)
        {
            TxtDesignC.IsEnabled = isEnable;
            TxtDesignD.IsEnabled = isEnable;
        }
        /// <summary>
        /// Builds a draft node of the same level as the selection. Nothing selected or a building
        /// selected gives a new building with its initial floor and room. A floor gives a sibling
        /// floor in the same building. A room gives a sibling room that takes the floor's default
        /// height, area and lowest flag. The draft is only displayed here.
        /// </summary>
        private void ImgAddBuid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            NewNodePandVisable();
            // Reads the view model from DataContext, hiding the field of the same name for the
            // rest of this method.
            VmRoomDevManagement vm = DataContext as VmRoomDevManagement;
            if (vm.m_SelectNode == null || vm.m_SelectNode is BuildNode)
            {
                Build build = new Build(LanguageHelper.GetControlLanguage("newBuild"));
                // Localized labels are passed so the initial floor and room get localized default
                // names.
                build.InitFloor(LanguageHelper.GetControlLanguage("FloorName"), LanguageHelper.GetControlLanguage("RoomName"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                BuildNode build2 = new BuildNode(build);
                build2.IsShowMenu = true;
                newBuildingPanl.DataContext = build2;
                newBuildingPanl.Visibility = Visibility.Visible;
                newBuildBtn.Visibility = Visibility.Visible;
            }
            else
            {
                BuildFloorNode floor = vm.m_SelectNode as BuildFloorNode;
                if (floor != null)
                {
                    BuildFloor build = new BuildFloor(floor.BuildGuid, LanguageHelper.GetControlLanguage("newFloor"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                    // The parent building node is looked up by the selected floor's BuildGuid so
                    // the draft floor belongs to the same building.
                    BuildFloorNode newFloor = new BuildFloorNode(vm.m_BuildTree.GetBuildNode(floor.BuildGuid), build);
                    newFloor.IsShowMenu = true;
                    newFloorPanl.DataContext = newFloor;
                    newFloorPanl.Visibility = Visibility.Visible;
                    newFloorBtn.Visibility = Visibility.Visible;
                }
                else
                {
                    RoomNode room=vm.m_SelectNode as RoomNode;
                    if (room != null)
                    {
                        Room build = new Room(room.m_BuildGuid, room.m_FloorGuid, LanguageHelper.GetControlLanguage("newRoom"));
                        RoomNode newRoom = new RoomNode(build);
                        newRoom.IsShowMenu = true;
                        BuildFloorNode floorNode = vm.m_BuildTree.GetBuildFloorNode(room.m_FloorGuid);
                        newRoom.m_Height = floorNode.m_DefRoomHeight;
                        newRoom.m_RoomArea = floorNode.m_DefRoomArea;
                        newRoom.IsLowest = floorNode.IsLowest;
                        newRoomPanl.DataContext = newRoom;
                        newRoomPanl.Visibility = Visibility.Visible;
                        newRoomBtn.Visibility = Visibility.Visible;
                    }
                }
            }
        }
        private void Btn_newBuildCancel_Click(object sender, RoutedEventArgs e)
        {
            NodePandVisable();
            newBuildingPanl.Visibility = Visibility.Collapsed;
            newBuildBtn.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Only the draft's Name is carried into a new Build, and InitFloor runs again, so the
        /// stored building always starts with a freshly created floor and room. The panel is closed
        /// whether or not the draft was present.
        /// </summary>
        private void Btn_AddBuild_Click(object sender, RoutedEventArgs e)
        {
            BuildNode build = newBuildingPanl.DataContext as BuildNode;
            if (build != null)
            {
                Build newBuild = new Build(build.Name);
                newBuild.InitFloor(LanguageHelper.GetControlLanguage("FloorName"), LanguageHelper.GetControlLanguage("RoomName"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.AddBuild(newBuild);
            }
            NodePandVisable();
            newBuildingPanl.Visibility = Visibility.Collapsed;
            newBuildBtn.Visibility = Visibility.Collapsed;
        }
        private void Btn_newFloorCancel_Click(object sender, RoutedEventArgs e)
        {
            NodePandVisable();
            newFloorPanl.Visibility = Visibility.Collapsed;
            newFloorBtn.Visibility = Visibility.Collapsed;
        }
        private void Btn_AddFloor_Click(object sender, RoutedEventArgs e)
        {
            BuildFloorNode floor = newFloorPanl.DataContext as BuildFloorNode;
            if (floor != null)
            {
                // Copies the draft's name, flags and room defaults into a new BuildFloor; IintRoom
                // then gives it an initial room before it is added to the tree.
                BuildFloor build = new BuildFloor(floor.BuildGuid, floor.Name, LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                build.IsExpanded = floor.IsExpanded;
                build.IsLowest = floor.IsLowest;
                build.IsSelected = floor.IsSelected;
                build.m_DefRoomArea = floor.m_DefRoomArea;
                build.m_DefRoomHeight = floor.m_DefRoomHeight;
                build.m_FloorHeight = floor.m_FloorHeight;
                build.IintRoom(LanguageHelper.GetControlLanguage("RoomName"));
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.AddFloor(build);
            }
            NodePandVisable();
            newFloorPanl.Visibility = Visibility.Collapsed;
            newFloorBtn.Visibility = Visibility.Collapsed;
        }
        private void Btn_newRoomCancel_Click(object sender, RoutedEventArgs e)
        {
            NodePandVisable();
            newRoomPanl.Visibility = Visibility.Collapsed;
            newRoomBtn.Visibility = Visibility.Collapsed;
        }
        private void Btn_AddRoom_Click(object sender, RoutedEventArgs e)
        {
            RoomNode room = newRoomPanl.DataContext as RoomNode;
            if (room != null)
            {
                // Copies the draft's name, size, false ceiling, lowest flag and tree state into a
                // new Room before adding it to the current project's tree.
                Room newRoom = new Room(room.m_BuildGuid, room.m_FloorGuid, room.m_RoomName);
                newRoom.m_Height = room.m_Height;
                newRoom.m_RoomArea = room.m_RoomArea;
                newRoom.m_FalseCeiling = room.m_FalseCeiling;
                newRoom.m_IsLowest = room.IsLowest;
                newRoom.IsSelected = room.IsSelected;
                newRoom.IsExpanded = room.IsExpanded;
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.AddRoom(newRoom);
            }
            NodePandVisable();
            newRoomPanl.Visibility = Visibility.Collapsed;
            newRoomBtn.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Keeps the current indoor unit's room list in step with the room checkboxes, but only in
        /// device-panel mode. It reads roomNode.m_IsChecked rather than the event type, so one
        /// handler serves both states. Adding happens only when the room is absent and deleting
        /// only when it is present, which prevents duplicates.
        /// </summary>
        private void RoomChexkBox_Checked(object sender, RoutedEventArgs e)
        {
            var roomNode = (sender as CheckBox).DataContext as RoomNode;
            if (roomNode != null && vm.m_IsShowDevPanl==true)
            {
                if (roomNode.m_IsChecked)
                {
                    if (vm.m_IDU.RoomContext.RoomInfos.FirstOrDefault(item => item.m_Room.m_RoomGuid == roomNode.m_RoomGuid) == null)
                    {
                
                        // The room is fetched from the project tree by GUID rather than taken from
                        // the tree node, and the newly appended entry is selected in the room
                        // list.
                        vm.m_IDU.RoomContext.AddRoom(vm.m_IDU.Id, PageConst.ProjectHelper.GetCurrProject().m_BuildTree.GetRoom(roomNode.m_RoomGuid));
                        DevRoomList.SelectedItem = vm.m_IDU.RoomContext.RoomInfos.Last();
                    }
                    

                }
                else
                {
                    if(vm.m_IDU.RoomContext.RoomInfos.FirstOrDefault(item => item.m_Room.m_RoomGuid == roomNode.m_RoomGuid) != null)
                    {
                      
                        vm.m_IDU.RoomContext.DelRoom(roomNode.m_RoomGuid);
                    }
                }
            }

        }
        /// <summary>
        /// Refuses a second lowest floor. If the box is being checked and the view model reports
        /// that the building already has one, the box is reset to false. The floor is then saved
        /// whatever the outcome.
        /// </summary>
        private void IsLowestFloorCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                BuildFloorNode nowBuildFolor = checkBox.DataContext as BuildFloorNode;
                if (checkBox.IsChecked == true && vm.IsBuidingExciteLowestFloor(nowBuildFolor.BuildGuid,nowBuildFolor.FloorGuid))
                {
                    checkBox.IsChecked = false;
                }
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.EditFloor(nowBuildFolor.Getdata());
            }
        }
        /// <summary>
        /// The last building cannot be deleted. That case, and a menu item with no building
        /// context, both show the C30010 message instead.
        /// </summary>
        private void DelBuild_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            BuildNode build = menuItem.DataContext as BuildNode;
           if( build != null && !vm.IsTheLastBuild(build))
            {
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.DeleteBuild(build.BuildGuid);
            }
           else
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("C30010"));
            }

        }
        /// <summary>
        /// Same guard as for buildings, but for the last floor, with message C30009.
        /// </summary>
        private void DelFloor_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            BuildFloorNode floor = menuItem.DataContext as BuildFloorNode;
            if (floor != null && !vm.IsTheLastFloor(floor))
            {
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.DeleteFloor(floor.BuildGuid,floor.FloorGuid);
            }
            else
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("C30009"));
            }
          
        }
        /// <summary>
        /// Rooms have no last-item guard, so any room in the context menu's DataContext is deleted
        /// from the project tree.
        /// </summary>
        private void DelRoom_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            RoomNode room = menuItem.DataContext as RoomNode;
            if (room != null)
            {
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.DeleteRoom(room.m_BuildGuid, room.m_FloorGuid, room.m_RoomGuid);
            }
        }
        /// <summary>
        /// Context-menu variant of adding a floor. The clicked building node is the parent
        /// directly, and the draft opens in the new-node panel without being stored.
        /// </summary>
        private void NewFloor_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            BuildNode build = menuItem.DataContext as BuildNode;
            if (build != null)
            {
                BuildFloor newFloorBuild = new BuildFloor(build.BuildGuid, LanguageHelper.GetControlLanguage("newFloor"), LanguageHelper.GetControlLanguage("W50051"), LanguageHelper.GetControlLanguage("C10008"));
                BuildFloorNode newFloor = new BuildFloorNode(build, newFloorBuild);
                newFloor.IsShowMenu = true;
                newFloorPanl.DataContext = newFloor;
                NewNodePandVisable();
                newFloorPanl.Visibility = Visibility.Visible;
                newFloorBtn.Visibility = Visibility.Visible;
            }

        }
        /// <summary>
        /// Context-menu variant of adding a room. The draft takes the clicked floor's default room
        /// height, area and lowest flag.
        /// </summary>
        private void newRoom_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            BuildFloorNode floorNode = menuItem.DataContext as BuildFloorNode;
          if(floorNode!=null)
            {
                Room room = new Room(floorNode.BuildGuid, floorNode.FloorGuid, LanguageHelper.GetControlLanguage("newRoom"));
                RoomNode roomNode = new RoomNode(room);
                roomNode.IsShowMenu = true;
                roomNode.m_Height = floorNode.m_DefRoomHeight;
                roomNode.m_RoomArea = floorNode.m_DefRoomArea;
                roomNode.IsLowest = floorNode.IsLowest;
                newRoomPanl.DataContext = roomNode;
                NewNodePandVisable();
                newRoomPanl.Visibility = Visibility.Visible;
                newRoomBtn.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Moves the selected node up one place among its siblings. Levels below the node are
        /// passed as Guid.Empty, for example a building passes empty floor and room GUIDs, and the
        /// last argument true means up.
        /// </summary>
        private void ContentUp_Click(object sender, RoutedEventArgs e)
        {
            BuildNode selectBuild = vm.m_SelectNode as BuildNode;
            if (selectBuild != null)
            {
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(selectBuild.BuildGuid, Guid.Empty, Guid.Empty, true);
            }
            else
            {
                BuildFloorNode selectFloor = vm.m_SelectNode as BuildFloorNode;
                if (selectFloor != null)
                {
                    PageConst.ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(selectFloor.BuildGuid, selectFloor.FloorGuid, Guid.Empty, true);
                }
                else
                {
                    RoomNode selectRoom = vm.m_SelectNode as RoomNode;
                    if (selectRoom != null)
                    {
                        PageConst.ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(selectRoom.m_BuildGuid, selectRoom.m_FloorGuid, selectRoom.m_RoomGuid, true);
                    }
                }
            }
        }
        
        /// <summary>
        /// Mirror of ContentUp_Click with the direction flag false, meaning down.
        /// </summary>
        private void ContentDown_Click(object sender, RoutedEventArgs e)
        {
            BuildNode selectBuild = vm.m_SelectNode as BuildNode;
            if (selectBuild != null)
            {
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(selectBuild.BuildGuid, Guid.Empty, Guid.Empty, false);
            }
            else
            {
                BuildFloorNode selectFloor = vm.m_SelectNode as BuildFloorNode;
                if (selectFloor != null)
                {
                    PageConst.ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(selectFloor.BuildGuid, selectFloor.FloorGuid, Guid.Empty, false);
                }
                else
                {
                    RoomNode selectRoom = vm.m_SelectNode as RoomNode;
                    if (selectRoom != null)
                    {
                        PageConst.ProjectHelper.GetCurrProject().m_BuildTree.BuidTreeMoveItem(selectRoom.m_BuildGuid, selectRoom.m_FloorGuid, selectRoom.m_RoomGuid, false);
                    }
                }
            }
        }

        /// <summary>
        /// Enables the editable fields of the panel that matches the selected node's type and swaps
        /// the Edit button for Confirm and Cancel. Because the flag is overwritten to true, every
        /// caller gets the enabled state.
        /// </summary>
        private void SetPanlIsEnabled(bool status)
        {
            status = true;  //修改后立即保存，不再需要确认按钮
            if (vm.m_SelectNode is BuildNode)
            {
                TxtBuildingName.IsEnabled = status;
            }
            else if (vm.m_SelectNode is BuildFloorNode)
            {
                TxtFloorName.IsEnabled = status;
                TxtFloorNumber.IsEnabled = status;
                TxtDefRoomHeigh.IsEnabled = status;
                TxtDefRoomArea.IsEnabled = status;
                CheckIsLowest.IsEnabled = status;
            }
            else if (vm.m_SelectNode is RoomNode)
            {
                TxtRoomName.IsEnabled = status;
                TxtRoomArea.IsEnabled = status;
                TxtRoomDesignA.IsEnabled = status;
                TxtRoomDesignB.IsEnabled = status;
            }
            if (status)
            {
                Btn_EditCancel.Visibility = Visibility.Visible;
                Btn_Confirm.Visibility = Visibility.Visible;
                Btn_Edit.Visibility = Visibility.Collapsed;
            }
            else
            {
                Btn_EditCancel.Visibility = Visibility.Collapsed;
                Btn_Confirm.Visibility = Visibility.Collapsed;
                Btn_Edit.Visibility = Visibility.Visible;
            }
        }
        private void Btn_Edit_Click(object sender, RoutedEventArgs e)
        {
            SetPanlIsEnabled(true);
        }
        /// <summary>
        /// Writes the visible panel's node back to the tree by the selected node's type, then
        /// rebuilds the panel. A panel whose DataContext is not of that type would make the cast
        /// yield null.
        /// </summary>
        private void Btn_Confirm_Click(object sender, RoutedEventArgs e)
        {

            if (vm.m_SelectNode is BuildNode)
            {
                BuildNode buildNode = BuildingPanl.DataContext as BuildNode;
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.EditBuild(buildNode.Getdata());
            }
            else if (vm.m_SelectNode is BuildFloorNode)
            {
                BuildFloorNode floorNode = FloorPanl.DataContext as BuildFloorNode;
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.EditFloor(floorNode.Getdata());
            }
            else if (vm.m_SelectNode is RoomNode)
            {
                RoomNode roomNode = RoomPanl.DataContext as RoomNode;
                PageConst.ProjectHelper.GetCurrProject().m_BuildTree.EditRoom(roomNode.Getdata());
            }
            UpdatePanel();
        }
        /// <summary>
        /// Rebuilds the panel from the currently selected node.
        /// </summary>
        private void Btn_EditCancel_Click(object sender, RoutedEventArgs e)
        {
            UpdatePanel();
        }


        /// <summary>
        /// Only the first newly added item becomes the design-panel selection. When the selection
        /// is cleared with nothing added, the design panels are unbound through the null path.
        /// </summary>
        private void List_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count != 0)
            {
                vm.m_DesignPanlSelectNode = e.AddedItems[0];
            }
            else
            {
                vm.m_DesignPanlSelectNode = null;
            }
        }

        /// <summary>
        /// Applies the dialog's install height to every checked indoor unit in the selected room.
        /// Duct units also get the duct outlet height. Each applied unit is then unchecked.
        /// </summary>
        private void EditIDUInstell_Click(object sender, RoutedEventArgs e)
        {
            RoomNode rm=vm.m_SelectNode as RoomNode;
            if(rm!=null)
            {
                var dg=new VRFSelector.View.Dialog.WinEditIDUInstellHeight();
                dg.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(dg);
                if(dg.IsConfirm)
                {
                    // Raised so that unchecking the units below does not make IDUChecked_Unchecked
                    // spread the change across the list selection.
                    _isSyncing = true;
                    foreach (var item in rm.RoomIndoors)
                    {
                        if (item.m_IsChecked)
                        {
                            item.m_RoomInfo.m_InstallHeight = dg.InstellHeight;
                            if (item.m_IDU.m_IDUInfo.m_IDUType == IDUType.Duct)
                            {
                                item.m_RoomInfo.m_DuctOutletHeight = dg.ductOutletHeight;
                            }
                            item.m_IsChecked = false;
                        }
                    }
                    _isSyncing = false;
                }
            }
        }

        private void BtnAddIdu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Resets the view model's indoor-unit selection and node list before the batch dialog
            // opens, because the dialog shares this same view model.
            vm.InitIDUSelected();
            vm.InitIDUNodex();
            WinBatchAddIDUToRoom winBatchAddIDUToRoom = new WinBatchAddIDUToRoom(vm);
            winBatchAddIDUToRoom.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(winBatchAddIDUToRoom);
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            pagePiping.RefreshPipingCommHandler();
        }

        /// <summary>
        /// Walks up the visual tree starting with the element itself and returns the first element
        /// of type T, or null when it reaches the root without a match.
        /// </summary>
        private static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
        {
            while (current != null)
            {
                if (current is T)
                    return (T)current;
                current = VisualTreeHelper.GetParent(current);
            }
            return null;
        }
        /// <summary>
        /// Finds the list row holding the clicked checkbox, copies its checked state to the whole
        /// multi-selection, then updates the edit button. The guard stops the cascaded events from
        /// running this again.
        /// </summary>
        private void IDUChecked_Checked(object sender, RoutedEventArgs e)
        {
            if (_isSyncing) return;
            var listViewItem = FindAncestor<ListViewItem>((DependencyObject)sender);
            SetListViewSelectedItemsCheckStatus(listViewItem, true);
            IsIDUCHecked();
        }

       

        private void IDUChecked_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_isSyncing) return;
            var listViewItem = FindAncestor<ListViewItem>((DependencyObject)sender);
            SetListViewSelectedItemsCheckStatus(listViewItem, false);
            IsIDUCHecked();
        }

        /// <summary>
        /// Gets the row container for a data item. The container is null when that row has not been
        /// generated, and the method then returns without change; otherwise the first checkbox
        /// found inside the row is set.
        /// </summary>
        private void UpdateCheckBox(ListView listView, object dataItem, bool isChecked)
        {
            var listViewItem = listView.ItemContainerGenerator.ContainerFromItem(dataItem) as ListViewItem;
            if (listViewItem == null) return;

            var checkBox = FindVisualChild<CheckBox>(listViewItem);
            if (checkBox != null) checkBox.IsChecked = isChecked;
        }

        /// <summary>
        /// Depth-first search. Each child is tested before its own subtree is searched, and the
        /// first match in that order is returned. Null is returned when there is none.
        /// </summary>
        private static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T visualChild)
                    return visualChild;

                var descendant = FindVisualChild<T>(child);
                if (descendant != null)
                    return descendant;
            }
            return null;
        }
        /// <summary>
        /// Shows the edit-install-height button only when a room is selected and at least one of
        /// its indoor units is checked.
        /// </summary>
        private void IsIDUCHecked()
        {
            var roomNode = vm.m_SelectNode as RoomNode;
            if (roomNode != null && roomNode.RoomIndoors.FirstOrDefault(item => item.m_IsChecked) != null)
            {
                BtnEditIdu.Visibility = Visibility.Visible;
            }
            else
            {
                BtnEditIdu.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Re-entrancy guard shared by the bulk check updates and the IDU checkbox handlers.
        /// </summary>
        private bool _isSyncing = false;
        /// <summary>
        /// Spreads a check only when the clicked row is part of the list's current selection. For
        /// example, with rows A, B and C selected, checking B sets all three; checking an
        /// unselected row D changes nothing here. Non-RoomIndoor items are skipped.
        /// </summary>
        private void SetListViewSelectedItemsCheckStatus(ListViewItem viewItem, bool status)
        {
            // Raised for the whole loop, so any Checked or Unchecked events raised by these
            // changes return early in the handlers.
            _isSyncing = true;
            if (viewItem != null && DevList.SelectedItems.Contains(viewItem.DataContext))
            {
                foreach (var item in DevList.SelectedItems)
                {
                    var rt = item as RoomIndoor;
                    if (rt != null)
                    {
                        rt.m_IsChecked = status;
                    }
                }
            }
            _isSyncing = false;
        }
    }
}
