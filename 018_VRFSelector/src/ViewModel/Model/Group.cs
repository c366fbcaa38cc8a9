/*
 * Serializable tree node: each Group holds child Groups in Nodes, starting with an empty
 * collection and ParentId 0 until a caller links it into a tree.
 */
using System;
using System.Collections.ObjectModel;
using VRFSelector.Model;

namespace VRFSelector.ViewModel.Model
{
    [Serializable]
    public class Group
    {
        public ObservableCollection<Group> Nodes { get; set; }
        public Group()
        {
            Nodes = new ObservableCollection<Group>();
            ParentId = 0;
        }

        public int  ID { get; set; }

        public int ParentId { get; set; }

        public string GroupName { get; set; }

        public NodesType NodesType { get; set; }

        public Guid g_Guid { get; set; }
    }
}
