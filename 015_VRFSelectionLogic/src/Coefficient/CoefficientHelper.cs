/*
 * Returns correction coefficients for outdoor, indoor, water, Umatch and rooftop units,
 * interpolated between values read from the database at the nearest grid points. When the type
 * initializes, the axis values of each grid are read from coefficient.xml into sorted arrays. Each
 * public getter builds a cache key from its inputs and returns the cached value on a hit; on a
 * miss it calls GetDiffCalcValue. That method brackets every input between neighbouring axis
 * values, builds all 2^n corner points, fetches each corner's coefficient from the cache or the
 * database helper, and folds the corners into one value with GetInterpolationCalculation. Every
 * public getter logs exceptions and falls back to the neutral value 1.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using VRFCommon;
using VRFCommon.Helper;
using System.Data;
using VRFModel.Enum;
using VRFDataBase;
using VRFDataBase.Interface;
using VRFModel;
using VRFModel.Common;

namespace VRFSelectionLogic.Coefficient
{
    /// <summary>
    /// All state in this class is static and shared by every caller in the process, so the caches
    /// and axis arrays are filled once and reused across all selections.
    /// </summary>
    [Serializable]
    public static class CoefficientHelper
    {
        /// <summary>
        /// Source of every grid-corner coefficient that is not yet cached; GetDiffCalcValue calls
        /// it once per missing corner, passing grid values rather than the caller's raw inputs.
        /// </summary>
        private static IDBCoefficientHelper _DBCoefficientHelper;

        /// <summary>
        /// Kept after Init because GetSeriesIDForCoeff_n reads the SHIDUSeries element from it
        /// later, on demand.
        /// </summary>
        private static XDocument _CoefficientDoc;
        /// <summary>
        /// Axis lists may mix both separators; with RemoveEmptyEntries, text such as "10;20,,30"
        /// yields exactly three values.
        /// </summary>
        private static char[] split_Char = new char[] { ';', ','};
        /// <summary>
        /// Each axis array below is written once by Init in ascending order. If Init stops early,
        /// it stays null, and GetLeftRightValue then treats that axis as having no grid and passes
        /// the caller's raw value straight through.
        /// </summary>
        private static double[] RelativeHumidity_xml = null;
        private static double[] InDBT_C_IDU_xml = null;
        private static double[] InDBT_H_IDU_xml = null;
        private static double[] Odoor_DBT_C_IDU_xml = null;
        private static double[] Odoor_DBT_H_IDU_xml = null;
        private static double[] DistributionRate_C_xml = null;
        private static double[] Odoor_DBT_C_Dt = null;
        private static double[] InWBT_C_Dt = null;
        private static double[] DistributionRate_H_ODU_xml = null;
        private static double[] Odoor_DBT_H_ODU_xml = null;
        private static double[] Odoor_WBT_H_ODU_xml = null;
        private static double[] InDBT_H_ODU_xml = null;
        private static double[] DistributionRate_W_xml = null;
        private static double[] InWBT_W_C_Dt = null;
        private static double[] InDBT_W_H_Dt = null;
        private static double[] Odorr_Water_xml = null;
        private static double[] WaterFlow_xml = null;
        private static double[] FallHeight_xml_Normal = null;
        private static double[] PipeLength_xml_Normal = null;
        private static double[] Capacity_xml_Normal = null;
        private static double[] FallHeight_xml_NormalUm = null;
        private static double[] PipeLength_xml_NormalUm = null;
        private static double[] Capacity_xml_NormalUm = null;
        private static double[] FallHeight_xml_Mini = null;
        private static double[] PipeLength_xml_Mini = null;
        private static double[] Capacity_xml_Mini = null;
        private static double[] FallHeight_xml_Slim = null;
        private static double[] PipeLength_xml_Slim = null;
        private static double[] Capacity_xml_Slim = null;
        private static double[] mdtRelativeHumidity_SH_xml = null;
        private static double[] mdtInDBT_C_SH_xml = null;
        private static double[] mdtOdoor_DBT_C_SH_xml = null;
        private static double[] mdtDUSCapacity_SH_xml_1 = null;
        private static double[] mdtDUSCapacity_SH_xml_2 = null;
        private static double[] mdtDUSCapacity_SH_xml_3 = null;
        private static double[] mdtDUSCapacity_SH_xml_4 = null;
        /// <summary>
        /// Maps an SH series flag to the 1-based position of its SeriesType element;
        /// GetSeriesIDForCoeff_n replaces and refills it under locker_SH_xml whenever a flag is not
        /// found.
        /// </summary>
        private static Dictionary<string, int> mdicDUSCapacity_SH_xml = new Dictionary<string, int>();
        private static double[] UmatchOutdoor_C1_xml = null;
        private static double[] UmatchOutdoor_C2_xml = null;
        private static double[] UmatchIndoor_C_xml = null;
        private static double[] UmatchIndoor_C_DB_xml = null;
        private static double[] UmatchIndoor_C_WB_xml = null;
        private static double[] UmatchOutdoor_H1_xml = null;
        private static double[] UmatchOutdoor_H2_xml = null;
        private static double[] UmatchIndoor_H_xml = null;
        private static double[] UmatchFallHeight_xml = null;
        private static double[] UmatchPipeLength_xml = null;
        private static double[] RooftopOutdoor_C_xml = null;
        private static double[] RooftopIndoor_C_DB_xml = null;
        private static double[] RooftopIndoor_C_WB_xml = null;
        private static double[] RooftopOutdoor_H_WB_xml = null;
        private static double[] RooftopIndoor_H_DB_xml = null;
        private static double[] frostingCoefficient_xml = null;
        private static double[] AltitudeCoefficient_xml = null;


        /// <summary>
        /// Coefficient caches. Each one holds both the database values fetched at grid corners and
        /// the interpolated results stored under the caller's exact inputs. The shown code never
        /// removes entries, so each cache grows for the life of the process and a repeated query
        /// needs no database access.
        /// </summary>
        private static ConcurrentDictionary<Coeff_b, double> dicCoeff_b_C = new ConcurrentDictionary<Coeff_b, double>();
        private static ConcurrentDictionary<Coeff_b, double> dicCoeff_b_H = new ConcurrentDictionary<Coeff_b, double>();
        private static ConcurrentDictionary<Coeff_m, double> dicCoeff_m_C = new ConcurrentDictionary<Coeff_m, double>();
        private static ConcurrentDictionary<Coeff_m, double> dicCoeff_m_H = new ConcurrentDictionary<Coeff_m, double>();

        /// <summary>
        /// Getters that take bPI keep separate TC and PI caches, so the same inputs can map to
        /// different coefficients in the two modes without overwriting each other.
        /// </summary>
        private static ConcurrentDictionary<Coeff_a_C, double> dicCoeff_a_C_TC = new ConcurrentDictionary<Coeff_a_C, double>();
        private static ConcurrentDictionary<Coeff_a_H, double> dicCoeff_a_H_TC = new ConcurrentDictionary<Coeff_a_H, double>();
        private static ConcurrentDictionary<Coeff_a_C, double> dicCoeff_a_C_PI = new ConcurrentDictionary<Coeff_a_C, double>();
        private static ConcurrentDictionary<Coeff_a_H, double> dicCoeff_a_H_PI = new ConcurrentDictionary<Coeff_a_H, double>();

        private static ConcurrentDictionary<Coeff_d_C, double> dicCoeff_d_C_TC = new ConcurrentDictionary<Coeff_d_C, double>();
        private static ConcurrentDictionary<Coeff_d_H, double> dicCoeff_d_H_TC = new ConcurrentDictionary<Coeff_d_H, double>();
        private static ConcurrentDictionary<Coeff_d_C, double> dicCoeff_d_C_PI = new ConcurrentDictionary<Coeff_d_C, double>();
        private static ConcurrentDictionary<Coeff_d_H, double> dicCoeff_d_H_PI = new ConcurrentDictionary<Coeff_d_H, double>();

        /// <summary>
        /// Keyed by the outdoor dry-bulb value alone, because GetCoeff_c leaves humidity out of the
        /// lookup once its range test has passed.
        /// </summary>
        private static ConcurrentDictionary<double, double> dicCoeff_c = new ConcurrentDictionary<double, double>();
        private static ConcurrentDictionary<Coeff_n, double> dicCoeff_n = new ConcurrentDictionary<Coeff_n, double>();
        private static ConcurrentDictionary<Coeff_e, double> dicCoeff_e = new ConcurrentDictionary<Coeff_e, double>();

        /// <summary>
        /// Umatch caches; the key also carries the type codes that select the axes and the database
        /// query, so different type codes never share an entry.
        /// </summary>
        private static ConcurrentDictionary<Coeff_u_a_C, double> dicCoeff_u_a_C_TC = new ConcurrentDictionary<Coeff_u_a_C, double>();
        private static ConcurrentDictionary<Coeff_u_a_H, double> dicCoeff_u_a_H_TC = new ConcurrentDictionary<Coeff_u_a_H, double>();
        private static ConcurrentDictionary<Coeff_u_a_C, double> dicCoeff_u_a_C_PI = new ConcurrentDictionary<Coeff_u_a_C, double>();
        private static ConcurrentDictionary<Coeff_u_a_H, double> dicCoeff_u_a_H_PI = new ConcurrentDictionary<Coeff_u_a_H, double>();

        private static ConcurrentDictionary<Coeff_u_b, double> dicCoeff_u_b = new ConcurrentDictionary<Coeff_u_b, double>();


        /// <summary>
        /// Rooftop caches, split the same way into TC and PI.
        /// </summary>
        private static ConcurrentDictionary<Coeff_rt_a_C, double> dicCoeff_rt_a_C_TC = new ConcurrentDictionary<Coeff_rt_a_C, double>();
        private static ConcurrentDictionary<Coeff_rt_a_H, double> dicCoeff_rt_a_H_TC = new ConcurrentDictionary<Coeff_rt_a_H, double>();
        private static ConcurrentDictionary<Coeff_rt_a_C, double> dicCoeff_rt_a_C_PI = new ConcurrentDictionary<Coeff_rt_a_C, double>();
        private static ConcurrentDictionary<Coeff_rt_a_H, double> dicCoeff_rt_a_H_PI = new ConcurrentDictionary<Coeff_rt_a_H, double>();

        static object locker_b_C = new object();
        static object locker_b_H = new object();
        static object locker_m_C = new object();
        static object locker_m_H = new object();
        static object locker_a_C_TC = new object();
        static object locker_a_H_TC = new object();
        static object locker_a_C_PI = new object();
        static object locker_a_H_PI = new object();
        static object locker_d_C_TC = new object();
        static object locker_d_H_TC = new object();
        static object locker_d_C_PI = new object();
        static object locker_d_H_PI = new object();
        static object locker_c = new object();
        static object locker_n = new object();
        /// <summary>
        /// Guards the rebuild of mdicDUSCapacity_SH_xml in GetSeriesIDForCoeff_n so that only one
        /// thread reparses the SHIDUSeries element at a time.
        /// </summary>
        static object locker_SH_xml = new object();


        /// <summary>
        /// Runs once before the first member access. The database helper and the document must be
        /// set before Init, because Init reads the document through GetXML.
        /// </summary>
        static CoefficientHelper()
        {
            _DBCoefficientHelper = DBCofficientHelper.GetInstance();
            // This load is outside any try, so a missing or malformed coefficient.xml escapes as a
            // TypeInitializationException, and every later use of the class throws the same
            // exception.
            _CoefficientDoc = XDocument.Load(AppDataPathHelper.GetUserConfigFilePath(@"coefficient.xml"));
            Init();
        }
        /// <summary>
        /// Turns every axis list in coefficient.xml into a sorted double array. GetLeftValue and
        /// GetRightValue depend on ascending order, because they treat the first and last entries
        /// as the grid bounds.
        /// </summary>
        private static void Init()
        {
            // One try covers every axis. The first failure, such as a missing node that makes
            // GetXML return null so that Split throws, is logged once and leaves that array and
            // all later ones null.
            try
            {
                #region 数据库的几个计算系数对应的xml数据转换成数组
                FallHeight_xml_Normal = GetXML("Drop0", "FallHeight").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                PipeLength_xml_Normal = GetXML("Drop0", "PipeLength").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                Capacity_xml_Normal = GetXML("Drop0", "CapacityOption").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();

                FallHeight_xml_NormalUm = GetXML("Drop3", "FallHeight").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                PipeLength_xml_NormalUm = GetXML("Drop3", "PipeLength").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                Capacity_xml_NormalUm = GetXML("Drop3", "CapacityOption").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();

                FallHeight_xml_Mini = GetXML("Drop1", "FallHeight").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                PipeLength_xml_Mini = GetXML("Drop1", "PipeLength").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                Capacity_xml_Mini = GetXML("Drop1", "CapacityOption").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();

                FallHeight_xml_Slim = GetXML("Drop2", "FallHeight").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                PipeLength_xml_Slim = GetXML("Drop2", "PipeLength").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                Capacity_xml_Slim = GetXML("Drop2", "CapacityOption").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).OrderBy(item => item).ToArray();

                // The frosting axis is the only grid for GetCoeff_c, and the altitude axis is the
                // only grid for GetIDUCoeff_e; both are one-dimensional.
                frostingCoefficient_xml = GetXML("FrostingCoefficient", "Odoor_DBT").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                AltitudeCoefficient_xml = GetXML("AltitudeCoefficient", "Altitude").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                #endregion

                #region 室内机存储的oracle表RTPF_COEFFI_DATA和RTPF_SH_COFFI_DATA的有下三个计算系数对应的xml数据转换成数组

                // Axes for the m coefficients. Cooling pairs InDBT_C and Odoor_DBT_C with
                // RelativeHumidity, and heating pairs InDBT_H and Odoor_DBT_H with the same
                // humidity axis.
                RelativeHumidity_xml = GetXML("IDU", "RelativeHumidity").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                InDBT_C_IDU_xml = GetXML("IDU", "InDBT_C").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                Odoor_DBT_C_IDU_xml = GetXML("IDU", "Odoor_DBT_C").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();

                InDBT_H_IDU_xml = GetXML("IDU", "InDBT_H").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                Odoor_DBT_H_IDU_xml = GetXML("IDU", "Odoor_DBT_H").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();

                // SH_N supplies the indoor dry-bulb, outdoor dry-bulb and humidity axes that
                // GetDiffCalcValue uses for coefficient n.
                mdtRelativeHumidity_SH_xml = GetXML("SH_N", "RelativeHumidity").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                mdtInDBT_C_SH_xml = GetXML("SH_N", "InDBT").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                mdtOdoor_DBT_C_SH_xml = GetXML("SH_N", "Odoor_DBT").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                mdtDUSCapacity_SH_xml_1 = GetXML("SH", "Cap1").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                mdtDUSCapacity_SH_xml_2 = GetXML("SH", "Cap2").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                mdtDUSCapacity_SH_xml_3 = GetXML("SH", "Cap3").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                mdtDUSCapacity_SH_xml_4 = GetXML("SH", "Cap4").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                #endregion

                #region 套管机存储的oracle表RTPF_COEFFI_DATA和RTPF_SH_COFFI_DATA的有下三个计算系数对应的xml数据转换成数组
                // Umatch axes. The cooling outdoor axis is C1 or C2 depending on the type code,
                // and the indoor axes are either the separate DB and WB lists or the single
                // Indoor_C list. FallHeight and PipeLength serve u_b.
                UmatchOutdoor_C1_xml = GetXML("Umatch", "Outdoor_C1").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                UmatchOutdoor_C2_xml = GetXML("Umatch", "Outdoor_C2").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                UmatchIndoor_C_xml = GetXML("Umatch", "Indoor_C").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                UmatchIndoor_C_DB_xml = GetXML("Umatch", "Indoor_C_DB").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                UmatchIndoor_C_WB_xml = GetXML("Umatch", "Indoor_C_WB").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();

                UmatchOutdoor_H1_xml = GetXML("Umatch", "Outdoor_H1").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                UmatchOutdoor_H2_xml = GetXML("Umatch", "Outdoor_H2").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                UmatchIndoor_H_xml = GetXML("Umatch", "Indoor_H").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();

                UmatchFallHeight_xml = GetXML("Umatch", "FallHeight").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                UmatchPipeLength_xml = GetXML("Umatch", "PipeLength").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                #endregion

                #region 屋顶机存储的oracle表RTPF_COEFFI_DATA和RTPF_SH_COFFI_DATA的有下三个计算系数对应的xml数据转换成数组
                // Rooftop axes. Cooling uses outdoor, indoor dry-bulb and indoor wet-bulb lists;
                // heating uses an outdoor wet-bulb and an indoor dry-bulb list.
                RooftopOutdoor_C_xml = GetXML("RoofTop", "Outdoor_C").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                RooftopIndoor_C_DB_xml = GetXML("RoofTop", "Indoor_C_DB").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                RooftopIndoor_C_WB_xml = GetXML("RoofTop", "Indoor_C_WB").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();

                RooftopOutdoor_H_WB_xml = GetXML("RoofTop", "Outdoor_H_WB").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                RooftopIndoor_H_DB_xml = GetXML("RoofTop", "Indoor_H_DB").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                #endregion

                #region 压缩机存储的oracle表RTPF_COEFFI_DATA和RTPF_SH_COFFI_DATA的有下三个计算系数对应的xml数据转换成数组
                // The Cool element feeds a_C with its three axes, in this order of use:
                // distribution rate, outdoor dry-bulb and indoor wet-bulb.
                string type = "Cool";
                DistributionRate_C_xml = GetXML(type, "DistributionRate").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                Odoor_DBT_C_Dt = GetXML(type, "Odoor_DBT").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                InWBT_C_Dt = GetXML(type, "InWBT").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();

                // The Heat element feeds a_H. GetDiffCalcValue uses DistributionRate, Odoor_WBT
                // and InDBT from it as the three axes.
                string typeH = "Heat";
                DistributionRate_H_ODU_xml = GetXML(typeH, "DistributionRate").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                Odoor_DBT_H_ODU_xml = GetXML(typeH, "Odoor_DBT").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                Odoor_WBT_H_ODU_xml = GetXML(typeH, "Odoor_WBT").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                InDBT_H_ODU_xml = GetXML(typeH, "InDBT").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                #endregion


                #region 水系统存储的oracle表RTPF_COEFFI_DATA和RTPF_SH_COFFI_DATA的有下三个计算系数对应的xml数据转换成数组
                // WaterODU axes are shared by d_C and d_H for distribution rate, outdoor
                // temperature and water flow. Only the third axis differs: InWBT_W_C_Dt for
                // cooling and InDBT_W_H_Dt for heating.
                string typeW = "WaterODU";
                DistributionRate_W_xml = GetXML(typeW, "DistributionRate").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();

                InWBT_W_C_Dt = GetXML(typeW, "InWBT_W_C_Dt").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                InDBT_W_H_Dt = GetXML(typeW, "InDBT_W_H_Dt").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();

                Odorr_Water_xml = GetXML(typeW, "Odoor_DBT").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                WaterFlow_xml = GetXML(typeW, "WaterFlow").Split(split_Char, StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToDoubleForDB()).OrderBy(item => item).ToArray();
                #endregion
            }
            catch (Exception ex)
            {
                // After this log the class still initializes, and getters whose axes stayed null
                // interpolate with those dimensions collapsed to the raw input.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// Cooling piping correction from fall height, pipe length and outdoor capacity. The grid
        /// comes from the series code, and the result is cached in dicCoeff_b_C under the scaled
        /// inputs.
        /// </summary>
        public static double GetIDUCoeff_b_C(ODUType ODUType,double pipeLength,double fallHeight,double ODUCapa)
        {
            double retValue = 1;
            try
            {
                // Series code 0, 1 or 2; GetDiffCalcValue picks the Drop0, Drop1 or Drop2 axes
                // from it, and the code is also part of every cache key and database query.
                int m_Type = GetODUType(ODUType.m_SeriesType);
                // The scaled capacity is used both as the cache key and as the interpolation
                // input, so the Capacity axis and the database rows are compared in this scaled
                // form; an input of 5.6 is looked up as 56.
                ODUCapa = ODUCapa * 10;
                Coeff_b item_FindCoetitial = new Coeff_b()
                {
                    m_ODUCalcType = m_Type,
                    FallHeight = fallHeight,
                    PipeLength = pipeLength,
                    ODUCapa = ODUCapa
                };

                // A hit can also be a grid-corner entry stored earlier by GetDiffCalcValue, since
                // both kinds of entry share this dictionary.
                if (dicCoeff_b_C.Keys.Contains(item_FindCoetitial))
                {
                    retValue = dicCoeff_b_C[item_FindCoetitial];
                }
                else
                {
                    // The order of the first list must match the axis order in GetDiffCalcValue
                    // (fall height, pipe length, capacity), because the corners and the
                    // interpolation are built by position.
                    retValue = GetDiffCalcValue(new List<double> { fallHeight, pipeLength, ODUCapa }, new List<double> { m_Type }, CoefficientType.GetCoeff_b_C);

                    // The indexer overwrites instead of throwing, so two threads that miss on the
                    // same key at the same time both compute the value and the last write stays.
                    dicCoeff_b_C[item_FindCoetitial] = retValue;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Heating counterpart of GetIDUCoeff_b_C. It uses the same axes and the same capacity
        /// scaling, but reads and writes dicCoeff_b_H and the database's heating query.
        /// </summary>
        public static double GetIDUCoeff_b_H(ODUType ODUType, double pipeLength, double fallHeight, double ODUCapa)
        {
            double retValue = 1;
            try
            {
                int m_Type = GetODUType(ODUType.m_SeriesType);
                ODUCapa = ODUCapa * 10;
                Coeff_b item_FindCoetitial = new Coeff_b()
                {
                    m_ODUCalcType = m_Type,
                    FallHeight = fallHeight,
                    PipeLength = pipeLength,
                    ODUCapa = ODUCapa
                };
                // Hits here come from either earlier interpolated results or corner values cached
                // by GetDiffCalcValue.
                if (dicCoeff_b_H.Keys.Contains(item_FindCoetitial))
                {
                    retValue = dicCoeff_b_H[item_FindCoetitial];
                }
                else
                {
                    retValue = GetDiffCalcValue(new List<double> { fallHeight, pipeLength, ODUCapa }, new List<double> { m_Type }, CoefficientType.GetCoeff_b_H);

                    dicCoeff_b_H[item_FindCoetitial] = retValue;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Frosting correction for heating. Outside the high-humidity band between outdoor dry-bulb
        /// -11 and 7 inclusive, it returns 1 without any lookup.
        /// </summary>
        public static double GetCoeff_c(dgnCondition_H Condition_H)
        {
            double retValue = 1;

            try
            {
                double Odoor_DBT = Condition_H.Outdoor_DB.CalcValue;
                double RelativeHumidity = Condition_H.Outdoor_Humidity;
                // An out-of-range humidity is only logged; the value still takes part in the range
                // test below.
                if (RelativeHumidity > 1)
                {
                    VRFHelper.Logger.Log(LogType.Debug, "相对湿度大于1" + RelativeHumidity.ToString());
                }

                double key = Odoor_DBT;//湿度暂时不考虑，系数电表固定湿度是85%

                // Worked cases: humidity 0.9 at outdoor 2 is interpolated; humidity exactly 0.85
                // gives 1 because the test is strict; humidity 0.9 at outdoor -12 gives 1.
                if (RelativeHumidity > 0.85 && Odoor_DBT >= -11 && Odoor_DBT <= 7)
                {
                    if (dicCoeff_c.Keys.Contains(key))
                    {
                        retValue = dicCoeff_c[key];
                    }
                    else
                    {
                        // One-dimensional lookup; GetDiffCalcValue brackets the outdoor dry-bulb
                        // on the frosting axis and interpolates linearly between the two database
                        // values.
                        retValue = GetDiffCalcValue(new List<double> { Odoor_DBT }, null, CoefficientType.GetCoeff_c);
                        dicCoeff_c[key] = retValue;
                    }
                }
                else
                {
                    retValue = 1;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Cooling m coefficient from indoor dry-bulb, outdoor dry-bulb and indoor relative
        /// humidity. It interpolates in three dimensions, so a first query can need up to eight
        /// database reads.
        /// </summary>
        public static double GetIDUCoeff_m_C(dgnCondition_C Condition_C)
        {
            double retValue = 1;
            try
            {
                double InDBT = Condition_C.Indoor_DB.CalcValue;
                double Odoor_DBT = Condition_C.Outdoor_DB.CalcValue;
                double RelativeHumidity = Condition_C.Indoor_Humidity;
                if (RelativeHumidity > 1)
                {
                    VRFHelper.Logger.Log(LogType.Debug, "相对湿度大于1" + RelativeHumidity.ToString());
                }
                Coeff_m key = new Coeff_m()
                {
                    InDBT_HValue = InDBT,
                    OutDBT_HValue = Odoor_DBT,
                    RelativeHumidityValue_H = RelativeHumidity
                };
                if (dicCoeff_m_C.Keys.Contains(key))
                {
                    retValue = dicCoeff_m_C[key];
                }
                else
                {
                    // The order must stay indoor dry-bulb, outdoor dry-bulb, humidity to line up
                    // with the InDBT_C, Odoor_DBT_C and RelativeHumidity axes in GetDiffCalcValue.
                    retValue = GetDiffCalcValue(new List<double> { InDBT, Odoor_DBT, RelativeHumidity }, null, CoefficientType.GetCoeff_m_C);
                    dicCoeff_m_C[key] = retValue;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Heating m coefficient. Unlike the cooling version it takes humidity from the outdoor
        /// side of the condition, and it uses the heating indoor and outdoor axes.
        /// </summary>
        public static double GetIDUCoeff_m_H(dgnCondition_H Condition_H)
        {
            double retValue = 1;
            try
            {
                double InDBT = Condition_H.Indoor_DB.CalcValue;
                double Odoor_DBT = Condition_H.Outdoor_DB.CalcValue;
                double RelativeHumidity = Condition_H.Outdoor_Humidity;
                if (RelativeHumidity > 1)
                {
                    VRFHelper.Logger.Log(LogType.Debug, "相对湿度大于1" + RelativeHumidity.ToString());
                }
                Coeff_m key = new Coeff_m()
                {
                    InDBT_HValue = InDBT,
                    OutDBT_HValue = Odoor_DBT,
                    RelativeHumidityValue_H = RelativeHumidity
                };
                if (dicCoeff_m_H.Keys.Contains(key))
                {
                    retValue = dicCoeff_m_H[key];
                }
                else
                {
                    // Up to eight corner values are fetched and cached in dicCoeff_m_H before the
                    // interpolated result is stored under the caller's exact key.
                    retValue = GetDiffCalcValue(new List<double> { InDBT, Odoor_DBT, RelativeHumidity }, null, CoefficientType.GetCoeff_m_H);
                    dicCoeff_m_H[key] = retValue;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// S/H系列的修正系数
        /// </summary>
        /// <param name="SerialFlag"></param>
        /// <returns></returns>
        public static double GetIDUCoeff_n(dgnCondition_C Condition_C, string SerialFlag, double douCapacity)
        {
            // Only the cooling condition's indoor dry-bulb, outdoor dry-bulb and indoor humidity
            // enter the key and the lookup, so calls that differ only in the other arguments
            // return the same value.
            double retValue = 1;
            try
            {
                double InDBT = Condition_C.Indoor_DB.CalcValue;
                double Odoor_DBT = Condition_C.Outdoor_DB.CalcValue;
                double RelativeHumidity = Condition_C.Indoor_Humidity;
                if (RelativeHumidity > 1)
                {
                    VRFHelper.Logger.Log(LogType.Debug, "相对湿度大于1" + RelativeHumidity.ToString());
                }

                // Capacity and IDUSeriesID are fixed at 0 here, as in the corner keys built in
                // GetDiffCalcValue, so interpolated results and corner values use the same key
                // shape in dicCoeff_n.
                Coeff_n key = new Coeff_n()
                {
                    InDBT = InDBT,
                    OutDBT = Odoor_DBT,
                    RelativeHumidity = RelativeHumidity,
                    Capacity = 0,// 暂时不考虑
                    IDUSeriesID = 0  // 暂时不考虑
                };
                if (dicCoeff_n.Keys.Contains(key))
                {
                    retValue = dicCoeff_n[key];
                }
                else
                {
                    // Interpolates over the SH_N axes, not the IDU axes used by the m
                    // coefficients.
                    retValue = GetDiffCalcValue(new List<double> { InDBT, Odoor_DBT, RelativeHumidity }, null, CoefficientType.GetCoeff_n);
                    dicCoeff_n[key] = retValue;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Altitude correction, interpolated on one axis. An altitude above the last axis value
        /// clamps to that value, so it returns the edge coefficient and does not extrapolate.
        /// </summary>
        public static double GetIDUCoeff_e(double Altitude)
        {
            double retValue = 1;

            try
            {
                Coeff_e key = new Coeff_e() { Altitude = Altitude };
                if (dicCoeff_e.Keys.Contains(key))
                {
                    retValue = dicCoeff_e[key];
                }
                else
                {
                    retValue = GetDiffCalcValue(new List<double> { Altitude }, null, CoefficientType.GetCoeff_e);
                    dicCoeff_e[key] = retValue;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Cooling a coefficient, or its PI variant. The distribution rate, outdoor dry-bulb and
        /// indoor wet-bulb are interpolated. Capacity and calc type are not interpolated; they go
        /// unchanged into every corner key and database query through the second list.
        /// </summary>
        public static double GetCoeff_a_or_PI_C(dgnCondition_C Condition_C, double CurCapacityPercent, double douCapacity, int m_ODUCalcType, bool bPI = false)
        {
            double retValue = 1;

            try
            {
                double Odoor_DBT = Condition_C.Outdoor_DB.CalcValue;
                double InDBT = Condition_C.Indoor_DB.CalcValue;
                double InWBT = Condition_C.Indoor_WB.CalcValue;

                // The key's InDBT field carries the indoor wet-bulb value, which matches the
                // corner keys built in GetDiffCalcValue, where that field holds values from the
                // InWBT_C_Dt axis.
                Coeff_a_C key = new Coeff_a_C()
                {
                    CurCapacityPercent = CurCapacityPercent,
                    Odoor_DBT = Odoor_DBT,
                    InDBT = InWBT,
                    ODUCapa = douCapacity,
                    m_ODUCalcType = m_ODUCalcType
                };

                // bPI decides both the cache and the flag passed down to the database query, so TC
                // and PI results stay apart.
                if (bPI)
                {
                    //PI时不考虑IDU的顶置，内置，外置

                    if (dicCoeff_a_C_PI.Keys.Contains(key))
                    {
                        retValue = dicCoeff_a_C_PI[key];
                    }
                    else
                    {
                        retValue = GetDiffCalcValue(new List<double> { CurCapacityPercent, Odoor_DBT, InWBT }, new List<double> { douCapacity, m_ODUCalcType }, CoefficientType.GetCoeff_a_C, bPI);
                        dicCoeff_a_C_PI[key] = retValue;
                    }
                }
                else
                {
                    if (dicCoeff_a_C_TC.Keys.Contains(key))
                    {
                        retValue = dicCoeff_a_C_TC[key];
                    }
                    else
                    {
                        retValue = GetDiffCalcValue(new List<double> { CurCapacityPercent, Odoor_DBT, InWBT }, new List<double> { douCapacity, m_ODUCalcType }, CoefficientType.GetCoeff_a_C, bPI);
                        dicCoeff_a_C_TC[key] = retValue;
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Heating a coefficient or its PI variant. It interpolates on distribution rate, outdoor
        /// wet-bulb and indoor dry-bulb, and capacity and calc type pass through as in the cooling
        /// version.
        /// </summary>
        public static double GetCoeff_a_or_PI_H(dgnCondition_H Condition_H, double CurCapacityPercent, double douCapacity, int m_ODUCalcType, bool bPI = false)
        {
            double retValue = 1;

            try
            {
                double Odoor_DBT = Condition_H.Outdoor_DB.CalcValue;
                double Odoor_WBT = Condition_H.Outdoor_WB.CalcValue;
                double InDBT = Condition_H.Indoor_DB.CalcValue;

                Coeff_a_H key = new Coeff_a_H()
                {
                    CurCapacityPercent = CurCapacityPercent,
                    Odoor_WBT = Odoor_WBT,
                    InDBT = InDBT,
                    ODUCapa = douCapacity,
                    m_ODUCalcType = m_ODUCalcType
                };

                if (bPI)
                {
                    //PI时不考虑IDU的顶置，内置，外置

                    if (dicCoeff_a_H_PI.Keys.Contains(key))
                    {
                        retValue = dicCoeff_a_H_PI[key];
                    }
                    else
                    {
                        // The interpolation order is percent, outdoor wet-bulb, indoor dry-bulb,
                        // matching DistributionRate_H_ODU_xml, Odoor_WBT_H_ODU_xml and
                        // InDBT_H_ODU_xml in GetDiffCalcValue.
                        retValue = GetDiffCalcValue(new List<double> { CurCapacityPercent, Odoor_WBT, InDBT }, new List<double> { douCapacity, m_ODUCalcType }, CoefficientType.GetCoeff_a_H, bPI);
                        dicCoeff_a_H_PI[key] = retValue;
                    }
                }
                else
                {
                    if (dicCoeff_a_H_TC.Keys.Contains(key))
                    {
                        retValue = dicCoeff_a_H_TC[key];
                    }
                    else
                    {
                        retValue = GetDiffCalcValue(new List<double> { CurCapacityPercent, Odoor_WBT, InDBT }, new List<double> { douCapacity, m_ODUCalcType }, CoefficientType.GetCoeff_a_H, bPI);
                        dicCoeff_a_H_TC[key] = retValue;
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// The cache is chosen by bPI, and bPI is also passed to GetDiffCalcValue.
        /// </summary>
        public static double GetCoeff_d_or_PI_C(dgnCondition_C Condition_C, dgnCondition_W Condition_W, double CurCapacityPercent, bool bPI = false)
        {
            // Water-system cooling coefficient, interpolated in four dimensions: capacity percent,
            // outdoor dry-bulb, indoor wet-bulb and water flow. A first query can therefore touch
            // up to sixteen grid corners.
            double retValue = 1;

            try
            {
                double Odoor_DBT = Condition_C.Outdoor_DB.CalcValue;
                double InWBT = Condition_C.Indoor_WB.CalcValue;
                // Water flow comes from the separate water condition, so both condition objects
                // must be supplied.
                double WaterFlow = Condition_W.WaterFlow.CalcValue;

                Coeff_d_C key = new Coeff_d_C()
                {
                    CurCapacityPercent = CurCapacityPercent,
                    Odoor_DBT = Odoor_DBT,
                    InWBT = InWBT,
                    WaterFlow = WaterFlow
                };

                if (bPI)
                {
                    if (dicCoeff_d_C_PI.Keys.Contains(key))
                    {
                        retValue = dicCoeff_d_C_PI[key];
                    }
                    else
                    {
                        retValue = GetDiffCalcValue(new List<double> { CurCapacityPercent, Odoor_DBT, InWBT, WaterFlow }, null, CoefficientType.GetCoeff_d_C, bPI);
                        dicCoeff_d_C_PI[key] = retValue;
                    }
                }
                else
                {
                    if (dicCoeff_d_C_TC.Keys.Contains(key))
                    {
                        retValue = dicCoeff_d_C_TC[key];
                    }
                    else
                    {
                        // bPI is false on this branch, so leaving it out passes the same default
                        // value.
                        retValue = GetDiffCalcValue(new List<double> { CurCapacityPercent, Odoor_DBT, InWBT, WaterFlow }, null, CoefficientType.GetCoeff_d_C);
                        dicCoeff_d_C_TC[key] = retValue;
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Water-system heating coefficient with the same four-dimensional scheme. The third axis
        /// is indoor dry-bulb, read from InDBT_W_H_Dt.
        /// </summary>
        public static double GetCoeff_d_or_PI_H(dgnCondition_H Condition_H, dgnCondition_W Condition_W, double CurCapacityPercent, bool bPI = false)
        {
            double retValue = 1;

            try
            {
                double Odoor_DBT = Condition_H.Outdoor_DB.CalcValue;
                double InDBT = Condition_H.Indoor_DB.CalcValue;
                double WaterFlow = Condition_W.WaterFlow.CalcValue;

                // The Odoor_WBT field of this key holds the outdoor dry-bulb value, as do the
                // corner keys in GetDiffCalcValue, which fill it from the Odorr_Water_xml axis.
                Coeff_d_H key = new Coeff_d_H()
                {
                    CurCapacityPercent = CurCapacityPercent,
                    Odoor_WBT = Odoor_DBT,
                    InDBT = InDBT,
                    WaterFlow = WaterFlow
                };

                if (bPI)
                {
                    if (dicCoeff_d_H_PI.Keys.Contains(key))
                    {
                        retValue = dicCoeff_d_H_PI[key];
                    }
                    else
                    {
                        retValue = GetDiffCalcValue(new List<double> { CurCapacityPercent, Odoor_DBT, InDBT, WaterFlow }, null, CoefficientType.GetCoeff_d_H, bPI);
                        dicCoeff_d_H_PI[key] = retValue;
                    }
                }
                else
                {
                    if (dicCoeff_d_H_TC.Keys.Contains(key))
                    {
                        retValue = dicCoeff_d_H_TC[key];
                    }
                    else
                    {
                        // bPI is false here, so omitting it is the same as passing it.
                        retValue = GetDiffCalcValue(new List<double> { CurCapacityPercent, Odoor_DBT, InDBT, WaterFlow }, null, CoefficientType.GetCoeff_d_H);
                        dicCoeff_d_H_TC[key] = retValue;
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Umatch cooling coefficient. aType chooses which outdoor and indoor axes are used.
        /// IndoorType and CapSwitch are not interpolated; they only go into the keys and the
        /// database query.
        /// </summary>
        public static double GetCoeff_u_a_or_PI_C(int aType, int IndoorType, int CapSwitch, dgnCondition_C Condition_C, bool bPI = false)
        {
            double retValue = 1;

            try
            {
                double Odoor_DBT = Condition_C.Outdoor_DB.CalcValue;
                double InDBT = Condition_C.Indoor_DB.CalcValue;
                double InWBT = Condition_C.Indoor_WB.CalcValue;

                Coeff_u_a_C key = new Coeff_u_a_C()
                {
                    Odoor_DBT = Odoor_DBT,
                    InDBT = InDBT,
                    InWBT = InWBT,
                    coeType = aType,
                    IndoorType = IndoorType,
                    CapSwitch = CapSwitch
                };

                if (bPI)
                {
                    if (dicCoeff_u_a_C_PI.Keys.Contains(key))
                    {
                        retValue = dicCoeff_u_a_C_PI[key];
                    }
                    else
                    {
                        // The second list carries aType, IndoorType and CapSwitch in that order,
                        // and GetDiffCalcValue reads them back by index 0, 1 and 2.
                        retValue = GetDiffCalcValue(new List<double> { Odoor_DBT, InDBT, InWBT }, new List<double> { aType, IndoorType, CapSwitch }, CoefficientType.GetCoeff_u_a_C, bPI);
                        dicCoeff_u_a_C_PI[key] = retValue;
                    }
                }
                else
                {
                    if (dicCoeff_u_a_C_TC.Keys.Contains(key))
                    {
                        retValue = dicCoeff_u_a_C_TC[key];
                    }
                    else
                    {
                        retValue = GetDiffCalcValue(new List<double> { Odoor_DBT, InDBT, InWBT }, new List<double> { aType, IndoorType, CapSwitch }, CoefficientType.GetCoeff_u_a_C, bPI);
                        dicCoeff_u_a_C_TC[key] = retValue;
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Umatch heating coefficient on outdoor wet-bulb and indoor dry-bulb. aType 8 selects the
        /// H2 outdoor axis and every other code selects H1.
        /// </summary>
        public static double GetCoeff_u_a_or_PI_H(int aType, int IndoorType, dgnCondition_H Condition_H, bool bPI = false)
        {
            double retValue = 1;

            try
            {
                double Odoor_DBT = Condition_H.Outdoor_DB.CalcValue;
                double Odoor_WBT = Condition_H.Outdoor_WB.CalcValue;
                double InDBT = Condition_H.Indoor_DB.CalcValue;

                Coeff_u_a_H key = new Coeff_u_a_H()
                {
                    Odoor_WBT = Odoor_WBT,
                    InDBT = InDBT,
                    coeType = aType,
                    IndoorType = IndoorType
                };

                if (bPI)
                {
                    if (dicCoeff_u_a_H_PI.Keys.Contains(key))
                    {
                        retValue = dicCoeff_u_a_H_PI[key];
                    }
                    else
                    {
                        // The two-dimensional lookup needs at most four corner values.
                        retValue = GetDiffCalcValue(new List<double> { Odoor_WBT, InDBT }, new List<double> { aType, IndoorType }, CoefficientType.GetCoeff_u_a_H, bPI);
                        dicCoeff_u_a_H_PI[key] = retValue;
                    }
                }
                else
                {
                    if (dicCoeff_u_a_H_TC.Keys.Contains(key))
                    {
                        retValue = dicCoeff_u_a_H_TC[key];
                    }
                    else
                    {
                        retValue = GetDiffCalcValue(new List<double> { Odoor_WBT, InDBT }, new List<double> { aType, IndoorType }, CoefficientType.GetCoeff_u_a_H, bPI);
                        dicCoeff_u_a_H_TC[key] = retValue;
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Umatch piping correction on fall height and pipe length. Example with fall heights 10
        /// and 20, pipe lengths 20 and 30, and corner values 1.0, 0.9, 0.8, 0.7: the query (15, 25)
        /// gives 0.95 and 0.75 along pipe length, then 0.85 along fall height.
        /// </summary>
        public static double GetIDUCoeff_u_b(int bType, int ODUCapaSwitch, double pipeLength, double fallHeight)
        {
            double retValue = 1;
            try
            {
                Coeff_u_b item_FindCoetitial = new Coeff_u_b()
                {
                    FallHeight = fallHeight,
                    PipeLength = pipeLength,
                    coeType = bType,
                    ODUCapaSwitch = ODUCapaSwitch
                };
                if (dicCoeff_u_b.Keys.Contains(item_FindCoetitial))
                {
                    retValue = dicCoeff_u_b[item_FindCoetitial];
                }
                else
                {
                    // Fall height comes first and pipe length second, to match
                    // UmatchFallHeight_xml and UmatchPipeLength_xml in GetDiffCalcValue.
                    retValue = GetDiffCalcValue(new List<double> { fallHeight, pipeLength }, new List<double> { bType, ODUCapaSwitch }, CoefficientType.GetCoeff_u_b);

                    dicCoeff_u_b[item_FindCoetitial] = retValue;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Rooftop cooling coefficient from outdoor dry-bulb, indoor dry-bulb and indoor wet-bulb.
        /// coeType is passed to the database and the key, but the same axes serve every code.
        /// </summary>
        public static double GetCoeff_rt_a_C_OR_PI(int coeType, dgnCondition_C Condition_C, bool bPI = false)
        {
            double retValue = 1;

            try
            {
                double Odoor_DBT = Condition_C.Outdoor_DB.CalcValue;
                double InDBT = Condition_C.Indoor_DB.CalcValue;
                double InWBT = Condition_C.Indoor_WB.CalcValue;

                Coeff_rt_a_C key = new Coeff_rt_a_C()
                {
                    Odoor_DBT = Odoor_DBT,
                    InDBT = InDBT,
                    InWBT = InWBT,
                    coeType = coeType
                };

                if (bPI)
                {
                    if (dicCoeff_rt_a_C_PI.Keys.Contains(key))
                    {
                        retValue = dicCoeff_rt_a_C_PI[key];
                    }
                    else
                    {
                        retValue = GetDiffCalcValue(new List<double> { Odoor_DBT, InDBT, InWBT }, new List<double> { coeType }, CoefficientType.GetCoeff_RT_a_C, bPI);
                        dicCoeff_rt_a_C_PI[key] = retValue;
                    }
                }
                else
                {
                    if (dicCoeff_rt_a_C_TC.Keys.Contains(key))
                    {
                        retValue = dicCoeff_rt_a_C_TC[key];
                    }
                    else
                    {
                        retValue = GetDiffCalcValue(new List<double> { Odoor_DBT, InDBT, InWBT }, new List<double> { coeType }, CoefficientType.GetCoeff_RT_a_C, bPI);
                        dicCoeff_rt_a_C_TC[key] = retValue;
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Rooftop heating coefficient from outdoor wet-bulb and indoor dry-bulb. It uses the
        /// RooftopOutdoor_H_WB and RooftopIndoor_H_DB axes for every coeType.
        /// </summary>
        public static double GetCoeff_rt_a_H_OR_PI(int coeType, dgnCondition_H Condition_H, bool bPI = false)
        {
            double retValue = 1;

            try
            {
                double Odoor_DBT = Condition_H.Outdoor_DB.CalcValue;
                double Odoor_WBT = Condition_H.Outdoor_WB.CalcValue;
                double InDBT = Condition_H.Indoor_DB.CalcValue;

                Coeff_rt_a_H key = new Coeff_rt_a_H()
                {
                    Odoor_WBT = Odoor_WBT,
                    InDBT = InDBT,
                    coeType = coeType
                };

                if (bPI)
                {
                    if (dicCoeff_rt_a_H_PI.Keys.Contains(key))
                    {
                        retValue = dicCoeff_rt_a_H_PI[key];
                    }
                    else
                    {
                        retValue = GetDiffCalcValue(new List<double> { Odoor_WBT, InDBT }, new List<double> { coeType }, CoefficientType.GetCoeff_RT_a_H, bPI);
                        dicCoeff_rt_a_H_PI[key] = retValue;
                    }
                }
                else
                {
                    if (dicCoeff_rt_a_H_TC.Keys.Contains(key))
                    {
                        retValue = dicCoeff_rt_a_H_TC[key];
                    }
                    else
                    {
                        retValue = GetDiffCalcValue(new List<double> { Odoor_WBT, InDBT }, new List<double> { coeType }, CoefficientType.GetCoeff_RT_a_H, bPI);
                        dicCoeff_rt_a_H_TC[key] = retValue;
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }
        #region 私有方法
        /// <summary>
        /// Returns the text of Root/Node/NodeC. It gives null when Root or Node is missing. When
        /// Node exists but NodeC does not, reading Value throws, and in Init that lands in the
        /// shared catch.
        /// </summary>
        private static string GetXML(string Node, string NodeC)
        {
            var root = _CoefficientDoc.Element("Root");
            string retXml = null;
            if (root != null && root.Element(Node) != null)
            {
                retXml = root.Element(Node).Element(NodeC).Value;
            }
            return retXml;
        }

        /// <summary>
        /// Builds a one-column table named Value from the strings. An entry that fails to convert
        /// is logged as a warning but still adds a row with no value, so the row count always
        /// equals the array length.
        /// </summary>
        private static DataTable ArrayConvertToDatatable(string[] Array)
        {
            double doubleValue = -1;
            DataTable dt = new DataTable();
            dt.Columns.Add("Value", typeof(double));
            for (int i = 0; i < Array.Length; i++)
            {
                DataRow dr = dt.NewRow();

                if (Array[i].ToString().ToDoubleForDB(out doubleValue))
                {
                    dr["Value"] = doubleValue;
                }
                else
                {
                    VRFHelper.Logger.Log(LogType.Warn, "ArrayConvertToDatatable(): 数值转换失败");
                }
                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// Snaps a value to one of its two bracketing axis values instead of interpolating. Type 1
        /// breaks ties to the left. Type 2 breaks ties to the right, or, when bIsFrosting is set,
        /// to whichever side has the larger magnitude. Any other type returns the value unchanged.
        /// </summary>
        private static double GetValue(double[] Values, double value, int type, bool bIsFrosting = false)
        {

            // Infinite inputs are replaced by the largest or smallest finite double, so the bound
            // comparisons in GetLeftValue and GetRightValue pick the edge grid value.
            if (value == double.PositiveInfinity)
            {
                value = double.MaxValue;
            }
            else if (value == double.NegativeInfinity)
            {
                value = double.MinValue;
            }

            string valueOriginal = value.ToDouble(4).ToStringForDB();
            try
            {
                double leftValue = GetLeftValue(Values, value);
                double rightValue = GetRightValue(Values, value);

                double rightSubValue = Math.Abs(rightValue - value).ToDouble(4);
                double leftSubValue = Math.Abs(leftValue - value).ToDouble(4);
                // Example with axis {0, 10, 20}: 15 is 5 from both 10 and 20, so type 1 returns
                // 10; 13 is nearer 10 and returns 10; 17 returns 20.
                if (type == 1)
                {
                    if (rightSubValue == leftSubValue)
                    { //取左值
                        value = leftValue;
                    }
                    else if (rightSubValue < leftSubValue)
                    { //取右值
                        value = rightValue;
                    }
                    else
                    { //取左值
                        value = leftValue;
                    }
                }
                else if (type == 2)
                {
                    // With the same axis, the tie at 15 gives 20 for type 2 when not frosting.
                    if (rightSubValue == leftSubValue)
                    {
                        if (bIsFrosting)
                        {
                            // Frosting tie example: -5 between -10 and 0 returns -10, because its
                            // absolute value is larger.
                            value = (Math.Abs(rightValue) > Math.Abs(leftValue)) ? rightValue : leftValue;
                        }
                        else
                        {
                            value = rightValue;
                        }
                    }
                    else if (rightSubValue < leftSubValue)
                    { //取右值
                        value = rightValue;
                    }
                    else
                    { //取左值
                        value = leftValue;
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return value;
        }

        /// <summary>
        /// Returns the largest axis value that does not exceed Value, clamped to the axis ends. A
        /// null or empty axis throws inside the try and yields NaN after logging.
        /// </summary>
        private static double GetLeftValue(double[] Values, double Value)
        {
            double value = double.NaN;
            try
            {
                // The upper bound is checked first. A value equal to the last entry returns that
                // entry here, and the Last search is then needed only for strictly interior
                // values.
                if (Value >= Values[Values.Length - 1])
                {
                    value = Values[Values.Length - 1];
                }
                else if (Value <= Values[0])
                {
                    value = Values[0];
                }
                else
                {
                    // Relies on ascending order. Example with {10, 20, 30}: 25 gives 20, 20 gives
                    // 20, 35 gives 30 from the bound check, and 5 gives 10.
                    value = Values.Last(item => item <= Value);
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error,ex);
            }

            return value;
        }

        /// <summary>
        /// Mirror of GetLeftValue that returns the smallest axis value not below Value. Example
        /// with {10, 20, 30}: 25 gives 30, and an exact grid value such as 20 gives 20 on both
        /// sides.
        /// </summary>
        private static double GetRightValue(double[] Values, double Value)
        {
            double value = double.NaN;
            try
            {
                if (Value >= Values[Values.Length - 1])
                {
                    value = Values[Values.Length - 1];
                }
                else if (Value <= Values[0])
                {
                    value = Values[0];
                }
                else
                {
                    // First over an ascending array finds the upper neighbour. A NaN input fails
                    // every comparison, so First throws, which is logged, and NaN is returned.
                    value = Values.First(item => item >= Value);
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return value;
        }

        /// <summary>
        /// Looks up the 1-based SeriesType position for an SH series flag. The map is rebuilt from
        /// the document when the flag is not found, and the result falls back to series 1 when the
        /// flag is still absent or when anything throws.
        /// </summary>
        private static int GetSeriesIDForCoeff_n(string SerialFlag)
        {
            try
            {
                if (mdicDUSCapacity_SH_xml.Keys.Contains(SerialFlag))
                {
                    return mdicDUSCapacity_SH_xml[SerialFlag];
                }
                else
                {
                    // Checked again inside the lock so that a thread which waited while another
                    // thread rebuilt the map returns without reparsing.
                    lock (locker_SH_xml)
                    {
                        if (mdicDUSCapacity_SH_xml.Keys.Contains(SerialFlag))
                        {
                            return mdicDUSCapacity_SH_xml[SerialFlag];
                        }
                        else
                        {
                            // The map is rebuilt from scratch, not extended, so it always reflects
                            // exactly the flags in the document.
                            mdicDUSCapacity_SH_xml = new Dictionary<string, int>();//清除之间的系列

                            var SHEle = _CoefficientDoc.Element("Root").Element("SHIDUSeries");//结果结构不一样，特殊一点				

                            // Example: if the first SeriesType lists flags A and B and the second
                            // lists C, the map becomes A→1, B→1, C→2.
                            var SeriesType = SHEle.Elements("SeriesType").ToList();
                            for (int i = 0; i < SeriesType.Count; i++)
                            {
                                var SeriesFlags = SeriesType[i].Elements("SeriesFlag").ToList();
                                for (int j = 0; j < SeriesFlags.Count; j++)
                                {
                                    string strSeriesFlag = SeriesFlags[j].Value.ToString();
                                    // If a flag appears under more than one SeriesType, the first
                                    // position wins and later duplicates are skipped without an
                                    // error.
                                    if (!mdicDUSCapacity_SH_xml.Keys.Contains(strSeriesFlag))
                                    {
                                        mdicDUSCapacity_SH_xml.Add(strSeriesFlag, i + 1);
                                    }
                                }
                            }
                        }
                    }
                    if (mdicDUSCapacity_SH_xml.Keys.Contains(SerialFlag))
                    {
                        return mdicDUSCapacity_SH_xml[SerialFlag];
                    }
                    else
                    {
                        VRFHelper.Logger.Log(LogType.Info, string.Format("GetSeriesIDForCoeff_n(): 修正系数n找不到对应系列{0}，取系列一", SerialFlag));
                        // Reached when the flag is absent even after the rebuild; the miss is
                        // logged at Info level and series 1 is used.
                        return 1;//默认返回系列1                    
                    }
                }

            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                VRFHelper.Logger.Log(LogType.Error, SerialFlag);
                return 1;//默认返回系列一
            }
        }

        /// <summary>
        /// Returns the two bracketing axis values [left, right] for one input, and it feeds each
        /// dimension of GetDiffCalcValue. Example with axis {10, 20, 30} and input 25: [20, 30].
        /// </summary>
        private static double[] GetLeftRightValue(double[] Values, double value)
        {
            if (value == double.PositiveInfinity)
            {
                value = double.MaxValue;
            }
            else if (value == double.NegativeInfinity)
            {
                value = double.MinValue;
            }

            // A null axis collapses the dimension to [value, value]. The database is then queried
            // with the raw input, and interpolation along this axis returns that corner's value
            // unchanged.
            if (Values == null)
            {
                return new double[2] { value, value };
            }
            // If a bound lookup throws despite the inner catches, the unset slot keeps its default
            // 0.
            double[] retValue = new double[2];
            try
            {
                retValue[0] = GetLeftValue(Values, value);
                retValue[1] = GetRightValue(Values, value);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Fills the list with every left/right combination of up to six bracketed parameters, in
        /// binary order with the last parameter varying fastest. For n parameters, entry i takes
        /// side (i &gt;&gt; (n-1-j)) &amp; 1 of parameter j.
        /// </summary>
        private static void GetDoubleParaList(List<double[]> doubleParaList, params double[][] para)
        {
            // Cleared first, so the list holds only this call's corners.
            doubleParaList.Clear();
            switch (para.Length)
            {
                // One parameter gives two corners: left, then right.
                case 1:
                    doubleParaList.Add(new double[] { para[0][0] });
                    doubleParaList.Add(new double[] { para[0][1] });
                    break;
                // Entries 0 and 1, and entries 2 and 3, differ only in the second parameter.
                // GetInterpolationCalculation depends on this pairing when it folds adjacent
                // entries along the last parameter.
                case 2:
                    doubleParaList.Add(new double[] { para[0][0], para[1][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1] });
                    break;
                // Eight corners. Example with brackets [10,20], [20,30], [1,2]: (10,20,1),
                // (10,20,2), (10,30,1), …, (20,30,2).
                case 3:
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1] });
                    break;
                // Sixteen corners, used by the four-dimensional water coefficients d_C and d_H.
                case 4:
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][1] });
                    break;
                case 5:
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][0], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][0], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][1], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][1], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][0], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][0], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][1], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][1], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][0], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][0], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][1], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][1], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][0], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][0], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][1], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][1], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][0], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][0], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][1], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][1], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][0], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][0], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][1], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][1], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][0], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][0], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][1], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][1], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][0], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][0], para[4][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][1], para[4][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][1], para[4][1] });
                    break;
                // Sixty-four corners, following the same binary pattern.
                case 6:
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][0], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][0], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][0], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][0], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][1], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][1], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][1], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][0], para[3][1], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][0], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][0], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][0], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][0], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][1], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][1], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][1], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][0], para[2][1], para[3][1], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][0], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][0], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][0], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][0], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][1], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][1], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][1], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][0], para[3][1], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][0], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][0], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][0], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][0], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][1], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][1], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][1], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][0], para[1][1], para[2][1], para[3][1], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][0], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][0], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][0], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][0], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][1], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][1], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][1], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][0], para[3][1], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][0], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][0], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][0], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][0], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][1], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][1], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][1], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][0], para[2][1], para[3][1], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][0], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][0], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][0], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][0], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][1], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][1], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][1], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][0], para[3][1], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][0], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][0], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][0], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][0], para[4][1], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][1], para[4][0], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][1], para[4][0], para[5][1] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][1], para[4][1], para[5][0] });
                    doubleParaList.Add(new double[] { para[0][1], para[1][1], para[2][1], para[3][1], para[4][1], para[5][1] });
                    break;
                // Zero or more than six parameters leave the list empty, and GetDiffCalcValue then
                // skips interpolation and returns 1.
                default: break;
            }
        }

        /// <summary>
        /// Linear interpolation of the value at px between (p1, v1) and (p2, v2). When p1 equals
        /// p2, it returns v1.
        /// </summary>
        private static double GetInterpolationCalculation(double px, double p1, double v1, double p2, double v2)
        {
            //px 实际的参数值
            //p1 参考值左值
            //p2 参考值右值

            //v1 参考p1 所对应的实装值
            //v2 参考p2 所对应的实装值
            double retValue = 1;
            // Equal endpoints occur when an input is clamped at an axis end, lies exactly on a
            // grid value, or comes from a null axis; returning v1 here avoids dividing by zero.
            if (p1 == p2)
            {
                return v1;
            }

            // Example: px 25 between (20, 0.9) and (30, 1.0) gives (5 × 0.1) / 10 + 0.9 = 0.95.
            // Because the inputs are clamped, px never lies outside [p1, p2] when the two differ.
            retValue = ((px - p1) * (v2 - v1)) / (p2 - p1) + v1;
            return retValue;
        }


        /// <summary>
        /// Folds 2^n corner values into one value, one parameter per pass, starting from the last.
        /// Each pass interpolates every adjacent pair (2i, 2i+1) along that parameter and halves
        /// both lists, then it recurses with that parameter removed. All three lists are modified
        /// in place.
        /// </summary>
        private static double GetInterpolationCalculation(List<double[]> paraList, List<double> coeffList, List<double> para)
        {
            double retValue = 1;

            // If every adjacent pair already holds equal values, interpolating along the last
            // parameter would change nothing, so the pass only drops one entry of each pair.
            bool SameFlag = Enumerable.Range(0, coeffList.Count / 2).All(i => coeffList[2 * i] == coeffList[2 * i + 1]);
            if (SameFlag)
            {//先将数值是一样的去掉
                // Removing at an index that rises while the list shrinks deletes the entries
                // originally at 0, 2, 4, …, and keeps one copy of each equal pair. For example,
                // [a, a, b, b] becomes [a, b].
                for (int indexDelete = 0; indexDelete < Math.Pow(2, para.Count - 1); indexDelete++)
                {
                    paraList.RemoveAt(indexDelete);
                    coeffList.RemoveAt(indexDelete);
                }
            }
            else
            {
                // In each step, the pair currently at positions i and i+1 is the next original
                // pair. The interpolated value is written into i+1 and position i is then removed,
                // so position i holds the result. For example, [v0, v1, v2, v3] becomes [r01,
                // r23].
                for (int i = 0; i < Math.Pow(2, para.Count - 1); i++)
                {
                    // The remaining corner at paraList[i+1] keeps the right-hand last coordinate,
                    // but later passes read only the earlier coordinates, which are the same for
                    // both corners of the pair.
                    coeffList[i + 1] = GetInterpolationCalculation(para[para.Count - 1], paraList[i][para.Count - 1], coeffList[i], paraList[i + 1][para.Count - 1], coeffList[i + 1]);
                    paraList.RemoveAt(i);
                    coeffList.RemoveAt(i);
                }
            }

            // With three parameters the passes go 8 → 4 → 2 → 1 values, interpolating along the
            // third, then the second, then the first parameter.
            if (para.Count > 1)
            {
                para.RemoveAt(para.Count - 1);
                retValue = GetInterpolationCalculation(paraList, coeffList, para);
            }
            else
            {
                retValue = coeffList[0];
            }

            return retValue;
        }

        /// <summary>
        /// Works out one coefficient at the caller's inputs. It brackets each input of para on the
        /// axis for cType, reads every corner's value from the matching cache or from the database,
        /// then interpolates. para2 carries codes that pick axes and go into keys but are never
        /// interpolated. bPI chooses between TC and PI caches and is passed to the query.
        /// </summary>
        private static double GetDiffCalcValue(List<double> para, List<double> para2, CoefficientType cType, bool bPI = false)
        {
            double retValue = 1;

            List<double[]> doubleParaList = new List<double[]>();
            List<double> coeffList = new List<double>();

            double[] InDBT;
            double[] InWBT;
            double[] Odoor_DBT;
            double[] RelativeHumidity;
            double[] DistributionRate;
            double[] InDBT_Sh;
            double[] Odoor_DBT_Sh;
            double[] RelativeHumidity_Sh;
            double[] WaterFlow;
            double[] FallHeight;
            double[] PipeLength;
            double[] Capacity;
            double[] Altitude_xml;
            double[] Coeff_u_a_Para;

            // Each case must list its parameters in the same order as the corner arrays, because
            // corners are matched to para by position during interpolation.
            switch (cType)
            {
                case CoefficientType.GetCoeff_m_C:
                    // The three m_C axes are bracketed independently. For example, indoor 26 on an
                    // axis holding 24 and 27 yields [24, 27].
                    InDBT = GetLeftRightValue(InDBT_C_IDU_xml, para[0]);
                    Odoor_DBT = GetLeftRightValue(Odoor_DBT_C_IDU_xml, para[1]);
                    RelativeHumidity = GetLeftRightValue(RelativeHumidity_xml, para[2]);

                    GetDoubleParaList(doubleParaList, InDBT, Odoor_DBT, RelativeHumidity);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_m item_FindCoetitial = new Coeff_m()
                        {
                            InDBT_HValue = item[0],
                            OutDBT_HValue = item[1],
                            RelativeHumidityValue_H = item[2]
                        };

                        // The empty branch is a hit; only a missing corner is read from the
                        // database, and it is cached so later queries near the same grid point
                        // need no database access.
                        if (dicCoeff_m_C.Keys.Contains(item_FindCoetitial))
                        {
                        }
                        else
                        {
                            retValue = _DBCoefficientHelper.GetCoeff_m_C(item_FindCoetitial.RelativeHumidityValue_H, item_FindCoetitial.OutDBT_HValue, item_FindCoetitial.InDBT_HValue);
                            dicCoeff_m_C[item_FindCoetitial] = retValue;
                        }

                        // Values are appended in the same order as doubleParaList, which the
                        // pairwise fold depends on.
                        coeffList.Add(dicCoeff_m_C[item_FindCoetitial]);
                    }
                    break;
                case CoefficientType.GetCoeff_m_H:
                    // Heating uses its own indoor and outdoor axes but shares the humidity axis
                    // with cooling.
                    InDBT = GetLeftRightValue(InDBT_H_IDU_xml, para[0]);
                    Odoor_DBT = GetLeftRightValue(Odoor_DBT_H_IDU_xml, para[1]);
                    RelativeHumidity = GetLeftRightValue(RelativeHumidity_xml, para[2]);

                    GetDoubleParaList(doubleParaList, InDBT, Odoor_DBT, RelativeHumidity);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_m item_FindCoetitial = new Coeff_m()
                        {
                            InDBT_HValue = item[0],
                            OutDBT_HValue = item[1],
                            RelativeHumidityValue_H = item[2]
                        };

                        if (dicCoeff_m_H.Keys.Contains(item_FindCoetitial))
                        {
                        }
                        else
                        {
                            retValue = _DBCoefficientHelper.GetCoeff_m_H(item_FindCoetitial.RelativeHumidityValue_H, item_FindCoetitial.OutDBT_HValue, item_FindCoetitial.InDBT_HValue);
                            dicCoeff_m_H[item_FindCoetitial] = retValue;
                        }

                        coeffList.Add(dicCoeff_m_H[item_FindCoetitial]);
                    }
                    break;
                case CoefficientType.GetCoeff_a_C:
                    // Capacity (para2[0]) and calc type (para2[1]) are copied unchanged into every
                    // corner key and query, so a1ll eight corners differ only in the three
                    // interpolated values.
                    DistributionRate = GetLeftRightValue(DistributionRate_C_xml, para[0]);
                    Odoor_DBT = GetLeftRightValue(Odoor_DBT_C_Dt, para[1]);
                    InDBT = GetLeftRightValue(InWBT_C_Dt, para[2]);

                    GetDoubleParaList(doubleParaList, DistributionRate, Odoor_DBT, InDBT);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_a_C item_FindCoetitial = new Coeff_a_C()
                        {
                            CurCapacityPercent = item[0],
                            Odoor_DBT = item[1],
                            InDBT = item[2],
                            ODUCapa = para2[0],
                            m_ODUCalcType = (int)para2[1]
                        };

                        if (bPI)
                        {
                            if (dicCoeff_a_C_PI.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                // Grid values are passed to the database helper as text produced
                                // by ToStringForDB, and bPI selects the PI or TC query.
                                retValue = _DBCoefficientHelper.GetCoeff_a_C(item_FindCoetitial.CurCapacityPercent.ToStringForDB(), item_FindCoetitial.Odoor_DBT.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), item_FindCoetitial.ODUCapa.ToStringForDB(), item_FindCoetitial.m_ODUCalcType, bPI);
                                dicCoeff_a_C_PI[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_a_C_PI[item_FindCoetitial]);
                        }
                        else
                        {
                            if (dicCoeff_a_C_TC.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_a_C(item_FindCoetitial.CurCapacityPercent.ToStringForDB(), item_FindCoetitial.Odoor_DBT.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), item_FindCoetitial.ODUCapa.ToStringForDB(), item_FindCoetitial.m_ODUCalcType, bPI);
                                dicCoeff_a_C_TC[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_a_C_TC[item_FindCoetitial]);
                        }

                    }
                    break;
                case CoefficientType.GetCoeff_a_H:
                    DistributionRate = GetLeftRightValue(DistributionRate_H_ODU_xml, para[0]);
                    // The second a_H axis is the heating outdoor wet-bulb grid, matching the
                    // Odoor_WBT key field and the outdoor wet-bulb input passed by
                    // GetCoeff_a_or_PI_H.
                    Odoor_DBT = GetLeftRightValue(Odoor_WBT_H_ODU_xml, para[1]);
                    InDBT = GetLeftRightValue(InDBT_H_ODU_xml, para[2]);

                    GetDoubleParaList(doubleParaList, DistributionRate, Odoor_DBT, InDBT);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_a_H item_FindCoetitial = new Coeff_a_H()
                        {
                            CurCapacityPercent = item[0],
                            Odoor_WBT = item[1],
                            InDBT = item[2],
                            ODUCapa = para2[0],
                            m_ODUCalcType = (int)para2[1]
                        };

                        if (bPI)
                        {
                            if (dicCoeff_a_H_PI.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_a_H(item_FindCoetitial.CurCapacityPercent.ToStringForDB(), item_FindCoetitial.Odoor_WBT.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), item_FindCoetitial.ODUCapa.ToStringForDB(), item_FindCoetitial.m_ODUCalcType, bPI);
                                dicCoeff_a_H_PI[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_a_H_PI[item_FindCoetitial]);
                        }
                        else
                        {
                            if (dicCoeff_a_H_TC.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_a_H(item_FindCoetitial.CurCapacityPercent.ToStringForDB(), item_FindCoetitial.Odoor_WBT.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), item_FindCoetitial.ODUCapa.ToStringForDB(), item_FindCoetitial.m_ODUCalcType, bPI);
                                dicCoeff_a_H_TC[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_a_H_TC[item_FindCoetitial]);
                        }
                    }
                    break;
                case CoefficientType.GetCoeff_b_C:

                    // Series code 0, 1 or 2 selects the Drop0, Drop1 or Drop2 axes. Any other code
                    // builds no corners, so the result is 1.
                    switch ((int)para2[0])
                    {
                        case 0:
                            FallHeight = GetLeftRightValue(FallHeight_xml_Normal, para[0]);
                            PipeLength = GetLeftRightValue(PipeLength_xml_Normal, para[1]);
                            Capacity = GetLeftRightValue(Capacity_xml_Normal, para[2]);

                            GetDoubleParaList(doubleParaList, FallHeight, PipeLength, Capacity);

                            break;
                        case 1:
                            FallHeight = GetLeftRightValue(FallHeight_xml_Mini, para[0]);
                            PipeLength = GetLeftRightValue(PipeLength_xml_Mini, para[1]);
                            Capacity = GetLeftRightValue(Capacity_xml_Mini, para[2]);

                            GetDoubleParaList(doubleParaList, FallHeight, PipeLength, Capacity);

                            break;
                        case 2:
                            FallHeight = GetLeftRightValue(FallHeight_xml_Slim, para[0]);
                            PipeLength = GetLeftRightValue(PipeLength_xml_Slim, para[1]);
                            Capacity = GetLeftRightValue(Capacity_xml_Slim, para[2]);

                            GetDoubleParaList(doubleParaList, FallHeight, PipeLength, Capacity);

                            break;
                    }

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_b item_FindCoetitial = new Coeff_b()
                        {
                            m_ODUCalcType = (int)para2[0],
                            FallHeight = item[0],
                            PipeLength = item[1],
                            ODUCapa = item[2]
                        };

                        if (dicCoeff_b_C.Keys.Contains(item_FindCoetitial))
                        {
                        }
                        else
                        {
                            // The series code is passed separately because the database query
                            // needs it in addition to the three grid values.
                            retValue = _DBCoefficientHelper.GetCoeff_b_C((int)para2[0], item_FindCoetitial.FallHeight.ToStringForDB(), item_FindCoetitial.PipeLength.ToStringForDB(), item_FindCoetitial.ODUCapa.ToStringForDB());
                            dicCoeff_b_C[item_FindCoetitial] = retValue;
                        }

                        coeffList.Add(dicCoeff_b_C[item_FindCoetitial]);
                    }
                    break;
                case CoefficientType.GetCoeff_b_H:
                    // Same axis selection as the cooling case; only the cache and the database
                    // query differ.
                    switch ((int)para2[0])
                    {
                        case 0:
                            FallHeight = GetLeftRightValue(FallHeight_xml_Normal, para[0]);
                            PipeLength = GetLeftRightValue(PipeLength_xml_Normal, para[1]);
                            Capacity = GetLeftRightValue(Capacity_xml_Normal, para[2]);

                            GetDoubleParaList(doubleParaList, FallHeight, PipeLength, Capacity);

                            break;
                        case 1:
                            FallHeight = GetLeftRightValue(FallHeight_xml_Mini, para[0]);
                            PipeLength = GetLeftRightValue(PipeLength_xml_Mini, para[1]);
                            Capacity = GetLeftRightValue(Capacity_xml_Mini, para[2]);

                            GetDoubleParaList(doubleParaList, FallHeight, PipeLength, Capacity);

                            break;
                        case 2:
                            FallHeight = GetLeftRightValue(FallHeight_xml_Slim, para[0]);
                            PipeLength = GetLeftRightValue(PipeLength_xml_Slim, para[1]);
                            Capacity = GetLeftRightValue(Capacity_xml_Slim, para[2]);

                            GetDoubleParaList(doubleParaList, FallHeight, PipeLength, Capacity);

                            break;
                    }

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_b item_FindCoetitial = new Coeff_b()
                        {
                            m_ODUCalcType = (int)para2[0],
                            FallHeight = item[0],
                            PipeLength = item[1],
                            ODUCapa = item[2]
                        };

                        if (dicCoeff_b_H.Keys.Contains(item_FindCoetitial))
                        {
                        }
                        else
                        {
                            retValue = _DBCoefficientHelper.GetCoeff_b_H((int)para2[0], item_FindCoetitial.FallHeight.ToStringForDB(), item_FindCoetitial.PipeLength.ToStringForDB(), item_FindCoetitial.ODUCapa.ToStringForDB());
                            dicCoeff_b_H[item_FindCoetitial] = retValue;
                        }

                        coeffList.Add(dicCoeff_b_H[item_FindCoetitial]);
                    }
                    break;
                case CoefficientType.GetCoeff_c:

                    // A one-dimensional lookup on the frosting axis gives two corners.
                    Odoor_DBT = GetLeftRightValue(frostingCoefficient_xml, para[0]);

                    GetDoubleParaList(doubleParaList, Odoor_DBT);

                    foreach (double[] item in doubleParaList)
                    {
                        double key = item[0];

                        if (dicCoeff_c.Keys.Contains(key))
                        {
                        }
                        else
                        {
                            retValue = _DBCoefficientHelper.GetCoeff_c(key.ToStringForDB());
                            // TryAdd keeps any value another thread stored first, and the read on
                            // the next line uses whichever value is in the cache.
                            dicCoeff_c.TryAdd(key, retValue);
                        }

                        coeffList.Add(dicCoeff_c[key]);
                    }

                    break;
                case CoefficientType.GetCoeff_n:

                    // The SH_N axes are used, and the keys carry 0 for Capacity and IDUSeriesID,
                    // as in GetIDUCoeff_n.
                    InDBT_Sh = GetLeftRightValue(mdtInDBT_C_SH_xml, para[0]);
                    Odoor_DBT_Sh = GetLeftRightValue(mdtOdoor_DBT_C_SH_xml, para[1]);
                    RelativeHumidity_Sh = GetLeftRightValue(mdtRelativeHumidity_SH_xml, para[2]);

                    GetDoubleParaList(doubleParaList, InDBT_Sh, Odoor_DBT_Sh, RelativeHumidity_Sh);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_n item_FindCoetitial = new Coeff_n()
                        {
                            InDBT = item[0],
                            OutDBT = item[1],
                            RelativeHumidity = item[2],
                            Capacity = 0,//暂时不考虑
                            IDUSeriesID = 0//暂时不考虑
                        };

                        if (dicCoeff_n.Keys.Contains(item_FindCoetitial))
                        {
                        }
                        else
                        {
                            // The query takes humidity first and indoor dry-bulb last, the reverse
                            // of the key order.
                            retValue = _DBCoefficientHelper.GetCoeff_n(item_FindCoetitial.RelativeHumidity, item_FindCoetitial.OutDBT, item_FindCoetitial.InDBT);
                            dicCoeff_n[item_FindCoetitial] = retValue;
                        }

                        coeffList.Add(dicCoeff_n[item_FindCoetitial]);
                    }

                    break;
                case CoefficientType.GetCoeff_e:

                    // Altitude is one-dimensional. An altitude below the first axis value clamps
                    // to that value and returns the edge coefficient.
                    Altitude_xml = GetLeftRightValue(AltitudeCoefficient_xml, para[0]);

                    GetDoubleParaList(doubleParaList, Altitude_xml);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_e item_FindCoetitial = new Coeff_e()
                        {
                            Altitude = item[0]
                        };

                        if (dicCoeff_e.Keys.Contains(item_FindCoetitial))
                        {
                        }
                        else
                        {
                            retValue = _DBCoefficientHelper.GetCoeff_e(item_FindCoetitial.Altitude);
                            dicCoeff_e[item_FindCoetitial] = retValue;
                        }

                        coeffList.Add(dicCoeff_e[item_FindCoetitial]);
                    }

                    break;
                case CoefficientType.GetCoeff_d_C:

                    // Four brackets give sixteen corners. Distribution rate, outdoor temperature
                    // and water flow use WaterODU axes shared with d_H, and the cooling indoor
                    // wet-bulb uses its own axis.
                    DistributionRate = GetLeftRightValue(DistributionRate_W_xml, para[0]);
                    Odoor_DBT = GetLeftRightValue(Odorr_Water_xml, para[1]);
                    InDBT = GetLeftRightValue(InWBT_W_C_Dt, para[2]);
                    WaterFlow = GetLeftRightValue(WaterFlow_xml, para[3]);

                    GetDoubleParaList(doubleParaList, DistributionRate, Odoor_DBT, InDBT, WaterFlow);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_d_C item_FindCoetitial = new Coeff_d_C()
                        {
                            CurCapacityPercent = item[0],
                            Odoor_DBT = item[1],
                            InWBT = item[2],
                            WaterFlow = item[3]
                        };

                        if (bPI)
                        {
                            if (dicCoeff_d_C_PI.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                // The query takes water flow before indoor wet-bulb, which differs
                                // from the key's field order.
                                retValue = _DBCoefficientHelper.GetCoeff_d_C(item_FindCoetitial.CurCapacityPercent.ToStringForDB(), item_FindCoetitial.Odoor_DBT.ToStringForDB(), item_FindCoetitial.WaterFlow.ToStringForDB(), item_FindCoetitial.InWBT.ToStringForDB(), bPI);
                                dicCoeff_d_C_PI[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_d_C_PI[item_FindCoetitial]);
                        }
                        else
                        {
                            if (dicCoeff_d_C_TC.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_d_C(item_FindCoetitial.CurCapacityPercent.ToStringForDB(), item_FindCoetitial.Odoor_DBT.ToStringForDB(), item_FindCoetitial.WaterFlow.ToStringForDB(), item_FindCoetitial.InWBT.ToStringForDB(), bPI);
                                dicCoeff_d_C_TC[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_d_C_TC[item_FindCoetitial]);
                        }
                    }
                    break;
                case CoefficientType.GetCoeff_d_H:

                    // Same as d_C except for the heating indoor dry-bulb axis. The outdoor bracket
                    // fills the key field named Odoor_WBT.
                    DistributionRate = GetLeftRightValue(DistributionRate_W_xml, para[0]);
                    Odoor_DBT = GetLeftRightValue(Odorr_Water_xml, para[1]);
                    InDBT = GetLeftRightValue(InDBT_W_H_Dt, para[2]);
                    WaterFlow = GetLeftRightValue(WaterFlow_xml, para[3]);

                    GetDoubleParaList(doubleParaList, DistributionRate, Odoor_DBT, InDBT, WaterFlow);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_d_H item_FindCoetitial = new Coeff_d_H()
                        {
                            CurCapacityPercent = item[0],
                            Odoor_WBT = item[1],
                            InDBT = item[2],
                            WaterFlow = item[3]
                        };

                        if (bPI)
                        {
                            if (dicCoeff_d_H_PI.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_d_H(item_FindCoetitial.CurCapacityPercent.ToStringForDB(), item_FindCoetitial.Odoor_WBT.ToStringForDB(), item_FindCoetitial.WaterFlow.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), bPI);
                                dicCoeff_d_H_PI[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_d_H_PI[item_FindCoetitial]);
                        }
                        else
                        {
                            if (dicCoeff_d_H_TC.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_d_H(item_FindCoetitial.CurCapacityPercent.ToStringForDB(), item_FindCoetitial.Odoor_WBT.ToStringForDB(), item_FindCoetitial.WaterFlow.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), bPI);
                                dicCoeff_d_H_TC[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_d_H_TC[item_FindCoetitial]);
                        }
                    }
                    break;
                case CoefficientType.GetCoeff_u_a_C:

                    // Outdoor axis choice: codes 2 and 6 use the C2 grid, and every other code, 5
                    // included, uses C1.
                    switch ((int)para2[0])
                    {
                        case 2:
                        case 6:
                            Coeff_u_a_Para = GetLeftRightValue(UmatchOutdoor_C2_xml, para[0]);
                            break;
                        case 5:
                            Coeff_u_a_Para = GetLeftRightValue(UmatchOutdoor_C1_xml, para[0]);
                            break;
                        default:
                            Coeff_u_a_Para = GetLeftRightValue(UmatchOutdoor_C1_xml, para[0]);
                            break;
                    }

                    // Codes 2, 5 and 6 bracket both the indoor dry-bulb and wet-bulb. Other codes
                    // bracket only the wet-bulb on the Indoor_C grid.
                    switch ((int)para2[0])
                    {
                        case 2:
                        case 5:
                        case 6:
                            InDBT = GetLeftRightValue(UmatchIndoor_C_DB_xml, para[1]);//DB
                            InWBT = GetLeftRightValue(UmatchIndoor_C_WB_xml, para[2]);//WB
                            break;
                        default:
                            // A null axis leaves the indoor dry-bulb at its raw value on both
                            // corners, so the database is queried with the caller's dry-bulb and
                            // the fold along this axis returns the left value.
                            InDBT = GetLeftRightValue(null, para[1]);//DB
                            InWBT = GetLeftRightValue(UmatchIndoor_C_xml, para[2]);//WB
                            break;
                    }

                    GetDoubleParaList(doubleParaList, Coeff_u_a_Para, InDBT, InWBT);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_u_a_C item_FindCoetitial = new Coeff_u_a_C()
                        {
                            Odoor_DBT = item[0],
                            InDBT = item[1],
                            InWBT = item[2],
                            coeType = (int)para2[0],
                            IndoorType = (int)para2[1],
                            CapSwitch = (int)para2[2]
                        };

                        // The type codes from para2 are copied into every corner key, so each type
                        // code combination has its own cached entries.
                        if (bPI)
                        {
                            if (dicCoeff_u_a_C_PI.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_u_a_C(item_FindCoetitial.coeType, item_FindCoetitial.IndoorType, item_FindCoetitial.CapSwitch, item_FindCoetitial.Odoor_DBT.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), item_FindCoetitial.InWBT.ToStringForDB(), bPI);
                                dicCoeff_u_a_C_PI[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_u_a_C_PI[item_FindCoetitial]);
                        }
                        else
                        {
                            if (dicCoeff_u_a_C_TC.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_u_a_C(item_FindCoetitial.coeType, item_FindCoetitial.IndoorType, item_FindCoetitial.CapSwitch, item_FindCoetitial.Odoor_DBT.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), item_FindCoetitial.InWBT.ToStringForDB(), bPI);
                                dicCoeff_u_a_C_TC[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_u_a_C_TC[item_FindCoetitial]);
                        }
                    }
                    break;
                case CoefficientType.GetCoeff_u_a_H:
                    // Code 8 uses the H2 outdoor grid; every other code uses H1.
                    switch ((int)para2[0])
                    {
                        case 8:
                            Coeff_u_a_Para = GetLeftRightValue(UmatchOutdoor_H2_xml, para[0]);
                            break;
                        default:
                            Coeff_u_a_Para = GetLeftRightValue(UmatchOutdoor_H1_xml, para[0]);
                            break;
                    }

                    InDBT = GetLeftRightValue(UmatchIndoor_H_xml, para[1]);

                    GetDoubleParaList(doubleParaList, Coeff_u_a_Para, InDBT);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_u_a_H item_FindCoetitial = new Coeff_u_a_H()
                        {
                            Odoor_WBT = item[0],//outdoorWB
                            InDBT = item[1],
                            coeType = (int)para2[0],
                            IndoorType = (int)para2[1]
                        };

                        if (bPI)
                        {
                            if (dicCoeff_u_a_H_PI.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_u_a_H(item_FindCoetitial.coeType, item_FindCoetitial.IndoorType, item_FindCoetitial.Odoor_WBT.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), bPI);
                                dicCoeff_u_a_H_PI[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_u_a_H_PI[item_FindCoetitial]);
                        }
                        else
                        {
                            if (dicCoeff_u_a_H_TC.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_u_a_H(item_FindCoetitial.coeType, item_FindCoetitial.IndoorType, item_FindCoetitial.Odoor_WBT.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), bPI);
                                dicCoeff_u_a_H_TC[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_u_a_H_TC[item_FindCoetitial]);
                        }
                    }
                    break;
                case CoefficientType.GetCoeff_u_b:

                    // Two brackets give four corners. coeType and ODUCapaSwitch from para2 are not
                    // interpolated and go only to the keys and the query.
                    FallHeight = GetLeftRightValue(UmatchFallHeight_xml, para[0]);
                    PipeLength = GetLeftRightValue(UmatchPipeLength_xml, para[1]);

                    GetDoubleParaList(doubleParaList, FallHeight, PipeLength);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_u_b item_FindCoetitial = new Coeff_u_b()
                        {
                            FallHeight = item[0],
                            PipeLength = item[1],
                            coeType = (int)para2[0],
                            ODUCapaSwitch = (int)para2[1]
                        };

                        if (dicCoeff_u_b.Keys.Contains(item_FindCoetitial))
                        {
                        }
                        else
                        {
                            retValue = _DBCoefficientHelper.GetCoeff_u_b(item_FindCoetitial.coeType, item_FindCoetitial.ODUCapaSwitch, item_FindCoetitial.FallHeight.ToStringForDB(), item_FindCoetitial.PipeLength.ToStringForDB());
                            dicCoeff_u_b[item_FindCoetitial] = retValue;
                        }

                        coeffList.Add(dicCoeff_u_b[item_FindCoetitial]);
                    }
                    break;
                case CoefficientType.GetCoeff_RT_a_C:

                    // Both switches contain only a default branch, so every rooftop code uses the
                    // same outdoor, indoor dry-bulb and wet-bulb axes.
                    switch ((int)para2[0])
                    {
                        default:
                            Odoor_DBT = GetLeftRightValue(RooftopOutdoor_C_xml, para[0]);
                            break;
                    }

                    switch ((int)para2[0])
                    {
                        default:
                            InDBT = GetLeftRightValue(RooftopIndoor_C_DB_xml, para[1]);
                            InWBT = GetLeftRightValue(RooftopIndoor_C_WB_xml, para[2]);
                            break;
                    }

                    GetDoubleParaList(doubleParaList, Odoor_DBT, InDBT, InWBT);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_rt_a_C item_FindCoetitial = new Coeff_rt_a_C()
                        {
                            Odoor_DBT = item[0],
                            InDBT = item[1],
                            InWBT = item[2],
                            coeType = (int)para2[0]
                        };

                        if (bPI)
                        {
                            if (dicCoeff_rt_a_C_PI.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_RT_a_C(item_FindCoetitial.coeType, item_FindCoetitial.Odoor_DBT.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), item_FindCoetitial.InWBT.ToStringForDB(), bPI);
                                dicCoeff_rt_a_C_PI[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_rt_a_C_PI[item_FindCoetitial]);
                        }
                        else
                        {
                            if (dicCoeff_rt_a_C_TC.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_RT_a_C(item_FindCoetitial.coeType, item_FindCoetitial.Odoor_DBT.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), item_FindCoetitial.InWBT.ToStringForDB(), bPI);
                                dicCoeff_rt_a_C_TC[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_rt_a_C_TC[item_FindCoetitial]);
                        }
                    }
                    break;
                case CoefficientType.GetCoeff_RT_a_H:

                    // All rooftop heating codes share the outdoor wet-bulb and indoor dry-bulb
                    // axes. The local named Odoor_DBT holds the wet-bulb bracket.
                    switch ((int)para2[0])
                    {
                        default:
                            Odoor_DBT = GetLeftRightValue(RooftopOutdoor_H_WB_xml, para[0]);
                            break;
                    }

                    switch ((int)para2[0])
                    {
                        default:
                            InDBT = GetLeftRightValue(RooftopIndoor_H_DB_xml, para[1]);
                            break;
                    }

                    GetDoubleParaList(doubleParaList, Odoor_DBT, InDBT);

                    foreach (double[] item in doubleParaList)
                    {
                        Coeff_rt_a_H item_FindCoetitial = new Coeff_rt_a_H()
                        {
                            Odoor_WBT = item[0],
                            InDBT = item[1],
                            coeType = (int)para2[0]
                        };

                        if (bPI)
                        {
                            if (dicCoeff_rt_a_H_PI.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_RT_a_H(item_FindCoetitial.coeType, item_FindCoetitial.Odoor_WBT.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), bPI);
                                dicCoeff_rt_a_H_PI[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_rt_a_H_PI[item_FindCoetitial]);
                        }
                        else
                        {
                            if (dicCoeff_rt_a_H_TC.Keys.Contains(item_FindCoetitial))
                            {
                            }
                            else
                            {
                                retValue = _DBCoefficientHelper.GetCoeff_RT_a_H(item_FindCoetitial.coeType, item_FindCoetitial.Odoor_WBT.ToStringForDB(), item_FindCoetitial.InDBT.ToStringForDB(), bPI);
                                dicCoeff_rt_a_H_TC[item_FindCoetitial] = retValue;
                            }
                            coeffList.Add(dicCoeff_rt_a_H_TC[item_FindCoetitial]);
                        }
                    }
                    break;
            }

            // An empty corner list, from an unmatched series code or an unsupported parameter
            // count, skips interpolation and returns the initial 1.
            if (doubleParaList.Count > 0)
            {
                // para is shortened in place during the fold, so callers must pass a new list on
                // every call, as all public getters do.
                retValue = GetInterpolationCalculation(doubleParaList, coeffList, para);
            }

            return retValue;
        }

        /// <summary>
        /// Converts the outdoor series to the code used by the b coefficients: Normal gives 0, Mini
        /// and Ultra_Mini_6 give 1, and Slim gives 2. Any other series keeps the initial 0 and is
        /// treated like Normal.
        /// </summary>
        private static int GetODUType(VRFModel.Enum.ODUSeriesType seriesType)
        {
            int mODUCalcType = 0;
            switch (seriesType)
            {
                case ODUSeriesType.Normal:
                    mODUCalcType = 0;
                    break;
                case ODUSeriesType.Mini:
                case ODUSeriesType.Ultra_Mini_6:
                    mODUCalcType = 1;
                    break;
                case ODUSeriesType.Slim:
                    mODUCalcType = 2;
                    break;
            }
            return mODUCalcType;
        }
        #endregion
    }
}
