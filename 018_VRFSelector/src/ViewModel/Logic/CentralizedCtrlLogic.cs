using System;
using VRFDataBase;
using VRFModel;
using VRFModel.Canvas;
using VRFModel.Enum;
using VRFProject;
using VRFProject.Canvas;
using VRFProject.Centerlized;
using VRFProject.Centerlized.CenterlizedUnit;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;
using VRFSelector.BoardUntity;
using VRFSelector.Model;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.VM;

namespace VRFSelector.ViewModel.Logic
{
    /// <summary>
    /// Marked serializable like the other logic classes. It has no members yet, so it holds no
    /// state.
    /// </summary>
    [Serializable]
    public class CentralizedCtrlLogic
    {

    }
}
