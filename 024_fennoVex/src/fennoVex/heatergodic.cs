/*
 * Walks WinForms TreeNode hierarchies recursively, working on nodes named "ODU", "IDU",
 * "BranchPipe" or starting with "NC". It totals a looked-up value over IDU nodes, relabels IDU and
 * BranchPipe nodes in sequence, copies them into other trees, builds a map from each label's first
 * word to its text, and climbs to ODU or NC ancestors. Every method is static and shares the
 * fields i, sum and nodenew, so each result depends on values left by earlier calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace fennoVex
{
    class heatergodic
    {
        /// <summary>
        /// Incremented once for each node with children visited by the recursive walks; nothing
        /// here resets it.
        /// </summary>
        public static int i = 0;
        /// <summary>
        /// Running total for getnode2, which only adds to it, so any earlier value is part of its
        /// result.
        /// </summary>
        public static double sum = 0;
        /// <summary>
        /// Shared by the ancestor walks: each recursive call overwrites it, so the outer call
        /// returns whatever the deepest call left here.
        /// </summary>
        public static TreeNode nodenew;
        public static void getnode()
        {
            foreach (TreeNode node in Schema.gettreeout().Nodes)//外机
            {
                foreach (TreeNode n in node.Nodes)//外机机头
                {
                    foreach (TreeNode n1 in n.Nodes)
                    {
                        foreach (TreeNode n2 in n1.Nodes)
                        {
                            foreach (TreeNode n3 in n2.Nodes)
                            {
                                
                            }
                        }
                    }
                }
            }
           
           
        }

       public static double  getnode2(TreeNodeCollection node)
       {
                 //计算无设备分歧管总制冷量
           foreach (TreeNode theNode in node)
           {
               // Children are handled before the node itself, so totals and renumbering run
               // deepest first.
               if (theNode.Nodes.Count != 0)
               {
                   getnode2(theNode.Nodes);
                   heatergodic.i = heatergodic.i + 1;
               }
               if (theNode.Name == "IDU")
               {
                   
                   // The key is the text after the first "-": "IDU3-AB" gives "AB"; with no "-",
                   // IndexOf is -1 and the whole text is used. Only row 0 of the first table is
                   // read.
                   sum = sum + (double)heatIndoorUnit.db.getAccess(11, theNode.Text.Substring(theNode.Text.IndexOf("-")+1)).Tables[0].Rows[0]["制冷量英制"];
               }
               
           }
           return sum;
       }


       public static string getnodeparent(TreeNode node)
       {
           nodenew = node;
           // Each call moves one level up until a node named "ODU" is reached, which ends up in
           // nodenew; for "ODU" itself, its own text is returned.
           if (node.Name != "ODU")
           {
               nodenew = node.Parent;
               getnodeparent(nodenew);
           }

           return nodenew.Text;
       }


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
       public static Dictionary<string, ArrayList> getnodexml(TreeNodeCollection node)
       {
               
           foreach (TreeNode theNode in node)
           {
               ArrayList arr = new ArrayList();
               // The key is the text up to the first space, so "bp-2 left" is stored as "bp-2";
               // later nodes with the same first word replace earlier entries.
               Schema.dsoutarrayxml[theNode.Text.Split(' ')[0]] = arr;
               arr = new ArrayList();
               if (theNode.Nodes.Count != 0)
               {
                   getnodexml(theNode.Nodes);
                   heatergodic.i = heatergodic.i + 1;
               }
               if (!arr.Contains(theNode.Text))
               {
                   arr.Add(theNode.Text);
               }

               // Each key ends up holding a one-item list with the node's full text.
               Schema.dsoutarrayxml[theNode.Text.Split(' ')[0]] = arr;   
               arr = new ArrayList();
           }

           return  Schema.dsoutarrayxml;
       }
       

        //获取genode树形结构
        public static void getnodeoutshu(TreeNodeCollection node)
      {
            foreach (TreeNode theNode in node)
           {
               if (theNode.Nodes.Count != 0)
               {
                   
                   getnodeoutshu(theNode.Nodes);
                   heatergodic.i = heatergodic.i + 1;
               }
               if (theNode.Name == "IDU")
               {
                  
                   // With a = 1, "IDU7-X" becomes "IDU1-X" and a becomes 2.
                   theNode.Text = "IDU" + heatIndoorUnit.a + "-" + theNode.Text.Substring(theNode.Text.IndexOf("-") + 1);
                   heatIndoorUnit.a = heatIndoorUnit.a + 1;
               }
               else if (theNode.Name == "BranchPipe")
               {

                   // Pipe numbering continues from Schema.pipecount, so labels keep counting
                   // across calls unless it is reset elsewhere.
                   theNode.Text = "bp-"+Schema.pipecount;
                   Schema.pipecount = Schema.pipecount + 1;
               }
           }
        }

        public static void getnode3(TreeNodeCollection node)
        {
            foreach (TreeNode theNode in node)
            {
                if (theNode.Nodes.Count != 0)
                {

                    getnode3(theNode.Nodes);
                    heatergodic.i = heatergodic.i + 1;
                }
                if (theNode.Name == "IDU")
                {
                     // Adds a new node with the same text under the key "IDU"; the source tree is
                     // not changed.
                     Schema.gettree().Nodes.Add("IDU", theNode.Text);
                }
                else if (theNode.Name == "BranchPipe")
                {
                    Schema.gettreeViewpipepa().Nodes.Add("BranchPipe", theNode.Text);
                }
                else
                {
                }
            }
        }


        public static bool getnodeparentbool(TreeNode node)
        {
            if (node.Name.StartsWith("NC"))
            {
                return true;
            }
            else if (node.Name == "ODU")
            {
                return false;
            }
            else
            {
                // The inner call leaves nodenew on the nearest ancestor that starts with "NC" or
                // is "ODU", and the final return tests that node: true if an NC ancestor comes
                // before the ODU.
                nodenew = node.Parent;
                getnodeparentbool(nodenew);
            }

            return getnodeparentbool(nodenew);
        }

        /// <summary>
        /// 根据当前现有选中的节点，换前一个节点为NC节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static TreeNode getnodeparentNC(TreeNode node)
        {
            // Called directly on a root node, this returns that root's first child.
            if (node.Parent == null)
            {
                return node.Nodes[0];
            }
            // Otherwise the walk climbs until a node's parent starts with "NC"; for X under P
            // under NC1, the result is P.
            if (!node.Parent.Name.StartsWith("NC"))
            {
                nodenew = node.Parent;
                getnodeparentNC(nodenew);
            }
            else
            {
                return node;
            }

            return nodenew;

        }


        public static TreeNode getnodeparentNCnext(TreeNode node)
        {
            // Same climb as getnodeparentNC, without the root check: it returns the node directly
            // below the nearest NC-named ancestor.
            if (!node.Parent.Name.StartsWith("NC"))
            {
                nodenew = node.Parent;
                getnodeparentNCnext(nodenew);
            }
            else
            {
                return node;
            }

            return nodenew;

        }




    }
}
