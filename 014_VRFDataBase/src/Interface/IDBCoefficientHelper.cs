namespace VRFDataBase.Interface
{
    /// <summary>
    /// Correction coefficients. Most inputs are passed as strings, and the _C/_H suffixes pair
    /// cooling with heating variants.
    /// </summary>
    public interface IDBCoefficientHelper
    {
        /// <summary>
        /// Cooling counterpart of GetCoeff_b_H, with the same inputs.
        /// </summary>
        double GetCoeff_b_C(int iODUType, string FallHeight, string PipeLength, string Capacity);

        //高估本体制热量补正系数b
        double GetCoeff_b_H(int iODUType, string FallHeight, string PipeLength, string Capacity);

        //外气干球温度机外静压补正系数c
        double GetCoeff_c(string Odoor_DBT);

        //外气干球温度和湿球温度相关系数n
        double GetCoeff_n(double douRelativeHumidityValue_C, double douOutDBT_C, double InDBT_C);

        //高度地区补正系数e
        double GetCoeff_e(double Altitude);

        //冷房能力修正系数a
        double GetCoeff_a_C(string DistributionRate, string Odoor_DBT, string InDBT, string ODUCapa, int type, bool bPI = false);

        //制热能力修正系数a
        double GetCoeff_a_H(string DistributionRate, string Odoor_WBT, string InDBT, string ODUCapa, int type, bool bPI = false);

        //冷房湿度强化系数m
        double GetCoeff_m_C(double OutHumidityValue_CValue_Temp, double OutDBT_H_Temp, double inDBTName);

        //制热湿度强化系数m
        double GetCoeff_m_H(double InHumidityValue_CValue_Temp, double OutDBT_C_Temp, double inDBTName);

        //冷房温度补正系数d
        double GetCoeff_d_C(string DistributionRate, string WaterTemp, string WaterVolume, string InWBT, bool bPI = false);

        //制热温度补正系数d
        double GetCoeff_d_H(string DistributionRate, string WaterTemp, string WaterVolume, string InDBT, bool bPI = false);
        #region 寒冷地区系数，Coeff_A取值
        //uA补正 ①25MPa5匹-C  
        //uA补正 ②25MPa12匹-C
        //uA补正 ③R32 5匹-C
        //uA补正 ④R32 12匹-C
        //uA补正 ①25MPa5匹-H  
        //uA补正 ②25MPa12匹-H
        //uA补正 ③R32 5匹-H
        //uA补正 ④R32 12匹-H
        /// <summary>
        /// CoeType://0,冷房  1,制热
        /// </summary>
        /// <param name="CapSwitch"></param>
        /// <param name="Odoor_DBT"></param>
        /// <param name="InDBT"></param>
        /// <param name="InWBT"></param>
        /// <param name="bPI"></param>
        /// <returns></returns>
        double GetCoeff_u_a_C(int coeType, int IndoorType, int CapSwitch, string Odoor_DBT, string InDBT, string InWBT, bool bPI = false);

        /// <summary>
        /// Heating counterpart of GetCoeff_u_a_C. It takes outdoor wet-bulb instead of dry-bulb and
        /// has no CapSwitch.
        /// </summary>
        double GetCoeff_u_a_H(int coeType, int IndoorType, string Odoor_WBT, string InDBT, bool bPI = false);
        /// <summary>
        /// uU型室内机决定能力（室内动压补正）系数b
        /// </summary>
        /// <param name="coeType">Coe的类型，0--制冷，1--制热 </param>
        /// <param name="Capacity"></param>
        /// <param name="FallHeight"></param>
        /// <param name="PipeLength"></param>
        /// <returns></returns>
        double GetCoeff_u_b(int coeType, int Capacity, string FallHeight, string PipeLength);
        #endregion

        /// <summary>
        /// Grouped cooling coefficient a. The group number picks the table.
        /// </summary>
        double GetCoeff_RT_a_C(int Coeff_A_Group_C, string Odoor_DBT, string InDBT, string InWBT, bool bPI = false);

        /// <summary>
        /// Heating counterpart of GetCoeff_RT_a_C, using outdoor wet-bulb temperature.
        /// </summary>
        double GetCoeff_RT_a_H(int Coeff_A_Group_H, string Odoor_WBT, string InDBT, bool bPI = false);
    }
}
