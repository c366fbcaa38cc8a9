namespace VRFDataBase.Interface
{
    /// <summary>
    /// Correction-factor lookups against database tables. Lookup keys such as height, length,
    /// capacity and temperatures are passed as strings, so they must match the stored key text
    /// exactly.
    /// </summary>
    public interface iDBCoefficientHelper
    {
        /// <summary>
        /// 获取管长和落差的修正系数
        /// </summary>
        /// <param name="iODUType">室外类型</param>
        /// <param name="FallHeight">落差</param>
        /// <param name="PipeLength">管长</param>
        /// <param name="Capacity">能力</param>
        /// <returns>数据库中的系数</returns>
        double GetCoeff_b_C(int iODUType, string FallHeight, string PipeLength, string Capacity);

        /// <summary>
        /// 获取管长和落差的修正系数
        /// </summary>
        /// <param name="iODUType">室外类型</param>
        /// <param name="FallHeight">落差</param>
        /// <param name="PipeLength">管长</param>
        /// <param name="Capacity">能力</param>
        /// <returns>数据库中的系数</returns>
        double GetCoeff_b_H(int iODUType, string FallHeight, string PipeLength, string Capacity);
        /// <summary>
        /// 获取融霜修正系数CORE
        /// </summary>
        /// <param name="Odoor_DBT"> 
        /// 室外温度值:
        /// (换热器在室外环境温度大于等于2℃时，融霜修正系数取1;
        ///  换热器在室外环境温度小于2℃时，根据室外环境温度查融霜修正系数CORE) </param>
        double GetCoeff_c(string Odoor_DBT);

        /// <summary>
        /// 获取湿度修正系数
        /// </summary>
        /// <param name="douRelativeHumidityValue_C">
        /// 相对湿度:
        /// (从系统菜单调用不高于10%的湿度值，需选择“根据最大允许相对湿度进行修正”时，通过此参数修正制冷量)</param>
        /// <param name="douOutDBT_C">
        /// 制冷室外温度:
        /// (湿度修正以此干球温度参数从曲线图中查用n值)</param>
        /// <param name="InDBT_C">
        /// 室内铜管温度:
        /// (湿度修正以此干球温度参数从曲线图中查用b值)</param>
        double GetCoeff_n(double douRelativeHumidityValue_C, double douOutDBT_C, double InDBT_C);

        /// <summary>
        /// 获取海拔修正系数
        /// </summary>
        /// <param name="Altitude">海拔</param>
        double GetCoeff_e(double Altitude);
        /// <summary>
        /// 获取冷量能力系数
        /// </summary>
        /// <param name="DistributionRate">冷量分配比例</param>
        /// <param name="Odoor_DBT">室外温度</param>
        /// <param name="InDBT">室内温度</param>
        /// <param name="ODUCapa">机组冷量</param>
        /// <param name="type">
        /// 机组类型:
        /// 1.纯风冷  2.模块机  3.热回收/热泵</param>
        double GetCoeff_a_C(string DistributionRate, string Odoor_DBT, string InDBT, string ODUCapa, int type, bool bPI = false);
        /// <summary>
        /// 获取冷热量能力系数
        /// </summary>
        /// <param name="DistributionRate">冷热量分配比例 </param>
        /// <param name="Odoor_WBT"> 室外温度 </param>
        /// <param name="InDBT"> 室内温度</param>
        /// <param name="ODUCapa"> 机组冷量 </param>
        /// <param name="type"> 机组类型
        /// <para>1.纯风冷  2.模块机  3.热回收/热泵</para></param>
        double GetCoeff_a_H(string DistributionRate, string Odoor_WBT, string InDBT, string ODUCapa, int type, bool bPI = false);
        /// <summary>
        /// 获取管长修正系数
        /// </summary>
        /// <param name="OutHumidityValue_CValue_Temp">
        /// 最大允许相对湿度:
        /// (高温除湿工况时，机组使用环境的空气相对湿度)</param>
        /// <param name="OutDBT_H_Temp">室外制冷工况干球温度</param>
        /// <param name="inDBTName">
        /// 室内温度:
        /// (制冷运行时室内机组的进口空气温度，按制冷运行工况取值)</param>
        double GetCoeff_m_C(double OutHumidityValue_CValue_Temp, double OutDBT_H_Temp, double inDBTName);
        /// <summary>
        /// 获取管长修正系数
        /// </summary>
        /// <param name="InHumidityValue_CValue_Temp">
        /// 最大允许相对湿度:
        /// (高温除湿工况时，机组使用环境的空气相对湿度)</param>
        /// <param name="OutDBT_C_Temp">室外制冷工况干球温度</param>
        /// <param name="inDBTName">
        /// 室内温度:
        /// (制冷运行时室内机组的进口空气温度，按制冷运行工况取值)</param>
        double GetCoeff_m_H(double InHumidityValue_CValue_Temp, double OutDBT_C_Temp, double inDBTName);
        /// <summary>
        /// 获取冷量特性系数
        /// </summary>
        /// <param name="DistributionRate">冷量分配比例</param>
        /// <param name="WaterTemp">出水温度</param>
        /// <param name="WaterVolume">水流量</param>
        /// <param name="InWBT">进室内湿球温度</param>
        double GetCoeff_d_C(string DistributionRate, string WaterTemp, string WaterVolume, string InWBT, bool bPI = false);
        /// <summary>
        /// 获取制热特性系数
        /// </summary>
        /// <param name="DistributionRate">冷量分配比例</param>
        /// <param name="WaterTemp">出水温度</param>
        /// <param name="WaterVolume">水流量</param>
        /// <param name="InDBT">进室内温度</param>
        double GetCoeff_d_H(string DistributionRate, string WaterTemp, string WaterVolume, string InDBT, bool bPI = false);
        /// <summary>
        /// 获取冷量系数ua
        /// WSB,Vrf大室内机的校正
        /// </summary>
        /// <param name="coeType">系数类型0代表直流 1代表交流变频 2代表定速机 3pi电压电流</param>
        /// <param name="CapSwitch">负荷切换</param>
        /// <param name="Odoor_DBT">室外干球温度</param>
        /// <param name="InDBT">室内温度</param>
        /// <returns>ua数据</returns>
        double GetCoeff_u_a_C(int coeType, int IndoorType, int CapSwitch, string Odoor_DBT, string InDBT, string InWBT, bool bPI = false);
        /// <summary>
        /// Heating counterpart of GetCoeff_u_a_C; it takes outdoor wet-bulb temperature and has no
        /// load-switch or indoor wet-bulb input.
        /// </summary>
        double GetCoeff_u_a_H(int coeType, int IndoorType, string Odoor_WBT, string InDBT, bool bPI = false);
        /// <summary>
        /// Pipe-length and height correction keyed by coefficient type; capacity is an integer
        /// here, unlike the string capacity in GetCoeff_b_C and GetCoeff_b_H.
        /// </summary>
        double GetCoeff_u_b(int coeType, int Capacity, string FallHeight, string PipeLength);
        /// <summary>
        /// 热泵式主机模块运行全制热模式时制冷量和制热量修正于焓值调整系数的对应关系查询
        /// </summary>
        /// <param name="Coeff_A_Group_H">讯号组A</param>
        /// <param name="Odoor_WBT">外温</param>
        /// <param name="InDBT">室内温度</param>
        double GetCoeff_RT_a_H(int Coeff_A_Group_H, string Odoor_WBT, string InDBT, bool bPI = false);
        /// <summary>
        /// Cooling counterpart of GetCoeff_RT_a_H; it also needs indoor wet-bulb temperature, since
        /// cooling factors depend on both indoor dry-bulb and wet-bulb values.
        /// </summary>
        double GetCoeff_RT_a_C(int Coeff_A_Group_C, string Odoor_DBT, string InDBT, string InWBT, bool bPI = false);
    }
}
