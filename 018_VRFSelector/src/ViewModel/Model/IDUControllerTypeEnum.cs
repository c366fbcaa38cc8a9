namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// Each member has an explicit number from 0 to 5, so a new member needs its own unused number
    /// rather than just a position.
    /// </summary>
    public enum IDUControllerTypeEnum
    {
        /// <summary>
        /// 标准有线
        /// </summary>
        Controller_Normal = 0,

        /// <summary>
        /// 个性化有线
        /// </summary>
        Controller_Duct = 1,

        /// <summary>
        /// 新风无限
        /// </summary>
        Controller_ERV = 2,

        /// <summary>
        /// LSP-C1
        /// </summary>
        Controller_LSP_C1 = 3,

        /// <summary>
        /// U型免安装无限控制器
        /// </summary>
        Controller_Umatch = 4,

        /// <summary>
        /// XRZ控制器
        /// </summary>
        XRZ = 5,
    }
}
