/*
 * Holds the state of a ranging ruler tool on the selection canvas. That state is a polyline of
 * PointModel vertices (Points), preview entries around a dragged vertex or segment, a two-point
 * displacement pair, and the RulerStart/RulerEnd pair that marks the measured segment. Every
 * settable property passes its new value through UpdateProperty. UpdatePreviewControls runs a drag
 * as two calls: the first marks the dragged point or line and fills PreviewPoints through
 * UpdatePreviewPoints, and a later call, made once the matching PreviewDragged item is set, frees
 * the item and clears the preview. UpdateDisplacementPoints and the ruler methods read the same
 * drag state or points passed in.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using VRFSelector.ViewModel;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;

namespace VRFSelector.View.SelectionCanvasControls.ViewModel
{
    /// <summary>
    /// View model for one ruler. The Dragged and PreviewDragged members are shared state between
    /// UpdatePreviewControls, UpdatePreviewPoints and UpdateDisplacementPoints, so they must be set
    /// before those methods are called.
    /// </summary>
    [Serializable]
    public class VmToolRangingRuler : BaseViewModel
    {
        private bool isSelected = false;
        /// <summary>
        /// Position inside PreviewPoints of the entry that stands for the dragged vertex, or the
        /// first vertex of a dragged segment. A value of -1 means no preview is built.
        /// </summary>
        private int previewIndex = -1;
        /// <summary>
        /// Filled only by UpdateDisplacementPoints, with either nothing or exactly two entries: the
        /// dragged item's PointModel followed by its preview counterpart's.
        /// </summary>
        private ObservableCollection<PointModel> displacementPoints = new ObservableCollection<PointModel>();
        private ObservableCollection<PointModel> previewPoints = new ObservableCollection<PointModel>();
        /// <summary>
        /// Ordered vertices of the ruler polyline. The preview and ruler methods find neighbours by
        /// index in this list.
        /// </summary>
        private ObservableCollection<PointModel> points = new ObservableCollection<PointModel>();

        private PathGeometry displacementLineGeometry = new PathGeometry();
        private PathGeometry previewLineGeometry = new PathGeometry();
        /// <summary>
        /// Backing field of the LineGeometry property.
        /// </summary>
        private PathGeometry pathGeometry = new PathGeometry();

        private ObservableCollection<PipeMiddleLine> previewLineList = new ObservableCollection<PipeMiddleLine>();
        private ObservableCollection<PipeMiddleLine> lineList = new ObservableCollection<PipeMiddleLine>();
        private ObservableCollection<PipeMiddlePoint> previewPointList = new ObservableCollection<PipeMiddlePoint>();
        private ObservableCollection<PipeMiddlePoint> pointList = new ObservableCollection<PipeMiddlePoint>();

        private Point? clickPathPoint = null;
        private PipeMiddlePoint previewDraggedMiddlePoint = null;
        /// <summary>
        /// Item under drag. UpdatePreviewPoints writes its PreviousPointModel, so it must be
        /// non-null whenever that method runs with IsDrawing true or with a single index.
        /// </summary>
        private PipeMiddlePoint draggedMiddlePoint = null;
        private PipeMiddlePoint editedMiddlePoint = null;
        private PipeMiddleLine previewDraggedMiddleLine = null;
        private PipeMiddleLine draggedMiddleLine = null;
        private PipeMiddleLine editedMiddleLine = null;
        private PointModel rulerStart;
        private PointModel rulerEnd;
        private ToolVmRangingRuler vmRangingRuler = null;

        public bool PointsChanged { get; set; } = false;

        public bool IsSelected
        {
            get => isSelected;
            set => this.UpdateProperty(ref isSelected, value, nameof(IsSelected));
        }

        public int PreviewIndex
        {
            get => previewIndex;
            set => this.UpdateProperty(ref previewIndex, value, nameof(PreviewIndex));
        }

        public ObservableCollection<PointModel> DisplacementPoints
        {
            get => displacementPoints;
            set => this.UpdateProperty(ref displacementPoints, value, nameof(DisplacementPoints));
        }

        public ObservableCollection<PointModel> PreviewPoints
        {
            get => previewPoints;
            set => this.UpdateProperty(ref previewPoints, value, nameof(PreviewPoints));
        }

        public ObservableCollection<PointModel> Points
        {
            get => points;
            set => this.UpdateProperty(ref points, value, nameof(Points));
        }

        public PathGeometry DisplacementLineGeometry
        {
            get => displacementLineGeometry;
            set => this.UpdateProperty(ref displacementLineGeometry, value, nameof(DisplacementLineGeometry));
        }

        public PathGeometry PreviewLineGeometry
        {
            get => previewLineGeometry;
            set => this.UpdateProperty(ref previewLineGeometry, value, nameof(PreviewLineGeometry));
        }

        public PathGeometry LineGeometry
        {
            get => pathGeometry;
            set => this.UpdateProperty(ref pathGeometry, value, nameof(LineGeometry));
        }

        public ObservableCollection<PipeMiddleLine> PreviewLineList
        {
            get => previewLineList;
            set => this.UpdateProperty(ref previewLineList, value, nameof(PreviewLineList));
        }

        public ObservableCollection<PipeMiddleLine> LineList
        {
            get => lineList;
            set => this.UpdateProperty(ref lineList, value, nameof(LineList));
        }

        public ObservableCollection<PipeMiddlePoint> PreviewPointList
        {
            get => previewPointList;
            set => this.UpdateProperty(ref previewPointList, value, nameof(PreviewPointList));
        }

        public ObservableCollection<PipeMiddlePoint> PointList
        {
            get => pointList;
            set => this.UpdateProperty(ref pointList, value, nameof(PointList));
        }

        public Point? ClickPathPoint
        {
            get => clickPathPoint;
            set => this.UpdateProperty(ref clickPathPoint, value, nameof(ClickPathPoint));
        }

        public PipeMiddlePoint PreviewDraggedMiddlePoint
        {
            get => previewDraggedMiddlePoint;
            set => this.UpdateProperty(ref previewDraggedMiddlePoint, value, nameof(PreviewDraggedMiddlePoint));
        }

        public PipeMiddlePoint DraggedMiddlePoint
        {
            get => draggedMiddlePoint;
            set => this.UpdateProperty(ref draggedMiddlePoint, value, nameof(DraggedMiddlePoint));
        }

        public PipeMiddleLine PreviewDraggedMiddleLine
        {
            get => previewDraggedMiddleLine;
            set => this.UpdateProperty(ref previewDraggedMiddleLine, value, nameof(PreviewDraggedMiddleLine));
        }

        public PipeMiddleLine DraggedMiddleLine
        {
            get => draggedMiddleLine;
            set => this.UpdateProperty(ref draggedMiddleLine, value, nameof(DraggedMiddleLine));
        }

        public PipeMiddlePoint EditedMiddlePoint
        {
            get => editedMiddlePoint;
            set => this.UpdateProperty(ref editedMiddlePoint, value, nameof(EditedMiddlePoint));
        }

        public PipeMiddleLine EditedMiddleLine
        {
            get => editedMiddleLine;
            set => this.UpdateProperty(ref editedMiddleLine, value, nameof(EditedMiddleLine));
        }

        public PointModel RulerStart
        {
            get => rulerStart;
            set => this.UpdateProperty(ref rulerStart, value, nameof(RulerStart));
        }

        public PointModel RulerEnd
        {
            get => rulerEnd;
            set => this.UpdateProperty(ref rulerEnd, value, nameof(RulerEnd));
        }

        public ToolVmRangingRuler VmRangingRuler
        {
            get => vmRangingRuler;
            set => this.UpdateProperty(ref vmRangingRuler, value, nameof(VmRangingRuler));
        }

        #region 方法

        /// <summary>
        /// With IsDrawing true, the current dragged point is set back to IsFree and the last entry
        /// of PointList becomes the dragged point. This needs both DraggedMiddlePoint and a
        /// non-empty PointList. Otherwise a dragged point is checked before a dragged line, so only
        /// one of them is handled per call.
        /// </summary>
        public void UpdatePreviewControls(bool IsDrawing)
        {
            if (IsDrawing)
            {
                DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsFree;
                DraggedMiddlePoint = PointList[PointList.Count - 1];
            }
            else
            {
                if (DraggedMiddlePoint != null)
                {
                    // No preview counterpart yet means the drag is starting. The point is marked
                    // IsDrag, and the preview is built around its index in Points. If its
                    // PointModel is not in Points, IndexOf gives -1 and the preview stays empty.
                    if (PreviewDraggedMiddlePoint == null)
                    {
                        DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsDrag;
                        UpdatePreviewPoints(false, Points.IndexOf(DraggedMiddlePoint.PointModel));
                    }
                    else
                    {
                        // A preview counterpart is present, so the drag ends.
                        // UpdatePreviewPoints(false) with the default index only clears
                        // PreviewPoints and resets PreviewIndex, and both drag references are
                        // dropped so the next call starts fresh.
                        DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsFree;
                        UpdatePreviewPoints(false);
                        PreviewDraggedMiddlePoint = null;
                        DraggedMiddlePoint = null;
                    }
                }
                else if (DraggedMiddleLine != null)
                {
                    if (PreviewDraggedMiddleLine == null)
                    {
                        DraggedMiddleLine.PointModel.PointStatus = PointStatus.IsDrag;
                        // The segment's status is taken from its PointModel, while the preview is
                        // built from the indices of its two end vertices PointModel1 and
                        // PointModel2.
                        UpdatePreviewPoints(false, Points.IndexOf(DraggedMiddleLine.PointModel1), Points.IndexOf(DraggedMiddleLine.PointModel2));
                    }
                    else
                    {
                        DraggedMiddleLine.PointModel.PointStatus = PointStatus.IsFree;
                        UpdatePreviewPoints(false);
                        PreviewDraggedMiddleLine = null;
                        DraggedMiddleLine = null;
                    }
                }
            }
        }
        //一条线的多个预览点
        public void UpdatePreviewPoints(bool IsDrawing, int index1 = -1, int index2 = -1)
        {
            PreviewIndex = -1;
            PreviewPoints.Clear();
            if (IsDrawing)
            {
                // Drawing previews only the last vertex, with PreviewIndex left at -1.
                PreviewPoints.Add(Points[Points.Count - 1].Copy());
                DraggedMiddlePoint.PreviousPointModel = Points[Points.Count - 1];
            }
            else
            {
                if (index1 == -1)
                {
                    // With no index given, the method only clears the preview, which is how
                    // UpdatePreviewControls ends a drag.
                    return;
                }
                if (index2 == -1)
                {
                    // Single vertex: the preview holds the vertex and its existing neighbours. For
                    // example, with 5 points and index1 2 it holds entries 1, 2 and 3,
                    // PreviewIndex is 1, and PreviousPointModel is Points[1].
                    if (Points.Count >= 2)
                    {
                        if (index1 == 0)
                        {
                            PreviewPoints.Add(Points[index1].Copy());
                            PreviewPoints.Add(Points[index1 + 1].Copy());
                            PreviewIndex = 0;
                            // For the first vertex there is no earlier neighbour, so the following
                            // vertex becomes PreviousPointModel.
                            DraggedMiddlePoint.PreviousPointModel = Points[index1 + 1];
                        }
                        else if (index1 == Points.Count - 1)
                        {
                            PreviewPoints.Add(Points[index1 - 1].Copy());
                            PreviewPoints.Add(Points[index1].Copy());
                            PreviewIndex = 1;
                            DraggedMiddlePoint.PreviousPointModel = Points[index1 - 1];
                        }
                        else
                        {
                            PreviewPoints.Add(Points[index1 - 1].Copy());
                            PreviewPoints.Add(Points[index1].Copy());
                            PreviewPoints.Add(Points[index1 + 1].Copy());
                            PreviewIndex = 1;
                            DraggedMiddlePoint.PreviousPointModel = Points[index1 - 1];
                        }
                    }
                    else
                    {
                        // A lone vertex has no neighbour, so it is its own PreviousPointModel.
                        PreviewPoints.Add(Points[index1].Copy());
                        PreviewIndex = 0;
                        DraggedMiddlePoint.PreviousPointModel = Points[index1];
                    }
                }
                else
                {
                    // Segment: index2 + 1 is read as the vertex after the segment and index1 ==
                    // Count - 2 as the segment ending at the last vertex, so index2 is expected to
                    // be index1 + 1. For example, with 6 points and indices 2 and 3 the preview
                    // holds entries 1, 2, 3 and 4, with PreviewIndex 1. This branch does not set
                    // PreviousPointModel.
                    if (Points.Count >= 3)
                    {
                        if (index1 == 0)
                        {
                            PreviewPoints.Add(Points[index1].Copy());
                            PreviewPoints.Add(Points[index2].Copy());
                            PreviewPoints.Add(Points[index2 + 1].Copy());
                            PreviewIndex = 0;
                        }
                        else if (index1 == Points.Count - 2)
                        {
                            PreviewPoints.Add(Points[index1 - 1].Copy());
                            PreviewPoints.Add(Points[index1].Copy());
                            PreviewPoints.Add(Points[index2].Copy());
                            PreviewIndex = 1;
                        }
                        else
                        {
                            PreviewPoints.Add(Points[index1 - 1].Copy());
                            PreviewPoints.Add(Points[index1].Copy());
                            PreviewPoints.Add(Points[index2].Copy());
                            PreviewPoints.Add(Points[index2 + 1].Copy());
                            PreviewIndex = 1;
                        }
                    }
                    else
                    {
                        // With only two vertices the segment is the whole polyline, so no
                        // neighbours are added.
                        PreviewPoints.Add(Points[index1].Copy());
                        PreviewPoints.Add(Points[index2].Copy());
                        PreviewIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// A dragged point wins over a dragged line. If neither has both its item and its preview
        /// counterpart set, the list stays empty.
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
        /// Same neighbour choice as UpdateRuler(Points, pm), but the vertex pm is replaced by
        /// preview. The parameter Points hides the property of that name, so the index is looked up
        /// in the passed list. A null pm, fewer than 2 points, or pm missing from the list leaves
        /// both ends null.
        /// </summary>
        public void UpdatePreviewRuler(ObservableCollection<PointModel> Points, PointModel pm, PointModel preview)
        {
            RulerStart = null;
            RulerEnd = null;

            if (pm != null)
            {
                if (Points.Count >= 2)
                {
                    int index = Points.IndexOf(pm);

                    if (index == -1)
                    {
                        return;
                    }

                    // The first vertex has no earlier neighbour, so the ruler runs from the
                    // preview to the next vertex. In the other two cases preview is the end point.
                    if (index == 0)
                    {
                        RulerStart = preview;
                        RulerEnd = Points[index + 1];
                    }
                    else if (index == Points.Count - 1)
                    {
                        RulerStart = Points[index - 1];
                        RulerEnd = preview;
                    }
                    else
                    {
                        // An inner vertex measures against its earlier neighbour, exactly as the
                        // last vertex does. For example, with 4 points and pm at index 2 the ruler
                        // runs from Points[1] to preview.
                        RulerStart = Points[index - 1];
                        RulerEnd = preview;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the ruler to the segment that ends at pm, or, when pm is the first vertex, the
        /// segment that starts there. For example, with 4 points, pm at index 0 gives 0 to 1 and pm
        /// at index 3 gives 2 to 3. The ends stay null under the same conditions as in
        /// UpdatePreviewRuler.
        /// </summary>
        public void UpdateRuler(ObservableCollection<PointModel> Points, PointModel pm)
        {
            RulerStart = null;
            RulerEnd = null;

            if (pm != null)
            {
                if (Points.Count >= 2)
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
                    }
                    else if (index == Points.Count - 1)
                    {
                        RulerStart = Points[index - 1];
                        RulerEnd = Points[index];
                    }
                    else
                    {
                        RulerStart = Points[index - 1];
                        RulerEnd = Points[index];
                    }
                }
            }
        }

        /// <summary>
        /// Sets the ruler ends to the two given points with no lookup in Points and no checks, so
        /// either end may be null.
        /// </summary>
        public void UpdateRuler(PointModel p1, PointModel p2)
        {
            RulerStart = null;
            RulerEnd = null;

            RulerStart = p1;
            RulerEnd = p2;
        }
        #endregion
    }
}
