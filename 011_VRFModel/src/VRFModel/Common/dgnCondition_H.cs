/*
 * Keeps heating design conditions. Here the outdoor side carries dry and wet bulb temperatures and
 * a derived relative humidity, while the indoor side has only a dry bulb. Setting Outdoor_DB or
 * Outdoor_WB recomputes Outdoor_Humidity through HumidityHelper. Each temperature *_Umatch double
 * setter stores the number and assigns a new Temperature built from UIValue to the matching
 * property. Copy fills backing fields directly and sets the plain Indoor_DB property, so nothing
 * is recomputed.
 */
using System;
using VRFCommon.Units;
using VRFModel.Helper;
namespace VRFModel.Common
{
    [Serializable]
    public class dgnCondition_H
    {
        /// <summary>
        /// 日本室内侧空气温度(干球)
        /// </summary>
        public Temperature Indoor_DB { get; set; }
       

        private Temperature _Outdoor_DB;
        /// <summary>
        /// 日本室外侧空气温度(干球)
        /// </summary>
        public Temperature Outdoor_DB
        {
            get { return _Outdoor_DB; }
            set
            {
                _Outdoor_DB = value;

                // Pairs the new dry bulb with the stored wet bulb; e.g. setting dry bulb 7 and
                // then wet bulb 6 gives the humidity for 7/6 only after the second write.
                Outdoor_Humidity = HumidityHelper.CalRelativeHumidity_V2(Outdoor_DB.CalcValue, Outdoor_WB.CalcValue);
            }
        }


        private Temperature _Outdoor_WB;
        /// <summary>
        /// 日本室外侧空气温度(湿球)
        /// </summary>
        public Temperature Outdoor_WB
        {
            get { return _Outdoor_WB; }
            set
            {
                _Outdoor_WB = value;

                Outdoor_Humidity = HumidityHelper.CalRelativeHumidity_V2(Outdoor_DB.CalcValue, Outdoor_WB.CalcValue);
            }
        }

        private double _Outdoor_Humidity;
        /// <summary>
        /// 日本室外侧空气温度(湿度)
        /// </summary>
        public double Outdoor_Humidity
        {
            get { return _Outdoor_Humidity; }
            // Private setter: the humidity changes only through the two outdoor temperature
            // setters, or through Copy writing the backing field.
            private set
            {
                _Outdoor_Humidity = value;
            }
        }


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

                // Indoor_DB is an auto-property, so this write updates no humidity.
                Indoor_DB = new Temperature() { UIValue = _IndoorDryBulb_Umatch };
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

                // Goes through the Outdoor_DB setter, so Outdoor_Humidity is recomputed as a side
                // effect.
                Outdoor_DB = new Temperature() { UIValue = _OutdoorDryBulb_Umatch };               
            }
        }


        private double _OutdoorWebBulb_Umatch;
        /// <summary>
        /// 室外侧空气温度(湿球)
        /// </summary>
        public double OutdoorWebBulb_Umatch
        {
            get { return _OutdoorWebBulb_Umatch; }
            set
            {
                _OutdoorWebBulb_Umatch = value;

                Outdoor_WB = new Temperature() { UIValue = _OutdoorWebBulb_Umatch };
                
            }
        }

        private double _OutdoorHumidity_Umatch;
        /// <summary>
        /// 室外侧空气温度(湿度)
        /// </summary>
        public double OutdoorHumidity_Umatch
        {
            get { return _OutdoorHumidity_Umatch; }
            // Stored as entered; it is neither compared with nor written to Outdoor_Humidity.
            set
            {
                _OutdoorHumidity_Umatch = value;
            }
        }

        public dgnCondition_H Copy()
        {
            dgnCondition_H oCopy = new dgnCondition_H();
            oCopy._Outdoor_DB = this._Outdoor_DB.Copy();
            oCopy._Outdoor_WB = this._Outdoor_WB.Copy();
            oCopy._Outdoor_Humidity = this._Outdoor_Humidity;
            oCopy._IndoorDryBulb_Umatch = this._IndoorDryBulb_Umatch;
            oCopy._OutdoorDryBulb_Umatch = this._OutdoorDryBulb_Umatch;
            oCopy._OutdoorWebBulb_Umatch = this._OutdoorWebBulb_Umatch;
            oCopy._OutdoorHumidity_Umatch = this._OutdoorHumidity_Umatch;
            // Indoor_DB is a plain auto-property, so setting it here is still a straight copy with
            // no recalculation.
            oCopy.Indoor_DB = this.Indoor_DB.Copy();
            return oCopy;

        }
    }
}
