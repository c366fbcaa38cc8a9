/*
 * Models an outdoor unit together with the model and type of the indoor unit it is matched with,
 * plus a capacity switch value and correction coefficients. CalcActualCapa multiplies the rated
 * capacities and power inputs inherited from the base class (m_douCapa_C, m_douCapa_H, m_douPI_C,
 * m_douPI_H) by these coefficients to get the actual values. AdjustRateCoolHeatCapa fills in those
 * rated values from fixed tables chosen by series, indoor type, outdoor dry-bulb temperature and
 * switch value. Both rated values and coefficients must be set before CalcActualCapa runs, because
 * unset coefficients stay 0 and give 0 results.
 */
using System;
using ModelBase = VRFModel.Common.BaseModel;
using VRFModel.Common;
using VRFCommon.Units;

namespace VRFModel.OutdoorUnit
{
    /// <summary>
    /// 自配室外机
    /// </summary>
    [Serializable]
    public class UmatchODU : BaseODUInfo
    {
        /// <summary>
        /// Switch value that picks a row in AdjustRateCoolHeatCapa's tables. A value matching none
        /// of their cases leaves the rated figures unchanged.
        /// </summary>
        private int _CapSwitch;
        /// <summary>
        /// 容量切换
        /// </summary>
        public int m_CapSwitch
        {
            // Stored directly, without UpdateProper. AdjustRateCoolHeatCapa reads the backing
            // field, not this property.
            set { this._CapSwitch = value; }
            get { return this._CapSwitch; }
        }

        /// <summary>
        /// Only stored here; no method in this class reads it.
        /// </summary>
        private string _UmatchIDUModel;
        /// <summary>
        /// 匹配室内机型号
        /// </summary>
        public string m_UmatchIDUModel
        {
            set { this._UmatchIDUModel = value; }
            get { return this._UmatchIDUModel; }
        }

        /// <summary>
        /// Indoor type code read by AdjustRateCoolHeatCapa. Only 11 and 12 are handled for the
        /// ENUM043MOSESC series, and 11, 12 and 13 for ENUM043MOSES4; other values change nothing.
        /// </summary>
        private int _IndoorType;
        /// <summary>
        /// 室内机类型
        /// </summary>
        public int m_IndoorType
        {
            set { this._IndoorType = value; }
            get { return this._IndoorType; }
        }

        /// <summary>
        /// Multiplier used for the actual cooling capacity. It starts at 0, which makes that
        /// capacity 0 until the coefficient is set.
        /// </summary>
        private double _douCoeff_u_a_C;
        /// <summary>
        /// 室外机制冷能力校正系数
        /// </summary>
        public double m_douCoeff_u_a_C
        {
            set { this._douCoeff_u_a_C = value; }
            get { return this._douCoeff_u_a_C; }
        }

        /// <summary>
        /// Multiplier used for the actual heating capacity, starting at 0 in the same way as the
        /// cooling coefficient.
        /// </summary>
        private double _douCoeff_u_a_H;
        /// <summary>
        /// 室外机制热能力校正系数
        /// </summary>
        public double m_douCoeff_u_a_H
        {
            set { this._douCoeff_u_a_H = value; }
            get { return this._douCoeff_u_a_H; }
        }

        private double _douCoeff_u_a_PI_C;
        /// <summary>
        /// 室外机制冷电耗值校正系数
        /// </summary>
        public double m_douCoeff_u_a_PI_C
        {
            set
            {
                // Unlike the capacity coefficients, the two power-input coefficients are stored
                // through UpdateProper with their property names.
                this.UpdateProper<double>(ref this._douCoeff_u_a_PI_C, value, "m_douCoeff_u_a_PI_C");
            }
            get { return this._douCoeff_u_a_PI_C; }
        }

        private double _douCoeff_u_a_PI_H;
        /// <summary>
        /// 室外机制热电耗值校正系数
        /// </summary>
        public double m_douCoeff_u_a_PI_H
        {
            set
            {
                this.UpdateProper<double>(ref this._douCoeff_u_a_PI_H, value, "m_douCoeff_u_a_PI_H");
            }
            get { return this._douCoeff_u_a_PI_H; }
        }

        /// <summary>
        /// Piping-length factor applied to both actual capacities but to neither power input.
        /// </summary>
        private double _douCoeff_u_b;
        /// <summary>
        /// 室外机关联管长校正系数
        /// </summary>
        public double m_douCoeff_u_b
        {
            set { this._douCoeff_u_b = value; }
            get { return this._douCoeff_u_b; }
        }

