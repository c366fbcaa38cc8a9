/*
 * Joins two diagram items into a tree of branch nodes and connectors. CreateInstance must run
 * first: it stores the canvas and origin grid, draws a fresh group id, and rebuilds the connector
 * and node factories with that id. All of this sits in static fields shared by the single
 * instance. ConnectItem then picks a case from the two items' IsGroup flags and finds the end of
 * any existing tree by walking GroupParentId links across the canvas. It creates a node through
 * the node factory and connectors through the connector factory, and stamps the involved items
 * with the new group id.
 */
using System;
using System.Linq;
using DiagramDesigner;
using System.Windows.Controls;
using VRFDrawing.Factory;
using VRFDrawing.IModel;

namespace WpfDrawing.Companont
{
    [Serializable]
    public class ItemFactory
    {
        static ItemFactory instance;
        private static DesignerCanvas designerCanvas;
        private static Guid id;
        private static ConnectorFactory connFactory;
        private static NodeFactory nodeFactory;
        private static double[] orginGrid;
        private ItemFactory()
        {

        }

        /// <summary>
        /// 静态创建方法，用于统一commont并发出节点路径的工厂
        /// </summary>
        /// <param name="_designerCanvas">画布集合对象</param>
        /// <param name="_orginGrid">出发点坐标</param>
        /// <returns>该类实例</returns>
        public static ItemFactory CreateInstance(DesignerCanvas _designerCanvas, double[] _orginGrid)
        {
            if (instance == null)
            {
                instance = new ItemFactory();
            }
            designerCanvas = _designerCanvas;
            // A new id is drawn on every call, so connections made after a fresh CreateInstance
            // start their own group. The two factories below are rebuilt with it.
            id = Guid.NewGuid();
            orginGrid = _orginGrid;
            connFactory = ConnectorFactory.CreateInstance(designerCanvas, id);
            nodeFactory = NodeFactory.CreateInstance(designerCanvas, id, orginGrid);
            return instance;
        }


        #region 连接网格
        /// <summary>
        /// 将网格连接
        /// </summary>
        /// <param name="ctrOrgin">起始网格</param>
        /// <param name="ctr">终点</param>
        public void ConnectItem(IBaseItem ctrOrgin, IBaseItem ctr)
        {
            // Both IsGroup flags false gives ItemToItem, both true gives NodeToNode, and one of
            // each gives ItemToNode. Both items are cast with as to Indoor, so any other item type
            // reaches the handler as null.
            switch (ConfirmItemType(ctrOrgin, ctr))
            {
                case ItemConnectionType.ItemToItem:
                    ConnectItemToItem(ctrOrgin as Indoor, ctr as Indoor);
                    break;
                case ItemConnectionType.ItemToNode:
                    ConnectItemToNode(ctrOrgin as Indoor, ctr as Indoor);
                    break;
                case ItemConnectionType.NodeToNode:
                    ConnectNodeToNode(ctrOrgin as Indoor, ctr as Indoor);
                    break;
            }
        }

        /// <summary>
        /// 连接室内机对室内机
        /// </summary>
        /// <param name="ctrOrgin"></param>
        /// <param name="ctr"></param>
        private void ConnectItemToItem(Indoor ctrOrgin, Indoor ctr)
        {
            // Both units become grouped under the new id before the node and connectors are built,
            // so a later ConnectItem on either of them takes a grouped path.
            ctrOrgin.IsGroup = true;
            ctr.IsGroup = true;
            ctrOrgin.GroupParentId = id;
            ctr.GroupParentId = id;
            var node = nodeFactory.CreateNode(ctrOrgin, ctr);
            connFactory.CreateConnectors(ctrOrgin, ctr, node, ItemConnectionType.ItemToItem);
        }



        /// <summary>
        /// 连接路径对路径
        /// </summary>
        /// <param name="ctrOrgin"></param>
        /// <param name="ctr"></param>
        private void ConnectNodeToNode(Indoor ctrOrgin, Indoor ctr)
        {
            IBaseItem orgin = null;
            // Each item's GroupParentId must match the GroupId of some branch on the canvas.
            // Otherwise its end stays null and setting GroupParentId below throws.
            GetEndNode(ctrOrgin, ref orgin);
            IBaseItem dp = null;
            GetEndNode(ctr, ref dp);
            orgin.GroupParentId = id;
            dp.GroupParentId = id;

            Node newnode = null;
            // The casts steer overload resolution: when both ends are Node, the Node overload of
            // CreateNode is called; otherwise the IBaseItem overload is called.
            if (orgin is Node && dp is Node)
            {
                var newOrgin = orgin as Node;
                var newdp = dp as Node;
                newnode = nodeFactory.CreateNode(ctrOrgin, newOrgin, newdp);
            }
            else
            {
                newnode = nodeFactory.CreateNode(ctrOrgin, orgin, dp);
            }

            connFactory.CreateConnectors(orgin as ContentControl, dp as ContentControl, newnode, ItemConnectionType.NodeToNode);

        }

