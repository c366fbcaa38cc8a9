/*
 * Serializes a project's system trees into an XML file. savaxml writes one All-System element for
 * each top-level node of the system tree. It walks each subtree depth-first with an explicit
 * stack, using each TreeNode's Tag as a cursor to the next unvisited child. saveXmlNode attaches
 * every visited node under its parent's XML element, which it finds through the shared static map
 * keyed by visit index and text. After the trees, savaxml appends the indoor unit models, the
 * leftover indoor units and the highest branch pipe number seen, then saves. saveShu separately
 * prints the text of each node that has children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Data;

namespace fennoVex
{
    class saveProject
    {
        /// <summary>
        /// Recurses only into nodes that have children, so leaf nodes are neither printed nor
        /// visited.
        /// </summary>
        public static void saveShu(TreeNodeCollection treeview)
        {
            foreach (TreeNode node in treeview)
            {
                if (node.Nodes.Count != 0)
                {
                    Console.WriteLine(node.Text);
                    saveShu(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Largest number parsed from a BranchPipe node's text. Only saveXmlNode sets it and
        /// nothing here resets it, so repeated saves on one instance report the largest value
        /// across all of them.
        /// </summary>
        int MAX_BP_ID = 0;
        /// <summary>
        /// The map is static and shared by every instance. It is emptied at the start and end of each save.
        /// </summary>
        private static Dictionary<String, XmlNode> TreeNodeToXmlNodeMap = new Dictionary<String, XmlNode>();
        /// <summary>
        /// Pairs a tree node with the unique visit index it got during the walk; the index keeps
        /// map keys distinct when two nodes share the same text.
        /// </summary>
        private struct TNodeAndIndex
        {
            TreeNode tn;
            int index;
            public TreeNode Tn
            {
                get { return tn; }
                set { tn = value; }
            }
            public int Index
            {
                get { return index; }
                set { index = value; }
            }
            public TNodeAndIndex(TreeNode tn, int index)
            {
                this.tn = tn;
                this.index = index;
            }
        }

        /// <summary>
        /// Returns true only if treeView has at least one top-level node; an empty path builds the
        /// document without writing it.
        /// </summary>
        public bool savaxml(string path, Dictionary<string, ArrayList> inoroutnamesave, List<DataSet> indoorname, TreeView treeView, TreeView restIndoorTreeView, String systemType)
        {
            bool istrueksave = false;
            TreeNodeToXmlNodeMap.Clear();
            XmlDocument xdoc = new XmlDocument();//创建一个XML文档   

            XmlDeclaration xmldecl;    //声明文件头
            //创建Xml声明部分，即文件的第一句      
            //指定xml版本；字符编码
            xmldecl = xdoc.CreateXmlDeclaration("1.0", "utf-8", null);
            //将创建的声明插入Xml文档中
            xdoc.AppendChild(xmldecl);

            XmlElement root = xdoc.CreateElement("Systems");
            root.SetAttribute("type", systemType);
            root.SetAttribute("syscount", treeView.Nodes.Count + "");

            xdoc.AppendChild(root);
            int index = 0;

            /*遍历所有的treeview*/
            foreach (TreeNode node in treeView.Nodes)
            {
                istrueksave = true;
                TreeNode tnode = node;
                // Tag is overwritten with the count of children already pushed, so any earlier Tag
                // value is lost; after the save, each visited node's Tag equals its child count.
                tnode.Tag = 0;
                XmlElement xnode = xdoc.CreateElement("All-System");
                xnode.SetAttribute("type", "system");
                root.AppendChild(xnode);
                XmlNode systemNode = xdoc.CreateNode(XmlNodeType.Element, "outdoor", null);
                saveProject.CreateNode(xdoc, systemNode, "name", tnode.Text);
                xnode.AppendChild(systemNode);

                // The counter runs across all systems, so every node in the save gets a distinct
                // index in depth-first preorder: system S1 is 1, its first child 2, that child's
                // first child 3, then S1's second child 4.
                int rootIndex = ++index;
                Stack<TNodeAndIndex> stack = new Stack<TNodeAndIndex>();
                stack.Push(new TNodeAndIndex(tnode, rootIndex));
                // The root is mapped to the outdoor element, so its children are attached there.
                TreeNodeToXmlNodeMap.Add(rootIndex + "-" + tnode.Text, systemNode);
                while (stack.Count != 0)
                {
                    TNodeAndIndex tnodeAndIndex = stack.Peek();
                    TreeNode tn = tnodeAndIndex.Tn;
                    int current_index = tnodeAndIndex.Index;
                    int current_child_index = (int)tn.Tag;
                    // All children have been pushed, so the node is done and the parent resumes on
                    // the next pass.
                    if (current_child_index == tn.Nodes.Count)
                    {
                        stack.Pop();
                    }
                    else if (current_child_index < tn.Nodes.Count)
                    {
                        TreeNode tchild = tn.Nodes[current_child_index];
                        tchild.Tag = 0;
                        TNodeAndIndex tNodeAndIndex = new TNodeAndIndex(tchild, ++index);
                        stack.Push(tNodeAndIndex);
                        showNode(tNodeAndIndex);
                        // Advancing the parent's cursor now means the parent resumes at the
                        // following child once this child's subtree has been popped.
                        tn.Tag = current_child_index + 1;
                        // Passes the parent's index, from which saveXmlNode rebuilds the parent's
                        // map key together with the parent's text.
                        saveXmlNode(xdoc, tNodeAndIndex, current_index);
                    }
                    else
                    {
                        Console.WriteLine("[savaxml]Node[{0}]'s tag:{1} is bigger than {2}!", tn.Text, current_child_index, tn.Nodes.Count);
                        // Stops only this system's walk; nodes still on the stack are dropped and
                        // the loop moves on to the next system.
                        break;
                    }
                }

            }

            //插入室内机时按每个室内机插一个室内机节点
            XmlElement systemIndoors = xdoc.CreateElement("All-Indoors");
            systemIndoors.SetAttribute("type", "all_indoor");
            root.AppendChild(systemIndoors);
            // Low temperature systems use IndoorUnit, photovoltaic systems use VRFIndoorUnit, and
            // any other type uses heatIndoorUnit. Grid row i is paired with DataSet i, so the grid
            // needs at least as many rows as indoorname has entries.
            DataGridView grid = systemType == Init.LOW_TEMP_SYSTEM ? IndoorUnit.getDatagridView() : systemType == Init.PHOTOVOLTAIC_SYSTEM ? VRFIndoorUnit.getDatagridView() : heatIndoorUnit.getDatagridView();
            for (int i = 0; i < indoorname.Count; i++)
            {
                XmlElement indoor = xdoc.CreateElement("indoor");
                // Only the model in the first row of the first table is stored. The name is the
                // unit's name in the indoor grid, the same name its tree node starts with.
                indoor.InnerText = (String)indoorname[i].Tables[0].Rows[0]["内机型号"];
                indoor.SetAttribute("name", (string)grid.Rows[i].Cells[0].Value);
                systemIndoors.AppendChild(indoor);
            }


            XmlElement systemRestInds = xdoc.CreateElement("Rest-Indoors");
            systemRestInds.SetAttribute("type", "rest_indoor");
            root.AppendChild(systemRestInds);
            
            // Only top-level nodes of the rest tree are written, each with the fixed name rest.
            foreach (TreeNode indoor in restIndoorTreeView.Nodes)
            {
                XmlElement restInd = xdoc.CreateElement("indoor");
                restInd.InnerText = indoor.Text;
                restInd.SetAttribute("name", "rest");
                systemRestInds.AppendChild(restInd);
            }

            XmlElement bpID = xdoc.CreateElement("BranchPipeID");
            bpID.SetAttribute("type", "bp_id");
            bpID.InnerText = MAX_BP_ID + "";
            root.AppendChild(bpID);
            if (path != "")
            {
                xdoc.Save(path);
            }
            // Clearing again, whether or not a file was written, drops the XmlNode references so
            // the next save starts from an empty map.
            TreeNodeToXmlNodeMap.Clear();
            return istrueksave;
        }

        /// <summary>
        /// Looks up the parent's XML element by fatherInex and the parent's text, creates an
        /// element matching the node's Name, and registers it so its own children can find it. A
        /// node with any other Name is neither added nor registered, so its children later reach
        /// the not-in-map branch and are skipped too.
        /// </summary>
        private void saveXmlNode(XmlDocument xdoc, TNodeAndIndex tnodeAndid, int fatherInex)
        {
            TreeNode tn = tnodeAndid.Tn;
            TreeNode father = tn.Parent;
            String name = father.Text;
            string key = fatherInex + "-" + name;
            if (TreeNodeToXmlNodeMap.ContainsKey(key))
            {
                XmlNode fatherXNode = TreeNodeToXmlNodeMap[key];
                string tname = tn.Name;
                XmlNode child = null;
                if (tname.Equals("IDU"))
                {
                    child = xdoc.CreateNode(XmlNodeType.Element, "indoor", null);
                }
                else if (tname.Equals("BranchPipe"))
                {
                    child = xdoc.CreateNode(XmlNodeType.Element, "branchpipe", null);
                    // Takes the text after the first '-', so "BP-12" yields 12. Text without '-'
                    // gives IndexOf -1, so the whole text is parsed, and text that is not an
                    // integer there makes int.Parse throw.
                    int bpid = int.Parse(tn.Text.Substring(tn.Text.IndexOf("-") + 1, tn.Text.Length - tn.Text.IndexOf("-") - 1));
                    if (bpid > MAX_BP_ID)
                    {
                        MAX_BP_ID = bpid;
                    }
                }
                else if (tname.Contains("NCHS"))
                {
                    child = xdoc.CreateNode(XmlNodeType.Element, "modeswitcher", null);
                }
                else
                {
                    Console.WriteLine("[saveXmlNode]Wrong node type:{0}", tname);
                    return;
                }
                saveProject.CreateNode(xdoc, child, "name", tn.Text);
                fatherXNode.AppendChild(child);
                TreeNodeToXmlNodeMap.Add(tnodeAndid.Index + "-" + tn.Text, child);
                Console.WriteLine("Put node[{0}] into map.", tnodeAndid.Index + "-" + tn.Text);
            }
            else
            {
                Console.WriteLine("[savaxml]Node[{0}],Tag:{1}'s father[{2}] is not in Map:{3}", tn.Text, tn.Tag, key, TreeNodeToXmlNodeMap.Keys);
            }
        }
        /// <summary>
        /// Logging only; the value printed as the level is the visit index, not the depth in the
        /// tree.
        /// </summary>
        private void showNode(TNodeAndIndex tnode)
        {
            TreeNode node = tnode.Tn;
            int level = tnode.Index;
            Console.WriteLine("[savaxml][{0}]Node[{1}],Tag:{2},Name:{3}", level, node.Text, node.Tag, node.Name);
        }

        /// <summary>
        /// Appends a child element called name whose text is value; this builds the name element of
        /// every saved node.
        /// </summary>
        public static void CreateNode(XmlDocument xmlDoc, XmlNode parentNode, String name, String value)
        {
            XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, name, null);
            node.InnerText = value;
            parentNode.AppendChild(node);
        }
    }
}
