/*
 * Forms a tri-state checkbox tree for choosing report chapters, where Checked is true, false, or
 * null for partly checked. Setting true or false pushes the value down through all descendants.
 * After that, every node that has a Parent re-derives the parent's state from its siblings, and
 * this repeats up to the root. The caller must wire Nodes and Parent, since neither is created
 * here.
 */
using System.Linq;
using System.Collections.ObjectModel;

namespace VRFSelector.ViewModel.Model.ReportModel
{
     public class NodeXChapter : BaseViewModel
     {
         private string _Text;		
         private string _DealText;		
         private bool? _Checked;		
         bool IsChecked;   
         /// <summary>
         /// Set while this node pushes a value to its children. Each child writes a recomputed
         /// state back into this node, and the flag keeps that write from starting a second push
         /// down in the middle of the loop.
         /// </summary>
         private bool _isUpdatingChildren;
        /// <summary>
         /// 文件名
        /// </summary>
         public string Name
         {
             get { return _Text; }
             set { UpdateProperty(ref _Text, value); }
         }

         /// <summary>
         /// 处理文件特征码
         /// </summary>
         public string m_DealText
         {
             get { return _DealText; }
             set { UpdateProperty(ref _DealText, value); }
         }

         /// <summary>
         /// 获取子结点的集合
         /// </summary>
         public ObservableCollection<NodeXChapter> Nodes { get; set; }

         public NodeXChapter Parent { get; set; }

         public bool?  Checked
         {
             get { return _Checked; }
             set
             {
                 UpdateProperty(ref _Checked, value);

                 // 如果选中状态发生了更改，将其反应在子节点上。
                 if (value != null)
                 {
                     // Reached only for true or false. Null, meaning partly checked, is not pushed
                     // down, so the children keep their mixed states.
                     if (!_isUpdatingChildren && Nodes != null)
                     {
                         _isUpdatingChildren = true;
                         foreach (NodeXChapter node in Nodes)
                             node.Checked = value;
                         _isUpdatingChildren = false;
                     }
                 }

                 // 修改父节点的选中状态。
               
                 if (Parent != null)
                     UpdateParentcheckState();
             }
         }
         /// <summary>
         /// 修改父节点的选中状态。
         /// </summary>
         public void UpdateParentcheckState()
         {
             if (Parent != null)
             {
                 // 如果所有子节点都被选中，将父节点也设置为选中状态。
                 bool AllChildChecked = Parent.Nodes.All(child => child.Checked == true);

                 // 如果任何一个子节点被选中，将父节点也设置为选择状态。
                 bool AnyChildChecked = Parent.Nodes.Any(child => child.Checked == true);
                 //判断子节点是否有部分节点选中
                 bool IsChild =IsHasChildIsNullState(Parent.Nodes);
                 // For example, siblings [true, true] give true, [true, false] or [false, null]
                 // give null, and [false, false] gives false. Parent.Nodes must not be null.
                 if (AllChildChecked)
                     Parent.Checked = true;
                 else if (AnyChildChecked || true == IsChild)
                     Parent.Checked = null;
                 else
                     Parent.Checked = false;
                 // Recurses until it reaches a node without a Parent; each ancestor is reassigned,
                 // which also runs that ancestor's setter.
                 Parent.UpdateParentcheckState();
             }
         }
         /// <summary>
         /// Returns true as soon as one node is null (partly checked), and false for an empty
         /// collection or one holding only true and false.
         /// </summary>
         public bool IsHasChildIsNullState(ObservableCollection<NodeXChapter> Nodes)
         {
             bool IsHasNull = false;
             foreach (NodeXChapter node in Nodes)
             {
                 if (node.Checked ==null)
                 {
                     return true;
                 }
             }
             return IsHasNull;
         }

         /// <summary>
         /// 构造器
         /// </summary>
         public NodeXChapter()
         {
             Name = string.Empty;
             m_DealText = string.Empty;
             // Runs before Nodes and Parent are set, so the setter here pushes nothing down and
             // updates no parent.
             Checked = false;
         }
       
     }
}
