/*
 * Holds the options a selection calculation reads: correction method, adjustment type, indoor
 * safety factors per mode, the simultaneous-use factors, separate ModifyFactorOption sets for
 * indoor and outdoor units, and a RE_Set choice. Unlike the BaseModel classes it raises no change
 * events; setters only store. One setter writes two fields, so the order in which properties are
 * assigned matters.
 */
using System;
using VRFCommon;

namespace VRFModel.Common
{
    [Serializable]
    public class CalcSetting
    {
        //选型计算--
        private CorrectionMethodType _correctionMethodType;
        public CorrectionMethodType m_CorrectionMethodType
        {
            set { _correctionMethodType = value; }
            get { return _correctionMethodType; }
        }

        private AdjustType _UnitAdjustType;
        public AdjustType m_UnitAdjustType
        {
            set { _UnitAdjustType = value; }
            get { return _UnitAdjustType; }
        }

        /// <summary>
        /// _C, _H and _SH each keep their own value, and these setters accept any double without
        /// range checks.
        /// </summary>
        private double _douIdrSafeFactor_C;
        public double m_IdrSafeFactor_C
        {
            set { _douIdrSafeFactor_C = value; }
            get { return _douIdrSafeFactor_C; }
        }

        private double _douIdrSafeFactor_H;
        public double m_IdrSafeFactor_H
        {
            set { _douIdrSafeFactor_H = value; }
            get { return _douIdrSafeFactor_H; }
        }


        private double _douIdrSafeFactor_SH;
        public double m_IdrSafeFactor_SH
        {
            set { _douIdrSafeFactor_SH = value; }
            get { return _douIdrSafeFactor_SH; }
        }

        private double _douMaxIDUUseAtTheSameTimeFactor_C;
        public double m_MaxIDUUseAtTheSameTimeFactor_C
        {
            // Writes both the _C and _H fields. To hold different values, assign _C first, then
            // _H: _C = 0.8 then _H = 0.9 leaves 0.8/0.9, while the reverse order leaves 0.8/0.8.
            set
            {
                _douMaxIDUUseAtTheSameTimeFactor_C = value;
                _douMaxIDUUseAtTheSameTimeFactor_H = value;
            }
            get { return _douMaxIDUUseAtTheSameTimeFactor_C; }
        }

        private double _douMaxIDUUseAtTheSameTimeFactor_H;
        public double m_MaxIDUUseAtTheSameTimeFactor_H
        {
            // Touches only the _H field, so it never changes what m_MaxIDUUseAtTheSameTimeFactor_C
            // returns.
            set { _douMaxIDUUseAtTheSameTimeFactor_H = value; }
            get { return _douMaxIDUUseAtTheSameTimeFactor_H; }
        }

        /// <summary>
        /// Created up front so a fresh CalcSetting already exposes an option object; the setter
        /// stores whatever is passed.
        /// </summary>
        private ModifyFactorOption _IdrModifyFactorOption = new ModifyFactorOption();
        public ModifyFactorOption m_IdrModifyFactorOption
        {
            set { _IdrModifyFactorOption = value; }
            get { return _IdrModifyFactorOption; }
        }

        /// <summary>
        /// A separate instance from the indoor one, so flags changed on one set leave the other
        /// unchanged unless both properties are given the same object.
        /// </summary>
        private ModifyFactorOption _OdrModifyFactorOption = new ModifyFactorOption();
        public ModifyFactorOption m_OdrModifyFactorOption
        {
            set { _OdrModifyFactorOption = value; }
            get { return _OdrModifyFactorOption; }
        }

        /// <summary>
        /// Defaults to RE_Set.S_RE when not set.
        /// </summary>
        private RE_Set _diaSet = RE_Set.S_RE;
        public RE_Set m_DiaSet
        {
            set { _diaSet = value; }
            get { return _diaSet; }
        }
    }
}
