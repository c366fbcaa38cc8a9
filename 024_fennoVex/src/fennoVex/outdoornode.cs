/*
 * Builds and relabels outdoor-unit tree nodes from the first row of a shared table. A refresh pass
 * compares each unit's child capacities against its rated capacity and appends the load
 * percentage.
 */
using System;

namespace fennoVex
{
    class outdoornode
    {
        public static void addnodeini()
        {
            // Labels read ODU<counter>-<model>; the counter then advances so later nodes get new
            // numbers.
            OutDoorUnit.gettreeout().Nodes.Add("ODU" + OutDoorUnit.ass + "-" + IndoorUnit.ds.Tables[0].Rows[0]["外机型号"]);
            OutDoorUnit.ass += 1;
        }
        public static void addnodeinirefresh()
        {
            double capacity = 0;
            foreach (System.Windows.Forms.TreeNode tn in OutDoorUnit.gettreeout().Nodes)
            {
                // The key is the text after the first hyphen, and the rated capacity is
                // integer-divided by 1000, so 12000 becomes 12.
                int capa1 = ((int)(double)IndoorUnit.db.getAccess(4, tn.Text.Substring(tn.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["额定制冷量"]) / 1000;
                foreach (System.Windows.Forms.TreeNode tn2 in tn.Nodes)
                {
                    capacity += (double)IndoorUnit.db.getAccess(3, tn2.Text.Substring(tn2.Text.IndexOf("-") + 1)).Tables[0].Rows[0]["制冷量英制"];
                }
                // Children summing 9.6 truncate to 9, giving 900 / 12 = 75, which is appended as "
                // 75%".
                int percent = ((int)capacity) * 100 / capa1;
                capacity = 0;
                tn.Text = tn.Text + " " + percent + "%";
            }
        }
        public static void addnode()
        {
            AddOutdoorUnit.gettreeadd().Nodes.Clear();
            // Clearing first leaves exactly one node, keyed "ODU", in this tree.
            AddOutdoorUnit.gettreeadd().Nodes.Add("ODU", AddOutdoorUnit.getoutNamepa().Text + "-" + IndoorUnit.ds.Tables[0].Rows[0]["客户化"] + " " + OutDoorUnit.percent.ToString() + "%");
            AddOutdoorUnit.gettreeadd().ImageIndex = 1;
        }
        public static void addnodeedit()
        {
            AddOutdoorEditUnit.gettreeViewaddouteditpa().Nodes.Clear();
            AddOutdoorEditUnit.gettreeViewaddouteditpa().Nodes.Add(AddOutdoorEditUnit.getoutnameedit().Text + "-" + IndoorUnit.ds.Tables[0].Rows[0]["客户化"] + " " + OutDoorUnit.percent.ToString() + "%");
        }
    }
}
