/*
 * Builds the canvas-side data objects from project and tree models. GetBuildTree turns a building
 * model into a BuildTree, which GetSystemTree then uses to resolve each system floor to its floor
 * node, so the build tree has to be built first. The Set* methods each return a new DeviceData or
 * PipeData on the canvas's current working layer. They take identity and size from an indoor unit,
 * an outdoor unit, or fixed defaults for vertical pipes, branches and pipes. The Update* methods
 * move existing device or tool data onto a layer without creating anything.
 */
using System;
using System.Linq;
using VRFDataBase;
using VRFModel.Canvas;
using VRFModel.Enum;
using VRFProject;
using VRFProject.Canvas;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;
using VRFSelectionCanvas.Enum;
using VRFSelector.Model;

namespace VRFSelector.ViewModel.Logic
{
    [Serializable]
    public class CanvasLogic
    {

        /// <summary>
        /// A null model gives an empty tree, not null, so GetSystemTree can still look floors up in
        /// it.
        /// </summary>
        public BuildTree GetBuildTree(BuildTreeModel buildTreeModel)
        {
            BuildTree buildTree = new BuildTree();
            if (buildTreeModel != null)
            {
                foreach (Build item in buildTreeModel.BuildList)
                {
                    buildTree.AddBuild(item);
                }
            }
            return buildTree;
        }

        /// <summary>
        /// A null model gives an empty tree. Otherwise the model is changed in place:
        /// InitNotConnectFloor may be run on it, and marked floor names are rewritten.
        /// </summary>
        public SystemTree GetSystemTree(SystemTreeModel systemTreeModel, BuildTree buildTree)
        {
            SystemTree systemTree = new SystemTree();
            if (systemTreeModel != null)
            {
                // With no undeployed entries, InitNotConnectFloor gets a name carrying the "#.#"
                // marker; the loop below finds that marker and swaps the name for localized text.
                if (systemTreeModel.UndeployedDevices.Count==0)
                {
                    systemTreeModel.InitNotConnectFloor("#.#Not Connect Devcie");
                }
                foreach (SystemFloor item in systemTreeModel.UndeployedDevices)
                {
                    // The rename writes into the model itself, so the marker is gone after the
                    // first pass and later calls leave the localized name alone.
                    if (item.BuildFloor.Name.Contains("#.#"))
                    {
                        item.BuildFloor.Name = Common.LanguageHelper.GetControlLanguage("NotConnectDevcie");
                    }

                    // System-type entries get no floor node; every other entry is looked up in
                    // buildTree by its FloorGuid.
                    if (item.TreeNodeType == TreeNodeType.SystemNode)
                    {
                        systemTree.UndeployedDevices.Add(new SystemFloorNode(item, null));
                    }
                    else
                    {
                        systemTree.UndeployedDevices.Add(new SystemFloorNode(item, buildTree.GetFloorNode(item.FloorGuid)));
                    }

                }
                foreach (VRFModel.Canvas.System item in systemTreeModel.SystemList)
                {
                    SystemNode node = new SystemNode(item);
                    foreach (SystemFloor item1 in item.FloorList)
                    {
                        // Each floor of a system is linked to its building floor node by
                        // FloorGuid, so buildTree must already hold those floors for the lookup to
                        // find them.
                        node.FloorList.Add(new SystemFloorNode(item1, buildTree.GetFloorNode(item1.FloorGuid)));
                    }
                    systemTree.SystemList.Add(node);
                }

            }

            return systemTree;
        }

        /// <summary>
        /// Each call makes a vertical pipe block with a fresh Guid on the working layer, with a
        /// fixed 30 by 30 footprint and zero height.
        /// </summary>
        public DeviceData SetVerticalPipeData(VmSelectionCanvas vmCanvas)
        {
            DeviceData device = new DeviceData();
            device.m_TopViewType = "FS-EL";
            device.m_DeviceGuid = Guid.NewGuid();
            device.m_BlockType = BlockType.VerticalPipe;
            device.m_FloorGuid = vmCanvas.m_WorkingLayer.FloorGuid;
            device.m_LayerGuid = vmCanvas.m_WorkingLayer.LayerGuid;
            device.m_DeviceWindMode = WindMode.Standard;
            device.m_Length = 30;
            device.m_Width = 30;
            device.m_Height = 0;
            return device;
        }

        /// <summary>
        /// DeviceGuid is the unit's own Guid, which ties the canvas block back to the indoor unit;
        /// model codes, wind mode, connection mode and top view are copied from it.
        /// </summary>
        public DeviceData SetIndoorData(SystemIDU idu,VmSelectionCanvas vmCanvas,bool IsEdit)
        {
            DeviceData model = new DeviceData();
            model.m_BlockType = BlockType.Indoor;
            // When editing, LayerGuid is left as DeviceData sets it, while FloorGuid is still
            // taken from the working layer.
            if (!IsEdit)
            {
                model.m_LayerGuid = vmCanvas.m_WorkingLayer.LayerGuid;
            }
            model.m_FloorGuid = vmCanvas.m_WorkingLayer.FloorGuid;
            model.m_DeviceGuid = idu.m_GuidSelf;
            model.m_Name = idu.m_IDUName;
            model.m_Model = idu.m_IDUInfo.m_strModel;
            model.m_CustomerModel = idu.m_IDUInfo.m_strModelCustomer;
            
            // Series 23, 20 and 98 map the axes differently. Take Width 800, Length 600, Height
            // 200: these series give Width 800, Height 600, Length 200, and any other series gives
            // Width 600, Height 200, Length 800.
            if (idu.m_IDUInfo.m_iSeriesID == 23 || idu.m_IDUInfo.m_iSeriesID == 20 || idu.m_IDUInfo.m_iSeriesID == 98)
            {
                model.m_Width = idu.m_IDUInfo.m_Width;
                model.m_Height = idu.m_IDUInfo.m_Length;
                model.m_Length = idu.m_IDUInfo.m_Height;
            }
            else
            {
                model.m_Width = idu.m_IDUInfo.m_Length;
                model.m_Height = idu.m_IDUInfo.m_Height;
                model.m_Length = idu.m_IDUInfo.m_Width;
            }

            model.m_DeviceWindMode = idu.m_WindMode;
            model.m_DeviceConnectMode = idu.m_PipeConnectModel;

            model.m_TopViewType = idu.m_TopViewType;

            model.m_IsCassette = idu.m_IsCassette;
            return model;
        }

