/*
 * Holds a unit's capacity figures as a bindable model: Energy values for capacity and its _C/_H/_S
 * variants, double coefficients, and one design-condition object per mode. Every setter routes
 * through BaseModel.UpdateProper, so PropertyChanged fires, named after the property, only when
 * the new value fails Object.Equals against the stored one. Whether assigning an equal but
 * distinct Energy or condition instance raises an event depends on how those types define Equals.
 */
using System;
using VRFCommon;
using VRFCommon.Units;

namespace VRFModel.Common
{
    /// <summary>
    /// Serializable, and BaseModel's event field is NonSerialized, so a serialized copy carries the
    /// values but no subscribers.
    /// </summary>
    [Serializable]
    public class BaseUnitCapacity : BaseModel
    {
        /// <summary>
        /// Backing fields stay private so every change passes through a setter and its
        /// notification.
        /// </summary>
        private Energy _douCapa;
        public Energy m_douCapa
        {
            get { return _douCapa; }
            set { UpdateProper(ref _douCapa, value); }
        }

        private Energy _douPI_C;
        public Energy m_douPI_C
        {
            get { return _douPI_C; }
            set { UpdateProper(ref _douPI_C, value); }
        }

        private Energy _douPI_H;
        public Energy m_douPI_H
        {
            get { return _douPI_H; }
            set { UpdateProper(ref _douPI_H, value); }
        }

        private Energy _douActualPI_C;
        public Energy m_douActualPI_C
        {
            get { return _douActualPI_C; }
            set { UpdateProper(ref _douActualPI_C, value); }
        }

        private Energy _douActualPI_H;
        public Energy m_douActualPI_H
        {
            get { return _douActualPI_H; }
            set { UpdateProper(ref _douActualPI_H, value); }
        }

        private Energy _douCapa_C;
        public Energy m_douCapa_C
        {
            get { return _douCapa_C; }
            set { UpdateProper(ref _douCapa_C, value); }
        }

        private Energy _douCapa_H;
        public Energy m_douCapa_H
        {
            get { return _douCapa_H; }
            set { UpdateProper(ref _douCapa_H, value); }
        }

        private Energy _douActual_C;
        public Energy m_douActual_C
        {
            get { return _douActual_C; }
            set { UpdateProper(ref _douActual_C, value); }
        }

        private Energy _douActual_H;
        public Energy m_douActual_H
        {
            get { return _douActual_H; }
            set { UpdateProper(ref _douActual_H, value); }
        }

        private Energy _douActual_S;
        public Energy m_douActual_S
        {
            get { return _douActual_S; }
            set { UpdateProper(ref _douActual_S, value); }
        }

        /// <summary>
        /// Plain doubles compare by value, so assigning the same number again, e.g. 0.5 over 0.5,
        /// notifies no listener.
        /// </summary>
        private double _douCoeff_b_C;
        public double m_douCoeff_b_C
        {
            get { return _douCoeff_b_C; }
            set { UpdateProper(ref _douCoeff_b_C, value); }
        }

        private double _douCoeff_b_H;
        public double m_douCoeff_b_H
        {
            get { return _douCoeff_b_H; }
            set { UpdateProper(ref _douCoeff_b_H, value); }
        }

        private double _douCoeff_c;
        public double m_douCoeff_c
        {
            get { return _douCoeff_c; }
            set { UpdateProper(ref _douCoeff_c, value); }
        }

        private double _douCoeff_n;
        public double m_douCoeff_n
        {
            get { return _douCoeff_n; }
            set { UpdateProper(ref _douCoeff_n, value); }
        }

        /// <summary>
        /// Changing the object returned by the getter, instead of assigning a new one, never calls
        /// UpdateProper, so no event fires for it.
        /// </summary>
        private dgnCondition_C _dgnCondition_C;
        public dgnCondition_C m_dgnCondition_C
        {
            get { return _dgnCondition_C; }
            set { UpdateProper(ref _dgnCondition_C, value); }
        }

        private dgnCondition_H _dgnCondition_H;
        public dgnCondition_H m_dgnCondition_H
        {
            get { return _dgnCondition_H; }
            set { UpdateProper(ref _dgnCondition_H, value); }
        }
    }
}
