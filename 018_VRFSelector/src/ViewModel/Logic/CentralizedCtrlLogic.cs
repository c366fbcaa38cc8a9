/*
 * Declares a serializable logic class for centralized control that has no members, so it holds no
 * state and does no work.
 */
using System;
using VRFDataBase;
using VRFModel;
using VRFModel.Canvas;
using VRFModel.Enum;
using VRFProject;
using VRFProject.Canvas;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;
using VRFSelector.Model;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.ViewModel.Logic
{
    [Serializable]
    public class CentralizedCtrlLogic
    {

    }
}
