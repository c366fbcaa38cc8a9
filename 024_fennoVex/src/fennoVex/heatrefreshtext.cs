using System;
using System.Drawing;
using System.Windows.Forms;
namespace fennoVex
{
	internal class heatrefreshtext
	{
		public static void getnewtext()
		{
			// Nothing is done unless a node is selected and the outdoor tree's selected node has a
			// parent.
			bool flag = Schema.gettreeout().SelectedNode == null || OutDoorUnit.gettreeout().SelectedNode.Parent == null;
			if (!flag)
			{
				string text = OutDoorUnit.gettreeout().SelectedNode.Parent.Text.Split(new char[]
				{
					' '
				})[0];
				// The model key is the first word of the parent label after its first '-'; with no
				// '-', IndexOf gives -1 and the whole word is used.
				string text2 = text.Substring(OutDoorUnit.gettreeout().SelectedNode.Parent.Text.Split(new char[]
				{
					' '
				})[0].IndexOf("-") + 1);
				// Only direct children are counted, not deeper descendants.
				int count = OutDoorUnit.gettreeout().SelectedNode.Parent.GetNodeCount(false);
				// Each attached indoor unit adds 20 percent. Counts above five match no case and
				// leave the label unchanged.
				switch (count)
				{
				case 0:
					OutDoorUnit.percent = 0;
					OutDoorUnit.gettreeout().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						"ODU",
						OutDoorUnit.ass,
						"-",
						heatIndoorUnit.db.getAccess(12, text2).Tables[0].Rows[0]["客户化"],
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
						heatIndoorUnit.db.getAccess(12, text2).Tables[0].Rows[0]["客户化"],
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
						heatIndoorUnit.db.getAccess(12, text2).Tables[0].Rows[0]["客户化"],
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
						heatIndoorUnit.db.getAccess(12, text2).Tables[0].Rows[0]["客户化"],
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
						heatIndoorUnit.db.getAccess(12, text2).Tables[0].Rows[0]["客户化"],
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
						heatIndoorUnit.db.getAccess(12, text2).Tables[0].Rows[0]["客户化"],
						" ",
						OutDoorUnit.percent.ToString(),
						" % "
					});
					// The image index is set only at five units; lower counts never reset it.
					OutDoorUnit.gettreeout().SelectedNode.Parent.ImageIndex = 1;
					break;
				}
			}
		}
		/// <summary>
		/// Selecting a root node resets its label to its first word plus " 0%". Otherwise the
		/// parent's children are summed against the parent's rated capacity.
		/// </summary>
		public static void getouttext()
		{
			double num = 0.0;
			bool flag = Schema.gettreeout().SelectedNode == null;
			if (!flag)
			{
				bool flag2 = Schema.gettreeout().SelectedNode.Parent == null;
				if (flag2)
				{
					Schema.gettreeout().SelectedNode.Text = Schema.gettreeout().SelectedNode.Text.Split(new char[]
					{
						' '
					})[0] + " 0%";
				}
				else
				{
					string text = Schema.gettreeout().SelectedNode.Parent.Text;
					string text2 = text.Split(new char[]
					{
						' '
					})[0];
					string text3 = text2.Substring(text2.IndexOf("-") + 1);
					// Rows[0] throws if the model key finds no row, in both this lookup and the
					// child lookups below.
					double num2 = Convert.ToDouble(heatIndoorUnit.db.getAccess(12, text3).Tables[0].Rows[0]["额定制冷量"]) / 1000.0;
					// Every child of the parent is summed, including the selected node itself.
					foreach (TreeNode node in Schema.gettreeout().SelectedNode.Parent.Nodes)
					{
						num += Convert.ToDouble(heatIndoorUnit.db.getAccess(11, node.Text.Substring(node.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"]);
					}
					// The cast applies to num * 100, and the outdoor rating is rounded. Example: a
					// total of 14.6 gives 1460, and 11200/1000 = 11.2 rounds to 11, so 1460/11 =
					// 132. A rating that rounds to 0 throws DivideByZeroException.
					int num3 = (int)(num * 100) / Convert.ToInt32(num2);
					Schema.gettreeout().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						text.Split(new char[]
						{
							' '
						})[0],
						" ",
						num3,
						"%"
					});
					// The bounds are inclusive and match the "[50%,135%]" range shown to the user.
					bool flag3 = num3 >= 50 && num3 <= 135;
					if (flag3)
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
		/// Same calculation as getouttext, for the add tree; only the node colour changes.
		/// </summary>
		public static void getaddouttext()
		{
			double num = 0.0;
			bool flag = heatAddOutdoorUnit.gettreeadd().SelectedNode == null;
			if (!flag)
			{
				bool flag2 = heatAddOutdoorUnit.gettreeadd().SelectedNode.Parent == null;
				if (flag2)
				{
					heatAddOutdoorUnit.gettreeadd().SelectedNode.Text = heatAddOutdoorUnit.gettreeadd().SelectedNode.Text.Split(new char[]
					{
						' '
					})[0] + " 0%";
				}
				else
				{
					string text = heatAddOutdoorUnit.gettreeadd().SelectedNode.Parent.Text;
					string text2 = text.Split(new char[]
					{
						' '
					})[0];
					string text3 = text2.Substring(text2.IndexOf("-") + 1);
					double num2 = Convert.ToDouble(heatIndoorUnit.db.getAccess(12, text3).Tables[0].Rows[0]["额定制冷量"]) / 1000.0;
					foreach (TreeNode node in heatAddOutdoorUnit.gettreeadd().SelectedNode.Parent.Nodes)
					{
						num += Convert.ToDouble(heatIndoorUnit.db.getAccess(11, node.Text.Substring(node.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"]);
					}
					int num3 = (int)(num * 100) / Convert.ToInt32(num2);
					heatAddOutdoorUnit.gettreeadd().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						text.Split(new char[]
						{
							' '
						})[0],
						" ",
						num3,
						"%"
					});
					bool flag3 = num3 >= 50 && num3 <= 135;
					if (flag3)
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
		/// Same calculation again, for the edit tree.
		/// </summary>
		public static void getaddouttextedit()
		{
			double num = 0.0;
			bool flag = heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode == null;
			if (!flag)
			{
				bool flag2 = heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent == null;
				if (flag2)
				{
					heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Text = heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Text.Split(new char[]
					{
						' '
					})[0] + " 0%";
				}
				else
				{
					string text = heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.Text;
					string text2 = text.Split(new char[]
					{
						' '
					})[0];
					string text3 = text2.Substring(text2.IndexOf("-") + 1);
					double num2 = Convert.ToDouble(heatIndoorUnit.db.getAccess(12, text3).Tables[0].Rows[0]["额定制冷量"]) / 1000.0;
					foreach (TreeNode node in heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.Nodes)
					{
						num += Convert.ToDouble(heatIndoorUnit.db.getAccess(11, node.Text.Substring(node.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"]);
					}
					int num3 = (int)(num * 100) / Convert.ToInt32(num2);
					heatAddOutdoorEditUnit.gettreeViewaddedit().SelectedNode.Parent.Text = string.Concat(new object[]
					{
						text.Split(new char[]
						{
							' '
						})[0],
						" ",
						num3,
						"%"
					});
					bool flag3 = num3 >= 50 && num3 <= 135;
					if (flag3)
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
			double num = 0.0;
			bool flag = Schema.gettreeout().SelectedNode == null;
			if (!flag)
			{
				bool flag2 = Schema.gettreeout().SelectedNode.Parent == null;
				if (flag2)
				{
					Schema.gettreeout().SelectedNode.Text = Schema.gettreeout().SelectedNode.Text.Split(new char[]
					{
						' '
					})[0] + " 0%";
				}
				else
				{
					string nodeparent = ergodic.getnodeparent(Schema.gettreeout().SelectedNode);
					string text = nodeparent.Split(new char[]
					{
						' '
					})[0];
					string text2 = text.Substring(text.IndexOf("-") + 1);
					double num2 = Convert.ToDouble(heatIndoorUnit.db.getAccess(12, text2).Tables[0].Rows[0]["额定制冷量"]) / 1000.0;
					// ergodic.sum is zeroed before and after the traversal, so each total starts
					// from zero.
					ergodic.sum = 0.0;
					num = ergodic.getnode2(ergodic.getnodeparentnode(Schema.gettreeout().SelectedNode.Parent).Nodes);
					// Here the rating is truncated rather than rounded, so 11.6 gives 11, while
					// the other methods give 12.
					int num3 = (int)(num * 100) / (int)num2;
					ergodic.sum = 0.0;
					// The label goes to the node stored by the previous call, because nodenew is
					// reassigned only on the next line.
					ergodic.nodenew.Text = string.Concat(new object[]
					{
						nodeparent.Split(new char[]
						{
							' '
						})[0],
						" ",
						num3,
						"%"
					});
					ergodic.nodenew = Schema.gettreeout().SelectedNode;
					bool flag3 = num3 >= 50 && num3 <= 135;
					if (flag3)
					{
						// The over-100 warning appears only inside the accepted band. Results
						// outside 50–135 never show it.
						bool flag4 = num3 >= 100;
						if (flag4)
						{
							MessageBox.Show(Init.chaoguo100);
						}
						Schema.getlblcapacity().Text = Init.MANZUYAOQIU;
						Schema.getlblcapacity().ForeColor = Color.Green;
					}
					else
					{
						Schema.getlblcapacity().Text = Init.RONGLIANG + "[50%,135%]";
						Schema.getlblcapacity().ForeColor = Color.Red;
					}
				}
			}
		}
	}
}
