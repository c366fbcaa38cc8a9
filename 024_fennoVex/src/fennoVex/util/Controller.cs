/*
 * Reads a saved project XML file whose root "Systems" element carries a type and a syscount, and
 * fills WinForms tree views from its children. readXmlFile sends each child by its type attribute:
 * rest_indoor goes to a flat list, all_indoor to a panel chosen by system type, system to a tree
 * built by an iterative depth-first walk, and bp_id to five branch pipe names. During that walk a
 * static dictionary links each XML node to the tree node made for it, and it is cleared once all
 * children are processed. OpenFormByType builds the form for the system type, reads the file into
 * its tree views, then shows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using fennoVex.util;
using System.Xml;
using log4net;
using System.Text.RegularExpressions;


namespace fennoVex.util
{
    class ReadXmlFile
    {
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Returns the type attribute of the root "Systems" element, or an empty string if the
        /// attribute is absent; if there is no "Systems" root, the cast yields null and
        /// GetAttribute throws NullReferenceException.
        /// </summary>
        public string getXmlSystemType(String file)
        {
            XmlDocument xd = new XmlDocument();
            // With a null resolver, external resources such as an external DTD are not fetched
            // while loading.
            xd.XmlResolver = null;
            xd.Load(file);
            XmlNode systems = xd.SelectSingleNode("Systems");
            String type = ((XmlElement)systems).GetAttribute("type");
            Console.WriteLine("System type:{0}", type);
            return type;
        }

        /// <summary>
        /// Holds a node on the walk stack, the position of its next child to visit, and its id in
        /// visit order; being a struct, copies taken from the stack do not write back on their own.
        /// </summary>
        private struct XNodeAndIndex
        {
            private XmlNode xn;
            private int index;
            private int id;

            public XmlNode Xn { get => xn; set => xn = value; }
            public int Index { get => index; set => index = value; }
            public int ID { get => id; set => id = value; }

            public XNodeAndIndex(XmlNode xn, int index, int id)
            {
                this.xn = xn;
                this.index = index;
                this.id = id;
            }
        }

        /// <summary>
        /// Keys join id, system tag and node name, e.g. "3" + "sys-1" + "IDU-2" gives
        /// "3sys-1IDU-2"; the map is static, so it is shared by every instance.
        /// </summary>
        private static Dictionary<string, TreeNode> XnodeToTreeNodeMap = new Dictionary<string, TreeNode>();


        public void readXmlFile(string file, TreeView treeView1, TreeView restIndoorView, TreeView pipeView)
        {
            treeView1.Nodes.Clear();

            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.Load(file);
            XmlNode systems = xd.SelectSingleNode("Systems");
            String type = ((XmlElement)systems).GetAttribute("type");
            Console.WriteLine("System type:{0}", type);
            // syscount must be integer text, otherwise int.Parse throws FormatException.
            int syscount = int.Parse(((XmlElement)systems).GetAttribute("syscount"));
           
            XmlNodeList systemslist = systems.ChildNodes;
            for (int i = 0; i < systemslist.Count; i++)    // traverse the xml systems nodes
            {
                XmlNode xn1 = systemslist[i];
                // The cast assumes every child of "Systems" is an element; a comment or text node
                // would throw InvalidCastException.
                XmlElement xe = (XmlElement)systemslist[i];
                string nodeType = xe.GetAttribute("type");
                Console.WriteLine("Node type:{0}", nodeType);

                if (nodeType.Equals("rest_indoor"))
                {
                    setRestIndoorTreeView(xe, restIndoorView);               // traverse the xml  indoor   nodes
                }
                else if (nodeType.Equals("all_indoor"))                      // traverse the xml all indoor   nodes
                {
                    addAllIndoorsIntoIndoorPannle(xe, type, syscount);
                }
                else if (nodeType.Equals("system"))                          // traverse the xml system  nodes
                {
                    // i counts all children of "Systems", not only system ones, so a system at
                    // position 2 gets the tag "sys-2".
                    setOutdoorIndoorTreeView(treeView1, xn1, i);
                }
                else if (nodeType.Equals("bp_id"))                           // read branch pipe counts
                {
                    setBranchPipeTreeView(xe, pipeView);
                }
            }

            // Clearing after the loop lets the next read add the same keys again without Add
            // throwing on duplicates.
            XnodeToTreeNodeMap.Clear();
        }


        // set branch pipe in the "nodes center"
        private void setBranchPipeTreeView(XmlElement xe, TreeView pipeView)
        {
            pipeView.Nodes.Clear();
            // Names start one past the stored value: "10" gives bp-11 through bp-15.
            int bpid = Int32.Parse(xe.InnerText);
            for (int n = bpid + 1; n < bpid + 6; n++)
            {
                TreeNode bpnode = new TreeNode();
                bpnode.Text = "bp-"+n;
                bpnode.Name = Init.TREE_NODE_BRANCHEPIPE;
                pipeView.Nodes.Add(bpnode);
            }
        }
       
        // read “system” from the xml file 
        private void setOutdoorIndoorTreeView(TreeView treeView1, XmlNode xn1, int i)
        {
            String sysID = "sys-" + i;
            Stack<XNodeAndIndex> stack = new Stack<XNodeAndIndex>();

            // The first child of the system element is taken as the outdoor head node and must
            // have a "name" child.
            XmlNode node = xn1.ChildNodes[0];
            //insert the head node
            int unique_id = 0;                    // correspond to the Xnode.id in xml file
            // Every walked node starts at Index 1, so child 0 of each node is never visited.
            XNodeAndIndex h = new XNodeAndIndex(node, 1, ++unique_id); //index to count the order
            stack.Push(h);
            TreeNode rootTreeNode = new TreeNode();
            rootTreeNode.Name = "ODU";            //root node--the first node is odu
            rootTreeNode.Text = node.SelectSingleNode("name").InnerText;
            treeView1.Nodes.Add(rootTreeNode);
            XnodeToTreeNodeMap.Add(unique_id + sysID + getXmlNodeName(node), rootTreeNode);
   
            // Pre-order walk: the top of the stack is the node whose children are being visited,
            // and each new child is pushed so its subtree finishes before its next sibling.
            while (stack.Count != 0)
            {
                XNodeAndIndex cur = stack.Peek();
                string curName = getXmlNodeName(cur.Xn);
                //check if index is beyond ChildNodes
                if (cur.Index == cur.Xn.ChildNodes.Count)
                {
                    // All children are visited, so the node is done and its parent resumes.
                    stack.Pop();
                }
                else if (cur.Index < cur.Xn.ChildNodes.Count)
                {
                    
                    XmlNode nextChild = cur.Xn.ChildNodes[cur.Index];
                    cur.Index++;
                    // Peek returned a copy, so popping and pushing it back stores the incremented
                    // Index; without this the same child would be visited forever.
                    stack.Pop();
                    stack.Push(cur);

                    XNodeAndIndex indoor = new XNodeAndIndex(nextChild, 1, ++unique_id);

                    // The parent's key is found only if a tree node was created for the parent.
                    if (XnodeToTreeNodeMap.ContainsKey(cur.ID + sysID + curName))
                    {
                        TreeNode treeNode = XnodeToTreeNodeMap[cur.ID + sysID + curName];
                        TreeNode childnode = new TreeNode();


                        // Element names other than these three leave the dallenex's Name empty.
                        if (nextChild.Name.Equals("branchpipe"))
                        {
                            childnode.Name = "BranchPipe";
                        }
                        else if (nextChild.Name.Equals("indoor"))
                        {
                            childnode.Name = "IDU";
                        }
                        else if (nextChild.Name.Equals("modeswitcher"))
                        {
                            childnode.Name = "NCHS";
                        }

                        // Each child visited here must have a "name" child element, or
                        // getXmlNodeName throws.
                        string tempName = getXmlNodeName(nextChild);
                        childnode.Text = tempName;
                        treeNode.Nodes.Add(childnode);
                        // unique_id grows with each visit, so keys stay distinct within one
                        // system, and sysID keeps them distinct across systems.
                        XnodeToTreeNodeMap.Add(unique_id + sysID + tempName, childnode);
                    }

                    // The child is pushed even if no dallenex was made for it, so its own children
                    // are still walked.
                    stack.Push(indoor);
                }
                else
                {
                    Console.WriteLine("Index:{0}is bigger than ChildrenCounts:{1}", cur.Index, cur.Xn.ChildNodes.Count);
                }
            }
        }

        private void setRestIndoorTreeView(XmlElement xe, TreeView treeview)
        {
            treeview.Nodes.Clear();

            // Each child's inner text becomes a top-level node named as an indoor unit; the view
            // is cleared first, so only the last rest_indoor element read is kept.
            for (int i = 0; i < xe.ChildNodes.Count; i++)
            {
                XmlNode xn = xe.ChildNodes[i];
                TreeNode node = new TreeNode();
                node.Text = xn.InnerText;
                node.Name = Init.TREE_NODE_IDU;
                treeview.Nodes.Add(node);
            }
        }


        // when Open XML, add all indoor  into the pannle
        private void addAllIndoorsIntoIndoorPannle(XmlElement xe, string systemType, int systemCount)
        {
            // A type that matches none of the three constants leaves the panel untouched.
            if (systemType.Equals(Init.LOW_TEMP_SYSTEM))
            {
                IndoorUnit.setIndoorPannelByXmlFile(xe, systemCount);
            }
            else if (systemType.Equals(Init.PHOTOVOLTAIC_SYSTEM))
            {
                VRFIndoorUnit.setIndoorPannelByXmlFile(xe, systemCount);
            }
            else if (systemType.Equals(Init.HEAT_RECOVERY_SYSTEM))
            {
                heatIndoorUnit.setIndoorPannelByXmlFile(xe, systemCount);
            }
            else
            {
                
            }
        }
        private string getXmlNodeName (XmlNode xmlnode)
        {
            // SelectSingleNode returns null when there is no "name" child, and reading InnerText
            // then throws NullReferenceException.
            return xmlnode.SelectSingleNode("name").InnerText;
        }



        // when an existing project is opened,
        //use the system type read from the xml file to create corresponding form 
        public void OpenFormByType(string systemTypeInXFile, string path)
        {

            // low temp system
            if (systemTypeInXFile.Equals(Init.LOW_TEMP_SYSTEM))
            {
                mainHome cw = new mainHome(new IndoorUnit(), new OutDoorUnit(), new Controller(), new Output());
                // The form is built first, then the views from the static getters are filled: the
                // first receives the system trees, the second the rest-indoor list, and the third
                // the branch pipes.
                readXmlFile(path, OutDoorUnit.gettreeout(), OutDoorUnit.gettree(), OutDoorUnit.gettreeViewpipepa());
                cw.Show();
            }          
            // PHOTOVOLTAIC_SYSTEM
            else if (systemTypeInXFile.Equals(Init.PHOTOVOLTAIC_SYSTEM))
            {
                VRF c = new VRF(new VRFIndoorUnit(), new VRFOutDoorUnit(), new VRFController(), new VRFOutput());
                readXmlFile(path, VRFOutDoorUnit.gettreeout(), VRFOutDoorUnit.gettree(), VRFOutDoorUnit.gettreeViewpipepa());
                c.Show();
            }
            // Heat_Recovery_SYSTEM
            else if (systemTypeInXFile.Equals(Init.HEAT_RECOVERY_SYSTEM))
            {
                heat h = new heat(new heatIndoorUnit(), new heatController(), new heatOutput(), new Schema());
                readXmlFile(path, Schema.gettreeout(), Schema.gettree(), Schema.gettreeViewpipepa());
                h.Show();
            }
        }
    }

    

    class RegexUtil
    {
        public static void Judge(TextBox tbtext)
        {
            // Accepts digits with an optional single dot followed by at least one digit: "12",
            // "3.5" and ".5" match, while "3.", "-1" and an empty box do not.
            if (!Regex.IsMatch(tbtext.Text, "^[0-9]*[.]?[0-9]+$"))
            {
                MessageBox.Show("有问题");

            }
        }
    }
}
