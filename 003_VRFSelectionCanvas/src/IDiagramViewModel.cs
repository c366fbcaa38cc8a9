/*
 * Declares the two observable collections a canvas offers: all of its elements, and the ones
 * currently selected.
 */
using System.Collections.ObjectModel;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 画布：元素集合与选中集合
    /// </summary>
    public interface IDiagramViewModel
    {
        ObservableCollection<SelectableDesignerItemViewModelBase> Items { get; }

        ObservableCollection<SelectableDesignerItemViewModelBase> SelectedItems { get; }
    }
}
