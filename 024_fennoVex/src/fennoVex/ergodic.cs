/*
 * Walks WinForms TreeView node collections that describe outdoor units (Name "ODU"), branch pipes
 * ("BranchPipe") and indoor units ("IDU"), in order to print, total, relabel, copy or check them.
 * Most of the recursive walkers visit a node's children before the node itself. They share static
 * state: i counts nodes that have children, sum accumulates cooling capacity, and nodenew carries
 * the result of the parent search. They also write to static members of OutDoorUnit and
 * IndoorUnit, such as counters and trees.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace fennoVex
{
    class ergodic
    {
        //遍历树
        public static int i=0;
        public static TreeNode nodenew;
        /// <summary>
        /// Prints the outdoor tree down to five levels, marking each depth with its own prefix;
        /// nodes deeper than five levels are not printed.
        /// </summary>
        public static void getnode()
        {

            foreach (TreeNode node1 in OutDoorUnit.gettreeout().Nodes)
            {
                Console.WriteLine("&:"+node1.Text);

                foreach (TreeNode node2 in node1.Nodes)
                {
                    Console.WriteLine("%%:" + node2.Text);
                    foreach (TreeNode node3 in node2.Nodes)
                    {
                        Console.WriteLine("***" + node3.Text);



                        foreach (TreeNode node4 in node3.Nodes)
                        {
                            Console.WriteLine("@@@@"+node4.Text);
                            foreach (TreeNode node5 in node4.Nodes)
                            {
                                Console.WriteLine("^^^^^"+node5.Text);
                            }
                        }
                    }
                }
            }
            
            
        }

        public static double sum = 0.0;
        //右键总匹配率
        public static double getnode2(TreeNodeCollection node)
        {
            foreach (TreeNode node1 in node)
            {
                if (node1.Nodes.Count != 0)
                {
                    getnode2(node1.Nodes);
                    i++;
                }
                if (node1.Name == "IDU")
                {
                    // The model is the text after the first hyphen, so "IDU2-ABC" gives "ABC".
                    // With no hyphen, IndexOf returns -1 and the whole text is used. Only the
                    // first row of the first table is read.
                    DataSet p = IndoorUnit.db.getAccess(11, node1.Text.Substring(node1.Text.IndexOf('-')+1));
                    sum += Convert.ToDouble(p.Tables[0].Rows[0]["制冷量英制"]);
                }
            }
            Console.WriteLine(sum);
            return sum;
        }

        //找父节点
        public static String getnodeparent(TreeNode node)
        {
            nodenew = node;
            // The recursive call's return value is dropped. The answer comes back through the
            // static nodenew, which the deepest call sets to the first ancestor named "ODU".
            if (node.Name != "ODU")
            {
                nodenew = node.Parent;
                getnodeparent(nodenew);
            }
            return nodenew.Text;

        }
        //找父节点 树 节点
        public static TreeNode getnodeparentnode(TreeNode node)
        {
            nodenew = node;
            if (node.Name != "ODU")
            {
                nodenew = node.Parent;
                getnodeparentnode(nodenew);
            }
            return nodenew;

        }



        public static Dictionary<String, System.Collections.ArrayList> getnodexml(TreeNodeCollection node)
        {
            foreach (TreeNode node1 in node)
            {
                ArrayList a = new ArrayList();
                // Keyed by the text up to the first space; in the end the entry holds a list
                // containing only this node's own text.
                OutDoorUnit.dsoutarrayxml[node1.Text.Split(' ')[0]] = a;
                a = new ArrayList();
                if (node1.Nodes.Count != 0)
                {
                    getnodexml(node1.Nodes);
                    i++;
                }
                if (!a.Contains(node1.Text))
                {
                    a.Add(node1.Text);
                }

                OutDoorUnit.dsoutarrayxml[node1.Text.Split(' ')[0]] = a;
                a = new ArrayList();
                
            }    
            return OutDoorUnit.dsoutarrayxml;
            
        }

        public static void getnodeoutshu(TreeNodeCollection node)
        {
            foreach (TreeNode node1 in node)
            {
                if (node1.Nodes.Count != 0)
                {
                    getnodeoutshu(node1.Nodes);
                    i++;
                }
                if (node1.Name == "IDU")
                {
                    // Renumbers in visiting order from the shared counters. With IndoorUnit.a at
                    // 3, "IDU9-XYZ" becomes "IDU3-XYZ" and a moves to 4.
                    node1.Text = "IDU" + IndoorUnit.a + "-" + node1.Text.Substring(node1.Text.IndexOf('-')+ 1);
                    IndoorUnit.a++;
                }
                else if (node1.Name == "BranchPipe")
                {
                    node1.Text = "bp-" + OutDoorUnit.pipecount;
                    OutDoorUnit.pipecount++;
                }
            }
        }

        //按钮点击时初始化建立树
        public static void getnode3(TreeNodeCollection node)
        {
            foreach (TreeNode node1 in node)
            {
                if (node1.Nodes.Count != 0)
                {
                    getnode3(node1.Nodes);
                    i++;
                }
                if (node1.Name == "IDU")
                {
                    // The tree shape is flattened: indoor units go into one tree and everything
                    // else into the pipe tree, each as a top-level node.
                    OutDoorUnit.gettree().Nodes.Add("IDU", node1.Text);     
                }
                else if (node1.Name == "BranchPipe")
                {
                    OutDoorUnit.gettreeViewpipepa().Nodes.Add("BranchPipe", node1.Text);
                }
                else
                {
                    OutDoorUnit.gettreeViewpipepa().Nodes.Add(node1.Text, node1.Text);
                }
            }
        }

        /**
         * 判断分支管相关连接的节点数量
         */
        public static void getbranch(TreeNodeCollection node)
        {
            foreach (TreeNode node1 in node)
            {
                if (node1.Name == "BranchPipe")
                {
                    if (node1.Nodes.Count < 2)
                    {
                        // The system name is the ODU ancestor's text before its first hyphen. The
                        // return ends only this level of recursion, so enclosing loops go on and
                        // may report other branches.
                        MessageBox.Show("system-" + getnodeparentnode(node1).Text.Split('-')[0] + "-One or more branch ports are not connected");
                        return;
                    }
                    getbranch(node1.Nodes);
                    
                }
                else
                {
                    getbranch(node1.Nodes);
                }
            }
        }
    }
}
