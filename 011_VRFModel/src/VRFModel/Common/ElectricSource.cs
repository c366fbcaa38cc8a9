/*
 * Holds a power supply description as a voltage string plus an integer phase count and an integer
 * frequency. It can format itself as one line or clone itself. Nothing is validated, so any value,
 * including a null voltage or a zero phase, is stored as given.
 */
using System;

namespace VRFModel.Common
{ 
    /// <summary>
    /// 供电
    /// </summary>
    [Serializable]
    public class ElectricSource
    {
        private string _Voltage;
        /// <summary>
        /// 电压
        /// </summary>
        public string Voltage
        {
            get { return _Voltage; }
            set { _Voltage = value; }
        }

        private int _Phase;
        /// <summary>
        /// 相
        /// </summary>
        public int Phase
        {
            get { return _Phase; }
            set { _Phase = value; }
        }


        private int _Frequence;
        /// <summary>
        /// 频率
        /// </summary>
        public int Frequence
        {
            get { return _Frequence; }
            set { _Frequence = value; }
        }


        public override string ToString()
        {
            // For Voltage "220-240V", Phase 1 and Frequence 50 this yields "220-240V,1Ph,50Hz"; a
            // null voltage leaves the first field empty.
            return string.Format("{0},{1}Ph,{2}Hz", this.Voltage, this.Phase, this.Frequence);
        }


        public ElectricSource Copy()
        {
            // Copies the three backing fields into a new instance; they are a string and two ints,
            // so the clone shares no mutable state with the source.
            ElectricSource electricSource = new ElectricSource();
            electricSource._Voltage = this._Voltage;
            electricSource._Phase = this._Phase;
            electricSource._Frequence = this._Frequence;
            return electricSource;
        }
    }
}
