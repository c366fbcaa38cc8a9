/*
 * Serves as the view model for one floor's drawing canvas, editing the item, layer and system
 * collections handed in by the caller rather than copies of them. It makes itself the Parent of
 * every item, both those present at construction and those added later. Adding, removing and
 * moving items go through a ReUndoCommandManager so they can be undone. Selection is not stored
 * but read from each item's IsSelected, and device and pipe data are reached through one lookup
 * that feeds the layer, query, rotation and alignment code. Whenever devices change layer or layer
 * lock or connector flags change, the new state is pushed back onto the items. PNG or PDF
 * background images are kept as a single item at the front of the item list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Docnet.Core;
using Docnet.Core.Converters;
using Docnet.Core.Models;
using Docnet.Core.Readers;
using Bitmap = System.Drawing.Bitmap;
using Rectangle = System.Drawing.Rectangle;
using System.Drawing.Imaging;
using VRFCommon.Enum;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using VRFSelectionCanvas.ReUndoSupport;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 画布视图模型：一层楼的图元、图层、系统与撤销/重做
    /// </summary>
    public partial class VmSelectionCanvas : INPCBase, IDiagramViewModel
    {
        /// <summary>
        /// 连接点吸附（整个画布共用）
        /// </summary>
        public static bool IsConnectionSnap { get; set; }

        /// <summary>
        /// 正交模式（整个画布共用）
        /// </summary>
        public static bool IsOrthogonalMode { get; set; }

        /// <summary>
        /// 平行移动模式（整个画布共用）
        /// </summary>
        public static bool IsParallelMode { get; set; }

        /// <summary>
        /// 中点吸附（整个画布共用）
        /// </summary>
        public static bool IsMiddlePointSnap { get; set; }

        /// <summary>
        /// 正交吸附（整个画布共用）
        /// </summary>
        public static bool IsOrthogonalSnap { get; set; }

        /// <summary>
        /// Holds the undo/redo history; in this class only the add, remove and move paths hand
        /// commands to it, while layer, rotation, flip, alignment and background changes write
        /// straight to the items.
        /// </summary>
        private readonly ReUndoCommandManager reUndoCommandManager = new ReUndoCommandManager();
        /// <summary>
        /// The caller's own collection instance, so every edit made here is also an edit of the
        /// floor model; the CollectionChanged subscription in the constructor is tied to this exact
        /// instance.
        /// </summary>
        private readonly ObservableCollection<SelectableDesignerItemViewModelBase> items;
        /// <summary>
        /// Holds references to the selected indoor-unit view models themselves, as filled by
        /// AddDeviceToItemsCopy; the items are not cloned here.
        /// </summary>
        private readonly ObservableCollection<DeviceVm> itemsCopy = new ObservableCollection<DeviceVm>();
        /// <summary>
        /// Index 0 is treated as the default layer: CreateLayer falls back to it, DeleteFloorLayer
        /// refuses to remove it and moves orphaned devices onto it.
        /// </summary>
        private ObservableCollection<LayerManagement> layers;
        /// <summary>
        /// Stays null when the layer list was empty at construction.
        /// </summary>
        private LayerManagement workingLayer;
        private VmSelectSystem vmSelectSystem = new VmSelectSystem();
        private MouseOperationStatus mouseOperationStatus = MouseOperationStatus.Free;
        private MouseOperationStatus tempMouseOperationStatus = MouseOperationStatus.Free;
        /// <summary>
        /// Per-canvas copies of the ribbon toggles, separate from the static canvas-wide flags
        /// above; InitRibbonStatus carries these six from one canvas to the next.
        /// </summary>
        private bool orthogonalModeSetting;
        private bool parallelModeSetting;
        private bool orthogonalSnapMode;
        private bool middlePointSnapMode;
        private bool connectionSnapMode;
        private bool quickConnectMerge;
        /// <summary>
        /// Canvas-wide rather than per layer, which is why IsAllCapacitySelect just returns it.
        /// </summary>
        private bool isShowCapacity = true;
        private DeviceData mesSelectedSystem;
        private ColorMannagement canvasFillColor;

        /// <summary>
        /// 画布直接使用楼层画布模型的集合，编辑随项目保存。第一个图层为默认图层。
        /// </summary>
        public VmSelectionCanvas(ObservableCollection<SelectableDesignerItemViewModelBase> items,
            ObservableCollection<LayerManagement> layers, ObservableCollection<SystemInfo> systemInfos)
        {
            // Stored by reference, not copied, so the floor model keeps the edits.
            this.items = items;
            this.layers = layers;
            vmSelectSystem.m_SystemInfos = systemInfos;
            // With no layers the working layer stays null.
            if (layers.Count != 0)
            {
                workingLayer = layers[0];
            }
            // Existing items are given their Parent here because the CollectionChanged handler
            // only sees items added after the subscription on the next step.
            foreach (SelectableDesignerItemViewModelBase item in items)
            {
                item.Parent = this;
            }
            items.CollectionChanged += Items_CollectionChanged;

            // Each command casts its parameter: the single-item commands need one
            // SelectableDesignerItemViewModelBase, the plural ones an IEnumerable of them, and any
            // other type throws InvalidCastException.
            AddItemCommand = new CanvasCommand(p => ExecuteCommand(new ReUndoSupport.AddItemsCommand(this, new[] { (SelectableDesignerItemViewModelBase)p })));
            AddItemsCommand = new CanvasCommand(p => ExecuteCommand(new ReUndoSupport.AddItemsCommand(this, (IEnumerable<SelectableDesignerItemViewModelBase>)p)));
            RemoveItemCommand = new CanvasCommand(p => ExecuteCommand(new ReUndoSupport.RemoveItemsCommand(this, new[] { (SelectableDesignerItemViewModelBase)p })));
            RemoveItemsCommand = new CanvasCommand(p => ExecuteCommand(new ReUndoSupport.RemoveItemsCommand(this, (IEnumerable<SelectableDesignerItemViewModelBase>)p)));
            ClearSelectedItemsCommand = new CanvasCommand(p => ClearSelectedItems());
            // The command parameter is passed on unchanged to the manager's Undo and Redo.
            UndoCommand = new CanvasCommand(p => reUndoCommandManager.Undo(p));
            RedoCommand = new CanvasCommand(p => reUndoCommandManager.Redo(p));
        }

        #region 集合
        public ObservableCollection<SelectableDesignerItemViewModelBase> Items
        {
            get { return items; }
        }

        /// <summary>
        /// 选中的图元：每次读取时按 IsSelected 新建，清空它不改变选择
        /// </summary>
        public ObservableCollection<SelectableDesignerItemViewModelBase> SelectedItems
        {
            // Every read scans all items and builds a new collection, so callers that read it
            // several times rescan each time.
            get { return new ObservableCollection<SelectableDesignerItemViewModelBase>(items.Where(item => item.IsSelected)); }
        }

        /// <summary>
        /// 待复制的室内机
        /// </summary>
        public ObservableCollection<DeviceVm> ItemsCopy
        {
            get { return itemsCopy; }
        }

        public ObservableCollection<LayerManagement> m_Layers
        {
            get { return layers; }
            // Setting a new list only raises change notification; the working layer and the items'
            // hit and connector state are not recomputed here.
            set { UpdateProperty(ref layers, value); }
        }

        /// <summary>
        /// 当前图层：新放置的设备归入此图层
        /// </summary>
        public LayerManagement m_WorkingLayer
        {
            get { return workingLayer; }
            set { UpdateProperty(ref workingLayer, value); }
        }

        public VmSelectSystem m_VmSelectSystem
        {
            get { return vmSelectSystem; }
            set { UpdateProperty(ref vmSelectSystem, value); }
        }
        #endregion

        #region 状态
        public MouseOperationStatus m_MouseOperationStatus
        {
            get { return mouseOperationStatus; }
            set { UpdateProperty(ref mouseOperationStatus, value); }
        }

        /// <summary>
        /// 平移画面时暂存的鼠标状态
        /// </summary>
        public MouseOperationStatus m_TempMouseOperationStatus
        {
            get { return tempMouseOperationStatus; }
            set { UpdateProperty(ref tempMouseOperationStatus, value); }
        }

        public bool m_OrthogonalModeSetting
        {
            get { return orthogonalModeSetting; }
            set { UpdateProperty(ref orthogonalModeSetting, value); }
        }

        public bool m_ParallelModeSetting
        {
            get { return parallelModeSetting; }
            set { UpdateProperty(ref parallelModeSetting, value); }
        }

        public bool m_OrthogonalSnapMode
        {
            get { return orthogonalSnapMode; }
            set { UpdateProperty(ref orthogonalSnapMode, value); }
        }

        public bool m_MiddlePointSnapMode
        {
            get { return middlePointSnapMode; }
            set { UpdateProperty(ref middlePointSnapMode, value); }
        }

        public bool m_ConnectionSnapMode
        {
            get { return connectionSnapMode; }
            set { UpdateProperty(ref connectionSnapMode, value); }
        }

        /// <summary>
        /// 快速连管时立即合并管道
        /// </summary>
        public bool m_QuickConnectMerge
        {
            get { return quickConnectMerge; }
            set { UpdateProperty(ref quickConnectMerge, value); }
        }

        /// <summary>
        /// 显示设备容量
        /// </summary>
        public bool m_IsShowCapacity
        {
            get { return isShowCapacity; }
            set { UpdateProperty(ref isShowCapacity, value); }
        }

        /// <summary>
        /// 提示信息所属的设备
        /// </summary>
        public DeviceData m_MesSelectedSystem
        {
            get { return mesSelectedSystem; }
            set { UpdateProperty(ref mesSelectedSystem, value); }
        }

        public ColorMannagement CanvasFillColor
        {
            get { return canvasFillColor; }
            set { UpdateProperty(ref canvasFillColor, value); }
        }

        /// <summary>
        /// 切换楼层时沿用前一画布的功能区开关
        /// </summary>
        public void InitRibbonStatus(VmSelectionCanvas oldCanvas)
        {
            // Copies the six ribbon toggles through their setters so each raises change
            // notification; m_IsShowCapacity and the mouse states are not carried over.
            m_OrthogonalModeSetting = oldCanvas.m_OrthogonalModeSetting;
            m_ParallelModeSetting = oldCanvas.m_ParallelModeSetting;
            m_OrthogonalSnapMode = oldCanvas.m_OrthogonalSnapMode;
            m_MiddlePointSnapMode = oldCanvas.m_MiddlePointSnapMode;
            m_ConnectionSnapMode = oldCanvas.m_ConnectionSnapMode;
            m_QuickConnectMerge = oldCanvas.m_QuickConnectMerge;
        }
        #endregion

        #region 命令
        public ICommand AddItemCommand { get; private set; }
        public ICommand AddItemsCommand { get; private set; }
        public ICommand RemoveItemCommand { get; private set; }
        public ICommand RemoveItemsCommand { get; private set; }
        public ICommand ClearSelectedItemsCommand { get; private set; }
        public ICommand UndoCommand { get; private set; }
        public ICommand RedoCommand { get; private set; }

        private void ExecuteCommand(IReUndoCommand command)
        {
            reUndoCommandManager.ExecuteCommand(command);
        }

        /// <summary>
        /// 移动图元（可撤销，连续移动同一批图元合并为一步）
        /// </summary>
        public void MoveItems(IEnumerable<SelectableDesignerItemViewModelBase> moveItems, double dx, double dy)
        {
            ExecuteCommand(new MoveItemsCommand(moveItems, dx, dy));
        }

        /// <summary>
        /// Deselects every item directly; this is not recorded for undo.
        /// </summary>
        private void ClearSelectedItems()
        {
            foreach (SelectableDesignerItemViewModelBase item in items)
            {
                item.IsSelected = false;
            }
        }

        /// <summary>
        /// Only added items are handled; removed items keep their Parent, and a Reset from Clear
        /// reports no NewItems so nothing happens.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (SelectableDesignerItemViewModelBase item in e.NewItems)
                {
                    item.Parent = this;
                }
            }
        }
        #endregion

        #region 图层
        /// <summary>
        /// 新建（尚未加入）本楼层的图层
        /// </summary>
        public LayerManagement CreateLayer(string name)
        {
            // The existing layer is only borrowed for its BuildGuid and FloorGuid so the new layer
            // belongs to the same floor; the result is not added to the list until AddLayer is
            // called.
            LayerManagement layer = m_WorkingLayer ?? layers[0];
            return new LayerManagement(layer.BuildGuid, layer.FloorGuid, name, false, false);
        }

        public void AddLayer(LayerManagement layer)
        {
            // A layer already in the list is skipped, so nothing is recomputed for it.
            if (!layers.Contains(layer))
            {
                layers.Add(layer);
                // Devices may have been moved into the layer before it was added.
                UpdateItemsLayerStatus();
            }
        }

        /// <summary>
        /// 删除图层，其设备回到默认图层；默认图层不可删除
        /// </summary>
        public void DeleteFloorLayer(Guid layerGuid)
        {
            // An unknown guid or the default layer returns without any change.
            LayerManagement layer = layers.FirstOrDefault(item => item.LayerGuid == layerGuid);
            if (layer == null || layer == layers[0])
                return;
            // Devices are moved to the default layer before the layer is removed, so none is left
            // pointing at a layer that no longer exists; their hit and connector flags are not
            // refreshed here.
            foreach (DeviceData data in GetAllItemData().Where(item => item.m_LayerGuid == layerGuid))
            {
                data.m_LayerGuid = layers[0].LayerGuid;
            }
            layers.Remove(layer);
            // Keeps the working layer valid by falling back to the default layer.
            if (m_WorkingLayer == layer)
            {
                m_WorkingLayer = layers[0];
            }
        }

        /// <summary>
        /// 把系统中所选种类的图元移入图层，并按选项设置图层状态
        /// </summary>
        public void SetDeviceLayerStatus(LayerManagement layer, LayerContral layerContral, Guid sysGuid)
        {
            // Only items of sysGuid are considered. Example: with m_IDU and m_Pipe true and the
            // other kind flags false, only that system's indoor units and pipes move into the
            // layer; m_AllUnit true moves every kind.
            foreach (SelectableDesignerItemViewModelBase item in items)
            {
                DeviceData data = GetItemData(item);
                if (data == null || data.m_SysGuid != sysGuid)
                    continue;
                bool isChosen = layerContral.m_AllUnit
                    || (layerContral.m_ODU && item is DeviceVmOutdoor)
                    || (layerContral.m_IDU && item is DeviceVmIndoor)
                    || (layerContral.m_Branch && item is DeviceVmBranch)
                    || (layerContral.m_Pipe && item is DeviceVmPipe);
                if (isChosen)
                {
                    data.m_LayerGuid = layer.LayerGuid;
                }
            }
            // The layer flags are set even when no item matched, then lock and connector state are
            // pushed onto the items; display and tag are not pushed by UpdateItemsLayerStatus.
            layer.m_Lock = layerContral.m_Lock;
            layer.m_Display = layerContral.m_Display;
            layer.m_Connector = layerContral.m_Connector;
            layer.m_Tag = layerContral.m_Tag;
            UpdateItemsLayerStatus();
        }

        public void SetAllSelectedDeviceLayer(Guid layerGuid)
        {
            // The guid is not checked against the layer list; if it matches no layer,
            // UpdateItemsLayerStatus leaves those items' flags as they were.
            foreach (SelectableDesignerItemViewModelBase item in SelectedItems)
            {
                DeviceData data = GetItemData(item);
                if (data != null)
                {
                    data.m_LayerGuid = layerGuid;
                }
            }
            UpdateItemsLayerStatus();
        }

        /// <summary>
        /// All returns true for an empty layer list, as do the similar checks below.
        /// </summary>
        public bool IsAllLockSelect()
        {
            return layers.All(item => item.m_Lock);
        }

        public bool IsAllDisplaySelect()
        {
            return layers.All(item => item.m_Display);
        }

        public bool IsAllConnectorSelect()
        {
            return layers.All(item => item.m_Connector);
        }

        public bool IsAllCapacitySelect()
        {
            return m_IsShowCapacity;
        }

        public bool IsAllTagSelect()
        {
            return layers.All(item => item.m_Tag);
        }

        public void SetAllDeviceLockStatus(bool value)
        {
            // Lock state reaches the items only through UpdateItemsLayerStatus, so it is called
            // after the loop.
            foreach (LayerManagement layer in layers)
                layer.m_Lock = value;
            UpdateItemsLayerStatus();
        }

        public void SetAllDeviceDisplayStatus(bool value)
        {
            // No item refresh follows because UpdateItemsLayerStatus only handles lock and
            // connector.
            foreach (LayerManagement layer in layers)
                layer.m_Display = value;
        }

        public void SetAllDeviceConnectorStatus(bool value)
        {
            foreach (LayerManagement layer in layers)
                layer.m_Connector = value;
            UpdateItemsLayerStatus();
        }

        public void SetAllDeviceCapacityStatus(bool value)
        {
            m_IsShowCapacity = value;
        }

        public void SetAllDeviceTagStatus(bool value)
        {
            foreach (LayerManagement layer in layers)
                layer.m_Tag = value;
        }

        /// <summary>
        /// 锁定图层的图元不可点，连接点按图层显示
        /// </summary>
        private void UpdateItemsLayerStatus()
        {
            // Items that are not DesignerItemViewModelBase, have no data, or name a layer not in
            // the list keep their current values. Example: a device in a locked layer with
            // connectors off gets IsHitable false and IsShowConnectors false.
            foreach (SelectableDesignerItemViewModelBase item in items)
            {
                DesignerItemViewModelBase designerItem = item as DesignerItemViewModelBase;
                DeviceData data = GetItemData(item);
                if (designerItem == null || data == null)
                    continue;
                LayerManagement layer = layers.FirstOrDefault(l => l.LayerGuid == data.m_LayerGuid);
                if (layer != null)
                {
                    designerItem.IsHitable = !layer.m_Lock;
                    designerItem.IsShowConnectors = layer.m_Connector;
                }
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// Devices and pipes keep their data in differently named members; anything else, such as
        /// the background, yields null and is skipped by every caller.
        /// </summary>
        private static DeviceData GetItemData(SelectableDesignerItemViewModelBase item)
        {
            if (item is DeviceVm device)
                return device.m_DeviceData;
            if (item is DeviceVmPipe pipe)
                return pipe.m_PipeData;
            return null;
        }

        private IEnumerable<DeviceData> GetAllItemData()
        {
            // ToList takes a snapshot, so the caller iterates a fixed list.
            return items.Select(GetItemData).Where(data => data != null).ToList();
        }

        private IEnumerable<DeviceVm> GetDevices()
        {
            // Lazy and filtered on non-null data, so callers can read m_DeviceData without a null
            // check.
            return items.OfType<DeviceVm>().Where(device => device.m_DeviceData != null);
        }

        /// <summary>
        /// 设备或系统 Guid 对应的图元，并标记将要进行的操作
        /// </summary>
        public ObservableCollection<SelectableDesignerItemViewModelBase> GetItem(Guid guid, DeviceAction deviceAction)
        {
            // A match on either guid means a system guid returns every device and pipe of that
            // system; each match also gets deviceAction written into its data as a side effect.
            ObservableCollection<SelectableDesignerItemViewModelBase> result = new ObservableCollection<SelectableDesignerItemViewModelBase>();
            foreach (SelectableDesignerItemViewModelBase item in items)
            {
                DeviceData data = GetItemData(item);
                if (data != null && (data.m_DeviceGuid == guid || data.m_SysGuid == guid))
                {
                    data.m_DeviceAction = deviceAction;
                    result.Add(item);
                }
            }
            return result;
        }

        public DeviceVm GetItems(Guid deviceGuid)
        {
            // Returns only the first match in item order, or null.
            return GetDevices().FirstOrDefault(device => device.m_DeviceData.m_DeviceGuid == deviceGuid);
        }

        public DeviceVm GetItems(Guid sysGuid, Guid deviceGuid)
        {
            return GetDevices().FirstOrDefault(device => device.m_DeviceData.m_SysGuid == sysGuid && device.m_DeviceData.m_DeviceGuid == deviceGuid);
        }

        /// <summary>
        /// Looks at devices only, so a pipe with this guid does not count.
        /// </summary>
        public bool IsExiteDevice(Guid deviceGuid)
        {
            return GetItems(deviceGuid) != null;
        }

        public ObservableCollection<SelectableDesignerItemViewModelBase> GetAllOutdoorUnits(Guid sysGuid)
        {
            return new ObservableCollection<SelectableDesignerItemViewModelBase>(
                GetDevices().Where(device => device is DeviceVmOutdoor && device.m_DeviceData.m_SysGuid == sysGuid));
        }

        /// <summary>
        /// 系统的室外机及其室外机之间的管道（整组移出画布时一起删除）
        /// </summary>
        public ObservableCollection<SelectableDesignerItemViewModelBase> GetAllOutdoorDeviceToDelete(Guid sysGuid)
        {
            // The outdoor units are copied to a list before pipes are appended, so the Contains
            // checks below test against units only.
            ObservableCollection<SelectableDesignerItemViewModelBase> result = GetAllOutdoorUnits(sysGuid);
            List<SelectableDesignerItemViewModelBase> outdoors = result.ToList();
            foreach (DeviceVmPipe pipe in items.OfType<DeviceVmPipe>())
            {
                // A pipe is taken when it is of type Outdoor_Outdoor and either end is one of this
                // system's outdoor units.
                if (pipe.m_CanvasPipeType == CanvasPipeType.Outdoor_Outdoor
                    && (outdoors.Contains(pipe.m_NextDev) || outdoors.Contains(pipe.m_UpstreamDev)))
                {
                    result.Add(pipe);
                }
            }
            return result;
        }

        public ObservableCollection<Guid> GetAllItemsSysGuid()
        {
            // Devices with an empty system guid are left out, and each system appears once.
            return new ObservableCollection<Guid>(GetDevices().Select(device => device.m_DeviceData.m_SysGuid)
                .Where(guid => guid != Guid.Empty).Distinct());
        }

        /// <summary>
        /// 选中的设备属于多个系统时返回 true；只属于一个系统时由 sysGuid 带回该系统
        /// </summary>
        public bool GetResultOfSelectedDeviceOverTwoSystemCount(ref Guid sysGuid)
        {
            // Empty system guids are ignored. Example: selections in systems A, A and B give [A,
            // B] and return true with sysGuid unchanged; only A gives sysGuid = A and false; no
            // system gives false and leaves sysGuid as passed.
            List<Guid> systems = SelectedItems.OfType<DeviceVm>().Where(device => device.m_DeviceData != null)
                .Select(device => device.m_DeviceData.m_SysGuid).Where(guid => guid != Guid.Empty).Distinct().ToList();
            if (systems.Count == 1)
            {
                sysGuid = systems[0];
            }
            return systems.Count > 1;
        }

        /// <summary>
        /// 选中的、属于该系统的设备
        /// </summary>
        public ObservableCollection<DeviceVm> GetSelectedDeviceVmList(Guid sysGuid)
        {
            return new ObservableCollection<DeviceVm>(SelectedItems.OfType<DeviceVm>()
                .Where(device => device.m_DeviceData != null && device.m_DeviceData.m_SysGuid == sysGuid));
        }

        /// <summary>
        /// 画布上该系统的所有设备
        /// </summary>
        public ObservableCollection<DeviceVm> GetSelectSystemDeviceVmList(Guid sysGuid)
        {
            return new ObservableCollection<DeviceVm>(GetDevices().Where(device => device.m_DeviceData.m_SysGuid == sysGuid));
        }

        /// <summary>
        /// 快速连管时选中的主管
        /// </summary>
        public DeviceVmPipe GetQuickSelectedMainPipe()
        {
            // The first selected pipe in item order, or null if none is selected.
            return SelectedItems.OfType<DeviceVmPipe>().FirstOrDefault();
        }
        #endregion

        #region 复制、旋转、镜像
        /// <summary>
        /// 选中的室内机进入待复制列表
        /// </summary>
        public void AddDeviceToItemsCopy()
        {
            // Cleared first so the list reflects only the current selection; selected items that
            // are not indoor units are ignored, and an empty selection leaves the list empty.
            itemsCopy.Clear();
            foreach (DeviceVmIndoor indoor in SelectedItems.OfType<DeviceVmIndoor>())
            {
                itemsCopy.Add(indoor);
            }
        }

        public void ClearItemsCopy()
        {
            itemsCopy.Clear();
        }

        private IEnumerable<DeviceVm> GetSelectedDevices()
        {
            // ToList materialises the selection once per call so the loops below scan items only
            // once.
            return SelectedItems.OfType<DeviceVm>().ToList();
        }

        public void DeviceRotate_Fixed(double angle)
        {
            // Every selected device gets the same normalised angle.
            foreach (DeviceVm device in GetSelectedDevices())
                device.Angle = NormalizeAngle(angle);
        }

        public void DeviceRotate_Incre(double angle)
        {
            foreach (DeviceVm device in GetSelectedDevices())
                device.Angle = NormalizeAngle(device.Angle + angle);
        }

        public void DeviceRotate_Clockwise()
        {
            DeviceRotate_Incre(90);
        }

        public void DeviceRotate_Counterclockwise()
        {
            DeviceRotate_Incre(-90);
        }

        /// <summary>
        /// C# % keeps the sign of the dividend, so negatives are shifted up. Examples: -90 gives
        /// -90 then 270; 450 gives 90; 360 gives 0.
        /// </summary>
        private static double NormalizeAngle(double angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }

        public void HorizontalMirrorFlip()
        {
            // Toggles the stored flag directly, skipping devices without data, while the vertical
            // flip below goes through a method on the device.
            foreach (DeviceVm device in GetSelectedDevices().Where(device => device.m_DeviceData != null))
                device.m_DeviceData.m_IsHorizontalMirrorFlip = !device.m_DeviceData.m_IsHorizontalMirrorFlip;
        }

        public void VerticalMirrorFlip()
        {
            foreach (DeviceVm device in GetSelectedDevices())
                device.VerticalMirrorFlip(true);
        }
        #endregion

        #region 对齐
        /// <summary>
        /// 至少选中两台设备才能对齐
        /// </summary>
        public bool IsAllowAlign()
        {
            // True only for two or more selected devices.
            return GetSelectedDevices().Count() > 1;
        }

        /// <summary>
        /// Min and Max throw InvalidOperationException on an empty selection, so callers check
        /// IsAllowAlign first.
        /// </summary>
        public double GetSelectedItemsMiniLeftValue()
        {
            return GetSelectedDevices().Min(device => device.Left);
        }

        public double GetSelectedItemsMaxLeftValue()
        {
            // The right edge of the rightmost device: Left 100 and width 40 give 140.
            return GetSelectedDevices().Max(device => device.Left + device.ItemWidth);
        }

        public double GetSelectedItemsMiniTopValue()
        {
            return GetSelectedDevices().Min(device => device.Top);
        }

        public double GetSelectedItemsMaxTopValue()
        {
            return GetSelectedDevices().Max(device => device.Top + device.ItemHeight);
        }

        /// <summary>
        /// isMin 为 true 左边对齐到 x，为 false 右边对齐到 x，不给时中线对齐到 x
        /// </summary>
        public void SetDeviceLeftPoint(double x, bool? isMin = null)
        {
            foreach (DeviceVm device in GetSelectedDevices())
            {
                // Example with x = 100 and width 40: true gives left 100, false gives 60, null
                // gives 80; the device is then moved by left minus its current Left rather than
                // having Left set.
                double left = isMin == true ? x : isMin == false ? x - device.ItemWidth : x - device.ItemWidth / 2;
                device.MoveDeviceOffsetPoint(left - device.Left, 0);
            }
        }

        /// <summary>
        /// isMin 为 true 上边对齐到 y，为 false 下边对齐到 y，不给时中线对齐到 y
        /// </summary>
        public void SetDeviceTopPoint(double y, bool? isMin = null)
        {
            foreach (DeviceVm device in GetSelectedDevices())
            {
                // Same pattern as the horizontal case: y 200 and height 30 give top 200, 170 or
                // 185.
                double top = isMin == true ? y : isMin == false ? y - device.ItemHeight : y - device.ItemHeight / 2;
                device.MoveDeviceOffsetPoint(0, top - device.Top);
            }
        }
        #endregion

        #region 底图
        /// <summary>
        /// 导入 PNG 底图，放在最底层，透明度取底图颜色设置（0-100）
        /// </summary>
        public void SetBackground(string fileName, ColorMannagement backgroudColor)
        {
            // The whole file is read into memory; its format is not checked here.
            SetBackground(File.ReadAllBytes(fileName), backgroudColor);
        }

        private void SetBackground(byte[] pngData, ColorMannagement backgroudColor)
        {
            DeviceVmBackground background = new DeviceVmBackground(pngData);
            // A null colour setting means fully opaque; otherwise the 0–100 setting is divided by
            // 100.
            background.m_Opacity = backgroudColor == null ? 1 : backgroudColor.Opcity / 100;
            // The old background is removed before insertion so the canvas holds at most one, and
            // index 0 keeps it first in the item list.
            ClearBackground();
            items.Insert(0, background);
        }

        /// <summary>
        /// 导入 PDF 底图：第一页按页面大小（1 点 = 1 像素）渲染成 PNG，再照 PNG 底图放置
        /// </summary>
        public void SetBackground_PDF(string fileName, ColorMannagement backgroudColor)
        {
            // Only page 0 is rendered; the using chain disposes the reader, page, bitmap and
            // stream in reverse order.
            using (IDocReader doc = DocLib.Instance.GetDocReader(fileName, new PageDimensions(1d)))
            using (IPageReader page = doc.GetPageReader(0))
            using (Bitmap bitmap = new Bitmap(page.GetPageWidth(), page.GetPageHeight(), PixelFormat.Format32bppArgb))
            using (MemoryStream png = new MemoryStream())
            {
                // PDFium gives BGRA rows, the memory layout of Format32bppArgb.
                byte[] bgra = page.GetImage(new NaiveTransparencyRemover());
                // The buffer is copied as one block from Scan0, which works because a 32-bit row
                // is exactly width × 4 bytes with no padding, e.g. a 612-pixel row is 2448 bytes.
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
                Marshal.Copy(bgra, 0, data.Scan0, bgra.Length);
                // Bits must be unlocked before Save can encode the bitmap.
                bitmap.UnlockBits(data);
                bitmap.Save(png, ImageFormat.Png);
                // The PNG bytes are taken while the stream is still open and then go through the
                // PNG background path.
                SetBackground(png.ToArray(), backgroudColor);
            }
        }

        public void ClearBackground()
        {
            // ToList snapshots the backgrounds so removing them from items does not disturb the
            // enumeration.
            foreach (DeviceVmBackground background in items.OfType<DeviceVmBackground>().ToList())
            {
                items.Remove(background);
            }
        }
        #endregion
    }
}
