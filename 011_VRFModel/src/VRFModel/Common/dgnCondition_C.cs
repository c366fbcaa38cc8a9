/*
 * Keeps cooling design conditions as Temperature objects for indoor dry bulb, indoor wet bulb and
 * outdoor dry bulb, plus an indoor relative humidity derived from the two indoor temperatures.
 * Setting Indoor_DB or Indoor_WB recomputes that humidity through HumidityHelper. Each temperature
 * *_Umatch double setter stores the number, wraps it in a new Temperature through UIValue and
 * assigns it to the matching property, so one write updates both forms. Copy writes backing fields
 * directly and bypasses the setters, so the stored humidity is carried over rather than
 * recomputed.
 */
using System;
using VRFCommon.Units;
using VRFModel.Helper;
namespace VRFModel.Common
{
    [Serializable]
    public class dgnCondition_C
    {
        private Temperature _Indoor_DB;
        /// <summary>
        /// 日本室内侧空气温度(干球)
        /// </summary>
        public Temperature Indoor_DB
        {
            get { return _Indoor_DB; }
            set
            {
                _Indoor_DB = value;

                // Pairs the new dry bulb with whatever wet bulb is stored; when both change, the
                // humidity matches the new pair only after the second write.
                Indoor_Humidity = HumidityHelper.CalRelativeHumidity_V2(Indoor_DB.CalcValue, Indoor_WB.CalcValue);
            }
        }

        private Temperature _Indoor_WB;
        /// <summary>
        /// 日本室内侧空气温度(湿球)
        /// </summary>
        public Temperature Indoor_WB
        {
            get { return _Indoor_WB; }
            set
            {
                _Indoor_WB = value;

                Indoor_Humidity = HumidityHelper.CalRelativeHumidity_V2(Indoor_DB.CalcValue, Indoor_WB.CalcValue);
            }
        }

        private double _Indoor_Humidity;
        /// <summary>
        /// 日本室内侧空气温度(湿度)
        /// </summary>
        public double Indoor_Humidity
        {
            get { return _Indoor_Humidity; }
            // Private setter: the humidity changes only through the indoor temperature setters, or
            // through Copy writing the backing field.
            private set
            {
                _Indoor_Humidity = value;
            }
        }

        /// <summary>
        /// 日本室外侧空气温度(干球)
        /// </summary>
        public Temperature Outdoor_DB { get; set; }


        private double _IndoorDryBulb_Umatch;
        /// <summary>
        /// 室内侧空气温度(干球)
        /// </summary>
        public double IndoorDryBulb_Umatch
        {
            get { return _IndoorDryBulb_Umatch; }
            set
            {
                _IndoorDryBulb_Umatch = value;

                // The number goes in through UIValue, while the humidity calculation reads
                // CalcValue, so any conversion between the two happens inside Temperature.
                Indoor_DB = new Temperature() { UIValue = _IndoorDryBulb_Umatch };
               
            }
        }

        private double _IndoorWebBulb_Umatch;
        /// <summary>
        /// 室内侧空气温度(湿球)
        /// </summary>
        public double IndoorWebBulb_Umatch
        {
            get { return _IndoorWebBulb_Umatch; }
            set
            {
                _IndoorWebBulb_Umatch = value;

                // The matching wet-bulb path: this assignment runs the Indoor_WB setter, which
                // recomputes Indoor_Humidity.
                Indoor_WB = new Temperature() { UIValue = _IndoorWebBulb_Umatch };
               
            }
        }

        private double _IndoorHumidity_Umatch;
        /// <summary>
        /// 室内侧空气温度(湿度)
        /// </summary>
        public double IndoorHumidity_Umatch
        {
            get { return _IndoorHumidity_Umatch; }
            set
            {
                // Unlike the temperature setters, this only stores the number; it neither feeds
                // nor is fed by Indoor_Humidity.
                _IndoorHumidity_Umatch = value;
            }
        }

        private double _OutdoorDryBulb_Umatch;
        /// <summary>
        /// 室外侧空气温度(干球)
        /// </summary>
        public double OutdoorDryBulb_Umatch
        {
            get { return _OutdoorDryBulb_Umatch; }
            set
            {
                _OutdoorDryBulb_Umatch = value;
               
                // The outdoor dry bulb has no humidity partner in cooling, so nothing is
                // recomputed here.
                Outdoor_DB = new Temperature() { UIValue = _OutdoorDryBulb_Umatch };      
            }
        }

        public dgnCondition_C Copy()
        {
            dgnCondition_C oCopy = new dgnCondition_C();
            // Indoor fields are assigned directly so the copy makes no HumidityHelper call;
            // Outdoor_DB goes through its auto-property, which has no side effects.
            oCopy._Indoor_DB = this._Indoor_DB.Copy();
            oCopy._Indoor_WB = this._Indoor_WB.Copy();
            oCopy._Indoor_Humidity = this._Indoor_Humidity;
            oCopy._IndoorDryBulb_Umatch = this._IndoorDryBulb_Umatch;
            oCopy._IndoorWebBulb_Umatch = this._IndoorWebBulb_Umatch;
            oCopy._IndoorHumidity_Umatch = this._IndoorHumidity_Umatch;
            oCopy._OutdoorDryBulb_Umatch = this._OutdoorDryBulb_Umatch;
            oCopy.Outdoor_DB = this.Outdoor_DB.Copy();
            return oCopy;
        }

    }
}
