/*
 * Holds one pipe segment for the piping diagram. It keeps the polyline points to draw, the pipe
 * model, and an optional block valve, and each setter raises change notification for bindings.
 */
using System.Windows.Media;
using VRFProject.Piping.PipingComponent;

namespace VRFSelector.ViewModel.Model.PipingModel
{
    /// <summary>
    /// 配管图中一段管道的显示数据：折线各点、管道、所带截止阀
    /// </summary>
    public class VmPipe : BaseViewModel
    {
        private PointCollection points;
        public PointCollection m_Points
        {
            get { return points; }
            set { UpdateProperty(ref points, value, "m_Points"); }
        }

        private BasePipe basePipe;
        public BasePipe m_BasePipe
        {
            get { return basePipe; }
            set { UpdateProperty(ref basePipe, value, "m_BasePipe"); }
        }

        private BlockValve1 blockValve;
        public BlockValve1 m_BlockValve
        {
            get { return blockValve; }
            set { UpdateProperty(ref blockValve, value, "m_BlockValve"); }
        }
    }
}
