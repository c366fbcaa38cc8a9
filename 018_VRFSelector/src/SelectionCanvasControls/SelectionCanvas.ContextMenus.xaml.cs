/*
 * Builds and services the right-click menus of the drawing canvas and opens the edit dialogs for
 * the device picked through them. A right-button press first records which DeviceVm is under the
 * pointer in myDesignerCanvas.EditDeviceVm. The Opened handlers then rebuild the matching
 * ContextMenu from scratch and localize it. The device and branch menus also get a temporary
 * "Layer" submenu, which Menu_Closed removes again. Click handlers act on the recorded
 * EditDeviceVm, so the right-button handler must run before any menu command. Helpers give
 * templated menu items embedded buttons and numeric text boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using VRFCommon;
using VRFCommon.Enum;
using VRFProject.OutdoorUnit;
using VRFProject.Project;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.View;
using VRFSelector.View.Dialog;
using VRFSelector.View.ViewCommon;
using VRFSelector.ViewModel;

namespace VRFSelector.SelectionCanvasControls
{
    /// <summary>
    /// SelectionCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class SelectionCanvas : UserControl
    {
        /// <summary>
        /// Records the device under the pointer before a context menu opens, then resets the mouse
        /// mode. Only three cases replace EditDeviceVm: a DeviceVm shown by a ContentPresenter, a
        /// Control whose DataContext is a DeviceVm, and a ConnectorModel, which yields its owning
        /// device. A non-Control source clears it to null. In every other case the previous value
        /// is left in place.
        /// </summary>
        private void LoaclCanvas_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is ContentPresenter cp)
            {
                // The hit test runs with the filter and result callbacks before the
                // EditPipeConnector check, so that check sees whatever the hit test left behind.
                VisualTreeHelper.HitTest(this.myDesignerCanvas, MouseRightDownHitTestFilter, MyHitTestResult, new PointHitTestParameters(e.GetPosition(this.myDesignerCanvas)));
                // A pipe connector found under the pointer takes precedence, and the device is
                // then not recorded as the edit target.
                if (myDesignerCanvas.EditPipeConnector == null)
                {
                    if (cp.Content is DeviceVm dv)
                    {
                        myDesignerCanvas.EditDeviceVm = dv;
                        myDesignerCanvas.EditDeviceVm.IsSelected = true;
                    }
                }
            }
            else
            {
                if (e.Source is Control ctl)
                {
                    if (ctl.DataContext is DeviceVm dev)
                    {
                        myDesignerCanvas.EditDeviceVm = dev;
                        myDesignerCanvas.EditDeviceVm.IsSelected = true;
                    }
                    else if (ctl.DataContext is ConnectorModel cm)
                    {
                        // For a connector the edit target is the connector's owning device, so the
                        // device commands act on that device.
                        myDesignerCanvas.EditDeviceVm = cm.m_DeviceVm;
                        myDesignerCanvas.EditDeviceVm.IsSelected = true;
                    }
                }
                else
                {
                    // A source that is not a Control, such as bare canvas, leaves no device to
                    // edit, so later device commands receive null.
                    myDesignerCanvas.EditDeviceVm = null;
                }
            }

            // Runs on every right-button press, whatever was hit.
            SwitchLineModelInOtherMode();
            // A right click cancels any mouse mode except quick-connect of a selected main pipe,
            // which stays active across the press.
            switch (vmCanvas.m_MouseOperationStatus)
            {
                case MouseOperationStatus.QuickConnectSelectedMainPipe:
                    break;
                default:
                    vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
                    break;
            }
        }
        /// <summary>
        /// Opening the menu for empty canvas clears the current selection first.
        /// </summary>
        private void CanvasMenu_Opened(object sender, RoutedEventArgs e)
        {
            vmCanvas.ClearSelectedItemsCommand.Execute(null);
        }

        /// <summary>
        /// Each time it opens, the device menu is rebuilt, then localized, and then gets the Layer
        /// submenu. The menu has nine top-level items, so index 5 puts Layer just before Delete.
        /// </summary>
        private void DeviceMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu menu = sender as ContextMenu;
            IintDeviceContextMenu(menu);
            LanguageHelper.GetElement(menu);
            // BlockType.Breach is passed here too; in CreateLayerMenuItem it attaches the same
            // click handler as Indoor.
            this.CreateLayerMenuItem(menu, 5, VRFSelectionCanvas.Enum.BlockType.Breach);
        }

        /// <summary>
        /// The branch menu has ten top-level items because it adds Mirror flip, so index 6 again
        /// places Layer just before Delete.
        /// </summary>
        private void BreachMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu menu = sender as ContextMenu;
            InitBranchContextMenu(menu);
            LanguageHelper.GetElement(menu);
            this.CreateLayerMenuItem(menu, 6, VRFSelectionCanvas.Enum.BlockType.Breach);
        }

        /// <summary>
        /// The pipe menu gets no Layer submenu, so Menu_Closed finds nothing to remove from it.
        /// </summary>
        private void PipeMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu menu = sender as ContextMenu;
            InitPipeContextMenu(menu);
            LanguageHelper.GetElement(menu);
        }


        /// <summary>
        /// Removing Layer on close means the next open builds it anew from the current
        /// vmCanvas.m_Layers, so layers added or renamed in the meantime appear.
        /// </summary>
        private void Menu_Closed(object sender, RoutedEventArgs e)
        {
            this.RemoveLayerMenuItem(sender as ContextMenu);
        }

        /// <summary>
        /// Rebuilds the device menu from nothing. Because Items.Clear drops the old MenuItems, the
        /// Click handlers are attached to new objects on every open and never pile up on one item.
        /// </summary>
        private void IintDeviceContextMenu(ContextMenu menuItems)
        {
            menuItems.Items.Clear();
            var dev = menuItems.DataContext as DeviceVm;

            MenuItem edit = InitDeviceMenuItems("device_edit", "MenuItemNormalStyle", "C20013");
            edit.Click += device_edit_Click;

            MenuItem move = InitDeviceMenuItems("device_move", "MenuItemNormalStyle", "C20029");
            move.Click += device_move_Click;

            MenuItem copy = InitDeviceMenuItems("device_copy", "MenuItemNormalStyle", "C20035");
            copy.Click += device_copy_Click;

            #region Rotate

            MenuItem fixedAngle = InitDeviceMenuItems("device_rotate_fixed", "MenuItemTextStyle", "C20027");
            // The tooltip is bound to the device's fixed angle with two decimals, so an angle of
            // 45 shows as "45.00". If the menu's DataContext is not a DeviceVm, dev is null.
            fixedAngle.SetBinding(MenuItem.ToolTipProperty, new Binding("m_FixedAngel")
            {
                Source = dev,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                StringFormat = "F2"
            });
            fixedAngle.Click += device_rotate_fixed_Click;

            MenuItem increAngle = InitDeviceMenuItems("device_rotate_incremental", "MenuItemTextStyle", "C20028");
            increAngle.SetBinding(MenuItem.ToolTipProperty, new Binding("m_IncreAngel")
            {
                Source = dev,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                StringFormat = "F2"
            });

            increAngle.Click += device_rotate_incremental_Click;

            MenuItem fixedAngle_1 = InitDeviceMenuItems("device_rotate1", "MenuItemNormalStyle", "C20025");
            fixedAngle_1.Click += device_rotate1_Click;

            MenuItem increAngle_1 = InitDeviceMenuItems("device_rotate2", "MenuItemNormalStyle", "C20026");
            increAngle_1.Click += device_rotate2_Click;

            // Rotate is a catalog item holding the four rotate commands as a submenu. Those
            // submenu items are the ones MenuButton_Click must reach through their logical parent.
            MenuItem rotate = InitDeviceMenuItems("device_rotate", "MenuCatalogStyle", "C20020");
            rotate.Items.Add(fixedAngle);
            rotate.Items.Add(increAngle);
            rotate.Items.Add(fixedAngle_1);
            rotate.Items.Add(increAngle_1);
            #endregion

            #region Align
            MenuItem alignLeft = InitDeviceMenuItems("device_LeftAlign", "MenuItemNormalStyle", "C10080");
            alignLeft.Click += device_LeftAlign_Click;

            MenuItem alignCenter = InitDeviceMenuItems("device_CenterAlign", "MenuItemNormalStyle", "C10081");
            alignCenter.Click += device_CenterAlign_Click;

            MenuItem alignRight = InitDeviceMenuItems("device_RightAlign", "MenuItemNormalStyle", "C10082");
            alignRight.Click += device_RightAlign_Click;
            
            MenuItem alignTop = InitDeviceMenuItems("device_TopAlign", "MenuItemNormalStyle", "C10083");
            alignTop.Click += device_TopAlign_Click;

            MenuItem alignMiddle = InitDeviceMenuItems("device_MiddleAlign", "MenuItemNormalStyle", "C10084");
            alignMiddle.Click += device_MiddleAlign_Click;
            
            MenuItem alignBottom = InitDeviceMenuItems("device_BottomAlign", "MenuItemNormalStyle", "C10085");
            alignBottom.Click += device_BottomAlign_Click;

            MenuItem align = InitDeviceMenuItems("device_Align", "MenuCatalogStyle", "C10079");
            align.Items.Add(alignLeft);
            align.Items.Add(alignCenter);
            align.Items.Add(alignRight);
            align.Items.Add(alignTop);
            align.Items.Add(alignMiddle);
            align.Items.Add(alignBottom);

            #endregion

            MenuItem delete = InitDeviceMenuItems("device_delete", "MenuItemNormalStyle", "C20006");
            delete.Click += device_delete_Click;

            MenuItem connect = InitDeviceMenuItems("device_connect", "MenuItemNormalStyle", "C20011");
            connect.Click += device_connect_Click;
            // Connect is built and wired but collapsed, so it stays in the item list without being
            // shown.
            connect.Visibility = Visibility.Collapsed;

            MenuItem disConnect = InitDeviceMenuItems("device_disconnect", "MenuItemNormalStyle", "C20012");
            disConnect.Click += device_disconnect_Click;

            MenuItem escapeMenu = InitDeviceMenuItems("device_EscapeMenu", "MenuItemNormalStyle", "C20034");
            escapeMenu.Click += EscapeMenu_Click;

            // Top-level order is edit, move, copy, rotate, align, delete, connect, disconnect,
            // escape. The Layer insert index of 5 depends on this order.
            menuItems.Items.Add(edit);
            menuItems.Items.Add(move);
            menuItems.Items.Add(copy);


            menuItems.Items.Add(rotate);
            menuItems.Items.Add(align);


            menuItems.Items.Add(delete);
            menuItems.Items.Add(connect);
            menuItems.Items.Add(disConnect);
            menuItems.Items.Add(escapeMenu);

        }

        /// <summary>
        /// Builds the same menu as IintDeviceContextMenu plus a Mirror flip submenu. Any change to
        /// the item order here must keep the Layer index of 6 pointing just before Delete.
        /// </summary>
        private void InitBranchContextMenu(ContextMenu menuItems)
        {
            menuItems.Items.Clear();
            var dev = menuItems.DataContext as DeviceVm;

            MenuItem edit = InitDeviceMenuItems("device_edit", "MenuItemNormalStyle", "C20013");
            edit.Click += device_edit_Click;

            MenuItem move = InitDeviceMenuItems("device_move", "MenuItemNormalStyle", "C20029");
            move.Click += device_move_Click;

            MenuItem copy = InitDeviceMenuItems("device_copy", "MenuItemNormalStyle", "C20035");
            copy.Click += device_copy_Click;

            #region Rotate

            MenuItem fixedAngle = InitDeviceMenuItems("device_rotate_fixed", "MenuItemTextStyle", "C20027");
            fixedAngle.SetBinding(MenuItem.ToolTipProperty, new Binding("m_FixedAngel")
            {
                Source = dev,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                StringFormat = "F2"
            });
            fixedAngle.Click += device_rotate_fixed_Click;

            MenuItem increAngle = InitDeviceMenuItems("device_rotate_incremental", "MenuItemTextStyle", "C20028");
            increAngle.SetBinding(MenuItem.ToolTipProperty, new Binding("m_IncreAngel")
            {
                Source = dev,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                StringFormat = "F2"
            });

            increAngle.Click += device_rotate_incremental_Click;

            MenuItem fixedAngle_1 = InitDeviceMenuItems("device_rotate1", "MenuItemNormalStyle", "C20025");
            fixedAngle_1.Click += device_rotate1_Click;

            MenuItem increAngle_1 = InitDeviceMenuItems("device_rotate2", "MenuItemNormalStyle", "C20026");
            increAngle_1.Click += device_rotate2_Click;

            MenuItem rotate = InitDeviceMenuItems("device_rotate", "MenuCatalogStyle", "C20020");
            rotate.Items.Add(fixedAngle);
            rotate.Items.Add(increAngle);
            rotate.Items.Add(fixedAngle_1);
            rotate.Items.Add(increAngle_1);
            #endregion

            #region Mirror flip

            MenuItem horizontalflip = InitDeviceMenuItems("device_Horizontal_Mirror_Flip", "MenuItemCheckBoxStyle", "C20023");
            // This binding has no Source, so it resolves against the DataContext the item inherits
            // from the ContextMenu. Its check mark follows m_DeviceData.m_IsHorizontalMirrorFlip,
            // and toggling it writes back.
            Binding horizontalBinding = new Binding("m_DeviceData.m_IsHorizontalMirrorFlip")
            {
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            horizontalflip.SetBinding(MenuItem.IsCheckedProperty, horizontalBinding);
            horizontalflip.Click += device_horizontal_mirror_flip_Click;

            MenuItem verticalflip = InitDeviceMenuItems("device_Horizontal_Mirror_Flip", "MenuItemCheckBoxStyle", "C20024");
            Binding verticalBinding = new Binding("m_DeviceData.m_IsVerticalMirrorFlip")
            {
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            verticalflip.SetBinding(MenuItem.IsCheckedProperty, verticalBinding);
            verticalflip.Click += device_vertical_mirror_flip_Click;

            MenuItem mirrorflip = InitDeviceMenuItems("device_Mirror_Flip", "MenuCatalogStyle", "C20021");
            mirrorflip.Items.Add(horizontalflip);
            mirrorflip.Items.Add(verticalflip);

            #endregion

            #region Align
            MenuItem alignLeft = InitDeviceMenuItems("device_LeftAlign", "MenuItemNormalStyle", "C10080");
            alignLeft.Click += device_LeftAlign_Click;

            MenuItem alignCenter = InitDeviceMenuItems("device_CenterAlign", "MenuItemNormalStyle", "C10081");
            alignCenter.Click += device_CenterAlign_Click;

            MenuItem alignRight = InitDeviceMenuItems("device_RightAlign", "MenuItemNormalStyle", "C10082");
            alignRight.Click += device_RightAlign_Click;

            MenuItem alignTop = InitDeviceMenuItems("device_TopAlign", "MenuItemNormalStyle", "C10083");
            alignTop.Click += device_TopAlign_Click;

            MenuItem alignMiddle = InitDeviceMenuItems("device_MiddleAlign", "MenuItemNormalStyle", "C10084");
            alignMiddle.Click += device_MiddleAlign_Click;

            MenuItem alignBottom = InitDeviceMenuItems("device_BottomAlign", "MenuItemNormalStyle", "C10085");
            alignBottom.Click += device_BottomAlign_Click;

            MenuItem align = InitDeviceMenuItems("device_Align", "MenuCatalogStyle", "C10079");
            align.Items.Add(alignLeft);
            align.Items.Add(alignCenter);
            align.Items.Add(alignRight);
            align.Items.Add(alignTop);
            align.Items.Add(alignMiddle);
            align.Items.Add(alignBottom);

            #endregion

            MenuItem delete = InitDeviceMenuItems("device_delete", "MenuItemNormalStyle", "C20006");
            delete.Click += device_delete_Click;

            MenuItem connect = InitDeviceMenuItems("device_connect", "MenuItemNormalStyle", "C20011");
            connect.Visibility = Visibility.Collapsed;
            connect.Click += device_connect_Click;

            MenuItem disConnect = InitDeviceMenuItems("device_disconnect", "MenuItemNormalStyle", "C20012");
            disConnect.Click += device_disconnect_Click;

            MenuItem escapeMenu = InitDeviceMenuItems("device_EscapeMenu", "MenuItemNormalStyle", "C20034");
            escapeMenu.Click += EscapeMenu_Click;

            menuItems.Items.Add(edit);
            menuItems.Items.Add(move);
            menuItems.Items.Add(copy);


            menuItems.Items.Add(rotate);
            // Mirror flip sits between rotate and align, which is why the branch menu's Layer
            // index is one higher than the device menu's.
            menuItems.Items.Add(mirrorflip);
            menuItems.Items.Add(align);

            menuItems.Items.Add(delete);
            menuItems.Items.Add(connect);
            menuItems.Items.Add(disConnect);
            menuItems.Items.Add(escapeMenu);

        }

        /// <summary>
        /// The pipe menu holds only Disconnect. That command uses the same handler as on devices
        /// and so acts on whatever EditDeviceVm the right-button handler recorded.
        /// </summary>
        private void InitPipeContextMenu(ContextMenu menuItems)
        {
            menuItems.Items.Clear();
            
            MenuItem disConnect = InitDeviceMenuItems("device_disconnect", "MenuItemNormalStyle", "C20012");
            disConnect.Click += device_disconnect_Click;

            menuItems.Items.Add(disConnect);
            
        } 

        /// <summary>
        /// Creates one unattached MenuItem. Its Style comes from FindResource, which throws if the
        /// key cannot be found; a resource that is not a Style gives null. The header is set
        /// through ControlInfo.SetLang from the given key, not from literal text.
        /// </summary>
        private MenuItem InitDeviceMenuItems(string name, string itemStyle, string header)
        {
            MenuItem mu = new MenuItem()
            {
                Name = name,
                Style = FindResource(itemStyle) as Style
            };
            ControlInfo.SetLang(mu, header);
            return mu;
        }
        /// <summary>
        /// Inserts a Layer submenu at Index, with one entry per layer in vmCanvas.m_Layers, a
        /// separator, and a new-layer entry. Each layer entry carries its LayerGuid in Tag for the
        /// click handler to read. Items.Insert throws if Index is greater than the current item
        /// count, so the menu must be built first.
        /// </summary>
        private void CreateLayerMenuItem(ContextMenu contextMenu, int Index, BlockType blockType)
        {
            // If a Layer item already exists, nothing is added, so two opens without a close still
            // give one Layer submenu.
            if (contextMenu.Items.OfType<MenuItem>().FirstOrDefault(m => m.Name == "Layer") == null)
            {
                MenuItem layer = new MenuItem()
                {
                    Name = "Layer",
                    Style = FindResource("MenuCatalogStyle") as Style
                };
                ControlInfo.SetLang(layer, "C20036");
                foreach (LayerManagement lm in vmCanvas.m_Layers)
                {
                    MenuItem item = new MenuItem()
                    {
                        Style = FindResource("MenuItemNormalStyle") as Style,
                        ToolTip = lm.m_SystemName,
                        Tag = lm.LayerGuid
                    };
                    ControlInfo.SetLang(item, lm.m_SystemName);
                    // Only Indoor and Breach block types attach AddDeiverToLayer_Click. For any
                    // other type the layer entries are shown but do nothing when clicked.
                    switch (blockType)
                    {
                        case BlockType.Indoor:
                            item.Click += AddDeiverToLayer_Click;
                            break;
                        case VRFSelectionCanvas.Enum.BlockType.Breach:
                            item.Click += AddDeiverToLayer_Click;
                            break;
                    }
                    layer.Items.Add(item);
                }
                // The layer list always ends with a separator and the new-layer entry, even when
                // m_Layers is empty.
                layer.Items.Add(new Separator());
                MenuItem NewLayer = new MenuItem()
                {
                    Style = FindResource("MenuItemNormalStyle") as Style
                };
                NewLayer.Click += NewLayer_Click;
                ControlInfo.SetLang(NewLayer, "C10103");
                layer.Items.Add(NewLayer);
                contextMenu.Items.Insert(Index, layer);
            }
        }
        /// <summary>
        /// Finds Layer by its Name, clears its children, then detaches it. A menu without Layer is
        /// left untouched.
        /// </summary>
        private void RemoveLayerMenuItem(ContextMenu contextMenu)
        {
            MenuItem layer = contextMenu.Items.OfType<MenuItem>().FirstOrDefault(m => m.Name == "Layer");
            if (layer != null)
            {
                layer.Items.Clear();
                contextMenu.Items.Remove(layer);
            }

        }
        /// <summary>
        /// Lets a button inside a menu item's template act as a click on that item. It closes the
        /// owning ContextMenu, then raises MenuItem.ClickEvent on the item, so the item's own Click
        /// handler runs as if the item had been clicked.
        /// </summary>
        private void MenuButton_Click(object sender, RoutedEventArgs e)
        {
            var cButton = sender as Button;
            // The visual walk starts at the button's parent, so the nearest enclosing MenuItem is
            // found.
            MenuItem parentMenuItem = this.FindAncestor<MenuItem>(cButton);

            if (parentMenuItem != null)
            {
                RoutedEventArgs newEventArgs = new RoutedEventArgs(MenuItem.ClickEvent);
                ContextMenu parentMenu = this.FindAncestor<ContextMenu>(parentMenuItem);
                // A submenu item sits in its parent item's popup, whose visual tree does not reach
                // the ContextMenu. The search is therefore retried from the item's logical parent,
                // the catalog MenuItem, which does live inside the ContextMenu.
                if (parentMenu == null)
                {
                    parentMenu = this.FindAncestor<ContextMenu>(parentMenuItem.Parent);
                }
                if (parentMenu != null)
                {
                    // The menu is closed before the click is raised, so the handler runs with the
                    // popup already dismissed.
                    parentMenu.IsOpen = false;
                }
                parentMenuItem.RaiseEvent(newEventArgs);
            }
        }
        /// <summary>
        /// When the pointer enters a text-style item, keyboard focus moves to the "MenuTextBox" in
        /// its template and the caret goes to the end of the text, so typing appends. Items whose
        /// template has no such box are ignored.
        /// </summary>
        private void MenuText_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!(sender is MenuItem cMenuItem)) return;
            var textBox = cMenuItem.Template.FindName("MenuTextBox", cMenuItem) as TextBox;
            if (textBox != null)
            {
                Keyboard.Focus(textBox);
                textBox.SelectionStart = textBox.Text.Length;
            }
        }
        private void MenuText_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!(sender is MenuItem cMenuItem)) return;
            var textBox = cMenuItem.Template.FindName("MenuTextBox", cMenuItem) as TextBox;
            if (textBox != null)
            {
                double resultDouble = 0;
                if (!textBox.Text.ToDouble(out resultDouble))
                {
                    textBox.Text = "0";
                }
            }
        }
        /// <summary>
        /// Releasing the mouse in the box selects all its text, so the next keystroke replaces the
        /// whole value.
        /// </summary>
        private void MenuTextBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                textBox.SelectAll();
            }
        }
        /// <summary>
        /// Walks up the visual tree one parent at a time and returns the first ancestor of type T.
        /// It never returns the start object itself. At the root, GetParent gives null and the
        /// result is null. Each level adds one recursive call.
        /// </summary>
        private T FindAncestor<T>(DependencyObject dependencyObject)
            where T : DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(dependencyObject);
            if (parent == null) return null;

            T parentT = parent as T;
            return parentT ?? this.FindAncestor<T>(parent);
        }
        /// <summary>
        /// Acts on the device the last right-button press recorded, not on the menu's DataContext.
        /// </summary>
        private void device_edit_Click(object sender, RoutedEventArgs e)
        {
            CanvasEditDeviceVm(myDesignerCanvas.EditDeviceVm);
        }
        /// <summary>
        /// Opens the edit dialog that matches the device's runtime type and applies the result.
        /// Indoor units, outdoor units and vertical pipes are handled; null and every other type do
        /// nothing.
        /// </summary>
        private void CanvasEditDeviceVm(DeviceVm dvm)
        {
            if (dvm != null)
            {
                if (dvm is DeviceVmIndoor cvmIndoor)
                {
                    vmDrawing.LoadVmIndoorIduData(cvmIndoor.m_DeviceData.m_DeviceGuid);

                    // The dialog is placed a fifth of the way across and a sixth of the way down
                    // the work area. On a 1920×1040 work area at the origin, that gives Left 384
                    // and Top about 173.
                    WinAddIndoorUnit addIndoorWindow = new WinAddIndoorUnit(vmIndoor, 2, true, true);
                    var area = SystemParameters.WorkArea;
                    addIndoorWindow.Left = area.Left + area.Width / 5;
                    addIndoorWindow.Top = area.Top + area.Height / 6;
                    addIndoorWindow.Owner = Window.GetWindow(this);
                    PageCommon.ShowDialog(addIndoorWindow);
                    // The dialog hands back edited units in m_WaitingIDUs. Only the first is
                    // applied, and the list is then emptied so the next edit starts with none
                    // waiting. An empty list means nothing was changed.
                    if (vmIndoor.m_WaitingIDUs.Count != 0)
                    {
                        vmDrawing.EditDeviceVm(vmIndoor.m_WaitingIDUs[0].m_DeviceData);
                        vmIndoor.m_WaitingIDUs.Clear();
                    }
                }
                else if (dvm is DeviceVmOutdoor cvmOutdoor)
                {
                    // Prepares vmOutdoor in a set order. The system is loaded first; then
                    // CurrentOutdoorDesign is built; then the collections are filled and the
                    // current outdoor id is taken from CurrentOutdoorShow. The design must be
                    // assigned before the two calls below that dereference it.
                    vmOutdoor.LoadSystem(cvmOutdoor.m_DeviceData.m_SysGuid);
                    vmOutdoor.UpdateListXZR();
                    vmOutdoor.CurrentOutdoorDesign = SetOutdoorInfo();

                    vmOutdoor.SetHRGeneratorCollection();
                    vmOutdoor.SetHRWaterCollection();
                    vmOutdoor.SetHRFloorCollection();

                    vmOutdoor.SetFloorCollection();
                    vmOutdoor.SetWaterCollection();
                    vmOutdoor.CurrentSelectOutdoorId = vmOutdoor.CurrentOutdoorShow.Id;

                    vmOutdoor.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(null);

                    // The refrigerant type is stored before the dialog opens, so there is a value
                    // from before the edit to compare with afterwards.
                    vmOutdoor.m_RefrigerantTypeLast = vmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_RefrigerantType;

                    WinOutdoorEdit wOutdoor = new WinOutdoorEdit(vmOutdoor, true);
                    wOutdoor.Owner = Window.GetWindow(this);
                    PageCommon.ShowDialog(wOutdoor);
                    // Changes go into the drawing only when the dialog was confirmed. Otherwise
                    // the device view model is left as it was.
                    if (wOutdoor.IsConfirm)
                    {
                        vmDrawing.EditDeviceVm(cvmOutdoor.m_DeviceData);
                    }


                }
                else if (dvm is DeviceVmVerticalPipe verticalPipe)
                {
                    // Looks up the pipe's system in the current project by m_SysGuid. The system
                    // and the VerticalPipe for the device guid must both exist, or nothing is
                    // shown.
                    ProjectSystem system = PageConst.ProjectHelper.GetCurrProject().m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == verticalPipe.m_DeviceData.m_SysGuid);
                    if (system != null)
                    {
                        VerticalPipe ver = system.GetVerticalPipe(verticalPipe.m_DeviceData.m_DeviceGuid);
                        if (ver != null)
                        {
                            VerticalPipe verCopy = VRFHelper.DeepCopy<VerticalPipe>(ver);
                            // The dialog receives the live pipe's floor and device data, so it
                            // edits these objects in place.
                            WinEditVerticalPipe winEditPipe = new WinEditVerticalPipe(true, ver.m_FloorCurrent, ver.m_DeviceData, vmOutdoor);
                            winEditPipe.Owner = Window.GetWindow(this);
                            PageCommon.ShowDialog(winEditPipe);

                            Project project = PageConst.ProjectHelper.GetCurrProject();
                            // Re-links the floor neighbours only when the dialog reports
                            // m_PipeChange, and only if both the project device and the system
                            // pipe can still be found under the guid.
                            if (winEditPipe.vm.m_VerticalPipe.m_PipeChange && project.GetDevice(ver.m_DeviceData.m_DeviceGuid) is DeviceVmVerticalPipe verPipe1 && system.GetVerticalPipe(verPipe1.m_DeviceData.m_DeviceGuid) is VerticalPipe ver1)
                            {
                                // Both existing neighbour links are cut in both directions first.
                                // This prevents a former neighbour from still pointing back at
                                // this pipe after the floors change.
                                if (verPipe1.m_FloorVerPipeUp != null)
                                {
                                    verPipe1.m_FloorVerPipeUp.m_FloorVerPipeDown = null;
                                }
                                verPipe1.m_FloorVerPipeUp = null;
                                if (verPipe1.m_FloorVerPipeDown != null)
                                {
                                    verPipe1.m_FloorVerPipeDown.m_FloorVerPipeUp = null;
                                }
                                verPipe1.m_FloorVerPipeDown = null;

                                // The links are rebuilt from the model's m_FloorUp and
                                // m_FloorDown, each set in both directions. For example, if B lay
                                // between A above and C below and the model now has D above, then
                                // A loses its downward link, D.down becomes B, and C.up becomes B
                                // again.
                                VerticalPipe floorUp = ver1.m_FloorUp;
                                if (floorUp != null)
                                {
                                    // The direct cast assumes the neighbour's device is a
                                    // DeviceVmVerticalPipe; any other type throws
                                    // InvalidCastException.
                                    DeviceVmVerticalPipe verUp = (DeviceVmVerticalPipe)project.GetDevice(floorUp.m_DeviceData.m_DeviceGuid);
                                    verPipe1.m_FloorVerPipeUp = verUp;
                                    verPipe1.m_FloorVerPipeUp.m_FloorVerPipeDown = verPipe1;
                                }
                                VerticalPipe floorDown = ver1.m_FloorDown;
                                if (floorDown != null)
                                {
                                    DeviceVmVerticalPipe verDown = (DeviceVmVerticalPipe)project.GetDevice(floorDown.m_DeviceData.m_DeviceGuid);
                                    verPipe1.m_FloorVerPipeDown = verDown;
                                    verPipe1.m_FloorVerPipeDown.m_FloorVerPipeUp = verPipe1;
                                }

                                // Called after both links are rebuilt, so the upstream device is
                                // derived from the new neighbours.
                                project.SetVerticalPipeUpstreamDev(system, verPipe1, true);
                            }
                        }
                    }
                }
            }
        }
    }
}
