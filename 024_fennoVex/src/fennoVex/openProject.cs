/*
 * Rebuilds the unit selection screens from a saved XML project file. openfile reads each outdoor
 * unit and its attached indoor units into the outdoor tree, resolving model names through database
 * lookups. It then fills the indoor grid from the full indoor list and adds the remaining indoor
 * units to a second tree. projecttype reads only the root "pro" attribute of the same file.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Data.OleDb;

namespace fennoVex
{
    class openProject
    {
       
        /// <summary>
        /// An empty path returns at once with nothing loaded.
        /// </summary>
        public static void openfile(string path)
        {
            if (path == "")
            { return; }
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the file are not fetched while it
            // loads.
            doc.XmlResolver = null;
            doc.Load(path);
            //获得根节点    
            XmlElement Root = doc.DocumentElement;
            XmlNodeList nodeList = Root.ChildNodes;
            XmlNodeList nodes = doc.SelectNodes("/项目名称/外机名称/内机名称");
            XmlNodeList idu = doc.SelectNodes("/项目名称/内机全/内机名称");
            XmlNodeList ids = doc.SelectNodes("/项目名称/内机剩/内机名称");
            XmlNodeList odus = doc.SelectNodes("/项目名称/外机名称");

            for (int i = 0; i < odus.Count; i++)
            {
                string str_OUT = odus[i].Attributes["Type"].InnerText;
                XmlNodeList nodeChildList = odus[i].ChildNodes;
                // The lookup key is the text after the first '-'. For Type "A-123", query 4 gets
                // key "123" and the node shows "A-" plus the model. With no '-', IndexOf gives -1,
                // so the whole string is both the key and the prefix. A query that returns no rows
                // throws at Rows[0].
                IndoorUnit.ds = IndoorUnit.db.getAccess(4, str_OUT.Substring(str_OUT.IndexOf("-") + 1));
                OutDoorUnit.gettreeout().Nodes.Add(str_OUT.Split('-')[0]+ "-" + IndoorUnit.ds.Tables[0].Rows[0]["外机型号"]);
                foreach (XmlNode nodeL in nodeChildList)
                {
                    IndoorUnit.ds = IndoorUnit.db.getAccess(3, nodeL.InnerText.Substring(nodeL.InnerText.IndexOf("-") + 1));
                    // Children attach to Nodes[i], which is the node added in this pass only if
                    // the outdoor tree started empty.
                    OutDoorUnit.gettreeout().Nodes[i].Nodes.Add(nodeL.InnerText.Split('-')[0] + "-" + IndoorUnit.ds.Tables[0].Rows[0]["内机型号"]);
                }
            }



            outdoornode.addnodeinirefresh();
            foreach (XmlNode node in idu)
            {
                IndoorUnit.ds = IndoorUnit.db.getAccess(3, node.InnerText);
                int row = IndoorUnit.getDatagridView().Rows.Add();
                // IndoorUnit.a is shared static state, so labels continue from earlier loads
                // unless it is reset elsewhere.
                IndoorUnit.getDatagridView().Rows[row].Cells[0].Value = "IDU" + IndoorUnit.a;
                IndoorUnit.getDatagridView().Rows[row].Cells[2].Value = IndoorUnit.ds.Tables[0].Rows[0]["内机型号"];
                IndoorUnit.getDatagridView().Rows[row].Cells[3].Value = IndoorUnit.ds.Tables[0].Rows[0]["制冷量英制"];
                IndoorUnit.getDatagridView().Rows[row].Cells[4].Value = IndoorUnit.ds.Tables[0].Rows[0]["制冷量国际制"];
                IndoorUnit.getDatagridView().Rows[row].Cells[5].Value = IndoorUnit.ds.Tables[0].Rows[0]["制热量英制"];
                IndoorUnit.getDatagridView().Rows[row].Cells[6].Value = IndoorUnit.ds.Tables[0].Rows[0]["制热量国际制"];
                IndoorUnit.getDatagridView().Rows[row].Cells[7].Value = IndoorUnit.ds.Tables[0].Rows[0]["冷媒"];
                IndoorUnit.getDatagridView().Rows[row].Cells[8].Value = IndoorUnit.ds.Tables[0].Rows[0]["气管英制"];
                IndoorUnit.getDatagridView().Rows[row].Cells[9].Value = IndoorUnit.ds.Tables[0].Rows[0]["外形英制"];
                IndoorUnit.getDatagridView().Rows[row].Cells[10].Value = IndoorUnit.ds.Tables[0].Rows[0]["供电电源电压最小值"];
                IndoorUnit.getDatagridView().Rows[row].Cells[11].Value = IndoorUnit.ds.Tables[0].Rows[0]["最小电流"];
                IndoorUnit.getDatagridView().Rows[row].Cells[12].Value = IndoorUnit.ds.Tables[0].Rows[0]["熔断电流"];
                IndoorUnit.a++;
                IndoorUnit.initpipe();

            }
            foreach (XmlNode node in ids)
            {

                // Remaining units are added by their raw text, with no database lookup.
                OutDoorUnit.gettree().Nodes.Add(node.InnerText);
            }

        }
        public static  string projecttype(string path)
        {
            if (path == "")
            { return "";}

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            XmlNode Root = doc.SelectSingleNode("/项目名称");
           
            // Throws if the root element or its "pro" attribute is missing.
            string s = Root.Attributes["pro"].InnerText;

            return s;
        }
    }
}