        /// <summary>
        /// 能力计算方式
        /// </summary>
        private int _RefCalcType;
        /// <summary>
        /// 能力计算方式
        /// </summary>
        public int m_RefCalcType
        {
            // This and the four integer settings after it are stored without UpdateProper, and no
            // method in this class reads them.
            set
            {
                this._RefCalcType = value;
            }
            get { return this._RefCalcType; }
        }

        private int _PipingLimitGroup;
        /// <summary>
        /// 配管组限制
        /// </summary>
        public int m_PipingLimitGroup
        {
            set
            {
                this._PipingLimitGroup = value;
            }
            get { return this._PipingLimitGroup; }
        }

        private int _PipingDiaType;
        /// <summary>
        /// 配管孔径类型
        /// </summary>
        public int m_PipingDiaType
        {
            set
            {
                this._PipingDiaType = value;
            }
            get { return this._PipingDiaType; }
        }

        private int _Coeff_A_Type;
        /// <summary>
        /// 装修校正A型
        /// </summary>
        public int m_Coeff_A_Type
        {
            set
            {
                this._Coeff_A_Type = value;
            }
            get { return this._Coeff_A_Type; }
        }

        private int _Coeff_B_Type;
        /// <summary>
        /// 装修校正B型
        /// </summary>
        public int m_Coeff_B_Type
        {
            set
            {
                this._Coeff_B_Type = value;
            }
            get { return this._Coeff_B_Type; }
        }

        #region 方法

        /// <summary>
        /// 计算物理性能外部产品实际性能
        /// </summary>
        public override void CalcActualCapa()
        {
            // Overrides the base calculation and replaces all four actual values with new Energy
            // objects. Actual cooling capacity is rated cooling capacity × m_douCoeff_u_a_C ×
            // m_douCoeff_u_b; for example 7.91 × 0.95 × 0.9 = 6.76305. Each step reads only rated
            // values and coefficients, so the four results do not depend on one another or on this
            // order. AdjustRateCoolHeatCapa is not called here, so the rated values must already
            // be set.
            this.CalcCoolingCapa_U();
            // Actual heating capacity is rated heating capacity × m_douCoeff_u_a_H ×
            // m_douCoeff_u_b; for example 8.74 × 1.05 × 0.9 = 8.2593.
            this.CalcHeatingCapa_U();
            // Actual cooling input is rated cooling input × m_douCoeff_u_a_PI_C only, with no
            // piping-length factor; for example 2.50 × 1.1 = 2.75.
            this.CalcCoolingPI_U();
            // Actual heating input is rated heating input × m_douCoeff_u_a_PI_H only; for example
            // 2.80 × 1.2 = 3.36. A coefficient left at 0 makes the result 0.
            this.CalcHeatingPI_U();
        }

