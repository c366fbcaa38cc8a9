/*
 * Holds the editing state of a scale-ruler tool on the selection canvas and the logic for dragging
 * its vertices and segments. Committed data (Points, PointList, LineList, LineGeometry) sits
 * beside preview counterparts that show a drag before it lands. A drag runs through
 * UpdatePreviewControls: the first call marks the grabbed handle and has UpdatePreviewPoints copy
 * the neighbouring vertices into PreviewPoints, and the second call clears the preview and the
 * drag. UpdateDisplacementPoints and the UpdateRuler overloads derive a displacement line and the
 * measured segment from that state. UpdateVmCanvasMouseStatus switches the canvas mode once
 * SetVmSelectionCanvas has supplied the canvas.
 */
using System;
using VRFSelector.ViewModel;
using System.Windows.Media;
using System.Collections.ObjectModel;
using VRFSelectionCanvas.Model;
using System.Windows;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;

namespace VRFSelector.View.SelectionCanvasControls.ViewModel
{
    [Serializable]
    public class VmToolScaleRuler : BaseViewModel
    {
        /// <summary>
        /// Null until SetVmSelectionCanvas is called; UpdateVmCanvasMouseStatus depends on it.
        /// </summary>
        private IDiagramViewModel _vmSelectionCanvas;

        private bool isSelected = false;

        public VmToolScaleRuler()
        {
        }

        /// <summary>
        /// Auto-property outside UpdateProperty; no method in this class reads or writes it.
        /// </summary>
        public bool PointsChanged { get; set; }
        public bool IsSelected
        {
            get { return isSelected; }
            set 
            {
                UpdateProperty(ref isSelected, value);
            }
        }

        /// <summary>
        /// -1 means no preview. UpdatePreviewPoints resets it to -1 on every call and leaves it
        /// there while drawing or when no index is given. Otherwise it is 0 when the dragged vertex
        /// or segment starts PreviewPoints, and 1 when one neighbour comes before it.
        /// </summary>
        private int previewIndex = -1;
        /// <summary>
        /// 预览索引
        /// 0：从PointList的索引0开始取两个点作为预览点
        /// 1：从PointList的索引1开始取两个点作为预览点
        /// </summary>
        public int PreviewIndex
        {
            get { return previewIndex; }
            set { UpdateProperty(ref previewIndex, value); }
        }

        /// <summary>
        /// Filled by UpdateDisplacementPoints with exactly two entries, the grabbed handle's
        /// PointModel and then the preview handle's, or left empty.
        /// </summary>
        private ObservableCollection<PointModel> displacementPoints = new ObservableCollection<PointModel>();
        public ObservableCollection<PointModel> DisplacementPoints
        {
            get { return displacementPoints; }
            set { UpdateProperty(ref displacementPoints, value); }
        }

        /// <summary>
        /// Rebuilt by UpdatePreviewPoints from the values returned by Copy() for the vertices
        /// around the drag, not from the entries of Points themselves.
        /// </summary>
        private ObservableCollection<PointModel> previewPoints = new ObservableCollection<PointModel>();
        public ObservableCollection<PointModel> PreviewPoints
        {
            get { return previewPoints; }
            set { UpdateProperty(ref previewPoints, value); }
        }

        /// <summary>
        /// Committed vertices. UpdatePreviewPoints indexes into them by position, and
        /// UpdatePreviewControls finds a handle's place with Points.IndexOf, so handle PointModels
        /// are expected to be entries of this list.
        /// </summary>
        private ObservableCollection<PointModel> points = new ObservableCollection<PointModel>();
        public ObservableCollection<PointModel> Points
        {
            get { return points; }
            set { UpdateProperty(ref points, value); }
        }

        private PathGeometry displacementLineGeometry = new PathGeometry();
        /// <summary>
        /// 位移线
        /// </summary>
        public PathGeometry DisplacementLineGeometry
        {
            get { return displacementLineGeometry; }
            set { UpdateProperty(ref displacementLineGeometry, value); }
        }

        private PathGeometry previewLineGeometry = new PathGeometry();
        /// <summary>
        /// 预览线
        /// </summary>
        public PathGeometry PreviewLineGeometry
        {
            get { return previewLineGeometry; }
            set { UpdateProperty(ref previewLineGeometry, value); }
        }

