/*
 * Computes relative humidity as a fraction clamped to 0..1 from dry-bulb and wet-bulb temperatures
 * in degrees Celsius. CalRelativeHumidity reads a wet-bulb saturation value from a 71-entry table,
 * subtracts a psychrometer term based on a fixed reference pressure, and divides by a dry-bulb
 * saturation pressure from a fitted exponential. CalRelativeHumidity_V2 evaluates one closed-form
 * log10 saturation expression twice, at the wet bulb inside Get_Pw and at the dry bulb in Get_Pws,
 * and divides the two. The static constructor fills the table before any method runs, and nothing
 * changes it afterwards.
 */
using System;

namespace VRFModel.Helper
{
    /// <summary>
    /// 湿度计算
    /// 此类用来提供场所参数中的湿度计算
    /// </summary>
    [Serializable]
    public static class HumidityHelper
    {
        /// <summary>
        /// Used only in CalRelativeHumidity, as the multiplier of the psychrometer term.
        /// </summary>
        private const double VALUE_B = 101325; //基准大气压
        private const double AIR_SPEED = 4; //风速（工艺性要求最大风速（3.0~5.0 m/s取4m/s））
        /// <summary>
        /// Indexed by whole wet-bulb degrees shifted by 20, so index 0 stands for -20 and index 70
        /// for 50.
        /// </summary>
        private static double[] m_fSaturatedVaporPressure = null;

        static HumidityHelper()
        {
            // Exactly 71 slots, matching the clamp of the index to 0..70 in CalRelativeHumidity;
            // changing the table size means changing both places together.
            m_fSaturatedVaporPressure = new Double[71];
            m_fSaturatedVaporPressure[0] = 1.02;
            m_fSaturatedVaporPressure[1] = 1.13;
            m_fSaturatedVaporPressure[2] = 1.25;
            m_fSaturatedVaporPressure[3] = 1.37;
            m_fSaturatedVaporPressure[4] = 1.5;
            m_fSaturatedVaporPressure[5] = 1.65;
            m_fSaturatedVaporPressure[6] = 1.81;
            m_fSaturatedVaporPressure[7] = 1.98;
            m_fSaturatedVaporPressure[8] = 2.17;
            m_fSaturatedVaporPressure[9] = 2.37;
            m_fSaturatedVaporPressure[10] = 2.59;
            m_fSaturatedVaporPressure[11] = 2.83;
            m_fSaturatedVaporPressure[12] = 3.09;
            m_fSaturatedVaporPressure[13] = 3.36;
            m_fSaturatedVaporPressure[14] = 3.67;
            m_fSaturatedVaporPressure[15] = 4.00;
            m_fSaturatedVaporPressure[16] = 4.36;
            m_fSaturatedVaporPressure[17] = 4.75;
            m_fSaturatedVaporPressure[18] = 5.16;
            m_fSaturatedVaporPressure[19] = 5.61;
            m_fSaturatedVaporPressure[20] = 6.09;
            m_fSaturatedVaporPressure[21] = 6.56;
            m_fSaturatedVaporPressure[22] = 7.04;
            m_fSaturatedVaporPressure[23] = 7.57;
            m_fSaturatedVaporPressure[24] = 8.11;
            m_fSaturatedVaporPressure[25] = 8.70;
            m_fSaturatedVaporPressure[26] = 9.32;
            m_fSaturatedVaporPressure[27] = 9.99;
            m_fSaturatedVaporPressure[28] = 10.7;
            m_fSaturatedVaporPressure[29] = 11.46;
            m_fSaturatedVaporPressure[30] = 12.25;
            m_fSaturatedVaporPressure[31] = 13.09;
            m_fSaturatedVaporPressure[32] = 13.99;
            m_fSaturatedVaporPressure[33] = 14.94;
            m_fSaturatedVaporPressure[34] = 15.95;
            m_fSaturatedVaporPressure[35] = 17.01;
            m_fSaturatedVaporPressure[36] = 18.13;
            m_fSaturatedVaporPressure[37] = 19.32;
            m_fSaturatedVaporPressure[38] = 20.59;
            m_fSaturatedVaporPressure[39] = 21.92;
            m_fSaturatedVaporPressure[40] = 23.31;
            m_fSaturatedVaporPressure[41] = 24.8;
            m_fSaturatedVaporPressure[42] = 26.37;
            m_fSaturatedVaporPressure[43] = 28.02;
            m_fSaturatedVaporPressure[44] = 29.77;
            m_fSaturatedVaporPressure[45] = 31.6;
            m_fSaturatedVaporPressure[46] = 33.53;
            m_fSaturatedVaporPressure[47] = 35.56;
            m_fSaturatedVaporPressure[48] = 37.71;
            m_fSaturatedVaporPressure[49] = 39.95;
            m_fSaturatedVaporPressure[50] = 42.32;
            m_fSaturatedVaporPressure[51] = 44.82;
            m_fSaturatedVaporPressure[52] = 47.43;
            m_fSaturatedVaporPressure[53] = 50.18;
            m_fSaturatedVaporPressure[54] = 53.07;
            m_fSaturatedVaporPressure[55] = 56.1;
            m_fSaturatedVaporPressure[56] = 59.26;
            m_fSaturatedVaporPressure[57] = 62.6;
            m_fSaturatedVaporPressure[58] = 66.09;
            m_fSaturatedVaporPressure[59] = 69.75;
            m_fSaturatedVaporPressure[60] = 73.58;
            m_fSaturatedVaporPressure[61] = 77.59;
            m_fSaturatedVaporPressure[62] = 81.8;
            m_fSaturatedVaporPressure[63] = 86.18;
            m_fSaturatedVaporPressure[64] = 90.79;
            m_fSaturatedVaporPressure[65] = 95.6;
            m_fSaturatedVaporPressure[66] = 100.61;
            m_fSaturatedVaporPressure[67] = 105.87;
            m_fSaturatedVaporPressure[68] = 111.33;
            m_fSaturatedVaporPressure[69] = 117.07;
            m_fSaturatedVaporPressure[70] = 123.04;
        }

