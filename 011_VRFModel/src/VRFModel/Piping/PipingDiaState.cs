/*
 * Represents one pipe size choice with its numeric size, millimetre text, inch text and two flags.
 * Every setter passes its backing field, the new value and the property's own name to the
 * inherited BaseModel.UpdateProper instead of assigning the field directly. Copy builds a new
 * instance through those same setters.
 */
using System;
using VRFModel.Common;

namespace VRFModel.Piping
{
    /// <summary>
    /// 配管尺寸状态
    /// </summary>
    [Serializable]
    public class PipingDiaState : BaseModel
    {
        /// <summary> 
        /// 配管尺寸数
        /// </summary>
        public double m_PipingDim
        {
            get { return _PipingDim; }
            // Each setter passes a literal name identical to its property, so renaming a property
            // means changing that literal too to keep them equal.
            set { this.UpdateProper(ref _PipingDim, value, "m_PipingDim"); }
        }
        private double _PipingDim;
        /// <summary> 
        /// 配管尺寸(mm)
        /// </summary>
        public string m_PipingDiaM
        {
            get { return _PipingDiaM; }
            set { this.UpdateProper(ref _PipingDiaM, value, "m_PipingDiaM"); }
        }
        private string _PipingDiaM;
        /// <summary> 
        /// 配管尺寸(inch)
        /// </summary>
        public string m_PipingDiaI
        {
            get { return _PipingDiaI; }
            set { this.UpdateProper(ref _PipingDiaI, value, "m_PipingDiaI"); }
        }
        private string _PipingDiaI;
        /// <summary> 
        /// 可以选择尺寸
        /// </summary>
        public bool m_IsAvailable
        {
            get { return _IsAvailable; }
            set { this.UpdateProper(ref _IsAvailable, value, "m_IsAvailable"); }
        }
        private bool _IsAvailable;
        /// <summary> 
        /// 是否可用
        /// </summary>
        public bool m_IsEnabled
        {
            get { return _IsEnabled; }
            set { this.UpdateProper(ref _IsEnabled, value, "m_IsEnabled"); }
        }
        private bool _IsEnabled;

        /// <summary>
        /// Because values are set through the properties, UpdateProper runs for each of the five
        /// values on the new instance.
        /// </summary>
        public PipingDiaState Copy()
        {
            PipingDiaState DeepCopy = new PipingDiaState();
            DeepCopy.m_PipingDim = m_PipingDim;
            DeepCopy.m_PipingDiaM = m_PipingDiaM;
            DeepCopy.m_PipingDiaI = m_PipingDiaI;
            DeepCopy.m_IsAvailable = m_IsAvailable;
            DeepCopy.m_IsEnabled = m_IsEnabled;

            return DeepCopy;
        }
    }
}
