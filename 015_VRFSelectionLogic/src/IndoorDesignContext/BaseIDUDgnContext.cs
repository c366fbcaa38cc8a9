/*
 * Holds the design inputs that an indoor-unit selection carries: cooling and heating conditions,
 * outdoor-unit capacity, pipe length, drop and altitude, unit and refrigerant choices, and several
 * flags. Each public property keeps its own private field and passes the field, the new value and
 * the property name to UpdateProper from BaseModel. Copy builds a second instance with its own
 * copies of the unit and condition objects, and the two subclasses override it.
 */
using System;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;

namespace VRFSelectionLogic.IndoorDesignContext
{
    [Serializable]
    public class BaseIDUDgnContext : BaseModel
    {
        private string _strSeriesFlag;
        private AHU _ahu;

        /// <summary>
        /// This field and the four unit fields below start as new instances, so Copy can call Copy
        /// on them without a null check. If a null is later assigned through a property, Copy will
        /// throw.
        /// </summary>
        private dgnCondition_C _dgnCondition_C = new dgnCondition_C();

        private dgnCondition_H _dgnCondition_H = new dgnCondition_H();

        private Energy _douODUCapacity = new Energy();

        private Length _douLengthToODU = new Length();

        private Length _douFailToODU = new Length();

        private Length _douAltitude = new Length();

        private ODUType _ODUType;

        private DropFromIdu _IsAboveOud;

        private bool _IsManualSelected = false;
        private bool _SensibleVisible = false;
        private int _UmatchWindLevel = 0;
        /// <summary>
        /// The getter creates an AHU the first time it is read, so callers never get null. The
        /// setter still accepts any value, null included.
        /// </summary>
        public AHU m_AHU
        {
            get
            {
                if (_ahu == null)
                {
                    // This assignment goes straight to the field and skips UpdateProper.
                    _ahu = new AHU();
                }
                return _ahu;
            }
            set
            {
                UpdateProper(ref _ahu, value, "m_AHU");
            }
        }
        private int _ahuType;
        public int m_AhuType { get { return _ahuType; } set { UpdateProper(ref _ahuType, value, "m_AhuType"); } }
        public string m_strSeriesFlag { get { return _strSeriesFlag; } set { UpdateProper(ref _strSeriesFlag, value, "m_strSeriesFlag"); } }

        public dgnCondition_C m_dgnCondition_C { get { return _dgnCondition_C; } set { UpdateProper(ref _dgnCondition_C, value, "m_dgnCondition_C"); } }

        public dgnCondition_H m_dgnCondition_H { get { return _dgnCondition_H; } set { UpdateProper(ref _dgnCondition_H, value, "m_dgnCondition_H"); } }

        public Energy m_douODUCapacity { get { return _douODUCapacity; } set { UpdateProper(ref _douODUCapacity, value, "m_douODUCapacity"); } }

        public Length m_douLengthToODU { get { return _douLengthToODU; } set { UpdateProper(ref _douLengthToODU, value, "m_douLengthToODU"); } }

        public Length m_douFailToODU { get { return _douFailToODU; } set { UpdateProper(ref _douFailToODU, value, "m_douFailToODU"); } }

        public Length m_douAltitude { get { return _douAltitude; } set { UpdateProper(ref _douAltitude, value, "m_douAltitude"); } }

        public ODUType m_ODUType { get { return _ODUType; } set { UpdateProper(ref _ODUType, value, "m_ODUType"); } }

        public bool m_IsManualSelected { get { return _IsManualSelected; } set { UpdateProper(ref _IsManualSelected, value, "m_IsManualSelected"); } }

        public DropFromIdu m_IsAboveOdu { get { return _IsAboveOud; } set { UpdateProper(ref _IsAboveOud, value, "m_IsAboveOdu"); } }

        public bool m_SensibleVisible { get { return _SensibleVisible; } set { UpdateProper(ref _SensibleVisible, value, "m_SensibleVisible"); } }

        public int m_UmatchWindLevel { get { return _UmatchWindLevel; } set { UpdateProper(ref _UmatchWindLevel, value, "m_UmatchWindLevel"); } }

        /// <summary>
        /// Clear resets only the length to the outdoor unit, setting it to a new Length whose
        /// UIValue is 0. It assigns through the property, so the change goes through UpdateProper
        /// like any other set, and every other value is left as it was.
        /// </summary>
        public void Clear()
        {
            m_douLengthToODU = new Length() { UIValue = 0 };
        }
        bool _IsincludeGateWay = false;
        public bool m_IsincludeGateWay { get { return _IsincludeGateWay; } set { UpdateProper<bool>(ref _IsincludeGateWay, value, "m_IsincludeGateWay"); } }

        /// <summary>
        /// The base version always returns a plain BaseIDUDgnContext, even when called on a
        /// subclass instance. It writes the private fields directly, so no UpdateProper call runs
        /// on the new object. A new field must be added here and in both overrides, or copies will
        /// keep its default.
        /// </summary>
        public virtual BaseIDUDgnContext Copy()
        {
            BaseIDUDgnContext _Result = new BaseIDUDgnContext();
            // The series flag string is shared rather than duplicated, which is harmless because
            // strings are immutable.
            _Result._strSeriesFlag = this._strSeriesFlag;
            _Result._dgnCondition_C = this._dgnCondition_C.Copy();
            _Result._dgnCondition_H = this._dgnCondition_H.Copy();
            _Result._douODUCapacity = this._douODUCapacity.Copy();
            _Result._douLengthToODU = this._douLengthToODU.Copy();
            _Result._douFailToODU = this._douFailToODU.Copy();
            _Result._douAltitude = this._douAltitude.Copy();
            _Result._ODUType = this._ODUType;
            _Result._IsAboveOud = this._IsAboveOud;
            _Result._IsManualSelected = this._IsManualSelected;
            _Result._SensibleVisible = this._SensibleVisible;
            _Result._UmatchWindLevel = this._UmatchWindLevel;

            _Result._ahuType = this._ahuType;
            _Result._IsincludeGateWay = this._IsincludeGateWay;
            // This reads through m_AHU rather than _ahu, so a source with no AHU first gets an
            // empty one created on itself before the copy is taken.
            _Result._ahu = this.m_AHU.Copy();
            _Result._IsSelectEXV = this._IsSelectEXV;
            _Result._refrigerantSelected = this._refrigerantSelected;
            return _Result;
        }

        /// <summary>
        /// Although declared after Copy, this field and the refrigerant field are copied there as
        /// well.
        /// </summary>
        bool _IsSelectEXV = false;

        public bool m_IsSelectEXV { get { return _IsSelectEXV; } set { UpdateProper<bool>(ref _IsSelectEXV, value, "m_IsSelectEXV"); } }

        RefrigerantType _refrigerantSelected;
        public RefrigerantType m_RefrigerantSelected { get { return _refrigerantSelected; } set { UpdateProper<RefrigerantType>(ref _refrigerantSelected, value, "m_RefrigerantSelected"); ; } }
    }
}
