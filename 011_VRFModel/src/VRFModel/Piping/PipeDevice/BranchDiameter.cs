/*
 * Describes the pipe-size ranges a branch fitting accepts and renders each range as display text.
 * A BranchDiameter holds three PipeDiaRange objects, all created in its constructor. Each
 * PipeDiaRange keeps size lists for the liquid, low-pressure gas and high-pressure gas lines, and
 * has matching String_ properties that join each list's values with a separator. The separator is
 * read from the global UnitsSetting.PipeDimensionUnit every time a string is built, so the same
 * object can render differently after that setting changes.
 */
using System;
using System.Collections.Generic;
using VRFCommon.Units;
using VRFCommon.Units.Enum;

namespace VRFModel.Piping.PipeDevice
{
    /// <summary>
    /// 分歧尖尺寸
    /// </summary>
    [Serializable]
    public class BranchDiameter
    {
        /// <summary>
        /// Creates all three ranges up front so none is null on a new instance; the size lists
        /// inside each range are not created here.
        /// </summary>
        public BranchDiameter()
        {
            BranchTotal = new PipeDiaRange();
            Branch_Z = new PipeDiaRange();
            Branch_W = new PipeDiaRange();
        }

        /// <summary>
        /// 分歧尖型式
        /// </summary>
        public string m_BranchModel { get; set; }

        /// <summary>
        /// 分歧尖类型
        /// </summary>
        public Enum.BranchDiameterType BranchDiaType { get; set; }

        /// <summary>
        /// 23 分歧配管范围
        /// </summary>
        public PipeDiaRange BranchTotal { get; set; }

        /// <summary>
        /// 24 线路(Waterfall板式换热器用)范围
        /// </summary>
        public PipeDiaRange Branch_W { get; set; }

        /// <summary>
        /// 25 旁路(Waterfall板式换热器用)范围
        /// </summary>
        public PipeDiaRange Branch_Z { get; set; }
    }

    /// <summary>
    /// Its constructor leaves Liquid, Gas_Low and Gas_High null, so each list must be assigned
    /// before its String_ property is read, since those getters read Count.
    /// </summary>
    public class PipeDiaRange
    {
        public PipeDiaRange()
        {
        }

        /// <summary>
        /// 分隔符
        /// </summary>
        public string Split
        {
            get
            {
                // Fraction units give "/"; every other unit gives ";".
                return UnitsSetting.PipeDimensionUnit == PipeDimensionUnit.Fraction ? "/" : ";";
            }
        }

        /// <summary>
        /// 液配管范围
        /// </summary>
        public List<PipeDimension> Liquid { get; set; }
        /// <summary>
        /// 显示文本液配管范围
        /// </summary>
        public string String_Liquid
        {
            get
            {
                string tempreture = "";
                // An empty list skips the join entirely and goes straight to the dash branch.
                if (this.Liquid.Count > 0)
                {
                    foreach (PipeDimension item in this.Liquid)
                    {
                        // For values A and B with the ";" separator this builds "A;B;", which the
                        // next step trims to "A;B".
                        tempreture += item.Value + this.Split;
                    }
                    // TrimEnd removes every trailing separator character, not just the last one.
                    tempreture = tempreture.TrimEnd(this.Split.ToCharArray());
                }
                else
                {
                    // An empty list shows as a single dash rather than an empty string.
                    tempreture = "-";
                }
                return tempreture;
            }
        }

        /// <summary>
        /// 气配管（低压吸引）范围
        /// </summary>
        public List<PipeDimension> Gas_Low { get; set; }
        /// <summary>
        /// 显示文本气配管（低压吸引）范围
        /// </summary>
        public string String_Gas_Low
        {
            get
            {
                string tempreture = "";
                // Same join, trim and dash rule as String_Liquid, applied to Gas_Low.
                if (this.Gas_Low.Count > 0)
                {
                    foreach (PipeDimension item in this.Gas_Low)
                    {
                        tempreture += item.Value + this.Split;
                    }
                    tempreture = tempreture.TrimEnd(this.Split.ToCharArray());
                }
                else
                {
                    tempreture = "-";
                }
                return tempreture;
            }
        }

        /// <summary>
        /// 气配管（高压吸引）范围
        /// </summary>
        public List<PipeDimension> Gas_High { get; set; }

        /// <summary>
        /// 显示文本气配管（高压吸引）范围
        /// </summary>
        public string String_Gas_High
        {
            get
            {
                string tempreture = "";
                if (this.Gas_High.Count > 0)
                {
                    foreach (PipeDimension item in this.Gas_High)
                    {
                        tempreture += item.Value + this.Split;
                    }
                    tempreture = tempreture.TrimEnd(this.Split.ToCharArray());
                }
                else
                {
                    tempreture = "-";
                }
                return tempreture;
            }
        }
    }
}
