/*
 * Builds outdoor-unit labels for three tree views from shared VRFOutDoorUnit values and the first
 * row of the first table in VRFIndoorUnit.ds.
 */
using System.Windows.Forms;


namespace fennoVex
{
    class VRFoutdoornode
    {

        public static void addnodeini()
        {

            // Appends without clearing, with a fixed suffix of 1; Rows[0] throws if that table is
            // empty.
            VRFOutDoorUnit.gettreeout().Nodes.Add("ODU" + VRFOutDoorUnit.ass + "-" +  VRFIndoorUnit.ds.Tables[0].Rows[0]["外机型号"] + " " + 1);
        }
        public static void addnode()
        {
            // Clearing first leaves only the one node keyed "ODU".
            VRFAddOutdoorUnit.gettreeadd().Nodes.Clear();
            VRFAddOutdoorUnit.gettreeadd().Nodes.Add("ODU", "ODU" + VRFOutDoorUnit.ass + "-" + VRFIndoorUnit.ds.Tables[0].Rows[0]["客户化"] + " " + VRFOutDoorUnit.percent.ToString() + "%");
            VRFAddOutdoorUnit.gettreeadd().ImageIndex = 1;


        }
        public static void addnodeedit()
        {
            VRFAddOutdoorEditUnit.gettreeViewaddouteditpa().Nodes.Clear();
            // The label starts from the edit box's text instead of VRFOutDoorUnit.ass.
            VRFAddOutdoorEditUnit.gettreeViewaddouteditpa().Nodes.Add(VRFAddOutdoorEditUnit.getoutnameedit().Text + "-" + VRFIndoorUnit.ds.Tables[0].Rows[0]["客户化"] + " " + VRFOutDoorUnit.percent.ToString() + "%");
        }
       
    }
}
