namespace VRFProject
{
    /// <summary>
    /// 外机能力修正方式（CalcSetting.m_OdrModifyFactorOption.m_ODUCalcType）
    /// </summary>
    public static class ODUSwitchOption
    {
        /// <summary>
        /// 不做配管修正
        /// </summary>
        public const int NoCrPipeAdjustment = 0;
        /// <summary>
        /// 配管修正
        /// </summary>
        public const int CrPipeAdjustment = 1;
    }

    /// <summary>
    /// 配管长度计算方式（0 实际长度，1 等效长度）
    /// </summary>
    public static class PipingCheckDim
    {
        public const int PipingLengthEqual = 1;
    }
}
