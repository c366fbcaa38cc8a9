/*
 * Walks WinForms TreeNode trees of outdoor units, indoor units and branch pipes by recursion,
 * reading or rewriting node Text and telling node kinds apart by their Name ("ODU", "IDU",
 * "BranchPipe"). Results and counters sit in static fields (i, sum, nodenew, VRFIndoorUnit.a,
 * VRFOutDoorUnit.pipecount) that persist between calls, so callers must reset them before a fresh
 * pass. One method sums an indoor-unit capacity column looked up by the text after "-", others
 * rename nodes, copy them into other trees or index their Text in VRFOutDoorUnit.dsoutarrayxml.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace fennoVex
{
    class VRFergodic
    {
        /// <summary>
        /// Raised once for every node that has children by each recursive method here, and never
        /// reset in this class.
        /// </summary>
        public static int i = 0;
        /// <summary>
        /// Running total kept by getnode2; it keeps growing across calls unless the caller sets it
        /// back to 0.
        /// </summary>
        public static double sum = 0d;
        //遍布首先创建的节点(初次使用、没有载入已使用的xml文件、形成初始树结构)
        public static void getnode()
        {
            // Prints exactly five levels, each with its own prefix; nodes deeper than the fifth
            // level are not printed.
            foreach (TreeNode node1 in VRFOutDoorUnit.gettreeout().Nodes)
            {
                Console.WriteLine("&:" + node1.Text);
                foreach (TreeNode node2 in node1.Nodes)
                {
                    Console.WriteLine("%%:" + node2.Text);
                    foreach (TreeNode node3 in node2.Nodes)
                    {
                        Console.WriteLine("***" + node3.Text);
                        foreach (TreeNode node4 in node3.Nodes)
                        {
                            Console.WriteLine("@@@@" + node4.Text);
                            foreach (TreeNode node5 in node4.Nodes)
                            {
                                Console.WriteLine("^^^^^" + node5.Text);
                            }
                        }
                    }

                }
            }
        }

        ///返回室内机容量合计容量用
        public static double getnode2(TreeNodeCollection node)
        {
            foreach (TreeNode tndata in node)
            {


                // Children are summed before the node itself, but every level adds into the same
                // static sum.
                if (tndata.Nodes.Count != 0)
                {
                    getnode2(tndata.Nodes);
                    i++;
                }
                if (tndata.Name == "IDU")
                {
                    // The lookup key is the text after the first "-", so "IDU3-X12" looks up
                    // "X12"; with no "-", IndexOf gives -1 and the whole text is used.
                    sum = sum + (double)VRFIndoorUnit.db.getAccess(11, tndata.Text.Substring(tndata.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"];

                }


            }
            Console.WriteLine(sum);
            return sum;

        }

        ///查找指定节点的父节点的Text
        public static string getnodeparent(TreeNode node)
        {

            // The deepest call stores the ancestor named "ODU" in the shared nodenew, which the
            // outer calls then return, so the node must be that ancestor or lie below it.
            nodenew = node;
            if (node.Name != "ODU")
            {
                nodenew = node.Parent;
                getnodeparent(nodenew);
            }
            return nodenew.Text;
        }

        public static TreeNode nodenew;
        ///查找指定节点的父节点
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

        /// <summary>
        /// 获取室外机所有子节点的Text，以节点名称（空格前部分）为键保存在Dictionary当中。
        /// 每次调用这个模块都会读取当前树结构当中的变化
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static Dictionary<string, ArrayList> getnodexml(TreeNodeCollection node)
        {

            foreach (TreeNode tndata in node)
            {
                ArrayList ay = new ArrayList();
                // The key is the Text before the first space, so "A B" is stored under "A"; a
                // later node with the same key replaces the earlier list.
                VRFOutDoorUnit.dsoutarrayxml[tndata.Text.Split(' ')[0]] = ay;//如果没有采用该方法，会把外面的那个ay也在dictoinary中覆盖掉，所以添加新的ay值，将外面那个ay值弄的和Dictionary中的一样，但是引用地址不同
                ay = new ArrayList();//添加新的
                if (tndata.Nodes.Count != 0)
                {
                    getnodexml(tndata.Nodes);
                    i++;
                }
                // ay was just replaced by a new list, so each key ends up holding only that node's
                // own Text.
                if (!ay.Contains(tndata.Text))
                {
                    ay.Add(tndata.Text);

                }
                VRFOutDoorUnit.dsoutarrayxml[tndata.Text.Split(' ')[0]] = ay;
                ay = new ArrayList();

            }
            return VRFOutDoorUnit.dsoutarrayxml;



        }

        //递归进行修改子节点
        //（IDU按照层级关系进行重新命名，BRanchPipe重新命名，其他的不管）
        ///<summary>
        ///按照现在树的子节点的顺序给室内机和分歧管依次重新命名
        ///</summary>
        public static void getnodeoutshu(TreeNodeCollection node)
        {
            foreach (TreeNode tndata in node)
            {
                if (tndata.Nodes.Count != 0)
                {
                    // Children are renamed before their parent, so numbering follows post-order
                    // and continues from the current counter values.
                    getnodeoutshu(tndata.Nodes);
                    i++;
                }

                if (tndata.Name == "IDU")
                {
                    // With a = 2, "IDU7-K" becomes "IDU2-K"; the part after the first "-" is kept.
                    tndata.Text = "IDU" + VRFIndoorUnit.a + "-" + tndata.Text.Substring(tndata.Text.IndexOf("-") + 1);
                    VRFIndoorUnit.a++;
                }
                else if (tndata.Name == "BranchPipe")
                {
                    tndata.Text = "bp-" + VRFOutDoorUnit.pipecount;
                    VRFOutDoorUnit.pipecount++;
                }

            }
        }
        //将节点按类型添加到对应的树中
        public static void getnode3(TreeNodeCollection node)//调用一次生成一次
        {
            foreach (TreeNode tndata in node)
            {


                if (tndata.Nodes.Count != 0)
                {
                    getnode3(tndata.Nodes);
                    i++;
                }

                if (tndata.Name == "IDU")
                {
                    // Each call adds the nodes again, so running it twice without clearing the
                    // target trees leaves duplicates.
                    VRFOutDoorUnit.gettree().Nodes.Add("IDU", tndata.Text);
                }
                else if (tndata.Name == "BranchPipe")
                {
                    VRFOutDoorUnit.gettreeViewpipepa().Nodes.Add("BranchPipe", tndata.Text);
                }
                else
                {
                    // Nodes other than IDU and BranchPipe use their own Text as the key.
                    VRFOutDoorUnit.gettreeViewpipepa().Nodes.Add(tndata.Text, tndata.Text);
                }

            }
        }

    }


}
