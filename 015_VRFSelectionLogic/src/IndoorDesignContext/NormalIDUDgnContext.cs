/*
 * Specialises the indoor design context for standard indoor units by adding cooling, heating and
 * sensible loads and a design pressure. Copy returns an instance of this subclass, duplicating
 * both the four added values and every inherited value.
 */
using System;
using VRFCommon.Units;

namespace VRFSelectionLogic.IndoorDesignContext
{
    [Serializable]
    public class NormalIDUDgnContext : BaseIDUDgnContext
    {
        /// <summary>
        /// None of the four added unit fields is initialised, so each stays null until its property
        /// is set.
        /// </summary>
        private Energy _douCoolingLoad;

        private Energy _douHeatingLoad;

        private Energy _douSensibleLoad;

        private Pressure _douDgnPressure;

        public Energy m_douCoolingLoad { get { return _douCoolingLoad; } set { UpdateProper(ref _douCoolingLoad, value, "m_douCoolingLoad"); } }

        public Energy m_douHeatingLoad { get { return _douHeatingLoad; } set { UpdateProper(ref _douHeatingLoad, value, "m_douHeatingLoad"); } }

        public Energy m_douSensibleLoad { get { return _douSensibleLoad; } set { UpdateProper(ref _douSensibleLoad, value, "m_douSensibleLoad"); } }

        public Pressure m_douDgnPressure { get { return _douDgnPressure; } set { UpdateProper(ref _douDgnPressure, value, "m_douDgnPressure"); } }

        public override BaseIDUDgnContext Copy()
        {
            NormalIDUDgnContext _Result = new NormalIDUDgnContext();
            // All four added values are copied with Copy, so a copy taken before all of them are
            // set will throw.
            _Result._douCoolingLoad = this._douCoolingLoad.Copy();
            _Result._douDgnPressure = this._douDgnPressure.Copy();
            _Result._douHeatingLoad = this._douHeatingLoad.Copy();
            _Result._douSensibleLoad = this._douSensibleLoad.Copy();
            // Inherited values go through the public setters, since this method does not call
            // base.Copy. Any new base-class field must be listed here too.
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
