/*
 * Rooftop outdoor unit that inherits all of BaseODUInfo's data and behaviour unchanged.
 */
using System;
using VRFModel.Common;
using VRFModel.Enum;
using VRFCommon;
using VRFModel.IndoorUnit;

namespace VRFModel.OutdoorUnit
{
   [Serializable]
    public class RoofTopODU : BaseODUInfo
    { 

    }
}