        /// <summary>
        /// Overwrites the rated cooling and heating capacity and input from fixed tables. The
        /// choice goes by m_iSeriesID, then m_IndoorType, then, for cooling only, whether
        /// dgnC.Outdoor_DB.CalcValue is below 46, then _CapSwitch. Heating values depend only on
        /// series, type and switch. For ENUM043MOSESC090, and for any other series, nothing is
        /// assigned. Any combination with no matching case leaves the earlier rated values in
        /// place.
        /// </summary>
        private void AdjustRateCoolHeatCapa(dgnCondition_C dgnC)
        {
            //普通室内机
            if (m_iSeriesID == (int)emSeriesType.ENUM043MOSESC)
            {
                // In this series, type 11 knows switch values 18, 24 and 36, while type 12 also
                // knows 48 and 60.
                switch (this.m_IndoorType)
                {
                    case 11://壁挂

                        // A reading of exactly 46 or above takes the else branch.
                        if (dgnC.Outdoor_DB.CalcValue < 46)//制冷额定条件下/2P
                        {
                            switch (this._CapSwitch)
                            {
                                case 18:
                                    // Capacity and input are set as a pair, so for a matched
                                    // switch value both cooling figures always change together.
                                    this.m_douCapa_C = new Energy { CalcValue = 5.86 };
                                    this.m_douPI_C = new Energy { CalcValue = 1.80 };
                                    break;
                                case 24:
                                    this.m_douCapa_C = new Energy { CalcValue = 7.74 };
                                    this.m_douPI_C = new Energy { CalcValue = 2.40 };
                                    break;
                                case 36:
                                    this.m_douCapa_C = new Energy { CalcValue = 10.50 };
                                    this.m_douPI_C = new Energy { CalcValue = 3.20 };
                                    break;
                            }
                        }
                        else
                        {
                            // At 46 and above the same switch value gives lower capacity and
                            // higher input; for example 18 moves from 5.86 and 1.80 to 5.20 and
                            // 2.30.
                            switch (this._CapSwitch)
                            {
                                case 18:
                                    this.m_douCapa_C = new Energy { CalcValue = 5.20 };
                                    this.m_douPI_C = new Energy { CalcValue = 2.30 };
                                    break;
                                case 24:
                                    this.m_douCapa_C = new Energy { CalcValue = 6.30 };
                                    this.m_douPI_C = new Energy { CalcValue = 2.80 };
                                    break;
                                case 36:
                                    this.m_douCapa_C = new Energy { CalcValue = 8.85 };
                                    this.m_douPI_C = new Energy { CalcValue = 3.70 };
                                    break;
                            }
                        }

                        // The heating table runs after, and independently of, the temperature
                        // test, so both cooling branches end up here.
                        switch (this._CapSwitch)
                        {
                            case 18:
                                this.m_douCapa_H = new Energy { CalcValue = 5.40 };
                                this.m_douPI_H = new Energy { CalcValue = 1.50 };
                                break;
                            case 24:
                                this.m_douCapa_H = new Energy { CalcValue = 8.27 };
                                this.m_douPI_H = new Energy { CalcValue = 2.70 };
                                break;
                            case 36:
                                this.m_douCapa_H = new Energy { CalcValue = 11.00 };
                                this.m_douPI_H = new Energy { CalcValue = 3.00 };
                                break;
                        }
                        break;
                    // Example: type 12, outdoor dry bulb 35 and switch 48 give cooling 14.36 with
                    // input 4.50, and heating 16.00 with input 4.80. At 46 or above, the cooling
                    // pair becomes 13.78 and 5.80, while heating stays the same.
                    case 12://天花板（风管内藏型）
                        if (dgnC.Outdoor_DB.CalcValue < 46)//制冷额定条件下/2P
                        {
                            switch (this._CapSwitch)
                            {
                                case 18:
                                    this.m_douCapa_C = new Energy { CalcValue = 5.86 };
                                    this.m_douPI_C = new Energy { CalcValue = 1.80 };
                                    break;
                                case 24:
                                    this.m_douCapa_C = new Energy { CalcValue = 7.91 };
                                    this.m_douPI_C = new Energy { CalcValue = 2.50 };
                                    break;
                                case 36:
                                    this.m_douCapa_C = new Energy { CalcValue = 10.69 };
                                    this.m_douPI_C = new Energy { CalcValue = 3.30 };
                                    break;
                                case 48:
                                    this.m_douCapa_C = new Energy { CalcValue = 14.36 };
                                    this.m_douPI_C = new Energy { CalcValue = 4.50 };
                                    break;
                                case 60:
                                    this.m_douCapa_C = new Energy { CalcValue = 17.58 };
                                    this.m_douPI_C = new Energy { CalcValue = 5.50 };
                                    break;
                            }
                        }
                        else
                        {
                            // The table above 46 covers the same five switch values as the one
                            // below, so no value matched below 46 is skipped here.
                            switch (this._CapSwitch)
                            {
                                case 18:
                                    this.m_douCapa_C = new Energy { CalcValue = 5.20 };
                                    this.m_douPI_C = new Energy { CalcValue = 2.30 };
                                    break;
                                case 24:
                                    this.m_douCapa_C = new Energy { CalcValue = 6.60 };
                                    this.m_douPI_C = new Energy { CalcValue = 2.90 };
                                    break;
                                case 36:
                                    this.m_douCapa_C = new Energy { CalcValue = 9.05 };
                                    this.m_douPI_C = new Energy { CalcValue = 3.70 };
                                    break;
                                case 48:
                                    this.m_douCapa_C = new Energy { CalcValue = 13.78 };
                                    this.m_douPI_C = new Energy { CalcValue = 5.80 };
                                    break;
                                case 60:
                                    this.m_douCapa_C = new Energy { CalcValue = 14.50 };
                                    this.m_douPI_C = new Energy { CalcValue = 6.10 };
                                    break;
                            }
                        }

                        // Type 12 heating for switch 36 (11.00 and 3.00) matches type 11, while
                        // the other shared values 18 and 24 differ between the two types.
                        switch (this._CapSwitch)
                        {
                            case 18:
                                this.m_douCapa_H = new Energy { CalcValue = 5.60 };
                                this.m_douPI_H = new Energy { CalcValue = 1.70 };
                                break;
                            case 24:
                                this.m_douCapa_H = new Energy { CalcValue = 8.74 };
                                this.m_douPI_H = new Energy { CalcValue = 2.80 };
                                break;
                            case 36:
                                this.m_douCapa_H = new Energy { CalcValue = 11.00 };
                                this.m_douPI_H = new Energy { CalcValue = 3.00 };
                                break;
                            case 48:
                                this.m_douCapa_H = new Energy { CalcValue = 16.00 };
                                this.m_douPI_H = new Energy { CalcValue = 4.80 };
                                break;
                            case 60:
                                this.m_douCapa_H = new Energy { CalcValue = 17.58 };
                                this.m_douPI_H = new Energy { CalcValue = 5.40 };
                                break;
                        }
                        break;
                }
            }
            else if (m_iSeriesID == (int)emSeriesType.ENUM043MOSES4) //SESIES4
            {
                // In this series only switch values 24, 36 and 60 are handled, so 18 changes
                // nothing. The cooling figures are identical on both sides of the 46 test, and
                // types 11, 12 and 13 share the same numbers. For example, switch 36 gives cooling
                // 7.74 and 2.40 and heating 8.27 and 2.70 at any temperature.
                switch (this.m_IndoorType)
                {
                    case 11://壁挂
                        if (dgnC.Outdoor_DB.CalcValue < 46)//制冷额定条件下/2P
                        {
                            switch (this._CapSwitch)
                            {
                                case 24:
                                    this.m_douCapa_C = new Energy { CalcValue = 5.86 };
                                    this.m_douPI_C = new Energy { CalcValue = 1.80 };
                                    break;
                                case 36:
                                    this.m_douCapa_C = new Energy { CalcValue = 7.74 };
                                    this.m_douPI_C = new Energy { CalcValue = 2.40 };
                                    break;
                                case 60:
                                    this.m_douCapa_C = new Energy { CalcValue = 10.50 };
                                    this.m_douPI_C = new Energy { CalcValue = 3.20 };
                                    break;
                            }
                        }
                        else
                        {
                            switch (this._CapSwitch)
                            {
                                case 24:
                                    this.m_douCapa_C = new Energy { CalcValue = 5.86 };
                                    this.m_douPI_C = new Energy { CalcValue = 1.80 };
                                    break;
                                case 36:
                                    this.m_douCapa_C = new Energy { CalcValue = 7.74 };
                                    this.m_douPI_C = new Energy { CalcValue = 2.40 };
                                    break;
                                case 60:
                                    this.m_douCapa_C = new Energy { CalcValue = 10.50 };
                                    this.m_douPI_C = new Energy { CalcValue = 3.20 };
                                    break;
                            }
                        }

                        // These heating figures are the same numbers the ENUM043MOSESC wall type
                        // gives for 18, 24 and 36, but here they sit under 24, 36 and 60.
                        switch (this._CapSwitch)
                        {
                            case 24:
                                this.m_douCapa_H = new Energy { CalcValue = 5.40 };
                                this.m_douPI_H = new Energy { CalcValue = 1.50 };
                                break;
                            case 36:
                                this.m_douCapa_H = new Energy { CalcValue = 8.27 };
                                this.m_douPI_H = new Energy { CalcValue = 2.70 };
                                break;
                            case 60:
                                this.m_douCapa_H = new Energy { CalcValue = 11.00 };
                                this.m_douPI_H = new Energy { CalcValue = 3.00 };
                                break;
                        }
                        break;
                    case 12://天花板（风管内藏型）
                        if (dgnC.Outdoor_DB.CalcValue < 46)//制冷额定条件下/2P
                        {
                            switch (this._CapSwitch)
                            {
                                case 24:
                                    this.m_douCapa_C = new Energy { CalcValue = 5.86 };
                                    this.m_douPI_C = new Energy { CalcValue = 1.80 };
                                    break;
                                case 36:
                                    this.m_douCapa_C = new Energy { CalcValue = 7.74 };
                                    this.m_douPI_C = new Energy { CalcValue = 2.40 };
                                    break;
                                case 60:
                                    this.m_douCapa_C = new Energy { CalcValue = 10.50 };
                                    this.m_douPI_C = new Energy { CalcValue = 3.20 };
                                    break;
                            }
                        }
                        else
                        {
                            switch (this._CapSwitch)
                            {
                                case 24:
                                    this.m_douCapa_C = new Energy { CalcValue = 5.86 };
                                    this.m_douPI_C = new Energy { CalcValue = 1.80 };
                                    break;
                                case 36:
                                    this.m_douCapa_C = new Energy { CalcValue = 7.74 };
                                    this.m_douPI_C = new Energy { CalcValue = 2.40 };
                                    break;
                                case 60:
                                    this.m_douCapa_C = new Energy { CalcValue = 10.50 };
                                    this.m_douPI_C = new Energy { CalcValue = 3.20 };
                                    break;
                            }
                        }

                        switch (this._CapSwitch)
                        {
                            case 24:
                                this.m_douCapa_H = new Energy { CalcValue = 5.40 };
                                this.m_douPI_H = new Energy { CalcValue = 1.50 };
                                break;
                            case 36:
                                this.m_douCapa_H = new Energy { CalcValue = 8.27 };
                                this.m_douPI_H = new Energy { CalcValue = 2.70 };
                                break;
                            case 60:
                                this.m_douCapa_H = new Energy { CalcValue = 11.00 };
                                this.m_douPI_H = new Energy { CalcValue = 3.00 };
                                break;
                        }
                        break;
                    // Type 13 is handled only in this series; under ENUM043MOSESC it matches no
                    // case and leaves the rated values unchanged.
                    case 13://天花板（天井埋め込みカセット型）

                        if (dgnC.Outdoor_DB.CalcValue < 46)//制冷额定条件下/2P
                        {
                            switch (this._CapSwitch)
                            {
                                case 24:
                                    this.m_douCapa_C = new Energy { CalcValue = 5.86 };
                                    this.m_douPI_C = new Energy { CalcValue = 1.80 };
                                    break;
                                case 36:
                                    this.m_douCapa_C = new Energy { CalcValue = 7.74 };
                                    this.m_douPI_C = new Energy { CalcValue = 2.40 };
                                    break;
                                case 60:
                                    this.m_douCapa_C = new Energy { CalcValue = 10.50 };
                                    this.m_douPI_C = new Energy { CalcValue = 3.20 };
                                    break;
                            }
                        }
                        else
                        {
                            switch (this._CapSwitch)
                            {
                                case 24:
                                    this.m_douCapa_C = new Energy { CalcValue = 5.86 };
                                    this.m_douPI_C = new Energy { CalcValue = 1.80 };
                                    break;
                                case 36:
                                    this.m_douCapa_C = new Energy { CalcValue = 7.74 };
                                    this.m_douPI_C = new Energy { CalcValue = 2.40 };
                                    break;
                                case 60:
                                    this.m_douCapa_C = new Energy { CalcValue = 10.50 };
                                    this.m_douPI_C = new Energy { CalcValue = 3.20 };
                                    break;
                            }
                        }

                        switch (this._CapSwitch)
                        {
                            case 24:
                                this.m_douCapa_H = new Energy { CalcValue = 5.40 };
                                this.m_douPI_H = new Energy { CalcValue = 1.50 };
                                break;
                            case 36:
                                this.m_douCapa_H = new Energy { CalcValue = 8.27 };
                                this.m_douPI_H = new Energy { CalcValue = 2.70 };
                                break;
                            case 60:
                                this.m_douCapa_H = new Energy { CalcValue = 11.00 };
                                this.m_douPI_H = new Energy { CalcValue = 3.00 };
                                break;
                        }
                        break;
                }
            }
            else if (m_iSeriesID == (int)emSeriesType.ENUM043MOSESC090) //SESIES-160
            {
            }
        }

