/*
 * Joins the selected outdoor units, indoor units and typed vertical pipes to an existing main pipe
 * by giving each a new branch pipe. The method first rejects the call on a pipe with fewer than
 * two points, or on any selected unit sharing the pipe's root device. It then sorts the selection
 * into outdoor and indoor lists, detaching units and gathering their upstream items, orients the
 * main pipe and deletes those items. Outdoor entries are connected first and indoor entries after,
 * nearest first, and the main pipe reference is replaced by whatever ConnectPipeAndPipe returns,
 * so later branches attach to the updated pipe.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using VRFSelectionCanvas;
using VRFSelectionCanvas.Helpers;
using VRFSelectionCanvas.Model;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Logic;
using VRFSelector.Common;
using Enum = VRFSelectionCanvas.Enum;

namespace VRFSelector.SelectionCanvasControls
{
    public partial class SelectionCanvas : UserControl
    {
        private bool ConnectSelectedDevicesAndSelectedMainPipe(
                ObservableCollection<DeviceVm> deviceVms,
                DeviceVmPipe mainPipe)
        {
            // Two points are the least that form a segment for
            // FindIntersectionsWithPerpendicularLine to project each branch start onto.
            if (mainPipe.Points.Count < 2)
            {
                // Only this rejection shows a localized message, looked up by key; the other false
                // returns are silent.
                MessageBox.Show(LanguageHelper.GetControlLanguage("C30008"));

                return false;
            }

            ObservableCollection<DeviceVm> outdoors = new ObservableCollection<DeviceVm>();

            ObservableCollection<DeviceVm> indoors = new ObservableCollection<DeviceVm>();

            ObservableCollection<SelectableDesignerItemViewModelBase> removeList = new ObservableCollection<SelectableDesignerItemViewModelBase>();

            // The root check covers every selected unit before anything is detached, so a false
            // result here leaves the canvas as it was.
            if (deviceVms.Any(d => (d is DeviceVmOutdoor o && mainPipe.GetRootDeviceVm() == o.GetRootDeviceVm())
                || (d is DeviceVmIndoor i && mainPipe.GetRootDeviceVm() == i.GetRootDeviceVm())))
            {
                return false;
            }

            //add selected outdoor and indoor
            foreach (DesignerItemViewModelBase item in deviceVms)
            {
                if (item is DeviceVmOutdoor outdoorVm)
                {
                    // A unit already under the same root as mainPipe would join its own system, so
                    // the whole call stops here. Such units are normally caught before the loop,
                    // while nothing has been disconnected yet.
                    if (mainPipe.GetRootDeviceVm() == outdoorVm.GetRootDeviceVm())
                    {
                        return false;
                    }

                    // removeList is filled here but only deleted after the loop and after the main
                    // pipe has been oriented.
                    GetDeviceVmUpStreamList(removeList, outdoorVm);

                    outdoorVm.DisConnect(Enum.PointPosition.DefaultPosition);

                    outdoors.Add(outdoorVm);

                    continue;
                }

                if (item is DeviceVmIndoor indoorVm)
                {
                    if (mainPipe.GetRootDeviceVm() == indoorVm.GetRootDeviceVm())
                    {
                        return false;
                    }

                    GetDeviceVmUpStreamList(removeList, indoorVm);

                    indoorVm.DisConnect(Enum.PointPosition.DefaultPosition);

                    indoors.Add(indoorVm);

                    continue;
                }

                // Vertical pipes are neither detached nor swept for upstream items; their
                // m_IndoorOutdoorType alone picks the list, and Default leaves them out.
                if (item is DeviceVmVerticalPipe verticalVm)
                {
                    switch (verticalVm.m_IndoorOutdoorType)
                    {
                        case Enum.IndoorOutdoorType.Default:
                            break;
                        case Enum.IndoorOutdoorType.Indoor:
                            indoors.Add(verticalVm);

                            break;
                        case Enum.IndoorOutdoorType.Outdoor:
                            outdoors.Add(verticalVm);

                            break;
                    }

                    continue;
                }

                // The main pipe may itself be in the selection; it, like any item of another type,
                // is skipped.
                if (item == mainPipe)
                {
                    continue;
                }
            }

            // A main pipe with nothing at either end gets a fixed orientation. Otherwise it is
            // reversed when the new devices are of the opposite type to the device at its end. If
            // m_NextDev is null while m_OutdoorDev is set, the orientation is left as it is.
            if (mainPipe.m_NextDev == null && mainPipe.m_OutdoorDev == null)
            {
                mainPipe.UpdateMainPipePointsReverse(false);
            }
            else if (mainPipe.m_NextDev != null)
            {
                if ((mainPipe.m_NextDev.m_IndoorOutdoorType == Enum.IndoorOutdoorType.Indoor && outdoors.Count > 0))
                {
                    mainPipe.UpdateMainPipePointsReverse(true);
                }
                else if (mainPipe.m_NextDev.m_IndoorOutdoorType == Enum.IndoorOutdoorType.Outdoor && indoors.Count > 0)
                {
                    mainPipe.UpdateMainPipePointsReverse(true);
                }
            }

            // All upstream items gathered from the detached units are removed in one call before
            // any new pipe is drawn.
            DeleteItemFromCanvas(removeList, false);

            //先连接室外机，记录一开始的室外机数目
            int currentT = outdoors.Count;
            while (outdoors.Count > 0)
            {
                int index = 0;
                if (mainPipe != null)
                {
                    if (mainPipe.m_NextDev != null)
                    {
                        if (mainPipe.m_NextDev is DeviceVmOutdoor)
                        {
                            // The third argument is true for outdoor entries and false for indoor
                            // ones; the fourth is true only when the device at the pipe's end is a
                            // DeviceVmOutdoor.
                            index = GeometricCalculationHelper.GetIndexOfRecentDevice(mainPipe, outdoors.ToList(), true, true);
                        }
                        else
                        {
                            index = GeometricCalculationHelper.GetIndexOfRecentDevice(mainPipe, outdoors.ToList(), true, false);
                        }
                    }
                    else
                    {
                        if (mainPipe.m_UpstreamDev != null)
                        {
                            index = GeometricCalculationHelper.GetIndexOfRecentDevice(mainPipe, outdoors.ToList(), true, false);
                        }
                        else if (GeometricCalculationHelper.GetDistanceBetweenPoints(mainPipe.Points.Last(), GeometricCalculationHelper.GetCenterPointOfDevices(outdoors.ToList())) >
                            GeometricCalculationHelper.GetDistanceBetweenPoints(mainPipe.Points[0], GeometricCalculationHelper.GetCenterPointOfDevices(outdoors.ToList())))
                        {
                            mainPipe.Points = new ObservableCollection<PointModel>(mainPipe.Points.Reverse());

                            index = GeometricCalculationHelper.GetIndexOfRecentDevice(mainPipe, outdoors.ToList(), true, false);
                        }
                        else
                        {
                            index = GeometricCalculationHelper.GetIndexOfRecentDevice(mainPipe, outdoors.ToList(), true, false);
                        }
                    }
                }
                // index refers to a ToList copy in the same order, so it selects the same entry in
                // outdoors; with a null main pipe it stays 0 and the first entry is used.
                DeviceVm sourceOutdoorDevice = outdoors[index];

                //create pipe
                PipeData pipeDataModel = canvasLogic.SetPipeModel(vmCanvas);

                ObservableCollection<PointModel> points = new ObservableCollection<PointModel>();

                // The branch starts 50 units to the right of the device's connection point; Copy
                // leaves the device's own point unchanged.
                PointModel sourceOutdoorPipePoint = sourceOutdoorDevice.GetConnectionPositionPoint().Copy();
                sourceOutdoorPipePoint.X += 50;

                points.Add(sourceOutdoorPipePoint.Copy());

                DeviceVmPipe sourcePipe = new DeviceVmPipe(points,
                    pipeDataModel);

                //连接室外机到pipe
                vmDrawing.AddDeviceToCanvas(sourcePipe, vmCanvas);

                // Called while the branch has one point, so Points[0] is the offset start beside
                // the device; after the insert below it becomes Points[1].
                ConnectPipeEndAndDevice(sourceOutdoorDevice.GetConnectionPositionPoint(),
                    sourcePipe.Points[0]);

                //add pipe between sourcePipe and mainPipe
                if (mainPipe != null)
                {
                    // The joining point is where a perpendicular from the branch start meets the
                    // main pipe; inserting it first makes the branch run from the main pipe to the
                    // device.
                    PointModel connectionPoint =
                        GeometricCalculationHelper.FindIntersectionsWithPerpendicularLine(mainPipe.Points, sourcePipe.Points[0]);

                    sourcePipe.Points.Insert(0, connectionPoint.Copy());

                    // The count equals currentT only on the first pass, so only the first outdoor
                    // branch is joined with the fourth argument true.
                    if (outdoors.Count == currentT)
                    {
                        mainPipe = ConnectPipeAndPipe(mainPipe, sourcePipe.Points[0], true, true);
                    }
                    else
                    {
                        mainPipe = ConnectPipeAndPipe(mainPipe, sourcePipe.Points[0], true, false);
                    }
                }

                // Each pass removes exactly one entry, so the loop ends after currentT passes.
                outdoors.Remove(sourceOutdoorDevice);
            }

            while (indoors.Count > 0)
            {
                int index = 0;
                if (mainPipe != null)
                {
                    if (mainPipe.m_NextDev != null)
                    {
                        // Before each indoor pick, a pipe whose end device is outdoor has its
                        // point order reversed.
                        if (mainPipe.m_NextDev.m_IndoorOutdoorType == Enum.IndoorOutdoorType.Outdoor)
                        {
                            mainPipe.Points = new ObservableCollection<PointModel>(mainPipe.Points.Reverse());
                        }

                        index = GeometricCalculationHelper.GetIndexOfRecentDevice(mainPipe, indoors.ToList(), false, false);
                    }
                    else
                    {
                        if (mainPipe.m_UpstreamDev != null)
                        {
                            index = GeometricCalculationHelper.GetIndexOfRecentDevice(mainPipe, indoors.ToList(), false, false);
                        }
                        else
                        {
                            index = GeometricCalculationHelper.GetIndexOfRecentDevice(mainPipe, indoors.ToList(), false, false);
                        }
                    }
                }
                DeviceVm sourceIndoorDevice = indoors[index];

                //create pipe
                PipeData pipeDataModel = canvasLogic.SetPipeModel(vmCanvas);

                ObservableCollection<PointModel> points = new ObservableCollection<PointModel>();

                PointModel sourceIndoorPipePoint = sourceIndoorDevice.GetConnectionPositionPoint().Copy();
                sourceIndoorPipePoint.X += 50;

                points.Add(sourceIndoorPipePoint.Copy());

                DeviceVmPipe sourcePipe = new DeviceVmPipe(points,
                    pipeDataModel);

                vmDrawing.AddDeviceToCanvas(sourcePipe, vmCanvas);

                ConnectPipeEndAndDevice(sourceIndoorDevice.GetConnectionPositionPoint(),
                    sourcePipe.Points[0]);

                //add pipe between sourcePipe and mainPipe
                if (mainPipe != null)
                {
                    PointModel connectionPoint =
                        GeometricCalculationHelper.FindIntersectionsWithPerpendicularLine(mainPipe.Points, sourcePipe.Points[0]);

                    sourcePipe.Points.Insert(0, connectionPoint.Copy());

                    // Every indoor branch but the last is joined with false; the last uses the
                    // canvas's m_QuickConnectMerge setting instead.
                    if (indoors.Count > 1)
                    {
                        mainPipe = ConnectPipeAndPipe(mainPipe, sourcePipe.Points[0], true, false);
                    }
                    else
                    {
                        mainPipe = ConnectPipeAndPipe(mainPipe, sourcePipe.Points[0], true,
                            vmCanvas.m_QuickConnectMerge);
                    }
                }

                indoors.Remove(sourceIndoorDevice);
            }

            // Also reached when the selection held no units or typed vertical pipes, though the
            // main pipe may still have been reoriented above.
            return true;
        }
    }
}
