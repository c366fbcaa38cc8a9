/*
 * Recomputes the load figures shown on outdoor-unit tree nodes, where each top-level node is an
 * outdoor unit and its children are indoor units. Node texts are parsed the same way throughout:
 * the model key is the first space-separated token after its first "-", and the tail of the text
 * holds the percentage, which each call rewrites. getnewtext sets a fixed 20% per attached child.
 * The other methods divide the summed indoor cooling capacity by the outdoor rated capacity and
 * colour the result by an allowed range, on the outdoor node, the capacity label or both.
 * getouttext, getaddouttext and getaddouttextedit each work on a different tree with their own
 * query numbers, while getouttextshu reaches nodes through the shared ergodic state.
 */
using fennoVex.ADO;
namespace fennoVex
{
    class refreshtext
    {
        /// <summary>
        /// 添加内外机后刷新百分比(Refresh)
        /// </summary>
        public static void getnewtext()
        {
            // Nothing is refreshed when no node is selected or when the selected node is itself
            // top-level; the percentage is driven from a selected child.
            if (OutDoorUnit.gettreeout().SelectedNode == null || OutDoorUnit.gettreeout().SelectedNode.Parent == null)
            {
                
            }
            else
            {
                string str;
                // Extracts the outdoor model key from the parent's text. For "ODU1-ABC 40 % " the
                // first token is "ODU1-ABC" and the key is "ABC". If the token has no "-", IndexOf
                // gives -1 and the whole token is used.
                str = OutDoorUnit.gettreeout().SelectedNode.Parent.Text.Split(' ')[0].Substring(OutDoorUnit.gettreeout().SelectedNode.Parent.Text.Split(' ')[0].IndexOf("-") + 1);
                // The percent is fixed at 20 per attached child and is not computed from
                // capacities, so 3 children give 60. A parent with more than 5 children matches no
                // case and keeps its old text.
                switch (OutDoorUnit.gettreeout().SelectedNode.Parent.GetNodeCount(false))
                {
                    case 0:
                        {
                            OutDoorUnit.percent = 0;
                            // The parent text is rebuilt from OutDoorUnit.ass and the 外机型号 column
                            // of query 4, so it shows whatever that query returns for the key.
                            // OutDoorUnit.percent is shared static state and keeps this value
                            // after the call.
                            OutDoorUnit.gettreeout().SelectedNode.Parent.Text = "ODU" + OutDoorUnit.ass + "-" + IndoorUnit.db.getAccess(4, str).Tables[0].Rows[0]["外机型号"] + " " + OutDoorUnit.percent + " % ";
                            break;
                        }
                    case 1:
                        {
                            OutDoorUnit.percent = 20;
                            OutDoorUnit.gettreeout().SelectedNode.Parent.Text = "ODU" + OutDoorUnit.ass + "-" + IndoorUnit.db.getAccess(4, str).Tables[0].Rows[0]["外机型号"] + " " + OutDoorUnit.percent + " % ";
                            break;
                        }
                    case 2:
                        {
                            OutDoorUnit.percent = 40;
                            OutDoorUnit.gettreeout().SelectedNode.Parent.Text = "ODU" + OutDoorUnit.ass + "-" + IndoorUnit.db.getAccess(4, str).Tables[0].Rows[0]["外机型号"] + " " + OutDoorUnit.percent + " % ";
                            break;
                        }
                    case 3:
                        {
                            OutDoorUnit.percent = 60;
                            OutDoorUnit.gettreeout().SelectedNode.Parent.Text = "ODU" + OutDoorUnit.ass + "-" + IndoorUnit.db.getAccess(4, str).Tables[0].Rows[0]["外机型号"] + " " + OutDoorUnit.percent + " % ";
                            break;
                        }
                    case 4:
                        {
                            OutDoorUnit.percent = 80;
                            OutDoorUnit.gettreeout().SelectedNode.Parent.Text = "ODU" + OutDoorUnit.ass + "-" + IndoorUnit.db.getAccess(4, str).Tables[0].Rows[0]["外机型号"] + " " + OutDoorUnit.percent + " % ";
                            break;
                        }
                    case 5:
                        {
                            OutDoorUnit.percent = 100;
                            OutDoorUnit.gettreeout().SelectedNode.Parent.Text = "ODU" + OutDoorUnit.ass + "-" + IndoorUnit.db.getAccess(4, str).Tables[0].Rows[0]["外机型号"] + " " + OutDoorUnit.percent + " % ";
                            // Only the full case switches the parent's icon to image 1; lower
                            // counts leave the icon as it was.
                            OutDoorUnit.gettreeout().SelectedNode.Parent.ImageIndex = 1;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 连接管道Click后刷新百分比(Refresh中的Tree)
        /// </summary>
        public static void getouttext()
        {
            double sum = 0;
            if (OutDoorUnit.gettreeout().SelectedNode == null)
            {
                
            }
            else if (OutDoorUnit.gettreeout().SelectedNode.Parent == null)
            {
                // A selected top-level node is reset to its first token plus " 0%", dropping any
                // older percentage.
                OutDoorUnit.gettreeout().SelectedNode.Text = OutDoorUnit.gettreeout().SelectedNode.Text.Split(' ')[0] + " 0%";
            }
            else
            {
                //获取外机名称
                string outname = OutDoorUnit.gettreeout().SelectedNode.Parent.Text;
                // The key is parsed as in getnewtext, but the outdoor rating here comes from query
                // 12.
                string namestr = outname.Split(' ')[0].Substring(outname.Split(' ')[0].IndexOf("-") + 1);
                //外机制冷量
                double outcolder = (double)IndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["额定制冷量"] / 1000;
                //内机名称(字符串)
                string innername = OutDoorUnit.gettreeout().SelectedNode.Text;
                string str = innername.Substring(innername.IndexOf("-") + 1);
                // Every child of the outdoor node counts, not just the selected one. Each child's
                // key after its first "-" is looked up in query 11, and its 英制 cooling capacity is
                // added. The (double) unbox throws unless that column is stored as double, and a
                // child with no matching row throws.
                foreach (System.Windows.Forms.TreeNode node in OutDoorUnit.gettreeout().SelectedNode.Parent.Nodes)
                {
                    sum += (double)IndoorUnit.db.getAccess(11, node.Text.Substring(node.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"];
                }
                // sum is scaled before it is truncated, and Convert.ToInt32 rounds outcolder to the
                // nearest integer. For example, 7.5 + 9.6 = 17.1 gives about 1710, and 18000 Btu/h
                // becomes 18, giving 1710 / 18 = 95. An outdoor rating of 500 Btu/h or less rounds
                // to 0 and the division throws.
                int per = (int)(sum * 100) / System.Convert.ToInt32(outcolder);
                // The parent's text keeps only its first token, so an older percentage is replaced
                // rather than appended.
                OutDoorUnit.gettreeout().SelectedNode.Parent.Text = outname.Split(' ')[0] + " " + per + "%";
                // The allowed load is 50% to 135% inclusive. Outside it, the capacity label shows
                // that range and both the label and the node turn red.
                if (per < 50)
                {
                    OutDoorUnit.getlblcapacity().Text = Init.RONGLIANG + "[50%,135%]";
                    OutDoorUnit.getlblcapacity().ForeColor = System.Drawing.Color.Red;
                    OutDoorUnit.gettreeout().SelectedNode.Parent.ForeColor = System.Drawing.Color.Red;
                }
                else if (per > 135)
                {
                    OutDoorUnit.getlblcapacity().Text = Init.RONGLIANG + "[50%,135%]";
                    OutDoorUnit.getlblcapacity().ForeColor = System.Drawing.Color.Red;
                    OutDoorUnit.gettreeout().SelectedNode.Parent.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    // A load of 101 to 135% still counts as acceptable and turns green, but a
                    // modal warning is shown first, so the refresh waits until the user dismisses
                    // it.
                    if (per > 100 && per <= 135)
                    {
                        System.Windows.Forms.MessageBox.Show(Init.chaoguo100);
                    }
                    OutDoorUnit.getlblcapacity().Text = Init.MANZUYAOQIU;
                    OutDoorUnit.getlblcapacity().ForeColor = System.Drawing.Color.Green;
                    OutDoorUnit.gettreeout().SelectedNode.Parent.ForeColor = System.Drawing.Color.Green;
                }
            }
        }

        /// <summary>
        /// 添加外机(方法1/2)
        /// </summary>
        public static void getaddouttext()
        {
            double sum = 0;
            if (AddOutdoorUnit.gettreeadd().SelectedNode == null)
            {
                
            }
            else if (AddOutdoorUnit.gettreeadd().SelectedNode.Parent == null)
            {
                AddOutdoorUnit.gettreeadd().SelectedNode.Text = AddOutdoorUnit.gettreeadd().SelectedNode.Text.Split(' ')[0] + " 0%";
            }
            else
            {
                //获取外机名称
                string outname = AddOutdoorUnit.gettreeadd().SelectedNode.Parent.Text;
                // Unlike getouttext, this tree takes its outdoor rating from query 4 and its
                // indoor capacities from query 3. Only the node colour changes; no capacity label
                // or warning is shown.
                string namestr = outname.Split(' ')[0].Substring(outname.Split(' ')[0].IndexOf("-") + 1);
                //外机制冷量
                double outcolder = (double)IndoorUnit.db.getAccess(4, namestr).Tables[0].Rows[0]["额定制冷量"] / 1000;
                //内机名称(字符串)
                string innername = AddOutdoorUnit.gettreeadd().SelectedNode.Text;
                string str = innername.Substring(innername.IndexOf("-") + 1);
                foreach (System.Windows.Forms.TreeNode node in AddOutdoorUnit.gettreeadd().SelectedNode.Parent.Nodes)
                {
                    sum += (double)IndoorUnit.db.getAccess(3, node.Text.Substring(node.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"];
                }
                int per = (int)(sum * 100) / System.Convert.ToInt32(outcolder);
                AddOutdoorUnit.gettreeadd().SelectedNode.Parent.Text = outname.Split(' ')[0] + " " + per + "%";
                // The green range here ends at 100%, so a load of 120% is red in this tree but
                // green in getouttext.
                if (per < 50)
                {
                    AddOutdoorUnit.gettreeadd().SelectedNode.Parent.ForeColor = System.Drawing.Color.Red;
                }
                else if (per > 100)
                {
                    AddOutdoorUnit.gettreeadd().SelectedNode.Parent.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    AddOutdoorUnit.gettreeadd().SelectedNode.Parent.ForeColor = System.Drawing.Color.Green;
                }
            }
        }
        /// <summary>
        /// 添加外机(方法2/2)
        /// </summary>
        public static void getaddouttextedit()
        {
            double sum = 0;
            if (AddOutdoorEditUnit.gettreeViewaddedit().SelectedNode == null)
            {
                
            }
            else if (AddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent == null)
            {
                AddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Text = AddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Text.Split(' ')[0] + " 0%";
            }
            else
            {
                //获取外机名称
                string outname = AddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.Text;
                // Same calculation as getaddouttext, but on AddOutdoorEditUnit's tree and with
                // queries 12 and 11, the pair getouttext uses.
                string namestr = outname.Split(' ')[0].Substring(outname.Split(' ')[0].IndexOf("-") + 1);
                //外机制冷量
                double outcolder = (double)IndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["额定制冷量"] / 1000;
                //内机名称(字符串)
                string innername = AddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Text;
                string str = innername.Substring(innername.IndexOf("-") + 1);
                foreach (System.Windows.Forms.TreeNode node in AddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.Nodes)
                {
                    sum += (double)IndoorUnit.db.getAccess(11, node.Text.Substring(node.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"];
                }
                int per = (int)(sum * 100) / System.Convert.ToInt32(outcolder);
                AddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.Text = outname.Split(' ')[0] + " " + per + "%";
                // Uses the same 50 to 100% green range as getaddouttext.
                if (per < 50)
                {
                    AddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.ForeColor = System.Drawing.Color.Red;
                }
                else if (per > 100)
                {
                    AddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    AddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.ForeColor = System.Drawing.Color.Green;
                }
            }
        }

        /// <summary>
        /// 选择外机/保存修改成功后，显示外机百分比(Refresh中的Textbox)
        /// </summary>
        public static void getouttextshu()
        {
            double sum = 0;
            if (OutDoorUnit.gettreeout().SelectedNode == null)
            {
               
            }
            else if (OutDoorUnit.gettreeout().SelectedNode.Parent == null)
            {
                OutDoorUnit.gettreeout().SelectedNode.Text = OutDoorUnit.gettreeout().SelectedNode.Text.Split(' ')[0] + " 0%";
            }
            else
            {
                //获取外机名称
                string outname = ergodic.getnodeparent(OutDoorUnit.gettreeout().SelectedNode);
                // The outdoor name comes from ergodic.getnodeparent instead of the selected node's
                // Parent text, and is then parsed like the other methods.
                string namestr = outname.Split(' ')[0].Substring(outname.Split(' ')[0].IndexOf("-") + 1);
                //外机制冷量
                double outcolder = System.Convert.ToDouble(IndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["额定制冷量"]) / 1000;
                //内机名称(字符串)
                string innername = OutDoorUnit.gettreeout().SelectedNode.Text;
                string str = innername.Substring(innername.IndexOf("-") + 1);
                // ergodic.sum is shared static state, cleared here and again after the division.
                // The total used is the value getnode2 returns for the children of the node that
                // ergodic.getnodeparentnode gives for the selected node's parent.
                ergodic.sum = 0;
                sum = ergodic.getnode2(ergodic.getnodeparentnode(OutDoorUnit.gettreeout().SelectedNode.Parent).Nodes);
                int per = (int)(sum * 100) / System.Convert.ToInt32(outcolder);
                ergodic.sum = 0;
                // Order matters: the percentage goes to the node ergodic.nodenew holds at this
                // point, and only afterwards is nodenew pointed at the selected node, where it
                // stays after the call.
                ergodic.nodenew.Text = outname.Split(' ')[0] + " " + per + "%";
                ergodic.nodenew = OutDoorUnit.gettreeout().SelectedNode;
                // Same 50 to 135% range as getouttext, but only the capacity label is recoloured;
                // the tree node's colour is left as it was.
                if (per < 50)
                {
                    OutDoorUnit.getlblcapacity().Text = Init.RONGLIANG + "[50%,135%]";
                    OutDoorUnit.getlblcapacity().ForeColor = System.Drawing.Color.Red;
                }
                else if (per > 135)
                {
                    OutDoorUnit.getlblcapacity().Text = Init.RONGLIANG + "[50%,135%]";
                    OutDoorUnit.getlblcapacity().ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    // Both sub-branches end with the same green label; the 101 to 135% branch
                    // shows the warning first.
                    if (per > 100 && per <= 135)
                    {
                        System.Windows.Forms.MessageBox.Show(Init.chaoguo100);
                        OutDoorUnit.getlblcapacity().Text = Init.MANZUYAOQIU;
                        OutDoorUnit.getlblcapacity().ForeColor = System.Drawing.Color.Green;
                    }
                    else
                    {
                        OutDoorUnit.getlblcapacity().Text = Init.MANZUYAOQIU;
                        OutDoorUnit.getlblcapacity().ForeColor = System.Drawing.Color.Green;
                    }
                }
            }
        }

    }
}
