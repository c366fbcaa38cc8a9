/*
 * Holds the options for creating a layer as bindable flags: which kinds of unit to move into it,
 * and the new layer's lock, display, connector and tag settings.
 */
using System;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// 新建图层的选项：移入哪些种类的设备，以及图层的锁定/显示/连接点/标签
    /// </summary>
    [Serializable]
    public class LayerContral : INPCBase
    {
        /// <summary>
        /// The five move flags and the lock start false, while display, connector and tag start
        /// true, as in a new LayerManagement.
        /// </summary>
        private bool _AllUnit;
        private bool _ODU;
        private bool _IDU;
        private bool _Branch;
        private bool _Pipe;
        private bool _Lock;
        private bool _Display = true;
        private bool _Connector = true;
        private bool _Tag = true;

        /// <summary>
        /// m_AllUnit is a flag of its own; setting it does not change the other kind flags.
        /// </summary>
        public bool m_AllUnit { get { return _AllUnit; } set { UpdateProperty(ref _AllUnit, value); } }
        public bool m_ODU { get { return _ODU; } set { UpdateProperty(ref _ODU, value); } }
        public bool m_IDU { get { return _IDU; } set { UpdateProperty(ref _IDU, value); } }
        public bool m_Branch { get { return _Branch; } set { UpdateProperty(ref _Branch, value); } }
        public bool m_Pipe { get { return _Pipe; } set { UpdateProperty(ref _Pipe, value); } }
        public bool m_Lock { get { return _Lock; } set { UpdateProperty(ref _Lock, value); } }
        public bool m_Display { get { return _Display; } set { UpdateProperty(ref _Display, value); } }
        public bool m_Connector { get { return _Connector; } set { UpdateProperty(ref _Connector, value); } }
        public bool m_Tag { get { return _Tag; } set { UpdateProperty(ref _Tag, value); } }
    }
}
