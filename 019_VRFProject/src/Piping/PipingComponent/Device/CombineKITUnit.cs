namespace VRFProject.Piping.PipingComponent.Device
{
    /// <summary>
    /// 室内机单元类型发生变化
    /// </summary>
    /// <param name="IDU"></param>
    public delegate void SingleUnitHaveChangedToCombineKITHandler(IndoorUnit.SystemIDU IDU);

    /// <summary>
    /// 室内机单元类型发生变化
    /// </summary>
    /// <param name="IDU"></param>
    public delegate void CombineKITHaveChangedToSingleUnitHandler(IndoorUnit.SystemIDU IDU);
}
