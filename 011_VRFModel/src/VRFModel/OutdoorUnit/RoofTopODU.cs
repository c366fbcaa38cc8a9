using System;
using VRFModel.Common;
using VRFModel.Enum;
using VRFCommon;
using VRFModel.Controller;
using VRFModel.IndoorUnit;
using VRFModel.Pipe;

namespace VRFModel.OutdoorUnit
{
   [Serializable]
    public class RoofTopODU : BaseODUInfo
    { 

    }
}
