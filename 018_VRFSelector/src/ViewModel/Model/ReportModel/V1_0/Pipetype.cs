namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// 配管、冷媒追加、电线、通讯线图片大小
    /// </summary>
    public enum Pipetype
    {
        /// <summary>
        /// 配管
        /// </summary>
        Piping=0,
        /// <summary>
        /// 冷媒追加、配管表的冷媒追加
        /// </summary>
        Piping2=1,
        /// <summary>
        /// 电线
        /// </summary>
        Piping3=2,
        /// <summary>
        /// 通讯线
        /// </summary>
        Piping4=3,
    }
}
