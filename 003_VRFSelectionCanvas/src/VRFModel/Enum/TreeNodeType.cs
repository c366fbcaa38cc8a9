namespace VRFModel.Enum
{
    /// <summary>
    /// 树节点类型
    /// </summary>
    public enum TreeNodeType
    {
        /// <summary>
        /// 未连接
        /// </summary>
        NotConnectList,
        /// <summary>
        /// 系统未连接
        /// </summary>
        SystemNotConnectList,

       

        #region 系统树
        /// <summary>
        /// 系统树系统节点
        /// </summary>
        SystemNode,
        /// <summary>
        /// 系统树楼层节点
        /// </summary>
        SystemFloor,
        /// <summary>
        /// 系统树室外机节点
        /// </summary>
        DeviceOdu,
        /// <summary>
        /// 系统室内机节点
        /// </summary>
        DeviceIdu,
        #endregion

        #region 建筑树
        /// <summary>
        /// 楼栋节点
        /// </summary>
        BuildNode,
        /// <summary>
        /// 楼层节点
        /// </summary>
        buildFloorNode,
        #endregion
    }
}
