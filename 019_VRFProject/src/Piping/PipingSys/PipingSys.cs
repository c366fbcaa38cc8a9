using Lib3DModel;
using VRFModel.Common;
using VRFModel.OutdoorUnit;
using VRFModel.IndoorUnit;
using VRFModel.Piping;
using VRFModel.Limit;
using VRFModel.Enum;
using VRFProject.IndoorUnit;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFDataBase.Common;
using VRFCommon;

namespace VRFProject.Piping.PipingSys
{
    /// <summary>
    /// 自动选型引起的配管器件增减，控制配管选型完毕事件
    /// </summary>
    /// <param name="bCheckPipeLimitDone"></param>
    /// <param name="bPipeSelectionDone"></param>
    public delegate void PipingSysHaveDoneHandler(bool bCheckPipeLimitDone, bool bPipeSelectionDone);
}
