using VRFSelector.View.PipingCompoent.Enum;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// 节点的类型
    /// </summary>
    public enum NodesType
    {
        /// <summary>
        ///  Mode（一拖几类型的）
        /// </summary>
        Mode,

        /// <summary>
        /// ModeBranch
        /// </summary>
        ModeBranch,

        /// <summary>
        ///  室内机（一拖几室内机类型的）
        /// </summary>
        Idu,
    }
}