        /// <summary>
        /// 连接室内机对路径
        /// </summary>
        /// <param name="ctrOrgin"></param>
        /// <param name="ctr"></param>
        private void ConnectItemToNode(Indoor ctrOrgin, Indoor ctr)
        {
            IBaseItem endnode = null;
            Node newnode;
            // Whichever unit is already grouped supplies the tree. The other, ungrouped unit is
            // attached to that tree's end and joins the new group.
            if (ctrOrgin.IsGroup)
            {
                GetEndNode(ctrOrgin, ref endnode);
                ctr.GroupParentId = id;
                ctr.IsGroup = true;
                if (endnode is Node)
                {
                    // Casting endnode to Node selects the Node overload of CreateNode at compile
                    // time. The third argument is the origin unit here and null in the branch
                    // below.
                    newnode = nodeFactory.CreateNode(endnode as Node, ctr, ctrOrgin);
                }
                else
                {
                    newnode = nodeFactory.CreateNode(endnode, ctr, ctrOrgin);
                }
                connFactory.CreateConnectors(endnode as ContentControl, ctr, newnode, ItemConnectionType.ItemToNode);
            }
            else
            {
                GetEndNode(ctr, ref endnode);
                ctrOrgin.GroupParentId = id;
                ctrOrgin.IsGroup = true;
                if (endnode is Node)
                {
                    newnode = nodeFactory.CreateNode(endnode as Node, ctrOrgin, null);
                }
                else
                {
                    newnode = nodeFactory.CreateNode(endnode, ctrOrgin, null);
                }
                connFactory.CreateConnectors(ctrOrgin, endnode as ContentControl, newnode, ItemConnectionType.ItemToNode);
            }
            // The tree end found in either branch is moved into the new group as well.
            endnode.GroupParentId = id;
        }

        private Node GetNodeByItem(Indoor ctr)
        {
            var nodes = designerCanvas.Children.OfType<Node>().Where(item => item.GroupId == ctr.GroupId).ToList();
            var count = nodes.Count();
            return nodes[count - 1];
        }

        /// <summary>
        /// 获取网格树末端网格
        /// </summary>
        /// <param name="item"></param>
        /// <param name="endNode"></param>
        private void GetEndNode(IBaseItem item, ref IBaseItem endNode)
        {
            // Follows GroupParentId links: it finds the first branch on the canvas whose GroupId
            // equals the item's GroupParentId, records it, then repeats from that branch. For a
            // unit with parent A, a branch with id A and parent B, and a branch with id B, the
            // result is the branch with id B. If nothing matches, endNode keeps the value it came
            // in with.
            foreach (IBaseItem node in designerCanvas.Children.OfType<IBranch>())
            {
                if (item.GroupParentId == node.GroupId)
                {
                    endNode = node;
                    GetEndNode(node, ref endNode);
                    break;
                }
            }
        }

        /// <summary>
        /// 获取网格树末端网格
        /// </summary>
        /// <param name="item"></param>
        /// <param name="endNode"></param>
        private void GetEndNode(IBaseItem item, ref Node endNode)
        {
            // Same walk as the overload above but only over Node children, so it stops at the
            // first link that points to a branch that is not a Node.
            foreach (var node in designerCanvas.Children.OfType<Node>())
            {
                if (item.GroupParentId == node.GroupId)
                {
                    endNode = node;
                    GetEndNode(node, ref endNode);
                    break;
                }
            }
        }

        /// <summary>
        /// 确定是什么联通类型
        /// </summary>
        /// <param name="ctrOrgin"></param>
        /// <param name="ctr"></param>
        /// <returns></returns>
        private ItemConnectionType ConfirmItemType(IBaseItem ctrOrgin, IBaseItem ctr)
        {
            ItemConnectionType result = ItemConnectionType.ItemToItem;
            //两个都不是网格
            if (ctrOrgin.IsGroup == false && ctr.IsGroup == false)
            {
                result = ItemConnectionType.ItemToItem;
            }
            else if (ctrOrgin.IsGroup == true && ctr.IsGroup == true)
            {
                result = ItemConnectionType.NodeToNode;
            }
            else
            {
                result = ItemConnectionType.ItemToNode;
            }
            return result;
        }

        #endregion
    }
}