        private PathGeometry pathGeometry = new PathGeometry();
        public PathGeometry LineGeometry
        {
            get { return pathGeometry; }
            set { UpdateProperty(ref pathGeometry, value); }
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

        private ObservableCollection<PipeMiddlePoint> previewPointList = new ObservableCollection<PipeMiddlePoint>();
        public ObservableCollection<PipeMiddlePoint> PreviewPointList
        {
            get { return previewPointList; }
            set { UpdateProperty(ref previewPointList, value); }
        }

        private ObservableCollection<PipeMiddlePoint> pointList = new ObservableCollection<PipeMiddlePoint>();
        public ObservableCollection<PipeMiddlePoint> PointList
        {
            get { return pointList; }
            set { UpdateProperty(ref pointList, value); }
        }

        /// <summary>
        /// Nullable so that no click stays distinct from a click at (0,0).
        /// </summary>
        private Point? clickPathPoint = null;
        public Point? ClickPathPoint
        {
            get { return clickPathPoint; }
            set
            {
                UpdateProperty(ref clickPathPoint, value);
            }
        }

        /// <summary>
        /// The Dragged* member is the grabbed handle. A null PreviewDragged* partner means no
        /// preview exists yet, which UpdatePreviewControls reads to decide whether a call starts or
        /// ends the drag. Vertex handles are checked before segment handles here and in
        /// UpdateDisplacementPoints.
        /// </summary>
        private PipeMiddlePoint previewDraggedMiddlePoint;
        public PipeMiddlePoint PreviewDraggedMiddlePoint
        {
            get { return previewDraggedMiddlePoint; }
            set
            {
                UpdateProperty(ref previewDraggedMiddlePoint, value);
            }
        }

        private PipeMiddlePoint draggedMiddlePoint;
        public PipeMiddlePoint DraggedMiddlePoint
        {
            get { return draggedMiddlePoint; }
            set
            {
                UpdateProperty(ref draggedMiddlePoint, value);
            }
        }

        private PipeMiddleLine previewDraggedMiddleLine;
        public PipeMiddleLine PreviewDraggedMiddleLine
        {
            get { return previewDraggedMiddleLine; }
            set
            {
                UpdateProperty(ref previewDraggedMiddleLine, value);
            }
        }

        private PipeMiddleLine draggedMiddleLine;
        public PipeMiddleLine DraggedMiddleLine
        {
            get { return draggedMiddleLine; }
            set
            {
                UpdateProperty(ref draggedMiddleLine, value);
            }
        }

        private PipeMiddlePoint editedMiddlePoint;
        public PipeMiddlePoint EditedMiddlePoint
        {
            get { return editedMiddlePoint; }
            set
            {
                UpdateProperty(ref editedMiddlePoint, value);
            }
        }

        private PipeMiddleLine editedMiddleLine;
        public PipeMiddleLine EditedMiddleLine
        {
            get { return editedMiddleLine; }
            set
            {
                UpdateProperty(ref editedMiddleLine, value);
            }
        }

        /// <summary>
        /// Ends of the measured segment, set by the UpdateRuler overloads and UpdatePreviewRuler;
        /// both are null when no segment applies.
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

        private ToolVmScaleRuler vmScaleRuler;

        public ToolVmScaleRuler VmScaleRuler
        {
            get { return vmScaleRuler; }
            set { UpdateProperty(ref vmScaleRuler, value); }
        }

        /// <summary>
        /// Must be called before UpdateVmCanvasMouseStatus.
        /// </summary>
        public void SetVmSelectionCanvas(IDiagramViewModel vmSelectionCanvas)
        {
            _vmSelectionCanvas = vmSelectionCanvas;
        }

        /// <summary>
        /// 更新画布捕捉鼠标操作状态信息
        /// </summary>
        /// <param name="IsScale"></param>
        public void UpdateVmCanvasMouseStatus(bool IsScale)
        {
            // The stored canvas is cast with as, so it must be a VmSelectionCanvas. Any other
            // implementation, or none at all, yields null and the assignment below throws.
            VmSelectionCanvas VMCanvas = _vmSelectionCanvas as VmSelectionCanvas;
            if (IsScale)
            {
                //设置画布捕捉鼠标操作状态（比例尺状态）
                VMCanvas.m_MouseOperationStatus = VRFCommon.Enum.MouseOperationStatus.ScaleRuler;
            }
            else
            {
                //恢复画布捕捉鼠标操作状态（无状态）
                VMCanvas.m_MouseOperationStatus = VRFCommon.Enum.MouseOperationStatus.Free;
            }
        }

        /// <summary>
        /// 更新预览控制点（添加顶点）
        /// </summary>
        /// <param name="IsDrawing"></param>
        public void UpdatePreviewControls(bool IsDrawing)
        {
            // Adding a vertex: the handle held so far goes back to IsFree and the newest PointList
            // entry becomes the dragged one. DraggedMiddlePoint must already be set and PointList
            // must hold at least one item.
            if (IsDrawing)
            {
                //添加顶点
                DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsFree; //前一个控制点置为正常状态
                DraggedMiddlePoint = PointList[PointList.Count - 1]; //拖拽的控制点为最后添加的一个
            }
            else
            {
                if (DraggedMiddlePoint != null)//针对顶点操作
                {
                    // First call for a vertex: mark it IsDrag and build the preview around its
                    // index in Points. PreviewDraggedMiddlePoint is not set here, so the drag ends
                    // on a later call only after it has been assigned.
                    if (PreviewDraggedMiddlePoint == null)//没有生成预览点
                    {
                        DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsDrag;
                        UpdatePreviewPoints(false, Points.IndexOf(DraggedMiddlePoint.PointModel));
                    }
                    else
                    {
                        // Closing call: reset the status, then call UpdatePreviewPoints(false)
                        // with no index, which only empties PreviewPoints and sets PreviewIndex to
                        // -1. Both handle references are then dropped so the next call starts
                        // fresh.
                        DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsFree; //前一个控制点置为正常状态
                        UpdatePreviewPoints(false);
                        PreviewDraggedMiddlePoint = null;
                        DraggedMiddlePoint = null;
                    }
                }
                else if (DraggedMiddleLine != null)//针对线操作
                {
                    // Segment drags follow the same toggle. The status is set on the line's own
                    // PointModel, while the preview is built from the indices of its end points
                    // PointModel1 and PointModel2.
                    if (PreviewDraggedMiddleLine == null)//没有生成预览点
                    {
                        DraggedMiddleLine.PointModel.PointStatus = PointStatus.IsDrag;
                        UpdatePreviewPoints(false, Points.IndexOf(DraggedMiddleLine.PointModel1), Points.IndexOf(DraggedMiddleLine.PointModel2));
                    }
                    else
                    {
                        DraggedMiddleLine.PointModel.PointStatus = PointStatus.IsFree; //前一个控制点置为正常状态
                        UpdatePreviewPoints(false);
                        PreviewDraggedMiddleLine = null;
                        DraggedMiddleLine = null;
                    }
                }
            }
        }


        /// <summary>
        /// 更新预览点
        /// </summary>
        /// <param name="IsDrawing">是否正在绘制顶点</param>
        public void UpdatePreviewPoints(bool IsDrawing, int index1 = -1, int index2 = -1)
        {
            // Every call starts from an empty preview with PreviewIndex -1, so entries from an
            // earlier drag never remain.
            PreviewIndex = -1;
            PreviewPoints.Clear();

            // While drawing, only a copy of the last vertex is previewed, and
            // DraggedMiddlePoint.PreviousPointModel is set to the real last vertex in Points.
            // Points must be non-empty and DraggedMiddlePoint set.
            if (IsDrawing)//添加顶点
            {
                //预览点集合添加一个顶点
                PreviewPoints.Add(Points[Points.Count - 1].Copy());

                DraggedMiddlePoint.PreviousPointModel = Points[Points.Count - 1];
            }
            else
            {
                // With no index the call only clears the preview.
                if (index1 == -1)
                {
                    return;
                }

                // One vertex: preview it with its neighbours. With Points A,B,C,D, index 0 gives
                // A,B (PreviewIndex 0, previous B), index 3 gives C,D (PreviewIndex 1, previous C)
                // and index 2 gives B,C,D (PreviewIndex 1, previous B). With fewer than two
                // points, the vertex alone is previewed and becomes its own previous.
                if (index2 == -1)//一个顶点
                {
                    if (Points.Count >= 2)
                    {
                        if (index1 == 0)
                        {
                            //预览点集合添加两个顶点
                            PreviewPoints.Add(Points[index1].Copy());
                            PreviewPoints.Add(Points[index1 + 1].Copy());
                            PreviewIndex = 0;
                            DraggedMiddlePoint.PreviousPointModel = Points[index1 + 1];
                        }
                        else if (index1 == Points.Count - 1)
                        {
                            //预览点集合添加两个顶点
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
                        //预览点集合添加一个顶点
                        PreviewPoints.Add(Points[index1].Copy());
                        PreviewIndex = 0;
                        DraggedMiddlePoint.PreviousPointModel = Points[index1];
                    }
                }
                else
                {
                    // Segment: an end point missing from Points gives index2 -1 and lands in the
                    // one-vertex branch above instead. With A,B,C,D, indices 0,1 give A,B,C
                    // (PreviewIndex 0), while 1,2 give A,B,C,D and 2,3 give B,C,D (both
                    // PreviewIndex 1). With fewer than three points only the two ends are
                    // previewed. PreviousPointModel is not touched on this path.
                    if (Points.Count >= 3)
                    {
                        if (index1 == 0)
                        {
                            //预览点集合添加三个顶点
                            PreviewPoints.Add(Points[index1].Copy());
                            PreviewPoints.Add(Points[index2].Copy());
                            PreviewPoints.Add(Points[index2 + 1].Copy());
                            PreviewIndex = 0;
                        }
                        else if (index1 == Points.Count - 2)
                        {
                            //预览点集合添加三个顶点
                            PreviewPoints.Add(Points[index1 - 1].Copy());
                            PreviewPoints.Add(Points[index1].Copy());
                            PreviewPoints.Add(Points[index2].Copy());
                            PreviewIndex = 1;
                        }
                        else
                        {
                            //预览点集合添加四个顶点
                            PreviewPoints.Add(Points[index1 - 1].Copy());
                            PreviewPoints.Add(Points[index1].Copy());
                            PreviewPoints.Add(Points[index2].Copy());
                            PreviewPoints.Add(Points[index2 + 1].Copy());
                            PreviewIndex = 1;
                        }
                    }
                    else
                    {
                        //预览点集合添加两个顶点
                        PreviewPoints.Add(Points[index1].Copy());
                        PreviewPoints.Add(Points[index2].Copy());
                        PreviewIndex = 0;
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds a two-point displacement from the grabbed handle to its preview, with the
        /// vertex pair taking precedence. If neither pair is fully set, the list stays empty.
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

        //预览使用
        public void UpdatePreviewRuler(ObservableCollection<PointModel> Points,
            PointModel pm, PointModel preview)
        {
            // Both ends are cleared first, so any early exit leaves no ruler: a null pm, fewer
            // than two points, or pm not in the list. The Points parameter hides the property of
            // the same name.
            RulerStart = null;
            RulerEnd = null;

            if (pm != null &&Points.Count >= 2)
            {
                int index = Points.IndexOf(pm);
                if (index == -1)
                {
                    return;
                }

                // At index 0 the ruler runs from the preview to the second vertex; at any other
                // index it runs from the previous vertex to the preview. With A,B,C and pm C, it
                // runs from B to the preview.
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
                    RulerStart = Points[index - 1];
                    RulerEnd = preview;
                }
            }
        }

        /// <summary>
        /// Same segment choice as UpdatePreviewRuler, but using the vertex itself. Index 0 gives
        /// Points[0] to Points[1] and index i&gt;0 gives Points[i-1] to Points[i], so with A,B,C,D
        /// and pm C the ruler is B to C.
        /// </summary>
        public void UpdateRuler(ObservableCollection<PointModel> Points,
            PointModel pm)
        {
            RulerStart = null;
            RulerEnd = null;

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

        /// <summary>
        /// 更新比例尺
        /// </summary>
        /// <param name="p1">起点</param>
        /// <param name="p2">终点</param>
        public void UpdateRuler(PointModel p1, PointModel p2)
        {
            // Sets both ends directly from the arguments; a null argument leaves that end empty.
            RulerStart = null;
            RulerEnd = null;

            RulerStart = p1;
            RulerEnd = p2;
        }
    }
}
