/*
 * Recomputes the percentage shown in the text of an outdoor-unit node in one of three tree views,
 * based on the selected node and its siblings. getnewtext picks a fixed step from the child count.
 * getouttext, getaddouttext and getaddouttextedit add up a looked-up value for each child of the
 * selected node's parent and divide it by the parent's rated value in thousands. The result
 * colours the parent node, and on the outdoor form it also sets the capacity label. getouttextshu
 * does the same sum through VRFergodic, whose static sum and nodenew fields carry state between
 * calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// Holds no state of its own; it reads and writes static members of VRFOutDoorUnit,
    /// VRFAddOutdoorUnit, VRFAddOutdoorEditUnit and VRFergodic.
    /// </summary>
    class VRFrefreshtext
    {
        /// <summary>
        /// 刷新拖拽后Tree text外机百分比
        /// </summary>
        public static void getnewtext()
        {
            // Only a selected child node is handled; a top-level selection or no selection does
            // nothing.
            if (VRFOutDoorUnit.gettreeout().SelectedNode != null && VRFOutDoorUnit.gettreeout().SelectedNode.Parent != null)
            {
                // Takes the parent's first space-separated word after its first '-', e.g.
                // "ODU1-ABC" gives "ABC"; without a '-' IndexOf is -1 and the whole word is kept.
                string Nodetag4 = VRFOutDoorUnit.gettreeout().SelectedNode.Parent.Text.Split(' ')[0].Substring(VRFOutDoorUnit.gettreeout().SelectedNode.Parent.Text.Split(' ')[0].IndexOf("-") + 1);
                // GetNodeCount(false) counts only direct children, and each one adds 20 percent; a
                // count above 5 matches no case and leaves the text unchanged.
                switch (VRFOutDoorUnit.gettreeout().SelectedNode.Parent.GetNodeCount(false))
                {
                    case 0:
                        VRFOutDoorUnit.percent = 0;
                        // The text is rebuilt from VRFOutDoorUnit.ass and the looked-up model
                        // column instead of being edited, so the old percentage suffix is dropped.
                        VRFOutDoorUnit.gettreeout().SelectedNode.Parent.Text = "ODU" + VRFOutDoorUnit.ass + "-" + VRFIndoorUnit.db.getAccess(4, Nodetag4).Tables[0].Rows[0]["外机型号"] + " " + VRFOutDoorUnit.percent.ToString() + " % ";
                        break;
                    case 1:
                        VRFOutDoorUnit.percent = 20;
                        VRFOutDoorUnit.gettreeout().SelectedNode.Parent.Text = "ODU" + VRFOutDoorUnit.ass + "-" + VRFIndoorUnit.db.getAccess(4, Nodetag4).Tables[0].Rows[0]["外机型号"] + " " + VRFOutDoorUnit.percent.ToString() + " % ";
                        break;
                    case 2:
                        VRFOutDoorUnit.percent = 40;
                        VRFOutDoorUnit.gettreeout().SelectedNode.Parent.Text = "ODU" + VRFOutDoorUnit.ass + "-" + VRFIndoorUnit.db.getAccess(4, Nodetag4).Tables[0].Rows[0]["外机型号"] + " " + VRFOutDoorUnit.percent.ToString() + " % ";
                        break;
                    case 3:
                        VRFOutDoorUnit.percent = 60;
                        VRFOutDoorUnit.gettreeout().SelectedNode.Parent.Text = "ODU" + VRFOutDoorUnit.ass + "-" + VRFIndoorUnit.db.getAccess(4, Nodetag4).Tables[0].Rows[0]["外机型号"] + " " + VRFOutDoorUnit.percent.ToString() + " % ";
                        break;
                    case 4:
                        VRFOutDoorUnit.percent = 80;
                        VRFOutDoorUnit.gettreeout().SelectedNode.Parent.Text = "ODU" + VRFOutDoorUnit.ass + "-" + VRFIndoorUnit.db.getAccess(4, Nodetag4).Tables[0].Rows[0]["外机型号"] + " " + VRFOutDoorUnit.percent.ToString() + " % ";
                        break;
                    case 5:
                        VRFOutDoorUnit.percent = 100;
                        VRFOutDoorUnit.gettreeout().SelectedNode.Parent.Text = "ODU" + VRFOutDoorUnit.ass + "-" + VRFIndoorUnit.db.getAccess(4, Nodetag4).Tables[0].Rows[0]["外机型号"] + " " + VRFOutDoorUnit.percent.ToString() + " % ";
                        // The image index changes to 1 only at five children; lower counts leave
                        // the image as it was.
                        VRFOutDoorUnit.gettreeout().SelectedNode.Parent.ImageIndex = 1;
                        break;
                }
            }
        }

        /// <summary>
        /// 外机百分比选择(手选外机时需强制按选中外机下子树内机总和进行计算)
        /// </summary>
        public static void getouttext()
        {
            double sum = 0;
            if (VRFOutDoorUnit.gettreeout().SelectedNode != null)
            {
                if (VRFOutDoorUnit.gettreeout().SelectedNode.Parent == null)
                {
                    // A top-level selection keeps its first word and is reset to " 0%".
                    VRFOutDoorUnit.gettreeout().SelectedNode.Text = VRFOutDoorUnit.gettreeout().SelectedNode.Text.Split(' ')[0] + " 0%";
                }
                else
                {
                    string parenttext = VRFOutDoorUnit.gettreeout().SelectedNode.Parent.Text;
                    string parent = parenttext.Split(' ')[0].Substring(parenttext.Split(' ')[0].IndexOf("-") + 1);
                    // The rated value is cast to int before it is divided by 1000, so 28000 gives
                    // 28 and anything under 1000 gives 0. An int divisor of 0 makes the division
                    // below throw DivideByZeroException.
                    int compacity = (int)VRFIndoorUnit.db.getAccess(12, parent).Tables[0].Rows[0]["额定制冷量"] / 1000;
                    string Nodetag = VRFOutDoorUnit.gettreeout().SelectedNode.Text;
                    string namestr = Nodetag.Substring(Nodetag.IndexOf("-") + 1);
                    // Every child of the parent, the selected node included, is looked up by the
                    // text after its first '-'.
                    foreach (TreeNode n in VRFOutDoorUnit.gettreeout().SelectedNode.Parent.Nodes)
                    {
                        sum += (double)VRFIndoorUnit.db.getAccess(11, n.Text.Substring(n.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"];
                    }
                    // sum is scaled before the (int) cast, and the division is integer.
                    // For example, sum 40.8 with compacity 28 gives 4080/28 = 145.
                    int Totalhot = (int)(sum * 100) / compacity;
                    VRFOutDoorUnit.gettreeout().SelectedNode.Parent.Text = parenttext.Split(' ')[0] + " " + Totalhot + "%";
                    // Values from 50 through 135 inclusive turn both the label and the parent
                    // green; any other value shows Init.RONGLIANG with the range appended, in red.
                    if (Totalhot >= 50 && Totalhot <= 135)
                    {
                        VRFOutDoorUnit.getlblcapacity().Text = Init.MANZUYAOQIU;
                        VRFOutDoorUnit.getlblcapacity().ForeColor = Color.Green;
                        VRFOutDoorUnit.gettreeout().SelectedNode.Parent.ForeColor = Color.Green;
                    }
                    else
                    {
                        VRFOutDoorUnit.getlblcapacity().Text = Init.RONGLIANG + "[50%,135%]";
                        VRFOutDoorUnit.getlblcapacity().ForeColor = Color.Red;
                        VRFOutDoorUnit.gettreeout().SelectedNode.Parent.ForeColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// 追加外机显示子机合计容量
        /// </summary>
        public static void getaddouttext()
        {
            double sum = 0;
            // With no selection the method does nothing.
            if (VRFAddOutdoorUnit.gettreeadd().SelectedNode == null)
            {

            }
            else
            {
                if (VRFAddOutdoorUnit.gettreeadd().SelectedNode.Parent == null)
                {
                    VRFAddOutdoorUnit.gettreeadd().SelectedNode.Text = VRFAddOutdoorUnit.gettreeadd().SelectedNode.Text.Split(' ')[0] + " 0%";
                }
                else
                {
                    string parenttext = VRFAddOutdoorUnit.gettreeadd().SelectedNode.Parent.Text;
                    string parent = parenttext.Split(' ')[0].Substring(parenttext.Split(' ')[0].IndexOf("-") + 1);
                    int compacity = (int)VRFIndoorUnit.db.getAccess(12, parent).Tables[0].Rows[0]["额定制冷量"] / 1000;
                    string Nodetag = VRFAddOutdoorUnit.gettreeadd().SelectedNode.Text;
                    string namestr = Nodetag.Substring(Nodetag.IndexOf("-") + 1);
                    foreach (TreeNode n in VRFAddOutdoorUnit.gettreeadd().SelectedNode.Parent.Nodes)
                    {
                        // Works like getouttext, but children are looked up with getAccess(3, ...)
                        // and the same column name is read.
                        sum += (double)VRFIndoorUnit.db.getAccess(3, n.Text.Substring(n.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"];
                    }
                    // For example, sum 20.5 and compacity 28 give 2050 / 28 = 73.
                    int Totalcool = (int)(sum * 100) / compacity;
                    VRFAddOutdoorUnit.gettreeadd().SelectedNode.Parent.Text = parenttext.Split(' ')[0] + " " + Totalcool + "%";
                    // The green range here ends at 100, not 135, and only the parent node is
                    // recoloured; no label changes.
                    if (Totalcool >= 50 && Totalcool <= 100)
                    {
                        VRFAddOutdoorUnit.gettreeadd().SelectedNode.Parent.ForeColor = Color.Green;
                    }
                    else
                    {
                        VRFAddOutdoorUnit.gettreeadd().SelectedNode.Parent.ForeColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// 追加外机编辑时，显示子机合计容量
        /// </summary>
        public static void getaddouttextedit()
        {
            double sum = 0;
            if (VRFAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode == null)
            {

            }
            else
            {
                if (VRFAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent == null)
                {
                    VRFAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Text = VRFAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Text.Split(' ')[0] + " 0%";
                }
                else
                {
                    string parenttext = VRFAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.Text;
                    string parent = parenttext.Split(' ')[0].Substring(parenttext.Split(' ')[0].IndexOf("-") + 1);
                    int compacity = (int)VRFIndoorUnit.db.getAccess(12, parent).Tables[0].Rows[0]["额定制冷量"] / 1000;
                    string Nodetag = VRFAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Text;
                    string namestr = Nodetag.Substring(Nodetag.IndexOf("-") + 1);
                    foreach (TreeNode n in VRFAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.Nodes)
                    {
                        // Matches getaddouttext but works on the edit form's tree and looks
                        // children up with getAccess(11, ...).
                        sum += (double)VRFIndoorUnit.db.getAccess(11, n.Text.Substring(n.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"];
                    }
                    int Totalcool = (int)(sum * 100) / compacity;
                    VRFAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.Text = parenttext.Split(' ')[0] + " " + Totalcool + "%";
                    if (Totalcool >= 50 && Totalcool <= 100)
                    {
                        VRFAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.ForeColor = Color.Green;
                    }
                    else
                    {
                        VRFAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.ForeColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// 外机中台数显示百分比
        /// </summary>
        public static void getouttextshu()
        {
            double sum = 0;
            if (VRFOutDoorUnit.gettreeout().SelectedNode != null)
            {
                if (VRFOutDoorUnit.gettreeout().SelectedNode.Parent == null)
                {
                    VRFOutDoorUnit.gettreeout().SelectedNode.Text = VRFOutDoorUnit.gettreeout().SelectedNode.Text.Split(' ')[0] + " 0%";
                }
                else
                {
                    // The parent text comes from VRFergodic.getnodeparent(SelectedNode), not from
                    // SelectedNode.Parent.Text.
                    string parenttext = VRFergodic.getnodeparent(VRFOutDoorUnit.gettreeout().SelectedNode);
                    string parent = parenttext.Split(' ')[0].Substring(parenttext.Split(' ')[0].IndexOf("-") + 1);
                    // Here compacity is a double, so 28500 stays 28.5 until the (int) cast below
                    // truncates it to 28.
                    double compacity = (double)VRFIndoorUnit.db.getAccess(12, parent).Tables[0].Rows[0]["额定制冷量"] / 1000;
                    string Nodetag = VRFOutDoorUnit.gettreeout().SelectedNode.Text;
                    string namestr = Nodetag.Substring(Nodetag.IndexOf("-") + 1);

                    // VRFergodic.sum is shared static state; it is set to 0 before the getnode2
                    // call and again after it.
                    VRFergodic.sum = 0;
                    sum = VRFergodic.getnode2(VRFergodic.getnodeparentnode(VRFOutDoorUnit.gettreeout().SelectedNode.Parent).Nodes);

                    // For example, sum 30.25 and compacity 28.5 give 3025 / 28 = 108.
                    int Totalcool = (int)(sum * 100) / (int)compacity;
                    VRFergodic.sum = 0;
                    // The text goes to whatever VRFergodic.nodenew holds at this point; only after
                    // that is nodenew pointed at the selected node.
                    VRFergodic.nodenew.Text = parenttext.Split(' ')[0] + " " + Totalcool + "%";
                    VRFergodic.nodenew = VRFOutDoorUnit.gettreeout().SelectedNode;
                    // Uses the same 50 to 135 range as getouttext, but only the capacity label is
                    // recoloured.
                    if (Totalcool >= 50 && Totalcool <= 135)
                    {
                        VRFOutDoorUnit.getlblcapacity().Text = Init.MANZUYAOQIU;
                        VRFOutDoorUnit.getlblcapacity().ForeColor = Color.Green;
                    }
                    else
                    {
                        VRFOutDoorUnit.getlblcapacity().Text = Init.RONGLIANG + "[50%,135%]";
                        VRFOutDoorUnit.getlblcapacity().ForeColor = Color.Red;
                    }
                }
            }
        }
    }
}
