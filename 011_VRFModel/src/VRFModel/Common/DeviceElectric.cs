/*
 * Stores a device's electrical data (a power-line count, three WringDia line diameters, and
 * breaker, MOP and MCA ratings) and formats them as display strings. Each formatter returns "" or
 * "-" when the value it checks is zero or negative, otherwise the number's text. Copy builds a new
 * instance whose diameters come from WringDia.Copy and whose numbers are copied by value.
 */
using System;
using VRFCommon.Units;
using VRFModel.Enum;

namespace VRFModel.Common
{
    [Serializable]
    public class DeviceElectric
    {
        /// <summary>
        /// Each diameter starts as its own new WringDia, so GetWringDia and Copy can read all three
        /// on a freshly built instance.
        /// </summary>
        private WringDia _PLineDia_1 = new WringDia();
        private WringDia _PLineDia_2 = new WringDia();
        private WringDia _PLineDia_3 = new WringDia();

        public int PLineCount { set; get; }

        public WringDia PLineDia_1
        {
            set { _PLineDia_1 = value; }
            get { return _PLineDia_1; }
        }

        public WringDia PLineDia_2
        {
            set { _PLineDia_2 = value; }
            get { return _PLineDia_2; }
        }

        public WringDia PLineDia_3
        {
            set { _PLineDia_3 = value; }
            get { return _PLineDia_3; }
        }

        public double Breaker { set; get; }
        public double MOP { set; get; }
        public double MCA { set; get; }

        public string GetPLineCount()
        {
            string strRes = "";
            // Zero or negative counts give an empty string; e.g. 3 gives "3", 0 gives "".
            if (PLineCount <= 0)
                strRes = "";
            else
                strRes = PLineCount.ToString();

            return strRes;
        }

        public string GetWringDia()
        {
            string strRes = "";
            // With fewer than three lines only the first diameter is considered, and it is shown
            // only when its CalcValue is positive.
            if (PLineCount < 3)
            {
                if (PLineDia_1.CalcValue > 0)
                {
                    strRes = PLineDia_1.UIValue.ToString();
                }
            }
            else
            {
                // Whether or not the three CalcValues agree, the result is the first line's
                // UIValue when its CalcValue is positive, else "".
                if (PLineDia_1.CalcValue == PLineDia_2.CalcValue && PLineDia_1.CalcValue == PLineDia_3.CalcValue)
                {
                    if (PLineDia_1.CalcValue > 0)
                    {
                        strRes = PLineDia_1.UIValue.ToString();
                    }
                }
                else
                {
                    if (PLineDia_1.CalcValue > 0)
                    {
                        strRes = PLineDia_1.UIValue.ToString();
                    }
                }
            }

            return strRes;
        }

        public string GetBreaker(string UnitModel)
        {
            string strRes = "-";
            // Returns "-" unless Breaker is positive; e.g. 0 gives "-", 20 gives "20".
            if (Breaker > 0)
            {
                strRes = Breaker.ToString();
            }

            return strRes;
        }

        public string GetBreaker_MCA_MOP(MCA_MOP m)
        {
            try
            {
                string Res = "-";
                // Any MCA_MOP value other than MCA or MOP matches no case and returns "-".
                switch (m)
                {
                    case MCA_MOP.MCA:
                        // Format "{0}" gives the number's default string, e.g. MCA 15.5 gives
                        // "15.5"; zero or negative leaves "-".
                        if (MCA > 0)
                        {
                            Res = string.Format("{0}", MCA);
                        }
                        break;
                    case MCA_MOP.MOP:
                        if (MOP > 0)
                        {
                            Res = string.Format("{0}", MOP);
                        }
                        break;
                }
                return Res;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public DeviceElectric Copy()
        {
            DeviceElectric mCopy = new DeviceElectric();
            // Diameters are taken from WringDia.Copy rather than sharing this instance's
            // references; the four numbers copy by value.
            mCopy._PLineDia_1 = this._PLineDia_1.Copy();
            mCopy._PLineDia_2 = this._PLineDia_2.Copy();
            mCopy._PLineDia_3 = this._PLineDia_3.Copy();
            mCopy.PLineCount = this.PLineCount;
            mCopy.Breaker = this.Breaker;
            mCopy.MOP = this.MOP;
            mCopy.MCA = this.MCA;

            return mCopy;
        }
    }
}
