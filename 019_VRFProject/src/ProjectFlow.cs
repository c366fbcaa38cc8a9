/*
 * Keeps one enabled flag for each workflow step of a project (indoor, outdoor, piping, wiring,
 * central control and report) and updates them when the project's unconnected IDU list or its
 * system list changes. The flags are set through UpdateProper, and all start false until the first
 * collection change arrives.
 */
using VRFModel.Common;
using VRFProject.IndoorUnit;

namespace VRFProject
{
    public class ProjectFlow : BaseModel
    {
        /// <summary>
        /// Subscribes to both collections of the given project; the flags react only to later
        /// changes, not to what the collections hold when this object is built.
        /// </summary>
        public ProjectFlow(VRFProject.Project.Project project)
            {
                _project = project;
                project.m_ProjectIDUUnConnected.CollectionChanged += m_ProjectIDUUnConnected_CollectionChanged;
                project.m_ProjectSystem.CollectionChanged += m_ProjectSystem_CollectionChanged;
            }

            /// <summary>
            /// When the project has neither unconnected IDUs nor systems, only the indoor step
            /// stays enabled. Otherwise indoor, outdoor and piping are enabled and the other three
            /// flags keep their values.
            /// </summary>
            void m_ProjectIDUUnConnected_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                if (_project.m_ProjectIDUUnConnected.Count == 0 && _project.m_ProjectSystem.Count == 0)
                {
                    m_Indoor = true;
                    m_Outdoor = false;
                    m_Piping = false;
                    m_Wring = false;
                    m_CentrialControl = false;
                    m_Report = false;
                }
                else
                {
                    m_Indoor = true;
                    m_Outdoor = true;
                    m_Piping = true;
                }

            }

            /// <summary>
            /// Wiring and central control are enabled only when every system has a wiring system.
            /// An empty system list also enables both, because no system fails the check.
            /// </summary>
            void m_ProjectSystem_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                bool goon = true;
                foreach (VRFProject.OutdoorUnit.ProjectSystem sys in _project.m_ProjectSystem)
                {
                    if (sys.m_WringSys == null)
                    {
                        goon = false;
                        break;
                    }
                }

                if (goon)
                {
                    m_Wring = true;
                    m_CentrialControl = true;
                }
                else
                {
                    m_Wring = false;
                    m_CentrialControl = false; 
                }
             }
            

        private bool _bIndoor;
        private bool _bOutdoor;
        private bool _bPiping;
        private bool _bWring;
        private bool _bCentrialControl;
        /// <summary>
        /// In this class the report flag is only ever set to false, by the empty-project branch
        /// above.
        /// </summary>
        private bool _bReport;
        private VRFProject.Project.Project _project;
        public bool m_Indoor
        {
            get
            {
                return _bIndoor;
            }
            set
            {
                UpdateProper(ref _bIndoor, value, "m_Indoor");
            }
        }
        public bool m_Outdoor
        {
            get
            {
                return _bOutdoor;
            }
            set
            {
                UpdateProper(ref _bOutdoor, value, "m_Outdoor");
            }
        }
        public bool m_Piping
        {
            get
            {
                return _bPiping;
            }
            set
            {
                UpdateProper(ref _bPiping, value, "m_Piping");
            }
        }
        public bool m_Wring
        {
            get
            {
                return _bWring;
            }
            set
            {
                UpdateProper(ref _bWring, value, "m_Wring");
            }
        }
        public bool m_CentrialControl
        {
            get
            {
                return _bCentrialControl;
            }
            set
            {
                UpdateProper(ref _bCentrialControl, value, "m_CentrialControl");
            }
        }
        public bool m_Report
        {
            get
            {
                return _bReport;
            }
            set
            {
                UpdateProper(ref _bReport, value, "m_Report");
            }
        }
    }
}
