/*
 * Describes one canvas layer by its building, floor and layer Guids. It also holds a name, an
 * optional linked system name, and lock, display, connector and tag flags that raise
 * PropertyChanged when they change. The constructor decides whether the layer gets a fresh
 * identity or the empty Guid.
 */
using System;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// 图层：属于一栋楼的一层，可锁定、隐藏，可关联一个系统
    /// </summary>
    [Serializable]
    public class LayerManagement : INPCBase
    {
        private Guid _BuildGuid;
        private Guid _FloorGuid;
        private Guid _LayerGuid;
        private string _LayerName;
        private string _SystemName;
        private bool _Lock;
        /// <summary>
        /// Only the lock comes from the constructor; display, connector and tag always start true.
        /// </summary>
        private bool _Display = true;
        private bool _Connector = true;
        private bool _Tag = true;

        /// <summary>
        /// isEmptyGuid 为 true 时图层 Guid 为空（楼层默认图层）
        /// </summary>
        public LayerManagement(Guid build, Guid floor, string name, bool isLock, bool isEmptyGuid)
        {
            // The fields are written directly, so construction raises no notifications; the system
            // name starts as null.
            _BuildGuid = build;
            _FloorGuid = floor;
            _LayerName = name;
            _Lock = isLock;
            // Each call with isEmptyGuid false yields a different Guid, so two layers built from
            // the same arguments are still distinct.
            _LayerGuid = isEmptyGuid ? Guid.Empty : Guid.NewGuid();
        }

        public Guid BuildGuid
        {
            get { return _BuildGuid; }
            set { UpdateProperty(ref _BuildGuid, value); }
        }

        public Guid FloorGuid
        {
            get { return _FloorGuid; }
            set { UpdateProperty(ref _FloorGuid, value); }
        }

        public Guid LayerGuid
        {
            get { return _LayerGuid; }
            // Guid compares by value, so assigning the same Guid raises nothing.
            set { UpdateProperty(ref _LayerGuid, value); }
        }

        /// <summary>
        /// 图层名称
        /// </summary>
        public string LayerName
        {
            get { return _LayerName; }
            set { UpdateProperty(ref _LayerName, value); }
        }

        /// <summary>
        /// 关联系统名称
        /// </summary>
        public string m_SystemName
        {
            // Stays null until it is set; Object.Equals in UpdateProperty handles null on either
            // side without throwing.
            get { return _SystemName; }
            set { UpdateProperty(ref _SystemName, value); }
        }

        /// <summary>
        /// 锁定
        /// </summary>
        public bool m_Lock
        {
            get { return _Lock; }
            set { UpdateProperty(ref _Lock, value); }
        }

        /// <summary>
        /// 显示
        /// </summary>
        public bool m_Display
        {
            get { return _Display; }
            set { UpdateProperty(ref _Display, value); }
        }

        /// <summary>
        /// 显示连接点
        /// </summary>
        public bool m_Connector
        {
            get { return _Connector; }
            set { UpdateProperty(ref _Connector, value); }
        }

        /// <summary>
        /// 显示标签
        /// </summary>
        public bool m_Tag
        {
            get { return _Tag; }
            set { UpdateProperty(ref _Tag, value); }
        }
    }
}
