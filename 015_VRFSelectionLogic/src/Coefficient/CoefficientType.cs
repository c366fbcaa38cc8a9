namespace VRFSelectionLogic.Coefficient
{
    public enum CoefficientType
    {
        /// <summary>
        /// Members start at 1 and then count up by one in declaration order, so inserting or
        /// reordering members shifts every later value; zero is not a named member.
        /// </summary>
        GetCoeff_m_C = 1, // 修正冷量系数

        GetCoeff_m_H, // 修正热量系数

        GetCoeff_a_C, // 修正冷量系数
        GetCoeff_a_H, // 修正热量系数

        GetCoeff_b_C, // 修正冷量系数
        GetCoeff_b_H, // 修正热量系数

        GetCoeff_c, // 修正功率系数

        GetCoeff_n, // 修正功率系数

        GetCoeff_d_C, // 冷量修正系数：系统实际容量/总容量后的比率值
        GetCoeff_d_H, // 热量修正系数：系统实际容量/总容量后的比率值

        GetCoeff_u_a_C, // 电流修正系数（分组合分支系数）
        GetCoeff_u_a_H, // 电流修正系数（分组合分支系数）
        GetCoeff_u_b, // 电流修正系数

        GetCoeff_RT_a_H, // 电流调整制冷、制热必要系数(RT81.84)
        GetCoeff_RT_a_C, // 电流调整制冷、制热必要系数(RT81.84)

        GetCoeff_e, // 额外值系数
    }
}
