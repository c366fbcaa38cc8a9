/*
 * Builds the labels of outdoor-unit tree nodes and puts them into tree views on several forms.
 * Each label ends with the 客户化 value from the first row of the first table in heatIndoorUnit.ds,
 * so that dataset must hold at least one row before any method runs. addnodeini appends to the
 * Schema tree with a fixed trailing 1, while addnode, addnodeduo and addnodeedit first clear their
 * target tree and end the label with Schema.percent and "%".
 */
using fennoVex.ADO;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace fennoVex
{
    internal class heatoutdoornode
    {
        public static void addnodeini()
        {
            Schema.gettreeout().Nodes.Add("ODU" + Schema.ass + "-" + heatIndoorUnit.ds.Tables[0].Rows[0]["客户化"] + " " + 1);
        }

        public static void addnode()
        {
            heatAddOutdoorUnit.gettreeadd().Nodes.Clear();
            heatAddOutdoorUnit.gettreeadd().Nodes.Add("ODU", heatAddOutdoorUnit.getoutNamepa().Text + "-" + heatIndoorUnit.ds.Tables[0].Rows[0]["客户化"] + " " + Schema.percent + "%");
            heatAddOutdoorUnit.gettreeadd().ImageIndex = 0;
        }

        public static void addnodeduo()
        {
            heatAddOutdoorUnit.gettreeadd().Nodes.Clear();
            heatAddOutdoorUnit.gettreeadd().Nodes.Add("ODU", "ODU" + Schema.ass + "-" + heatIndoorUnit.ds.Tables[0].Rows[0]["客户化"] + " " + Schema.percent + "%");
            heatAddOutdoorUnit.gettreeadd().Nodes.Add("ODU", "ODU" + Schema.ass + "-" + heatIndoorUnit.ds.Tables[0].Rows[0]["客户化"] + " " + Schema.percent + "%");
            // Set to 1 after adding two nodes, where addnode sets 0 after adding one.
            heatAddOutdoorUnit.gettreeadd().ImageIndex = 1;
        }

        public static void addnodeedit()
        {
            heatAddOutdoorEditUnit.gettreeViewaddouteditpa().Nodes.Clear();
            heatAddOutdoorEditUnit.gettreeViewaddouteditpa().Nodes.Add(heatAddOutdoorEditUnit.getoutnameedit().Text + "-" + heatIndoorUnit.ds.Tables[0].Rows[0]["客户化"] + " " + Schema.percent + "%");
        }
    }
}