        /// <summary>
        /// 相对湿度的计算
        /// </summary>
        /// <param name="nDryBallTemp">干球温度</param>
        /// <param name="nWetBallTemp">湿球温度</param>
        /// <returns></returns>
        public static double CalRelativeHumidity(double nDryBallTemp, double nWetBallTemp)
        {
            double douRelativeHumidity = 0.0;
            double nDry = 273.15 + nDryBallTemp; //换算成绝对温度

            double faktor = 0.0;
            //以下系数是非常不形象的，但是我们不需要去理解，
            //知道这些公式根本就是一个拟合公式就行了。
            double a0 = -5674.5359;
            double a1 = 6.3925247;
            double a2 = -9.6778430e-03;
            double a3 = 6.2215701e-7;
            double a4 = 2.0747825e-9;
            double a5 = -9.4840240e-13;
            double a6 = 4.1635019;
            double b0 = -5.8002206e+3;
            double b1 = 1.3914993;
            double b2 = -4.860239e-2;
            double b3 = 4.1764768e-5;
            double b4 = -1.4452093e-8;
            double b5 = 6.5459673;
            double c = (double)(0.000666875);
            // The cast truncates toward zero, so 20.9 maps to 40 and -0.5 maps to 20, the same
            // slot as 0.4. Wet bulbs below -20 or above 50 are clamped to the first or last entry
            // instead of failing.
            int itemp = (int)nWetBallTemp + 20;
            if (itemp > 70)
            {
                itemp = 70;
            }
            else if (itemp < 0)
            {
                itemp = 0;
            }
            // The table entry is scaled by 100; for wet bulb 20, index 40 gives 23.31 × 100 =
            // 2331.
            double Ps = (m_fSaturatedVaporPressure[itemp]) * 100;

            // With dry 25 and wet 20, the term is 0.000666875 × 5 × 101325 ≈ 337.9, so Pw ≈ 2331 −
            // 337.9 = 1993.1. A dry bulb far above the wet bulb can push Pw negative, and the
            // clamp below turns that into 0.
            double Pw = Ps - c * (nDryBallTemp - nWetBallTemp) * VALUE_B;
            // The first fit covers dry bulbs from -100 up to but not including 0, the second from
            // 0 up to but not including 200. Outside both, faktor stays 0, so Ps becomes exp(0) =
            // 1 and the result is Pw itself before clamping.
            if (-100.0 <= nDryBallTemp && nDryBallTemp < 0.0)
            {
                faktor = a0 / nDry + a1 + a2 * nDry + a3 * nDry * nDry + a4 * nDry * nDry * nDry + a5 * nDry * nDry * nDry * nDry + a6 * Math.Log(nDry);
            }
            else if (0.0 <= nDryBallTemp && nDryBallTemp < 200.0)
            {
                faktor = b0 / nDry + b1 + b2 * nDry + b3 * nDry * nDry + b4 * nDry * nDry * nDry + b5 * Math.Log(nDry);
            }
            // Ps is reused for the dry-bulb saturation pressure, replacing the table value that Pw
            // has already consumed. For dry 25, nDry = 298.15 and the second branch gives faktor ≈
            // 8.07, so Ps ≈ 3205 and the result is about 1993.1 / 3205 ≈ 0.62.
            Ps = Math.Exp(faktor);
            douRelativeHumidity = Pw / Ps;
            // Clamping keeps the result a fraction even when inputs put Pw below 0 or above Ps.
            if (douRelativeHumidity < 0.0)
            {
                douRelativeHumidity = 0.0;
            }
            if (douRelativeHumidity > 1.0)
            {
                douRelativeHumidity = 1.0;
            }

            return douRelativeHumidity;
        }