        /// <summary>
        /// 计算外部机制冷能力
        /// </summary>
        private void CalcCoolingCapa_U()
        {
            //室外机实际制冷额定能力(室内机制冷能力校正系数×室外机制冷能力校正系数×量控制能力系数)
            this.m_douActual_C = new Energy { CalcValue = this.m_douCapa_C.CalcValue * this._douCoeff_u_a_C * this._douCoeff_u_b };
        }

        /// <summary>
        /// 计算外部机制热能力
        /// </summary>
        private void CalcHeatingCapa_U()
        {
            //室外机实际制热额定能力(室内机制热能力校正系数×室外机制热能力校正系数×量控制能力系数)   
            this.m_douActual_H = new Energy { CalcValue = this.m_douCapa_H.CalcValue * this._douCoeff_u_a_H *this._douCoeff_u_b};
        }

        /// <summary>
        /// 计算室外机制冷电耗
        /// </summary>
        private void CalcCoolingPI_U()
        {
            //室外机制冷额定电耗(室内机制冷电耗校正系数×室外机制冷电耗校正系数)
            this.m_douActualPI_C = new Energy { CalcValue = this.m_douPI_C.CalcValue * this._douCoeff_u_a_PI_C };
        }

        /// <summary>
        /// 计算室外机制热电耗
        /// </summary>
        private void CalcHeatingPI_U()
        {
            //室外机制热额定电耗(室内机制热电耗校正系数×室外机制热电耗校正系数)
            this.m_douActualPI_H = new Energy { CalcValue = this.m_douPI_H.CalcValue * this._douCoeff_u_a_PI_H };
        }
        #endregion
    }
}
