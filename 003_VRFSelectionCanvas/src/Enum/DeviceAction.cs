/*
 * Operations reported for devices; None is 0 and so is the value of an unset field.
 */
namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 设备操作
    /// </summary>
    public enum DeviceAction
    {
        None,
        DeviceMove,
        Link,
        Delete,
        DeleteSelect,
        DeleteSystem,
        DeleteSystemDevice,
        DeleteFromCanvas,
        DeleteFromOtherCanvas,
        DeleteFromDevManage,
        DeleteVmDevMgInSysTree,
        MoveSystemIDU,
        RemoveFromSysIDU,
    }
}
