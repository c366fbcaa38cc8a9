using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace fennoVex.util
{
    // this is to extend the TreeNode to included more data that's needed for my application
    // a node load that stores they load
    // a node heating/cooling switch (determine whether this node is added to cooling or heating bank)


    public class NodeTag
    {
        public int row;
        public int col;

        // extra features specific to fennoVex 
        public double load;
        public bool cooling;

        /// <summary>
        /// Only the exact string "Cooling" sets cooling. Any other value, including other casing,
        /// sets it false.
        /// </summary>
        public NodeTag(int r, int c, double load, string heatingCoolingSelection)
        {
            row = r;
            col = c;
            this.load = load;
            if (heatingCoolingSelection.Equals("Cooling"))
            {
                cooling = true;
            }
            else
            {
                cooling = false;
            }
        }

    }


    // this class is used to:
    // 1) traverse the tree 
    // 2) to translate the treeview to row-column values of the node
    // 3) to get dallenex from its row and col
    public class TraverseTree
    {
        private TreeView treeView;
        /// <summary>
        /// After the walk, row holds the leaf count and cols the deepest column index. A lone root
        /// gives row 1, cols 0, so the column count is cols + 1.
        /// </summary>
        private int row = 0;
        private int cols = 0;

        // this dictionary is to find the dallenex from row, column
        // treeNodeTable[r] is a dictionary : {c1:node1,c2:node2}
        private Dictionary<int, Dictionary<int, TreeNode>> treeNodeTable = new Dictionary<int, Dictionary<int, TreeNode>>();


        /// <summary>
        /// Lays out the tree under Nodes[0] (or Nodes[projectNum]) at once. An index past the root
        /// count throws.
        /// </summary>
        public TraverseTree(TreeView treeView)
        {
            this.treeView = treeView;
            TraverseTheTree(treeView.Nodes[0], 0);
        }
        public TraverseTree(TreeView treeView,int projectNum)
        {
            this.treeView = treeView;
            TraverseTheTree(treeView.Nodes[projectNum], 0);
        }

        public int[] getRowsAndCols()// rowcol[0]: row ; rowcol[1]: cols
        {
            int[] rowcol = new int[2];
            rowcol[0] = row;
            rowcol[1] = cols;
            return rowcol;
        }
        private void add2TreeNodeTable(int r, int c, TreeNode node)
        {
            NodeTag nodeTag = null;
            // A null Tag casts without error. A Tag of another type throws and is then replaced by
            // a new NodeTag with load 0 and cooling set.
            try
            {
                nodeTag = (NodeTag)node.Tag;
            } catch (Exception ex)
            {
                ex.GetBaseException();
                // node.Tag is not a NodeTag
            }

            // An existing NodeTag keeps its load and cooling flag; only its position changes.
            if (nodeTag != null)
            {
                nodeTag.row = r;
                nodeTag.col = c;
            } else
            {
                // set tag for node
                node.Tag = new NodeTag(r, c, 0, "Cooling");
            }

            if (!treeNodeTable.ContainsKey(r))
            {
                Dictionary<int, TreeNode> colTable = new Dictionary<int, TreeNode>();
                colTable.Add(c, node);
                treeNodeTable.Add(r, colTable);         // add this row cols dictionary {c1:node1}
            }
            else
            {
                Dictionary<int, TreeNode> colTable = treeNodeTable[r];
                // If a cell is already taken, the first node stays.
                if (!colTable.ContainsKey(c))           // still didn't contain this cols node
                {
                    colTable.Add(c, node);              // add item c-node into cols dictionary
                }
            }
            
        }

        public TreeNode getTreeNodeFromTable( int r, int c)    
        {
            if (treeNodeTable.ContainsKey(r))
            {
                Dictionary<int, TreeNode> colTable = treeNodeTable[r];
                if (colTable.ContainsKey(c))
                {
                    return colTable[c];              // return item c-node from cols dictionary
                }
            }
            // An empty cell gives null.
            return null;
        }

        // 4-23-2019  transverse the treeview 
        public void TraverseTheTree(TreeNode node, int col)
        {
            // Each leaf gets its own row, and a parent shares the row of its first child one
            // column to the left. E.g. A with children B (leaf) and C→D gives A(0,0), B(0,1),
            // C(1,1), D(1,2), row 2, cols 2. row and cols are never reset, so another call adds
            // rows below the earlier ones.
            if (node.Nodes == null || node.Nodes.Count == 0)        // leaf node
            {
                add2TreeNodeTable(row, col, node);
                row++;
            }
            else                                               // non-leaf node
            {
                add2TreeNodeTable(row, col, node);
                TraverseTheTree(node.Nodes[0], ++col);
                if (col > cols)
                {
                    cols = col;
                }
                // Later children use the same column as the first child, each starting on the row
                // after the last leaf placed.
                int index = 0;
                while (++index < node.Nodes.Count)
                {
                    TraverseTheTree(node.Nodes[index], col);
                }
            }
        }
        

    }
}
