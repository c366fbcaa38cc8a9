using System;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// 拐角点：角点及其两侧相邻点
    /// </summary>
    [Serializable]
    public class AnglePointModel
    {
        public PointModel m_PT { get; set; }

        public PointModel m_PB1 { get; set; }

        public PointModel m_PB2 { get; set; }
    }
}
