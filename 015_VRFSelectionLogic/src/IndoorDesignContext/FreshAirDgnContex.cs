/*
 * Specialises the indoor design context for fresh-air units by adding an air volume and a design
 * pressure. Its Copy override returns an instance of this subclass.
 */
using System;
using VRFCommon.Units;

namespace VRFSelectionLogic.IndoorDesignContext
{
    [Serializable]
    public class FreshAirDgnContex : BaseIDUDgnContext
    {
        /// <summary>
        /// This field and the pressure field start null, unlike the base-class unit fields.
        /// </summary>
        private WindVol _douWindLoad;

        private Pressure _douDgnPressure;

        public WindVol m_douWindLoad { get { return _douWindLoad; } set { UpdateProper(ref _douWindLoad, value, "m_douWindLoad"); } }

        public Pressure m_douDgnPressure { get { return _douDgnPressure; } set { UpdateProper(ref _douDgnPressure, value, "m_douDgnPressure"); } }

        public override BaseIDUDgnContext Copy()
        {
            FreshAirDgnContex _Result = new FreshAirDgnContex();
            // Copy calls Copy on both added values, so both must be assigned before a copy is
            // taken.
            _Result._douWindLoad = this._douWindLoad.Copy();
            _Result._douDgnPressure = this._douDgnPressure.Copy();
            // The inherited values are set through the public properties, so each one passes
            // through UpdateProper on the new object. This differs from the base Copy, which
            // writes fields directly; base.Copy is not called.
            _Result.m_strSeriesFlag = this.m_strSeriesFlag;
            _Result.m_dgnCondition_C = this.m_dgnCondition_C.Copy();
            _Result.m_dgnCondition_H = this.m_dgnCondition_H.Copy();
            _Result.m_douODUCapacity = this.m_douODUCapacity.Copy();
            _Result.m_douLengthToODU = this.m_douLengthToODU.Copy();
            _Result.m_douFailToODU = this.m_douFailToODU.Copy();
            _Result.m_douAltitude = this.m_douAltitude.Copy();
            _Result.m_ODUType = this.m_ODUType;
            _Result.m_IsAboveOdu = this.m_IsAboveOdu;
            _Result.m_IsManualSelected = this.m_IsManualSelected;
            _Result.m_SensibleVisible = this.m_SensibleVisible;
            _Result.m_UmatchWindLevel = this.m_UmatchWindLevel;
            _Result.m_AhuType = this.m_AhuType;
            _Result.m_IsincludeGateWay = this.m_IsincludeGateWay;
            _Result.m_AHU = this.m_AHU.Copy();
            _Result.m_IsSelectEXV = this.m_IsSelectEXV;
            _Result.m_RefrigerantSelected = this.m_RefrigerantSelected;
            return _Result;
        }
    }
}