        /// <summary>
        /// 相对湿度的计算(重写)
        /// </summary>
        /// <param name="nDryBallTemp">干球温度</param>
        /// <param name="nWetBallTemp">湿球温度</param>
        /// <returns></returns>
        public static double CalRelativeHumidity_V2(double nDryBallTemp, double nWetBallTemp)
        {
            // Uses no table and no reference pressure, so wet bulbs outside -20..50 are not
            // clamped; only the final ratio is.
            double douRelativeHumidity = 0.0;
            double Pw = Get_Pw(nDryBallTemp, nWetBallTemp);
            double Pws = Get_Pws(nDryBallTemp);
            douRelativeHumidity = Pw / Pws;
            if (douRelativeHumidity < 0.0)
            {
                douRelativeHumidity = 0.0;
            }
            if (douRelativeHumidity > 1.0)
            {
                douRelativeHumidity = 1.0;
            }
            return douRelativeHumidity;
        }
        /// <summary>
        /// 求出湿球温度对应的饱和水蒸气分压Pb
        /// 由干球温度和湿球温度求出空气中的水蒸气绝对压力
        /// </summary>
        /// <param name="nDryBallTemp"></param>
        /// <param name="nWetBallTemp"></param>
        /// <returns></returns>
        private static double Get_Pw(double nDryBallTemp, double nWetBallTemp)
        {
            double Pw = 0.0;

            // This is the ratio of 373.15 to the absolute temperature; at 100 degrees it is
            // exactly 1, which zeroes every (Tk_b - 1) term.
            double Tk_b = 373.15 / (273.15 + nWetBallTemp);

            // Get_Pws repeats this expression term for term at the dry bulb, so when dry equals
            // wet, Pb here equals what Get_Pws returns.
            double lgPb = -7.90298 * (Tk_b - 1) + 5.02808 * Math.Log10(Tk_b)
            - 1.3816 * Math.Pow(10, -7) * (Math.Pow(10, 11.344 * (1 - 1 / Tk_b) - 1)
            + 8.1328 * Math.Pow(10, -3) * (Math.Pow(10, -3.49149 * (Tk_b - 1) - 1) + Math.Log10(101.325)));

            double Pb = Math.Pow(10, lgPb);

            // Pb becomes a ratio E with 1 standing for the total pressure. E is then corrected by
            // the dry-minus-wet difference and mapped back to the same scale as Pb.
            double E = 0.62198 * Pb / (1 - Pb);
            double tmp_temp = ((2501 - 2.381 * nWetBallTemp) * E - (nDryBallTemp - nWetBallTemp)) / (2501 + 1.805 * nDryBallTemp - 4.186 * nWetBallTemp);
            // This inverts the E formula. When dry equals wet at t, tmp_temp has (2501 −
            // 2.381·t)·E over (2501 − 2.381·t), so tmp_temp = E, Pw = Pb, and V2 returns exactly
            // 1.
            Pw = 1 * tmp_temp / (0.62198 + tmp_temp);
            return Pw;
        }
        /// <summary>
        /// 求出干球温度对应的饱和水蒸气分压
        /// </summary>
        /// <param name="nDryBallTemp"></param>
        /// <returns></returns>
        private static double Get_Pws(double nDryBallTemp)
        {
            double Pws = 0.0;

            // Same expression as Pb in Get_Pw, evaluated at the dry bulb. It is returned as is,
            // without the ratio round trip that Pw goes through.
            double Tk_b = 373.15 / (273.15 + nDryBallTemp);

            double lgPb = -7.90298 * (Tk_b - 1) + 5.02808 * Math.Log10(Tk_b)
            - 1.3816 * Math.Pow(10, -7) * (Math.Pow(10, 11.344 * (1 - 1 / Tk_b) - 1)
            + 8.1328 * Math.Pow(10, -3) * (Math.Pow(10, -3.49149 * (Tk_b - 1) - 1) + Math.Log10(101.325)));

            Pws = Math.Pow(10, lgPb);
            return Pws;
        }
    }
}
