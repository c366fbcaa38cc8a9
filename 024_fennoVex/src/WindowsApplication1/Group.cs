using System;

namespace WindowsApplication1
{
    /// <summary>
    /// Shapes handled as one. Dragging its ZOOM grip scales the group: GrpZoomX/Y are the new
    /// size over the size when the drag began.
    /// </summary>
    [Serializable]
    public class Group : Ele
    {
        public float GrpZoomX = 1f;
        public float GrpZoomY = 1f;

        public void setZoom(int x, int y)
        {
            GrpZoomX = (float)(x - startX) / Math.Max(1, startX1 - startX);
            GrpZoomY = (float)(y - startY) / Math.Max(1, startY1 - startY);
            X1 = x;
            Y1 = y;
        }
    }
}
