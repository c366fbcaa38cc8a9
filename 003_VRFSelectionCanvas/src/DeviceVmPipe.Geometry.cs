/*
 * Geometry helpers of DeviceVmPipe that derive values from its ordered Points: each point's role,
 * the pipe length and elbow count written into m_PipeData, and the size of its drawing area.
 */
using System.Collections.Generic;
using System.Linq;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Helpers;
using VRFSelectionCanvas.Model;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 管道数据变化
    /// </summary>
    public delegate void PipeDataChangedDelegate(PipeData sender);

    public partial class DeviceVmPipe : DesignerItemViewModelBase
    {
        /// <summary>
        /// 更新点位置：首尾两点为管端，其余为管中间点
        /// </summary>
        private void UpdatePointPosition()
        {
            // A single point counts as an end; four points give End, Middle, Middle, End.
            for (int i = 0; i < Points.Count; i++)
            {
                Points[i].PointPosition = (i == 0 || i == Points.Count - 1) ? PointPosition.PipeEnd : PointPosition.PipeMiddle;
            }
        }

        /// <summary>
        /// 更新管长（折线总长）
        /// </summary>
        private void UpdatePerimeter()
        {
            if (m_PipeData != null)
            {
                // Distances between consecutive points are summed: (0,0), (30,0), (30,40) gives 30
                // + 40 = 70. Fewer than two points give 0.
                double length = 0;
                for (int i = 1; i < Points.Count; i++)
                {
                    length += GeometricCalculationHelper.GetDistanceBetweenPoints(Points[i - 1], Points[i]);
                }
                m_PipeData.m_Length = length;
            }
        }

        /// <summary>
        /// 更新弯头数
        /// </summary>
        private void UpdateElbows()
        {
            if (m_PipeData != null)
            {
                m_PipeData.m_Elbows = GeometricCalculationHelper.GetElbowsOfPipe(Points);
            }
        }

        /// <summary>
        /// 更新内容区域：覆盖所有点及预览点（点为画布坐标，Left/Top 保持 0）
        /// </summary>
        private void UpdateArea()
        {
            // The size is the largest X and Y, not max minus min: points (10,20) and (50,5) with
            // preview (70,30) give 70 by 30. With no points the size is kept.
            var all = GetConnectPoints().Concat(PreviewPoints).ToList();
            if (all.Count > 0)
            {
                ItemWidth = all.Max(p => p.X);
                ItemHeight = all.Max(p => p.Y);
            }
        }

        /// <summary>
        /// 管道的连接点
        /// </summary>
        private IEnumerable<PointModel> GetConnectPoints()
        {
            return Points;
        }
    }
}
