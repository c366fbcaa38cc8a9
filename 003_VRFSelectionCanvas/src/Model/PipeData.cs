/*
 * Extends device data with a pipe length and an elbow count. Besides PropertyChanged, each raises
 * an event carrying the device guid when it changes.
 */
using System;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// 管道数据：长度与弯头数变化时通知项目的配管模型
    /// </summary>
    [Serializable]
    public class PipeData : DeviceData
    {
        [field: NonSerialized]
        public event PipeLengthChangedDelegate PipeLengthChanged;

        [field: NonSerialized]
        public event PipeElbowsChangedDelegate PipeElbowsChanged;

        /// <summary>
        /// 管长
        /// </summary>
        public new double m_Length
        {
            get { return base.m_Length; }
            set
            {
                // Hides the base property, so only assignments through a PipeData reference raise
                // PipeLengthChanged; the base setter still raises PropertyChanged for m_Length.
                if (base.m_Length == value) return;
                base.m_Length = value;
                PipeLengthChanged?.Invoke(m_DeviceGuid, value);
            }
        }

        private int Elbows;
        /// <summary>
        /// 弯头数
        /// </summary>
        public int m_Elbows
        {
            get { return Elbows; }
            set
            {
                if (Elbows == value) return;
                // UpdateProperty sets the field and notifies before the elbow event fires, so
                // handlers read the new count.
                UpdateProperty(ref Elbows, value, "m_Elbows");
                PipeElbowsChanged?.Invoke(m_DeviceGuid, value);
            }
        }

        public delegate void PipeLengthChangedDelegate(Guid DeviceGuid, double Length);
        public delegate void PipeElbowsChangedDelegate(Guid DeviceGuid, int Elbows);
    }
}
