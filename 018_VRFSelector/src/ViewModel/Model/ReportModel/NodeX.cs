/*
 * Represents one node of a checkable tree whose three-state Checked value is kept consistent in
 * both directions. Setting Checked to true or false pushes that value down to every child. Any
 * change on a node that has a Parent recomputes the parent's state from its siblings and walks up
 * toward the root. Name, m_NodexType, IsExpand and Icon are stored through
 * BaseViewModel.UpdateProperty, while ItemSource and ViewControl carry the node's content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace VRFSelector.ViewModel.Model.ReportModel
{
    [Serializable]
    public class NodeX : BaseViewModel
    {
        private string _Text;
        private bool _IsExpand = false;
        private string _Icon;
        private Nullable<bool> _Checked;
        private bool IsChecked;
        private bool _isUpdatingChildren;
        private int _NodexType = 0;

        #region {Properties}
        public Guid Guid { get; set; }
        public string Name
        {
            get { return _Text; }
            set { UpdateProperty(ref _Text, value); }
        }

        public int m_NodexType
        {
            get { return _NodexType; }
            set { UpdateProperty(ref _NodexType, value); }
        }

        public NodeX Parent { get; set; }
        public ObservableCollection<NodeX> Nodes { get; set; }

        public bool? Checked
        {
            get
            {
                return _Checked;
            }
            // changed to a tristate checkbox
            set
            {
                UpdateProperty(ref _Checked, value);

                if (value != null)
                {
                    // _isUpdatingChildren is raised while this node pushes a value down. When each
                    // child's setter recomputes this node as its parent, the resulting Checked
                    // assignment here does not start another pass over the children. A null value
                    // is never pushed down.
                    if (!_isUpdatingChildren && Nodes != null)
                    {
                        _isUpdatingChildren = true;
                        foreach (NodeX child in Nodes)
                        {
                            child.Checked = value;
                        }
                        _isUpdatingChildren = false;
                    }
                }

                if (Parent != null)
                {
                    UpdateParentcheckState();
                }
            }
        }
        public void UpdateParentcheckState()
        {
            if (Parent != null)
            {
                // The parent's state comes from its children: all true gives true, any true or any
                // null gives null, and otherwise false. For example, children {true, false} give
                // null and {false, false} give false.
                var allChildrenChecked = Parent.Nodes.All(child => child.Checked == true);
                var noChildrenChecked = Parent.Nodes.Any(child => child.Checked == true);
                var thereAreIndeterminateChildren = Parent.Nodes.Any(child => child.Checked == null);

                if (allChildrenChecked)
                {
                    Parent.Checked = true;
                }
                else if (noChildrenChecked || thereAreIndeterminateChildren)
                {
                    Parent.Checked = null;
                }
                else
                {
                    Parent.Checked = false;
                }

                Parent.UpdateParentcheckState();
            }
        }

        public bool IsExpand
        {
            get { return _IsExpand; }
            set { UpdateProperty(ref _IsExpand, value); }
        }

        public string Icon
        {
            get { return _Icon; }
            set { UpdateProperty(ref _Icon, value); }
        }

        //Content Data
        public virtual IList ItemSource { get; set; }
        public string ViewControl { get; set; }
        #endregion

        /// <summary>
        /// This runs while Parent and Nodes are still null, so Checked = false neither reaches
        /// children nor touches a parent; links must be set afterwards.
        /// </summary>
        public NodeX()
        {
            Name = string.Empty;
            Icon = string.Empty;
            Guid = new Guid();
            Checked = false;
        }
    }
}
