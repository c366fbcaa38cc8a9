/*
 * Recomputes the percentage shown beside an outdoor-unit node in several tree views and colours it
 * against a 50–135 range. Four methods share one path: a selected root node has its suffix reset
 * to 0%; otherwise the parent's model is looked up with heatIndoorUnit.db.getAccess(12, …), each
 * child's value with getAccess(11, …), and sum*100/rating is written back into the parent text.
 * getnewtext instead derives the percent from the child count. getouttextshu works through static
 * state on ergodic, so the order of its resets and assignments matters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace fennoVex
{
	internal class heatrefreshtext
	{
		public static void getnewtext()
		{
			// The method goes on only when a node is selected and that node has a parent, so the
			// parent read below is the outdoor unit.
			bool noIndoorSelected = Schema.gettreeout().SelectedNode == null || OutDoorUnit.gettreeout().SelectedNode.Parent == null;
			if (!noIndoorSelected)
			{
				string outword = OutDoorUnit.gettreeout().SelectedNode.Parent.Text.Split(new char[]
				{
					' '
				})[0];
				// Takes the text after the first "-" of the parent's first space-separated word.
				// Example: "ODU3-AB12 40 % " gives "AB12". With no "-", IndexOf returns -1, so the
				// whole word is kept.
				string namestr = outword.Substring(OutDoorUnit.gettreeout().SelectedNode.Parent.Text.Split(new char[]
				{
					' '
				})[0].IndexOf("-") + 1);
				// GetNodeCount(false) counts only direct children, so grandchildren do not raise
				// the percent.
				int count = OutDoorUnit.gettreeout().SelectedNode.Parent.GetNodeCount(false);
				// The percent is the child count times 20, from 0 to 100. A count above 5 matches
				// no case, so the text and OutDoorUnit.percent are left as they were.
				switch (count)
				{
				case 0:
					OutDoorUnit.percent = 0;
					OutDoorUnit.gettreeout().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						"ODU",
						OutDoorUnit.ass,
						"-",
						heatIndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["客户化"],
						" ",
						OutDoorUnit.percent.ToString(),
						" % "
					});
					break;
				case 1:
					OutDoorUnit.percent = 20;
					OutDoorUnit.gettreeout().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						"ODU",
						OutDoorUnit.ass,
						"-",
						heatIndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["客户化"],
						" ",
						OutDoorUnit.percent.ToString(),
						" % "
					});
					break;
				case 2:
					OutDoorUnit.percent = 40;
					OutDoorUnit.gettreeout().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						"ODU",
						OutDoorUnit.ass,
						"-",
						heatIndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["客户化"],
						" ",
						OutDoorUnit.percent.ToString(),
						" % "
					});
					break;
				case 3:
					OutDoorUnit.percent = 60;
					OutDoorUnit.gettreeout().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						"ODU",
						OutDoorUnit.ass,
						"-",
						heatIndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["客户化"],
						" ",
						OutDoorUnit.percent.ToString(),
						" % "
					});
					break;
				case 4:
					OutDoorUnit.percent = 80;
					OutDoorUnit.gettreeout().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						"ODU",
						OutDoorUnit.ass,
						"-",
						heatIndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["客户化"],
						" ",
						OutDoorUnit.percent.ToString(),
						" % "
					});
					break;
				case 5:
					OutDoorUnit.percent = 100;
					OutDoorUnit.gettreeout().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						"ODU",
						OutDoorUnit.ass,
						"-",
						heatIndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["客户化"],
						" ",
						OutDoorUnit.percent.ToString(),
						" % "
					});
					// Only a full parent with five children changes its icon.
					OutDoorUnit.gettreeout().SelectedNode.Parent.ImageIndex = 1;
					break;
				}
			}
		}
		public static void getouttext()
		{
			double sum = 0.0;
			bool noSelection = Schema.gettreeout().SelectedNode == null;
			if (!noSelection)
			{
				// A node without a parent is a root (outdoor) node, and it has no children summed
				// here.
				bool isOutdoor = Schema.gettreeout().SelectedNode.Parent == null;
				if (isOutdoor)
				{
					// Keeps the first word and drops the old percent, so repeated calls never
					// stack suffixes.
					Schema.gettreeout().SelectedNode.Text = Schema.gettreeout().SelectedNode.Text.Split(new char[]
					{
						' '
					})[0] + " 0%";
				}
				else
				{
					string outname = Schema.gettreeout().SelectedNode.Parent.Text;
					string outword = outname.Split(new char[]
					{
						' '
					})[0];
					// Same rule as in getnewtext: the model key is the part of the first word
					// after the first "-".
					string namestr = outword.Substring(outword.IndexOf("-") + 1);
					// The rating is scaled down by 1000 so it matches the units of the summed
					// child values. If the lookup returns no rows, Rows[0] throws.
					double outcolder = Convert.ToDouble(heatIndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["额定制冷量"]) / 1000.0;
					foreach (TreeNode node in Schema.gettreeout().SelectedNode.Parent.Nodes)
					{
						// Every sibling of the selected node counts, including the selected one.
						// Each child's key is the text after its first "-".
						sum += Convert.ToDouble(heatIndoorUnit.db.getAccess(11, node.Text.Substring(node.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"]);
					}
					// The cast applies to sum * 100, and the outdoor rating is rounded. Example: a
					// total of 14.6 gives 1460, and 11200/1000 = 11.2 rounds to 11, so 1460/11 =
					// 132. A rating that rounds to 0 throws DivideByZeroException.
					int per = (int)(sum * 100) / Convert.ToInt32(outcolder);
					Schema.gettreeout().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						outname.Split(new char[]
						{
							' '
						})[0],
						" ",
						per,
						"%"
					});
					// Both bounds are inclusive, so 50 and 135 are green. The red label text shows
					// the same range.
					bool inRange = per >= 50 && per <= 135;
					if (inRange)
					{
						Schema.getlblcapacity().Text = Init.MANZUYAOQIU;
						Schema.getlblcapacity().ForeColor = Color.Green;
						Schema.gettreeout().SelectedNode.Parent.ForeColor = Color.Green;
					}
					else
					{
						Schema.getlblcapacity().Text = Init.RONGLIANG + "[50%,135%]";
						Schema.getlblcapacity().ForeColor = Color.Red;
						Schema.gettreeout().SelectedNode.Parent.ForeColor = Color.Red;
					}
				}
			}
		}
		/// <summary>
		/// Same calculation as getouttext, applied to the add-dialog tree. It only colours the
		/// parent node and does not touch the capacity label.
		/// </summary>
		public static void getaddouttext()
		{
			double sum = 0.0;
			bool noSelection = heatAddOutdoorUnit.gettreeadd().SelectedNode == null;
			if (!noSelection)
			{
				bool isOutdoor = heatAddOutdoorUnit.gettreeadd().SelectedNode.Parent == null;
				if (isOutdoor)
				{
					heatAddOutdoorUnit.gettreeadd().SelectedNode.Text = heatAddOutdoorUnit.gettreeadd().SelectedNode.Text.Split(new char[]
					{
						' '
					})[0] + " 0%";
				}
				else
				{
					string outname = heatAddOutdoorUnit.gettreeadd().SelectedNode.Parent.Text;
					string outword = outname.Split(new char[]
					{
						' '
					})[0];
					string namestr = outword.Substring(outword.IndexOf("-") + 1);
					double outcolder = Convert.ToDouble(heatIndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["额定制冷量"]) / 1000.0;
					foreach (TreeNode node in heatAddOutdoorUnit.gettreeadd().SelectedNode.Parent.Nodes)
					{
						sum += Convert.ToDouble(heatIndoorUnit.db.getAccess(11, node.Text.Substring(node.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"]);
					}
					// Same integer math as getouttext: the truncated sum*100 is divided by the
					// rounded rating.
					int per = (int)(sum * 100) / Convert.ToInt32(outcolder);
					heatAddOutdoorUnit.gettreeadd().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						outname.Split(new char[]
						{
							' '
						})[0],
						" ",
						per,
						"%"
					});
					bool inRange = per >= 50 && per <= 135;
					if (inRange)
					{
						heatAddOutdoorUnit.gettreeadd().SelectedNode.Parent.ForeColor = Color.Green;
					}
					else
					{
						heatAddOutdoorUnit.gettreeadd().SelectedNode.Parent.ForeColor = Color.Red;
					}
				}
			}
		}
		/// <summary>
		/// The same steps again for the edit dialog's tree, again setting only the node colour.
		/// </summary>
		public static void getaddouttextedit()
		{
			double sum = 0.0;
			bool noSelection = heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode == null;
			if (!noSelection)
			{
				bool isOutdoor = heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent == null;
				if (isOutdoor)
				{
					heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Text = heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Text.Split(new char[]
					{
						' '
					})[0] + " 0%";
				}
				else
				{
					string outname = heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.Text;
					string outword = outname.Split(new char[]
					{
						' '
					})[0];
					string namestr = outword.Substring(outword.IndexOf("-") + 1);
					double outcolder = Convert.ToDouble(heatIndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["额定制冷量"]) / 1000.0;
					foreach (TreeNode node in heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.Nodes)
					{
						sum += Convert.ToDouble(heatIndoorUnit.db.getAccess(11, node.Text.Substring(node.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"]);
					}
					int per = (int)(sum * 100) / Convert.ToInt32(outcolder);
					heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						outname.Split(new char[]
						{
							' '
						})[0],
						" ",
						per,
						"%"
					});
					bool inRange = per >= 50 && per <= 135;
					if (inRange)
					{
						heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.ForeColor = Color.Green;
					}
					else
					{
						heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.ForeColor = Color.Red;
					}
				}
			}
		}
		public static void getouttextshu()
		{
			double sum = 0.0;
			bool noSelection = Schema.gettreeout().SelectedNode == null;
			if (!noSelection)
			{
				bool isOutdoor = Schema.gettreeout().SelectedNode.Parent == null;
				if (isOutdoor)
				{
					Schema.gettreeout().SelectedNode.Text = Schema.gettreeout().SelectedNode.Text.Split(new char[]
					{
						' '
					})[0] + " 0%";
				}
				else
				{
					// The outdoor text comes from ergodic.getnodeparent rather than
					// SelectedNode.Parent, so the name can come from a node above the direct
					// parent.
					string nodeparent = ergodic.getnodeparent(Schema.gettreeout().SelectedNode);
					string outword = nodeparent.Split(new char[]
					{
						' '
					})[0];
					string namestr = outword.Substring(outword.IndexOf("-") + 1);
					double outcolder = Convert.ToDouble(heatIndoorUnit.db.getAccess(12, namestr).Tables[0].Rows[0]["额定制冷量"]) / 1000.0;
					// ergodic.sum is static. It is zeroed before getnode2 and again after, so this
					// call and the next both start from 0.
					ergodic.sum = 0.0;
					sum = ergodic.getnode2(ergodic.getnodeparentnode(Schema.gettreeout().SelectedNode.Parent).Nodes);
					// Unlike the other methods, (int) truncates the rating instead of rounding.
					// Example: 11.7 gives 11 here but 12 through Convert.ToInt32. A rating below 1
					// throws DivideByZeroException.
					int per = (int)(sum * 100) / (int)outcolder;
					ergodic.sum = 0.0;
					// The text goes on whichever node ergodic.nodenew holds at this moment, before
					// the next line replaces it with the current selection.
					ergodic.nodenew.Text = string.Concat(new object[]
					{
						nodeparent.Split(new char[]
						{
							' '
						})[0],
						" ",
						per,
						"%"
					});
					ergodic.nodenew = Schema.gettreeout().SelectedNode;
					bool inRange = per >= 50 && per <= 135;
					if (inRange)
					{
						// A percent from 100 to 135 still counts as meeting the range, but it
						// first shows the Init.chaoguo100 message.
						bool atLeast100 = per >= 100;
						if (atLeast100)
						{
							MessageBox.Show(Init.chaoguo100);
						}
						Schema.getlblcapacity().Text = Init.MANZUYAOQIU;
						Schema.getlblcapacity().ForeColor = Color.Green;
					}
					else
					{
						// Unlike getouttext, this branch leaves the node's ForeColor unchanged and
						// updates only the label.
						Schema.getlblcapacity().Text = Init.RONGLIANG + "[50%,135%]";
						Schema.getlblcapacity().ForeColor = Color.Red;
					}
				}
			}
		}
	}
}
