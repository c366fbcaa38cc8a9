/*
 * Holds a corner point and its two neighbours, and derives from them the main pipe's direction and
 * the side on which the inserted branch lies.
 */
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

        /// <summary>
        /// 主管方向（m_PT 指向 m_PB1）的角度，单位度，画布坐标 Y 向下，顺时针为正
        /// </summary>
        public double GetAngleOfMainPipe()
        {
            // Atan2 gives a value in (-180, 180]; with PB1 straight below PT, the result is 90.
            return Math.Atan2(m_PB1.Y - m_PT.Y, m_PB1.X - m_PT.X) * 180d / Math.PI;
        }

        /// <summary>
        /// 插入的支管（m_PB2）是否在主管方向的上方（左侧）
        /// </summary>
        public bool GetBranch2OverMainPipe()
        {
            // This is the cross product of PT→PB1 and PT→PB2. For example, PT (0,0), PB1 (10,0)
            // and PB2 (0,-5) give -50, so the result is true. Collinear points give 0, so the
            // result is false.
            double cross = (m_PB1.X - m_PT.X) * (m_PB2.Y - m_PT.Y) - (m_PB1.Y - m_PT.Y) * (m_PB2.X - m_PT.X);
            return cross < 0;
        }
    }
}
