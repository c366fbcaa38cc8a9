/*
 * Base for canvas items with a box: Left and Top give its top-left corner and ItemWidth and
 * ItemHeight its size. Every setter stores its value through UpdateProperty of
 * SelectableDesignerItemViewModelBase.
 */
using System;
using VRFSelectionCanvas.Enum;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 有位置与尺寸的画布元素
    /// </summary>
    [Serializable]
    public class DesignerItemViewModelBase : SelectableDesignerItemViewModelBase
    {
        /// <summary>
        /// A new item starts with m_BlockType Background, the enum's 0 value, and a zero-sized box
        /// at 0,0.
        /// </summary>
        private BlockType blockType;
        private double left;
        private double top;
        private double itemWidth;
        private double itemHeight;
        /// <summary>
        /// Both flags start true, so a new item shows clickable connectors until they are turned
        /// off.
        /// </summary>
        private bool isShowConnectors = true;
        private bool isHitable = true;

        public BlockType m_BlockType
        {
            get { return blockType; }
            set { UpdateProperty(ref blockType, value); }
        }

        public double Left
        {
            get { return left; }
            set { UpdateProperty(ref left, value); }
        }

        public double Top
        {
            get { return top; }
            set { UpdateProperty(ref top, value); }
        }

        public double ItemWidth
        {
            get { return itemWidth; }
            set { UpdateProperty(ref itemWidth, value); }
        }

        public double ItemHeight
        {
            get { return itemHeight; }
            set { UpdateProperty(ref itemHeight, value); }
        }

        /// <summary>
        /// 是否显示连接点
        /// </summary>
        public bool IsShowConnectors
        {
            get { return isShowConnectors; }
            set { UpdateProperty(ref isShowConnectors, value); }
        }

        /// <summary>
        /// 连接点是否可点
        /// </summary>
        public bool IsHitable
        {
            get { return isHitable; }
            set { UpdateProperty(ref isHitable, value); }
        }
    }
}
