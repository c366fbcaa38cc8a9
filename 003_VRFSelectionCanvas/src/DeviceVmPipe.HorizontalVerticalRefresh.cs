/*
 * Rebuilds a pipe's middle points from the upstream device: old PipeMiddle points are removed,
 * then the newly computed points are inserted in order after the first point.
 */
using System.Linq;
using System.Windows;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using System.Collections.Generic;

namespace VRFSelectionCanvas
{
    public partial class DeviceVmPipe : DesignerItemViewModelBase
    {
        public void RefreshPipeHorizontalVertical()
        {
            if (m_UpstreamDev != null)
            {
                // ToList copies the matches first, so removing from Points does not change the
                // collection while it is being enumerated.
                List<PointModel> oldPoints = Points.Where(item => item.PointPosition == PointPosition.PipeMiddle).ToList();
                foreach (PointModel _point in oldPoints)
                {
                    Points.Remove(_point);
                }

                var horizontalVerticalPoints = new List<PointModel>();
                GetPipeHorizontalVerticalList(horizontalVerticalPoints);
                int index = 1;
                foreach (PointModel _point in horizontalVerticalPoints)
                {

                    // Incrementing from 1 keeps the computed order after the first element: [A, M,
                    // B] becomes [A, P1, P2, B].
                    Points.Insert(index++, _point);
                }
            }
        }


    }
}
