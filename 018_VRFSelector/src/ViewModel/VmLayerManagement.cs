/*
 * Holds the state of a new-layer form that works over a selection canvas view model. InitNewLayer
 * must run before the form is used: it creates a fresh LayerContral, refills the system list from
 * the current project and asks the canvas to create the new layer. The boolean flags and the
 * selected values are exposed as properties set through UpdateProperty. This class only stores
 * them, so their effect lies with whatever binds to them.
 */
using System;
using System.Collections.ObjectModel;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;

namespace VRFSelector.ViewModel
{
    public class VmLayerManagement: BaseViewModel
    {


        public VmLayerManagement(VmSelectionCanvas vm)
        {
            // The list is created once here and later cleared and refilled in place, so bindings
            // to m_systemInfos keep the same collection.
            systemInfos = new ObservableCollection<SystemInfo>();
            // Assigned to the field directly, so setting the first canvas raises no change
            // notification.
            vmCanvas = vm;

        }

        #region m_VmSelectionCanvas 画布对象
        private VmSelectionCanvas vmCanvas;
        public VmSelectionCanvas VmCanvas
        {
            get
            {
                return vmCanvas;
            }
            set
            {
                UpdateProperty<VmSelectionCanvas>(ref vmCanvas, value, "VmCanvas");
            }
        }
        #endregion
        #region m_Lock 
        /// <summary>
        /// The lock, display, connector, capacity and tag flags all start false and are only stored
        /// here; each setter passes its own property name to UpdateProperty.
        /// </summary>
        private bool _Lock;

        public bool m_Lock
        {
            get { return _Lock; }
            set
            {
                UpdateProperty<bool>(ref _Lock, value, "m_Lock");
            }
        }
        #endregion
        #region m_Display 
        private bool Display;

        public bool m_Display
        {
            get { return Display; }
            set
            {
                UpdateProperty<bool>(ref Display, value, "m_Display");
            }
        }
        #endregion
        #region m_Connector 
        private bool _Connector;

        public bool m_Connector
        {
            get { return _Connector; }
            set
            {
                UpdateProperty<bool>(ref _Connector, value, "m_Connector");
            }
        }
        #endregion
        #region m_Capacity 
        private bool _Capacity;

        public bool m_Capacity
        {
            get { return _Capacity; }
            set
            {
                UpdateProperty<bool>(ref _Capacity, value, "m_Capacity");
            }
        }
        #endregion
        #region m_Tag 
        private bool Tag;

        public bool m_Tag
        {
            get { return Tag; }
            set
            {
                UpdateProperty<bool>(ref Tag, value, "m_Tag");
            }
        }
        #endregion
        #region m_systemInfos 
        private ObservableCollection<SystemInfo> systemInfos;

        public ObservableCollection<SystemInfo> m_systemInfos
        {
            get { return systemInfos; }
            set
            {
                UpdateProperty<ObservableCollection<SystemInfo>>(ref systemInfos, value, "m_systemInfos");
            }
        }
        #endregion



        #region m_NewLayer 
        private LayerManagement layer;

        public LayerManagement m_NewLayer
        {
            get { return layer; }
            set
            {
                UpdateProperty<LayerManagement>(ref layer, value, "m_NewLayer");
            }
        }
        #endregion
        #region m_LayerContral 
        private LayerContral layerContral;

        public LayerContral m_LayerContral
        {
            get { return layerContral; }
            set
            {
                UpdateProperty<LayerContral>(ref layerContral, value, "m_LayerContral");
            }
        }
        #endregion


        public void InitNewLayer()
        {
            // Replaced on each call, so a new layer does not carry over settings from an earlier
            // one.
            m_LayerContral = new LayerContral();

            InitSystemInfo();

            NewLayer();
        }



        private void InitSystemInfo() 
        {
            // The first entry has Guid.Empty and an empty name and comes ahead of one entry per
            // project system, in project order.
            m_systemInfos.Clear();
            m_systemInfos.Add(new SystemInfo(Guid.Empty, ""));

            foreach (VRFProject.OutdoorUnit.ProjectSystem item in ProjectHelper.GetCurrProject().m_ProjectSystem)
            {
                SystemInfo info = new SystemInfo(item.m_GuidSelf, item.m_ODUName);
                m_systemInfos.Add(info);
            }
          
        }

        private void NewLayer()
        {
            // The canvas creates the layer, named with the text LanguageHelper returns for the key
            // C20036.
            m_NewLayer = VmCanvas.CreateLayer(LanguageHelper.GetControlLanguage("C20036"));
        }





    }
}
