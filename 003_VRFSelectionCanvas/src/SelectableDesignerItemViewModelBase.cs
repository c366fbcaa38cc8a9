/*
 * Base for canvas elements that can be selected, holding the selection flag and a link to the
 * owning canvas that is not serialized.
 */
using System;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 可选中的画布元素
    /// </summary>
    [Serializable]
    public class SelectableDesignerItemViewModelBase : INPCBase
    {
        private bool isSelected;

        /// <summary>
        /// Not serialized, so it is null after deserialization until the canvas sets it again.
        /// </summary>
        [NonSerialized]
        private IDiagramViewModel parent;

        public bool IsSelected
        {
            get { return isSelected; }
            set { UpdateProperty(ref isSelected, value); }
        }

        /// <summary>
        /// 所属画布
        /// </summary>
        public IDiagramViewModel Parent
        {
            get { return parent; }
            set { UpdateProperty(ref parent, value); }
        }

        /// <summary>
        /// 重新发布选中状态，视图据此刷新选中外观（如管道夹点）
        /// </summary>
        public virtual void UpdateSelectionStatus()
        {
            // Fires even when IsSelected did not change, unlike its setter.
            OnPropertyChanged(nameof(IsSelected));
        }
    }
}