        /// <summary>
        /// Moves an existing indoor block to the current working floor and layer and leaves its
        /// other fields unchanged.
        /// </summary>
        public void UpdateDeviceBuildingInfo(SystemIDU idu, VmSelectionCanvas vmCanvas)
        {
            idu.m_DeviceData.m_FloorGuid = vmCanvas.m_WorkingLayer.FloorGuid;
            idu.m_DeviceData.m_LayerGuid = vmCanvas.m_WorkingLayer.LayerGuid;
        }

        /// <summary>
        /// Does the same move for an outdoor unit's device data.
        /// </summary>
        public void UpdateDeviceOduBuildingInfo(P_ODU unit, VmSelectionCanvas vmCanvas)
        {
            unit.m_DeviceData.m_FloorGuid = vmCanvas.m_WorkingLayer.FloorGuid;
            unit.m_DeviceData.m_LayerGuid = vmCanvas.m_WorkingLayer.LayerGuid;
        }

        /// <summary>
        /// Unlike the device updates, tools go to the layer at index 1 of m_Layers, not the working
        /// layer, so m_Layers needs at least two entries.
        /// </summary>
        public void UpdateToolBuildingInfo(ToolVm vm, VmSelectionCanvas vmCanvas)
        {
            vm.m_ToolData.m_FloorGuid = vmCanvas.m_Layers[1].FloorGuid ;
            vm.m_ToolData.m_LayerGuid = vmCanvas.m_Layers[1].LayerGuid;
        }

        /// <summary>
        /// Name comes from the system's ODU name, while model, top view and size come from the
        /// unit's basic unit. SysGuid links the block to its system, and DeviceGuid links it to the
        /// unit.
        /// </summary>
        public DeviceData SetOutdoorData(P_ODU unit, VmSelectionCanvas vmCanvas, ProjectSystem system)
        {
            DeviceData model = new DeviceData();
            model.m_FloorGuid = vmCanvas.m_WorkingLayer.FloorGuid;
            model.m_LayerGuid = vmCanvas.m_WorkingLayer.LayerGuid;
            model.m_SysGuid = system.m_GuidSelf;
            model.m_DeviceGuid = unit.m_GuidSelf;
            model.m_BlockType = BlockType.Outdoor;
            model.m_Name = system.m_ODUName;
            model.m_Model = unit.m_BasicUnit.m_strModel;
            model.m_CustomerModel = unit.m_BasicUnit.m_strModelCustomer;
            model.m_TopViewType = unit.m_BasicUnit.m_TopViewType;
            model.m_Width = unit.m_BasicUnit.m_Width;
            model.m_Height = unit.m_BasicUnit.m_Height;
            model.m_Length = unit.m_BasicUnit.m_Length;
            model.m_DeviceWindMode = WindMode.Standard;
            model.m_DeviceConnectMode = DeviceConnectMode.Active;
            return model;

        }

        /// <summary>
        /// Only T4 and T8 have their own sizes. BranchY and any other type fall to the Y defaults:
        /// BranchT4 gives Length 20, Width 60, Height 10, and an unknown type gives a Branch-Y
        /// block of Length 15, Width 30, Height 10.
        /// </summary>
        public DeviceData SetBranchData(BlockType type,VmSelectionCanvas vmCanvas)
        {
            DeviceData model = new DeviceData();
            model.m_FloorGuid = vmCanvas.m_WorkingLayer.FloorGuid;
            model.m_LayerGuid = vmCanvas.m_WorkingLayer.LayerGuid;
            model.m_DeviceGuid = Guid.NewGuid();

            switch (type)
            {
                case BlockType.BranchT4:
                    model.m_Length = 20;
                    model.m_Width = 60;
                    model.m_Height = 10;
                    model.m_BlockType = BlockType.BranchT4;
                    model.m_TopViewType = "Branch-T4";
                    break;
                case BlockType.BranchT8:
                    model.m_Length = 20;
                    model.m_Width = 100;
                    model.m_Height = 10;
                    model.m_BlockType = BlockType.BranchT8;
                    model.m_TopViewType = "Branch-T8";
                    break;
                case BlockType.BranchY:
                default:
                    model.m_Length = 15;
                    model.m_Width = 30;
                    model.m_Height = 10;
                    model.m_BlockType = BlockType.BranchY;
                    model.m_TopViewType = "Branch-Y";
                    break;
            }
            return model;
        }

        /// <summary>
        /// Makes a pipe record with a fresh Guid on the working layer; no geometry is set here.
        /// </summary>
        public PipeData SetPipeModel(VmSelectionCanvas vmCanvas)
        {
            VRFSelectionCanvas.Model.PipeData pipeItem = new VRFSelectionCanvas.Model.PipeData();
            pipeItem.m_DeviceGuid = Guid.NewGuid();
            pipeItem.m_BlockType = BlockType.Pipe;
            pipeItem.m_FloorGuid = vmCanvas.m_WorkingLayer.FloorGuid;
            pipeItem.m_LayerGuid = vmCanvas.m_WorkingLayer.LayerGuid;
            return pipeItem;
        }

    }
}
