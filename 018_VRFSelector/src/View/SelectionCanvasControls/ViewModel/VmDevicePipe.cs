/*
 * Holds the editing state of one pipe on the selection canvas and builds, from that state, the
 * point sets the canvas uses while a pipe vertex or segment is drawn or dragged. The wrapped
 * DeviceVmPipe owns the committed Points and a PreviewPoints list. UpdatePreviewControls reads
 * DraggedMiddlePoint or DraggedMiddleLine and their preview counterparts to decide whether a drag
 * is starting or ending, then calls UpdatePreviewPoints to refill PreviewPoints from the
 * neighbouring points and set PreviewIndex. UpdateDisplacementPoints and the ruler methods fill
 * further bound values from the same objects, and every property setter goes through the base
 * class's UpdateProperty.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;

namespace VRFSelector.View.SelectionCanvasControls.ViewModel
{
    /// <summary>
    /// Marked Serializable; the collection and geometry fields are created with their declarations,
    /// so bindings start with empty values rather than null.
    /// </summary>
    [Serializable]
    public class VmDevicePipe : VRFSelector.ViewModel.BaseViewModel
    {
        /// <summary>
        /// Assigns through the property rather than the field, so UpdateProperty also runs during
        /// construction.
        /// </summary>
        public VmDevicePipe(DeviceVmPipe dvp)
        {
            m_DeviceVmPipe = dvp;
        }
        private DeviceVmPipe deviceVmPipe;
        public DeviceVmPipe m_DeviceVmPipe
        {
            get { return deviceVmPipe; }
            set
            {
                UpdateProperty(ref deviceVmPipe, value);
            }
        }


        /// <summary>
        /// Set by UpdatePreviewPoints to the position in PreviewPoints of the entry taken from the
        /// dragged point, or the first endpoint of a dragged segment; -1 means no such entry, as in
        /// drawing mode or after clearing.
        /// </summary>
        private int previewIndex = -1;
        public int PreviewIndex
        {
            get { return previewIndex; }
            set { UpdateProperty(ref previewIndex, value); }
        }

        /// <summary>
        /// Filled by UpdateDisplacementPoints with two entries, the dragged object's model followed
        /// by its preview's model, or left empty.
        /// </summary>
        private ObservableCollection<PointModel> displacementPoints = new ObservableCollection<PointModel>();
        public ObservableCollection<PointModel> DisplacementPoints
        {
            get { return displacementPoints; }
            set { UpdateProperty(ref displacementPoints, value); }
        }

        private PathGeometry displacementLineGeometry = new PathGeometry();
        public PathGeometry DisplacementLineGeometry
        {
            get { return displacementLineGeometry; }
            set { UpdateProperty(ref displacementLineGeometry, value); }
        }

        private PathGeometry previewLineGeometry = new PathGeometry();
        public PathGeometry PreviewLineGeometry
        {
            get { return previewLineGeometry; }
            set { UpdateProperty(ref previewLineGeometry, value); }
        }

        private PathGeometry pathGeometry = new PathGeometry();
        public PathGeometry LineGeometry
        {
            get { return pathGeometry; }
            set
            {
                UpdateProperty(ref pathGeometry, value);
            }
        }
        /// <summary>
        /// UpdatePreviewControls sets this to true when a draw or drag preview starts and to false
        /// when a drag finishes.
        /// </summary>
        private bool isShowTick = false;
        public bool IsShowTick
        {
            get { return isShowTick; }
            set
            {
                UpdateProperty(ref isShowTick, value);
            }
        }


        private ObservableCollection<PipeMiddleLine> previewLineList = new ObservableCollection<PipeMiddleLine>();
        public ObservableCollection<PipeMiddleLine> PreviewLineList
        {
            get { return previewLineList; }
            set { UpdateProperty(ref previewLineList, value); }
        }


        private ObservableCollection<PipeMiddleLine> lineList = new ObservableCollection<PipeMiddleLine>();
        public ObservableCollection<PipeMiddleLine> LineList
        {
            get { return lineList; }
            set { UpdateProperty(ref lineList, value); }
        }

        private ObservableCollection<PipeMiddleLine> connectPointLineList = new ObservableCollection<PipeMiddleLine>();
        public ObservableCollection<PipeMiddleLine> ConnectPointLineList
        {
            get { return connectPointLineList; }
            set { UpdateProperty(ref connectPointLineList, value); }
        }

        private ObservableCollection<PipeMiddlePoint> previewPointList = new ObservableCollection<PipeMiddlePoint>();
        public ObservableCollection<PipeMiddlePoint> PreviewPointList
        {
            get { return previewPointList; }
            set { UpdateProperty(ref previewPointList, value); }
        }

        /// <summary>
        /// UpdatePreviewControls takes the last element as the new drawing point, so this list must
        /// be non-empty when it is called with IsDrawing true.
        /// </summary>
        private ObservableCollection<PipeMiddlePoint> pointList = new ObservableCollection<PipeMiddlePoint>();
        public ObservableCollection<PipeMiddlePoint> PointList
        {
            get { return pointList; }
            set { UpdateProperty(ref pointList, value); }
        }

        private Nullable<Point> clickPathPoint;
        public Nullable<Point> ClickPathPoint
        {
            get { return clickPathPoint; }
            set { UpdateProperty(ref clickPathPoint, value); }
        }

        /// <summary>
        /// UpdatePreviewControls treats null here as the start of a point drag and non-null as its
        /// end, after which it resets both this and DraggedMiddlePoint to null.
        /// </summary>
        private PipeMiddlePoint previewDraggedMiddlePoint;
        public PipeMiddlePoint PreviewDraggedMiddlePoint
        {
            get { return previewDraggedMiddlePoint; }
            set { UpdateProperty(ref previewDraggedMiddlePoint, value); }
        }

        private PipeMiddlePoint draggedMiddlePoint;
        public PipeMiddlePoint DraggedMiddlePoint
        {
            get { return draggedMiddlePoint; }
            set { UpdateProperty(ref draggedMiddlePoint, value); }
        }

        /// <summary>
        /// Plays the same start-or-end role for segment drags as PreviewDraggedMiddlePoint does for
        /// point drags.
        /// </summary>
        private PipeMiddleLine previewDraggedMiddleLine;
        public PipeMiddleLine PreviewDraggedMiddleLine
        {
            get { return previewDraggedMiddleLine; }
            set { UpdateProperty(ref previewDraggedMiddleLine, value); }
        }

        private PipeMiddleLine editLockMiddleLine;
        public PipeMiddleLine EditedLockMiddleLine
        {
            get { return editLockMiddleLine; }
            set { UpdateProperty(ref editLockMiddleLine, value); }
        }


        private PipeMiddleLine draggedMiddleLine;
        public PipeMiddleLine DraggedMiddleLine
        {
            get { return draggedMiddleLine; }
            set { UpdateProperty(ref draggedMiddleLine, value); }
        }

        private PipeMiddlePoint editedMiddlePoint;
        public PipeMiddlePoint EditedMiddlePoint
        {
            get { return editedMiddlePoint; }
            set { UpdateProperty(ref editedMiddlePoint, value); }
        }

        private PipeMiddleLine editedMiddleLine;
        public PipeMiddleLine EditedMiddleLine
        {
            get { return editedMiddleLine; }
            set { UpdateProperty(ref editedMiddleLine, value); }
        }

        /// <summary>
        /// The ruler pairs describe up to two measured segments: the first pair covers the segment
        /// before the chosen point, and the second pair covers the segment after it or the link to
        /// a connected point; any unused pair is left null.
        /// </summary>
        private PointModel rulerStart;
        public PointModel RulerStart
        {
            get { return rulerStart; }
            set { UpdateProperty(ref rulerStart, value); }
        }

        private PointModel rulerEnd;
        public PointModel RulerEnd
        {
            get { return rulerEnd; }
            set { UpdateProperty(ref rulerEnd, value); }
        }

        private PointModel rulerStart2;
        public PointModel RulerStart2
        {
            get { return rulerStart2; }
            set { UpdateProperty(ref rulerStart2, value); }
        }

        private PointModel rulerEnd2;
        public PointModel RulerEnd2
        {
            get { return rulerEnd2; }
            set { UpdateProperty(ref rulerEnd2, value); }
        }


        /// <summary>
        /// Begins drawing from DraggedMiddlePoint only if it is a start point whose status is not
        /// Decided, and returns whether drawing began. If that point sits at index 0 of Points,
        /// UpdateMainPipePointsReverse(true) runs before the status changes to IsDrawing; an index
        /// of -1 skips that call. A null DraggedMiddlePoint throws a NullReferenceException.
        /// </summary>
        public bool DrawingDeviceVmPipe()
        {
            if (DraggedMiddlePoint.PointModel.PointPosition == PointPosition.StartPoint && DraggedMiddlePoint.PointModel.PointStatus != PointStatus.Decided)
            {
                if (m_DeviceVmPipe.Points.IndexOf(DraggedMiddlePoint.PointModel) == 0)
                {
                    m_DeviceVmPipe.UpdateMainPipePointsReverse(true);
                }

                DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsDrawing;
                return true;
            }
            return false;

        }

        /// <summary>
        /// Moves the preview state forward one step. With IsDrawing true, it switches
        /// DraggedMiddlePoint to the last PointList entry. Otherwise, the first call for a dragged
        /// point or segment builds its preview, and a later call, once the preview object is set,
        /// clears everything.
        /// </summary>
        public void UpdatePreviewControls(bool IsDrawing)
        {
            if (IsDrawing)
            {
                // The point being released keeps its status only if it is Decided; any other
                // status returns to IsFree before the dragged point is replaced.
                switch (DraggedMiddlePoint.PointModel.PointStatus)
                {
                    case PointStatus.Decided:
                        break;
                    default:
                        DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsFree;
                        break;
                }

                DraggedMiddlePoint = PointList[PointList.Count - 1];
                DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsDrawing;
                IsShowTick = true;
            }
            else
            {
                // A dragged point takes precedence over a dragged segment when both are set; with
                // neither set, nothing changes.
                if (DraggedMiddlePoint != null)
                {
                    if (PreviewDraggedMiddlePoint == null)
                    {
                        // Start of a point drag: the point is marked IsDrag and the preview is
                        // built around its index in Points. If it is not in Points, IndexOf gives
                        // -1 and the preview stays empty.
                        DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsDrag;
                        UpdatePreviewPoints(IsDrawing, m_DeviceVmPipe.Points.IndexOf(DraggedMiddlePoint.PointModel));
                        IsShowTick = true;
                    }
                    else
                    {
                        // End of a point drag: a Decided point keeps its status, and any other
                        // point returns to IsFree.
                        if (DraggedMiddlePoint.PointModel.PointStatus != PointStatus.Decided)
                        {
                            DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsFree;
                        }
                        // The call passes no indices, so index1 defaults to -1;
                        // UpdatePreviewPoints then only clears PreviewPoints and resets
                        // PreviewIndex to -1.
                        UpdatePreviewPoints(false);
                        PreviewDraggedMiddlePoint = null;
                        DraggedMiddlePoint = null;
                        IsShowTick = false;
                    }

                }
                else if (DraggedMiddleLine != null)
                {
                    if (PreviewDraggedMiddleLine == null)
                    {
                        // For a segment, the status is kept on the segment's own PointModel, while
                        // the preview is built from the indices of its two endpoint models.
                        DraggedMiddleLine.PointModel.PointStatus = PointStatus.IsDrag;
                        UpdatePreviewPoints(IsDrawing, m_DeviceVmPipe.Points.IndexOf(DraggedMiddleLine.PointModel1), m_DeviceVmPipe.Points.IndexOf(DraggedMiddleLine.PointModel2));
                        IsShowTick = true;
                    }
                    else
                    {
                        // At the end of a segment drag the status always returns to IsFree,
                        // because segments have no Decided check.
                        DraggedMiddleLine.PointModel.PointStatus = PointStatus.IsFree;
                        UpdatePreviewPoints(false);
                        PreviewDraggedMiddleLine = null;
                        DraggedMiddleLine = null;
                        IsShowTick = false;
                    }
                }
            }

        }

        /// <summary>
        /// Always clears PreviewPoints and resets PreviewIndex first, then adds Copy() results of
        /// the points next to the dragged point or segment. PreviewIndex ends up at the entry taken
        /// from Points[index1]. Example: with 4 points and index1 = 2, PreviewPoints becomes copies
        /// of points 1, 2 and 3, and PreviewIndex is 1.
        /// </summary>
        public void UpdatePreviewPoints(bool IsDrawing, int index1 = -1, int index2 = -1)
        {
            PreviewIndex = -1;
            m_DeviceVmPipe.PreviewPoints.Clear();
            if (IsDrawing)
            {
                // In drawing mode only the last point is previewed. PreviousPointModel refers to
                // the entry in Points itself, not the copy, and PreviewIndex stays -1.
                m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[m_DeviceVmPipe.Points.Count - 1].Copy());
                DraggedMiddlePoint.PreviousPointModel = m_DeviceVmPipe.Points[m_DeviceVmPipe.Points.Count - 1];
            }
            else
            {
                // An index1 of -1, whether defaulted or returned by a failed IndexOf, leaves
                // PreviewPoints empty.
                if (index1 == -1)
                {
                    return;
                }
                if (index2 == -1)
                {
                    if (m_DeviceVmPipe.Points.Count >= 2)
                    {
                        // For the head point, when it is connected, the order is neighbour, head,
                        // then the connected point's display point, so the head sits in the middle
                        // at index 1. When it is not connected, the head comes first at index 0.
                        if (index1 == 0)
                        {
                            if (m_DeviceVmPipe.Points[index1].IsPointConnected)
                            {
                                PreviewIndex = 1;

                                m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1 + 1].Copy());
                                m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1].Copy());
                                m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1].m_ConnectedPoint.m_VirtualDisplayPoint.Copy());
                                DraggedMiddlePoint.PreviousPointModel = m_DeviceVmPipe.Points[index1 + 1];
                            }
                            else
                            {
                                PreviewIndex = 0;

                                m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1].Copy());
                                m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1 + 1].Copy());
                                DraggedMiddlePoint.PreviousPointModel = m_DeviceVmPipe.Points[index1 + 1];
                            }
                        }
                        else if (index1 == m_DeviceVmPipe.Points.Count - 1)
                        {

                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1 - 1].Copy());
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1].Copy());
                            if(m_DeviceVmPipe.Points[index1].IsPointConnected)
                            {
                                m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1].m_ConnectedPoint.m_VirtualDisplayPoint.Copy());
                            }
                            PreviewIndex = 1;
                            DraggedMiddlePoint.PreviousPointModel = m_DeviceVmPipe.Points[index1 - 1];
                        }
                        else
                        {
                            // An interior point is previewed with both neighbours, and
                            // PreviousPointModel is the neighbour before it.
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1 - 1].Copy());
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1].Copy());
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1 + 1].Copy());
                            PreviewIndex = 1;
                            DraggedMiddlePoint.PreviousPointModel = m_DeviceVmPipe.Points[index1 - 1];
                        }
                    }
                    else
                    {
                        // With fewer than two points only the point itself is previewed, and it
                        // also serves as its own PreviousPointModel.
                        m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1].Copy());
                        PreviewIndex = 0;
                        DraggedMiddlePoint.PreviousPointModel = m_DeviceVmPipe.Points[index1];
                    }
                }
                else
                {
                    // Segment branch: the index ranges used here hold when index2 is index1 + 1.
                    // Example: with 5 points, segment (1,2) gives points 0,1,2,3 with PreviewIndex
                    // 1, and segment (3,4) meets index1 == Count - 2 and gives points 2,3,4 with
                    // PreviewIndex 1. This branch does not set PreviousPointModel.
                    if (m_DeviceVmPipe.Points.Count >= 3)
                    {
                        // The first segment has no point before it, so the preview is its two
                        // endpoints plus the next point, with PreviewIndex 0.
                        if (index1 == 0)
                        {
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1].Copy());
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index2].Copy());
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index2 + 1].Copy());
                            PreviewIndex = 0;
                        }
                        else if (index1 == m_DeviceVmPipe.Points.Count - 2)
                        {
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1 - 1].Copy());
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1].Copy());
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index2].Copy());
                            PreviewIndex = 1;
                        }
                        else
                        {
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1 - 1].Copy());
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1].Copy());
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index2].Copy());
                            m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index2 + 1].Copy());
                            PreviewIndex = 1;
                        }
                    }
                    else
                    {
                        // With fewer than three points the preview is just the segment's two
                        // endpoints.
                        m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index1].Copy());
                        m_DeviceVmPipe.PreviewPoints.Add(m_DeviceVmPipe.Points[index2].Copy());
                        PreviewIndex = 0;
                    }
                }

            }

        }

        /// <summary>
        /// Pairs the committed model with its preview model so the displacement between them can be
        /// drawn. A dragged point takes precedence over a dragged segment, and if neither has both
        /// objects set the collection is left empty.
        /// </summary>
        public void UpdateDisplacementPoints()
        {
           DisplacementPoints.Clear();
            if (DraggedMiddlePoint != null && PreviewDraggedMiddlePoint != null)
            {
                DisplacementPoints.Add(DraggedMiddlePoint.PointModel);
                DisplacementPoints.Add(PreviewDraggedMiddlePoint.PointModel);
            }
            else if (DraggedMiddleLine != null && PreviewDraggedMiddleLine != null)
            {
                DisplacementPoints.Add(DraggedMiddleLine.PointModel);
                DisplacementPoints.Add(PreviewDraggedMiddleLine.PointModel);
            }
        }

        /// <summary>
        /// Like UpdateRuler, but measures to the preview position instead of pm's own position.
        /// Example: for an interior pm at index 2, the rulers run from point 1 to preview and from
        /// preview to point 3. All four ruler values are cleared first, so a null pm, fewer than
        /// two points, or a pm missing from Points leaves every ruler null.
        /// </summary>
        public void UpdatePreviewRuler(ObservableCollection<PointModel> Points,PointModel pm,PointModel preview)
        {
            RulerStart = null;
            RulerEnd = null;
            RulerStart2 = null;
            RulerEnd2 = null;
            if(pm != null && Points.Count >= 2)
            {
                int index = Points.IndexOf(pm);
                if (index == -1)
                {
                    return;
                }

                // At either end of the list only one neighbour exists, so only the first ruler
                // pair is set.
                if(index == 0)
                {
                    RulerStart = preview;
                    RulerEnd = Points[index + 1];
                }
                else if (index == Points.Count - 1)
                {
                    RulerStart = Points[index-1];
                    RulerEnd = preview;
                }
                else
                {
                    RulerStart = Points[index - 1];
                    RulerEnd = preview;
                    RulerStart2 = preview;
                    RulerEnd2 = Points[index + 1];
                }
            }
        }

        /// <summary>
        /// Sets the rulers around pm's committed position. At either end, a connected point also
        /// gets a second ruler to its connected point's display point. That ruler runs from the
        /// display point to the head at index 0, and from the tail to the display point at the last
        /// index.
        /// </summary>
        public void UpdateRuler(ObservableCollection<PointModel> Points, PointModel pm)
        {
            RulerStart = null;
            RulerEnd = null;
            RulerStart2 = null;
            RulerEnd2 = null;
            if (pm != null && Points.Count >= 2)
            {
                int index = Points.IndexOf(pm);
                if (index == -1)
                {
                    return;
                }

                if (index == 0)
                {
                    RulerStart = Points[index];
                    RulerEnd = Points[index + 1];
                    if(Points[index].IsPointConnected)
                    {
                        RulerStart2 = Points[index].m_ConnectedPoint.m_VirtualDisplayPoint;
                        RulerEnd2 = Points[index];
                    }
                }
                else if (index == Points.Count - 1)
                {
                    RulerStart = Points[index - 1];
                    RulerEnd = Points[index];
                    if (Points[index].IsPointConnected)
                    {
                        RulerStart2 = Points[index];
                        RulerEnd2 = Points[index].m_ConnectedPoint.m_VirtualDisplayPoint;
                    }
                }
                else
                {
                    // An interior point gets rulers to both neighbours, and no connected point is
                    // considered.
                    RulerStart = Points[index - 1];
                    RulerEnd = Points[index];
                    RulerStart2 = Points[index];
                    RulerEnd2 = Points[index + 1];
                }
            }
        }

        /// <summary>
        /// Measures a single arbitrary pair of points. The second ruler pair is always cleared, and
        /// the first is cleared and then reassigned.
        /// </summary>
        public void UpdateRuler(PointModel p1,PointModel p2)
        {
            RulerStart = null;
            RulerEnd = null;
            RulerStart2 = null;
            RulerEnd2 = null;
            RulerStart = p1;
            RulerEnd = p2;
        }
    }
}
