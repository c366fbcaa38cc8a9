/*
 * Holds the view state of an area-measuring tool: the wrapped ToolVmAreaRuler, a selection flag,
 * the measured points and the drag and edit handles shown over them. Points is the source list.
 * PointsArea is the WPF PointCollection form of the same coordinates, and it is only refreshed
 * when UpdatePointsArea is called after Points changes.
 */
using VRFSelector.ViewModel;
using System.Windows.Media;
using System.Collections.ObjectModel;
using VRFSelectionCanvas.Model;
using VRFSelectionCanvas;

namespace VRFSelector.View.SelectionCanvasControls.ViewModel
{
    public class VmToolAreaRuler : BaseViewModel
    {
        private bool isSelected = false;
        private ToolVmAreaRuler vmAreaRuler;

        public VmToolAreaRuler(ToolVmAreaRuler vmAreaRuler)
        {
            // Assigned through the property, so construction goes through UpdateProperty like any
            // later replacement.
            VmAreaRuler = vmAreaRuler;
        }

        /// <summary>
        /// Plain auto-property, so unlike the other members it does not go through UpdateProperty;
        /// callers set and clear it themselves.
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

        private ObservableCollection<PointModel> points = new ObservableCollection<PointModel>();
        public ObservableCollection<PointModel> Points 
        {
            get { return points; }
            set { UpdateProperty(ref points, value); }
        }

        private PointCollection pointsArea = new PointCollection();
        public PointCollection PointsArea
        {
            get { return pointsArea; }
            set { UpdateProperty(ref pointsArea, value); }
        }

        /// <summary>
        /// Refills the existing PointsArea object in place rather than assigning a new collection,
        /// so the PointsArea setter is never called here. Order follows Points: three PointModels
        /// give three Points in the same sequence. A null Points leaves PointsArea empty.
        /// </summary>
        public void UpdatePointsArea()
        {
            PointsArea.Clear();

            if (Points != null)
            {
                foreach (var item in Points)
                {
                    PointsArea.Add(item.GetPoint());
                }
            }
        }

        /// <summary>
        /// Handles laid over the points; DraggedMiddlePoint and EditedMiddlePoint refer to handles
        /// of this kind.
        /// </summary>
        private ObservableCollection<PipeMiddlePoint> pointList = new ObservableCollection<PipeMiddlePoint>();
        public ObservableCollection<PipeMiddlePoint> PointList 
        {
            get { return pointList; }
            set { UpdateProperty(ref pointList, value); }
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

        private PipeMiddlePoint editedMiddlePoint;
        public PipeMiddlePoint EditedMiddlePoint
        {
            get { return editedMiddlePoint; }
            set
            {
                UpdateProperty(ref editedMiddlePoint, value);
            }
        }

        public ToolVmAreaRuler VmAreaRuler
        {
            get { return vmAreaRuler; }
            set { UpdateProperty(ref vmAreaRuler, value); }
        }
    }
}
