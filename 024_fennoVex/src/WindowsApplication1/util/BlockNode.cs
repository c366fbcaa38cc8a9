/*
 * Builds a grid of BlockNode records from a TreeView's layout, where each cell (row, col) holds
 * either a unit taken from the tree or a piece of connecting line between a parent and its
 * children. The grid constructor reads tree nodes by position through TraverseTree and walks the
 * cells row by row. For each cell it finds the parent from the already-filled cells to the left
 * and above, then classifies the cell by the tree node's Name or, for an empty cell, by where it
 * sits in the parent's column. Indoor units take their capacity from a model dictionary or a
 * database query, and getChildrenCapacity sums those capacities up the tree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using WindowsApplication1.util;
using fennoVex.util;
using fennoVex;
using log4net;
namespace WindowsApplication1.util
{
    public class BlockNode
    {
        private TraverseTree tTree;
        public NodeType type;
        public NodeSystem sys;
        public BlockNode father;
        public Position pos;
        public int capacity;
        public double rate;
        public double allocatedLoad;
        public bool cooling;
        public LineInfo lineInfo;
        private string name;
        public double deltaHeight = 0;
        /// <summary>
        /// Grid positions of this node's children in tree order; getLineType and isMyChildren treat
        /// the first entry as the top and the last entry as the bottom of the child span.
        /// </summary>
        private List<Position> childRows = new List<Position>();
        /// <summary>
        /// Filled only for nodes whose text contains "NCHS"; keys are the child's index among the
        /// tree node's children.
        /// </summary>
        public Dictionary<int, Position> childrenForModelConverter = new Dictionary<int, Position>();
        /// <summary>
        /// Set only by the grid constructor, so on every other instance getBlockNodeTalbe returns
        /// null.
        /// </summary>
        private BlockNode[,] TreeNodesTable;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Creates an owner of the grid rather than a cell; tTree must be assigned first because
        /// initTreeNodesTable reads every tree node through it.
        /// </summary>
        public BlockNode(int rows, int cols, TreeView tree, TraverseTree tTree)
        {
            this.type = NodeType.Null;
            this.sys = NodeSystem.LowTemp;
            this.tTree = tTree;
            initTreeNodesTable(rows, cols, tree);
        }
        public BlockNode(NodeType nodeType, Position pos, string name)
        {
            this.type = nodeType;
            this.pos = pos;
            this.name = name;
        }

        /// <summary>
        /// Placeholder used for cells that have no parent; pos and father stay null, which makes
        /// findFather reject it as a parent.
        /// </summary>
        public BlockNode()
        {
            this.type = NodeType.Null;
            this.sys = NodeSystem.LowTemp;
        }

        public BlockNode(NodeType nodeType, string nodeName)
        {
            this.type = nodeType;
            this.name = nodeName;
        }

        /// <summary>
        /// 获取模式转换器型号
        /// </summary>
        /// <returns></returns>
        public string getNickName()
        {
            string nickName = "";
            if (name.Contains("VALVAFEN-"))
            {
                // The "- 1" drops the one character just before the marker, so "X VALVAFEN-1" gives
                // "X". Without the marker the result is empty.
                nickName = name.Substring(0, Math.Max(0, name.IndexOf("VALVAFEN-") - 1));
            }
            return nickName;
        }

        /// <summary>
        /// 获取节点名称
        /// </summary>
        /// <returns></returns>
        public string getNodeName()
        {           
            if (name != null && name.Contains(" "))
            {                               
                // The stored name is overwritten, so text after the first space is lost for later
                // calls, including getNickName and isBNodeTheSame.
                name = name.Split(' ')[0];
            }  
            return name;
        }

        public BlockNode(string name, NodeType type, NodeSystem sys, BlockNode father, Position pos, List<Position> children)
        {
            this.name = name;
            this.type = type;
            this.sys = sys;
            this.father = father;
            this.pos = pos;//在表格中的位置
            this.childRows = children;
            if (this.type == NodeType.Indoor)
            {
                // Only Indoor nodes get a capacity here; for other nodes it is filled in by
                // getChildrenCapacity.
                this.capacity = getCapacity(name);
            }
        }

        /// <summary>
        /// 设置容量
        /// </summary>
        /// <param name="capacity"></param>
        public void setCapacity(int capacity)
        {
            this.capacity = capacity;
        }

        /// <summary>
        /// 设置节点名称
        /// </summary>
        /// <param name="name"></param>
        public void setNodeName(string name)
        {
            this.name = name;
        }
        /// <summary>
        /// 获取容量
        /// </summary>
        /// <returns></returns>
        public int getCapacity()
        {
            return this.capacity;
        }
        /// <summary>
        /// Returns the node's own list, so changes made by the caller show up in this node.
        /// </summary>
        public List<Position> getChildRows()
        {
            return this.childRows;
        }
        /// <summary>
        /// 获取子节点的产能
        /// </summary>
        /// <param name="bNode"></param>
        /// <param name="NodesTable"></param>
        /// <returns></returns>
        public int getChildrenCapacity(BlockNode bNode, BlockNode[,] NodesTable)
        {
            int capacity = 0;
            if (bNode.childRows == null)
            {
                return capacity;
            }
            
            // Recurses through non-Indoor children and adds Indoor capacities. For example, a
            // branch holding indoor units of 9000 and 12000 next to an indoor unit of 7000 gives
            // 28000.
            foreach (Position pos in bNode.childRows)
            {
                BlockNode childNode = NodesTable[pos.row, pos.col];
                if (childNode.type == NodeType.Indoor)
                {
                    capacity += childNode.capacity;
                }
                else
                {
                    capacity += getChildrenCapacity(childNode, NodesTable);
                }
            }
            // The total is written to this instance, not to bNode; nested calls write first and
            // the outermost call writes last, so the top-level sum is what remains.
            if (bNode.type != NodeType.Indoor)
            {
                this.capacity = capacity;
            }
            return capacity;
        }
        /// <summary>
        /// 初始化节点信息表
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="cols"></param>
        /// <param name="tree"></param>
        private void initTreeNodesTable(int rows, int cols, TreeView tree)
        {   
            this.TreeNodesTable = new BlockNode[rows, cols];
            TreeNode rootNode = tTree.getTreeNodeFromTable(0, 0);
            // The root is stored before the loop because getThisBlock(null, 0, 0) writes its child
            // list into this entry and findFather uses it as the parent candidate for column 0.
            TreeNodesTable[0, 0] = new BlockNode(rootNode.Text, NodeType.Outdoor, this.sys, null, new Position(0, 0), null);//将根节点信息存储   
            // Row-major order matters: findFather reads the cells to the left and above, which
            // must already be filled.
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (i == 0 && j == 0)
                    {
                        getThisBlock(null, 0, 0);//将根节点信息存储
                    }
                    else
                    {
                        BlockNode fatherNode = findFather(i, j);
                        BlockNode bn = new BlockNode();
                        // A cell becomes a real node only when a parent that is not a Null
                        // placeholder claims it; the tree node's text then replaces the name
                        // getThisBlock chose.
                        if (fatherNode != null && fatherNode.type != NodeType.Null)
                        {
                            bn = getThisBlock(fatherNode, i, j);
                            bn.pos = new Position(i, j);
                            bn.father = fatherNode;
                            TreeNodesTable[i, j] = bn;
                            TreeNode tNode = tTree.getTreeNodeFromTable(i, j);
                            if (tNode != null)
                            {
                                string col = tNode.Text;
                                TreeNodesTable[i, j].name = col;
                                if (tNode.Tag != null)
                                {
                                    // Load and cooling come from the tree node's tag; without a
                                    // tag they keep their defaults of 0 and false.
                                    TreeNodesTable[i, j].allocatedLoad = ((NodeTag)tNode.Tag).load;
                                    TreeNodesTable[i, j].cooling = ((NodeTag)tNode.Tag).cooling;
                                    System.Console.WriteLine("Node:{0},pos:{1}-->{2}, load:{3}", col, i, j, TreeNodesTable[i, j].allocatedLoad);
                                }
                                else
                                {
                                    System.Console.WriteLine("Node[{0}]:{1}-->{2},tag is null!", col, i, j);
                                }
                                // Matched on the displayed text, while getThisBlock classifies the
                                // Model type from the tree node's Name.
                                if (col.Contains("NCHS"))
                                {
                                    setModelConverterChildren(tNode, bn, i, j);
                                }
                            }
                        }
                        else
                        {
                            pos = new Position(i, j);
                            TreeNodesTable[i, j] = bn;
                        }
                    }
                }
            }
        }

        #region 测试方法---查看每个节点的信息
        private void showNode(BlockNode bNode, int i, int j)
        {
            System.Console.WriteLine("------------------------");
            if (bNode.pos != null)
            {
                System.Console.WriteLine("Pos[{0},{1}],Name:{2}", bNode.pos.row, bNode.pos.col, bNode.name);
            }
            else
            {
                System.Console.WriteLine("Row:{0},Col:{1} pos is null,Name:{2}", i, j, bNode.name);
            }
            
            System.Console.WriteLine("------------------------");
        }


        #endregion
        private void setModelConverterChildren(TreeNode treeNode, BlockNode bNode, int row, int col)
        {
            TreeNodeCollection nodes = treeNode.Nodes;
            string modelConveterName = treeNode.Text;
            // Children without a tag are skipped, but their index is not reused, so the dictionary
            // keys can have gaps.
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeNode node = nodes[i];
                string chlidName = node.Text;
                NodeTag tag = (NodeTag)node.Tag;
                if (tag != null)
                {
                    Position pos = new Position(tag.row, tag.col);
                    bNode.childrenForModelConverter.Add(i, pos);
                }
                else
                {
                    System.Console.WriteLine("Node tag is null:{0},node:{1}", tag, chlidName);
                }
            }
        }
  
        /// <summary>
        /// 获取信息表
        /// </summary>
        /// <returns></returns>
        public BlockNode[,] getBlockNodeTalbe()
        {
            return TreeNodesTable;
        }

        /// <summary>
        /// 获取当前节点的信息
        /// </summary>
        /// <param name="fatherNode"></param>
        /// <param name="i"></param>
        /// <param name="j"></param>
        /// <returns></returns>
        private BlockNode getThisBlock(BlockNode fatherNode, int i, int j)
        {
            TreeNode treeNode = tTree.getTreeNodeFromTable(i, j);
            List<Position> childList = new List<Position>();
            if (treeNode != null)
            {
                TreeNodeCollection childrenNodes = treeNode.Nodes;
                // A child without a tag is still added, with position (-1, -1) from
                // getChildNodePostion.
                foreach (TreeNode childNode in childrenNodes)
                {
                    Position pos = getChildNodePostion(childNode);
                    childList.Add(pos);
                }
            }
            // For the root, only its child list is stored in the entry built earlier, and null is
            // returned; the loop ignores that result.
            if (i == 0 && j == 0) //根节点
            {
                this.TreeNodesTable[0, 0].childRows = childList;
                return null;
            }
            else
            {
                NodeType nodeType = NodeType.Null;
                string thisNodeName = "";
                // A cell with no tree node is a line cell; its name is just the text of the line
                // type.
                if (treeNode == null) //线路节点
                {
                    nodeType = getLineType(fatherNode, i, j);
                    thisNodeName = nodeType.ToString();
                }
                else
                {
                    thisNodeName = treeNode.Text;
                    // The checks run in order and the first match wins, so a Name containing both
                    // "odu" and "pipe" gives Outdoor. A Name matching none of them leaves the type
                    // Null.
                    string tagStr = treeNode.Name.ToLower();
                    if (tagStr.Contains("odu"))
                    {
                        nodeType = NodeType.Outdoor;
                    }
                    else if (tagStr.Contains("idu"))
                    {
                        nodeType = NodeType.Indoor;
                    }
                    else if (tagStr.Contains("pipe"))
                    {
                        nodeType = NodeType.Branch;
                    }
                    else if (tagStr.Contains("nchs"))
                    {
                        nodeType = NodeType.Model;
                    }
                }
                System.Console.WriteLine("NodeName:{0},NodeType:{1}", thisNodeName, nodeType);
                return new BlockNode(thisNodeName, nodeType, NodeSystem.LowTemp, null, new Position(i, j), childList);
            }
        }
        /// <summary>
        /// 指定对应容量
        /// </summary>
        /// <param name="indoorName"></param>
        /// <returns></returns>
        private int getCapacity(string indoorName)
        {
            // The model is the text after the first "-", so "K-12" gives "12". Without a "-",
            // IndexOf returns -1 and the whole name is used.
            string model = indoorName.Substring(indoorName.IndexOf("-") + 1, indoorName.Length - indoorName.IndexOf("-") - 1);
            Dictionary<string, IndoorUnit.IndoorItem> dict = IndoorUnit.getIndoorModelDict();
            double capaity = 0;
            // The in-memory model dictionary is checked first; the database is queried only for
            // models it lacks.
            if (dict.ContainsKey(model))
            {
                capaity = dict[model].getCoolingCapacityBtu();
            }
            else
            {
                capaity = getIndoorCapaictyFromDB(model);
            }
            System.Console.WriteLine("IndoorName:{0},Model:{1},Capacity:{2}", indoorName, model, capaity);
            return (int)capaity;
        }
        private int getIndoorCapaictyFromDB(string model)
        {
            // The query selector 19 and the model string are passed as given; the result is read
            // from the column named below.
            DataSet ds = fennoVex.ADO.database.getStaticAccess(mainHome.con, 19, model);
            double capaity = 0;
            // With no table or no row the capacity stays 0.
            if (ds.Tables.Count > 0)
	        {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    capaity = (((double)dt.Rows[0]["制冷量英制"]) * 1000);
                }   
	        }
            // Rounded, not truncated: 32.3 x 1000 is 32299.999999999996 in binary and must give 32300.
            return (int)Math.Round(capaity);
        }

        /// <summary>
        /// 区分是那种线
        /// </summary>
        /// <param name="fatherNode"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private NodeType getLineType(BlockNode fatherNode, int row, int col)
        {
            Position pos = fatherNode.pos;
            NodeType type = NodeType.Null;
            NodeType fatherType = fatherNode.type;
            // Only cells in the parent's own column get a line type; any other column returns
            // Null.
            if (col == pos.col)
            {
                // findFather only passes parents that isMyChildren accepts, and that requires at
                // least one child, so both indexes exist.
                int firstRow = fatherNode.childRows[0].row;
                int lastRow = fatherNode.childRows[fatherNode.childRows.Count - 1].row;
                // Both checks can apply and the later one wins. With children from row 2 to row 5,
                // rows up to 5 give CornerGroup and rows after 5 give VLineGroup.
                if (fatherType == NodeType.Model)
                {
                    if (row >= firstRow)
                    {
                        type = NodeType.VLineGroup;
                    }
                    if (row <= lastRow)
                    {
                        type = NodeType.CornerGroup;
                    }
                }
                else
                {
                    // With children from row 2 to row 5, rows 2 to 4 give Line, row 5 gives
                    // LeftDownCorner, and row 1 stays Null.
                    if (row >= firstRow)
                    {
                        type = NodeType.Line;
                    }
                    if (row == lastRow)
                    {
                        type = NodeType.LeftDownCorner;
                    }
                }
            }

            return type;
         
        }

        /// <summary>
        /// 判断当前节点是父节点的子节点
        /// </summary>
        /// <param name="fatherNode"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private bool isMyChildren(BlockNode fatherNode, int row, int col)
        {
            Position pos = fatherNode.pos;
            if (pos == null)
            {
                return false;
            }
            if (fatherNode.childRows.Count > 0)
            {
                int firstRow = fatherNode.childRows[0].row;
                int lastRow = fatherNode.childRows[fatherNode.childRows.Count - 1].row;
                // Only the row is tested against the span of child rows; the column is not checked
                // here.
                if (row >= firstRow && row <= lastRow)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 获取孩子节点的位置
        /// </summary>
        /// <param name="treeNode"></param>
        /// <returns></returns>
        private Position getChildNodePostion(TreeNode treeNode)
        {
            NodeTag childTag = (NodeTag)treeNode.Tag;
            // (-1, -1) marks a child whose tree node carries no tag.
            Position pos = new Position(-1, -1);
            if (childTag != null)
            {
                pos = new Position(childTag.row, childTag.col);
            }
           
            return pos;
        }

        private bool isLine(NodeType nodeType)
        {
            // Exactly seven line types count as lines; units, branches and Null do not.
            if (nodeType == NodeType.LeftDownCorner || nodeType == NodeType.LeftUpCorner || nodeType == NodeType.Line ||
                nodeType == NodeType.RightDownCorner || nodeType == NodeType.RightUpCorner || nodeType == NodeType.VLineGroup ||
                nodeType == NodeType.CornerGroup)
            {
                return true;
            }
            return false;
        }

        private BlockNode findFather(int x, int y)
        {
            BlockNode node = new BlockNode();
       
            // Any cell in column 0 takes the root as its candidate parent.
            if (y == 0)
            {
                node = TreeNodesTable[0, 0];
            }
            else if (y > 0)
            {
                node = TreeNodesTable[x, y - 1];
                TreeNode tnode = tTree.getTreeNodeFromTable(x, y);
                // When the left neighbour is a line and this cell holds a tree node, the unit
                // hangs from that line, so the line's own parent is the candidate.
                if (isLine(node.type) && tnode != null)
                {
                    node = node.father;
                }
                else
                {
                    // When the left neighbour is an empty or vertical cell, the cell above is
                    // tried instead; a line there means this cell continues that line's parent
                    // span.
                    if (node.type == NodeType.Line || node.type == NodeType.Null || node.type == NodeType.VLineGroup || node.type == NodeType.CornerGroup)
                    {
                        if (x > 0)
                        {
                            node = TreeNodesTable[x - 1, y];//==== 所在行的上一个                              
                            if (isLine(node.type))
                            {
                                node = node.father;
                            }
                        }
                    }
                }                             
            }    
            //找到我的父节点            
            if (node != null && node.pos != null && isMyChildren(node, x, y))//根据我的行和列找出我的父节点，（判断是不是该父节点的子节点！）
            {
                return node;
            }
            return null;
        }

        public static bool isBNodeTheSame(BlockNode s, BlockNode t)
        {
            // Positions are compared only when both nodes have one; if either pos is null, only
            // the names decide.
            if (s.pos != null && t.pos != null)
            {
                if (s.pos.row != t.pos.row || s.pos.col != t.pos.col)
                {
                    return false;
                }
            }                   
            // Compares the names after getNodeName trims them at the first space, which also
            // shortens the stored name of both nodes.
            if (s.getNodeName() != t.getNodeName())
            {
                return false;
            }          
            return true;
        }

    }
  
}
