/*
 * Stores the switches held in CalcSetting's indoor and outdoor ModifyFactorOption slots:
 * Environment, LengthFall and Water flags each in _C, _H and _SH forms, three single-letter flags,
 * and the integer m_ODUCalcType. All flags start false and m_ODUCalcType starts at 0. The class
 * only stores values; nothing here reads or checks them.
 */
using System;
namespace VRFModel.Common
{
    /// <summary>
    /// Serializable so it can travel with the [Serializable] CalcSetting that holds it.
    /// </summary>
    [Serializable]
    public class ModifyFactorOption
    {
        /// <summary>
        /// An int rather than an enum; any value is stored as given.
        /// </summary>
        private int _ODUCalcType ;
        public int m_ODUCalcType
        {
            set { _ODUCalcType = value; }
            get { return _ODUCalcType; }
        }

        private bool _Environment_C;
        public bool m_Environment_C
        {
            set { _Environment_C = value; }
            get { return _Environment_C; }
        }

        private bool _LengthFall_C;
        public bool m_LengthFall_C
        {
            set { _LengthFall_C = value; }
            get { return _LengthFall_C; }
        }

        private bool _Environment_H;
        public bool m_Environment_H
        {
            set { _Environment_H = value; }
            get { return _Environment_H; }
        }

        private bool _LengthFall_H;
        public bool m_LengthFall_H
        {
            set { _LengthFall_H = value; }
            get { return _LengthFall_H; }
        }

        private bool _Environment_SH;
        public bool m_Environment_SH
        {
            set { _Environment_SH = value; }
            get { return _Environment_SH; }
        }

        private bool _LengthFall_SH;
        public bool m_LengthFall_SH
        {
            set { _LengthFall_SH = value; }
            get { return _LengthFall_SH; }
        }

        /// <summary>
        /// m_c, m_n and m_e are single flags, without the _C/_H/_SH split the other groups use.
        /// </summary>
        private bool _c;
        public bool m_c
        {
            set { _c = value; }
            get { return _c; }
        }

        private bool _n;
        public bool m_n
        {
            set { _n = value; }
            get { return _n; }
        }

        private bool _e;
        public bool m_e
        {
            set { _e = value; }
            get { return _e; }
        }

        /// <summary>
        /// Water flags follow the same _C, _H, _SH pattern as Environment and LengthFall, one
        /// independent bool per form.
        /// </summary>
        private bool _Water_C;
        public bool m_Water_C
        {
            set { _Water_C = value; }
            get { return _Water_C; }
        }

        private bool _Water_H;
        public bool m_Water_H
        {
            set { _Water_H = value; }
            get { return _Water_H; }
        }

        private bool _Water_SH;
        public bool m_Water_SH
        {
            set { _Water_SH = value; }
            get { return _Water_SH; }
        }

    }
}
