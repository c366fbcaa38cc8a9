/*
 * Groups piping elements on a canvas under a root element so they can be dragged, snapped and
 * drawn as one selection region. During a drag, Moving shifts every element and the region by the
 * same offset. MoveEnd then snaps each element to the root's grid position plus its own stored
 * offset, and places the region back at the root. MoveTo sets the root's position and then runs
 * MoveEnd. InitRegion must run before the region exists; the code checks m_GroupRegion for null
 * before it uses it to move or show the region.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VRFSelector.View.PipingCompoent;
using VRFSelector.View.ViewCommon;


namespace VRFSelector.ViewModel.Model.PipingModel
{
    [Serializable]
    public class PipingGroup: BaseViewModel
    {

        #region Prijperty
        private PipingGroupType _PipingGroupType;
       
        private Guid _grpID=Guid.NewGuid ();
        public Guid m_grpID
        {
            get { return _grpID; }
            set { _grpID = value; }
        }

        public VP_BaseDevELe m_Root { set; get; }

        private ObservableCollection<VP_BaseDevELe> _EleColl = new ObservableCollection<VP_BaseDevELe>();
        public ObservableCollection<VP_BaseDevELe> m_EleColl
        {
            get { return _EleColl; }
            set { this.UpdateProperty(ref _EleColl, value); }
        }

        public VP_EleRegion m_GroupRegion { set; get; }
        public PipingGroupType m_PipingGroupType
        {
            get { return _PipingGroupType; }
            set { _PipingGroupType = value; }
        }

        private bool _IsSelected = false;
        public bool m_IsSelected
        {
            get { return _IsSelected; }
            // Selecting or deselecting also shows or hides the region through m_IsShowRegion.
            // Neither setter raises change notification.
            set { _IsSelected = value;
                m_IsShowRegion = value;
            }
        }

        private bool _IsShowRegion = false;
        public bool m_IsShowRegion
        {
            get { return _IsShowRegion; }
            set { _IsShowRegion = value ;
                if(m_GroupRegion != null)
                {
                    m_GroupRegion.m_IsShow = value;
                }
            }
        }
        #endregion

        #region Function 
        /// <summary>
        /// Moves by a relative offset, so the caller passes the change since the previous call, not
        /// the total distance of the drag.
        /// </summary>
        public void Moving(double offsetX, double offsetY )
        {
            foreach (VP_BaseDevELe ele in m_EleColl)
            {                
                ele.MovingOffset(offsetX, offsetY);
            }

            if(m_GroupRegion != null)
            {
                // The region is made visible while dragging, even if the group is not selected.
                m_GroupRegion.m_IsShow = true;
                Point pNew  = new Point()
                {
                    X = Canvas.GetLeft(m_GroupRegion) + offsetX,
                    Y = Canvas.GetTop(m_GroupRegion)+offsetY
                };
                Canvas.SetLeft(m_GroupRegion, pNew.X);
                Canvas.SetTop(m_GroupRegion, pNew.Y);
            }
        }

        /// <summary>
        /// Needs m_Root to be set. Each element's final place comes from the root's snapped
        /// reference position plus that element's m_OffsetRootReferencePt, so the group's shape
        /// stays fixed relative to the root. Setting m_IsSelected to false afterward also hides the
        /// region.
        /// </summary>
        public void MoveEnd()
        {
            Point RootPositin = GridHelper.GetReferPosition(m_Root.m_ActualPosition);
            
            foreach (VP_BaseDevELe ele in m_EleColl)
            {
                Point p = new Point(RootPositin.X + ele.m_OffsetRootReferencePt.X, RootPositin.Y+ele.m_OffsetRootReferencePt.Y);
                ele.SetReferencePosition(p);
                ele.m_IsSelected = false;
                ele.Align();
            }
            m_IsSelected = false;

            
           
            Point p1 = GridHelper.GetActualPosition(m_Root.GetReferencePosition());
            if (m_GroupRegion!= null)
            {
                Canvas.SetLeft(m_GroupRegion, p1.X);
                Canvas.SetTop(m_GroupRegion, p1.Y);
            }
        }
        

        public void MoveTo(Point ReferPosition)
        {
            Point p = GridHelper.GetActualPosition(ReferPosition);
            // A root device that is a series-type mode converter does not move at all; the method
            // returns before any position changes.
            if (m_Root.m_PipeDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
            {
                VRFProject.Piping.PipingComponent.BaseModeCvert modevert = m_Root.m_PipeDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                if(modevert.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Series)
                {
                    return;
                }
            }
            m_Root.SetActualPosition(p);

            MoveEnd();
        }

        public void InitRegion()
        {
            m_GroupRegion = new VP_EleRegion(ComBinRegion(0, m_EleColl));
            m_GroupRegion.m_grpID = this.m_grpID;
            Point p = GridHelper.GetActualPosition(m_Root.GetReferencePosition());
            Canvas.SetLeft(m_GroupRegion, p.X);
            Canvas.SetTop(m_GroupRegion, p.Y);
            // A z-index of -1 keeps the region drawn behind the elements, so it does not cover
            // them.
            Panel.SetZIndex(m_GroupRegion, -1);
        }

        /// <summary>
        /// Combines the regions of all elements from index i onward into a chain of nested
        /// geometries, recursing once per element. CombinedGeometry defaults to Union. Three
        /// elements give Union(e0, Union(e1, Union(e2, null))). An empty collection gives null.
        /// </summary>
        public CombinedGeometry ComBinRegion(int i, ObservableCollection<VP_BaseDevELe> EleColl  )
        {
            CombinedGeometry c = new CombinedGeometry();
            if (i < EleColl.Count)
            {
                c.Geometry1 = EleColl[i].GetEleRegion();
                c.Geometry2 = ComBinRegion(i + 1, EleColl);
            }
            else { c = null; }
            return c;
        }
        #endregion
    }


}
