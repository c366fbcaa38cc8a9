/*
 * Enum of tree node kinds valued 0 to 9, but not declared in numeric order.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    public enum TreeNodeType
    {
        /// <summary>
        /// 未部署对象项
        /// </summary>
        UndeployedDevices=0,

        /// <summary>
        /// SystemNode is 2 and SystemUndeployedDevices is 1, so sorting by value puts
        /// SystemUndeployedDevices before SystemNode.
        /// </summary>
        SystemNode=2,
        SystemUndeployedDevices=1,
        SystemFloor=3,
        DeviceOdu=4,
        DeviceIdu=5,
        BuildNode=6,
        buildFloorNode=7,
        Room=8,
       
        FloorUndeployedDevices=9

    }

}
