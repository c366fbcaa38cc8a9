/*
 * Reads a saved project XML file and rebuilds the indoor and outdoor unit views from it. For each
 * stored indoor model name, openfile queries the database again and adds a full grid row from the
 * result. It also fills the remaining-indoor tree and the selected-outdoor tree with the stored
 * names. projecttype reads the same kind of file but returns only the project-type attribute on
 * its root.
 */
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;

namespace fennoVex
{
    class heatopenProject
    {
        public static void openfile(string path)
        {
            // An empty path leaves the grid and both trees untouched.
            if (path == "")
            {
                return;
            }
            /********打开项目文件********/
            /*******读取XML文档********/
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            XmlNodeList nodelist = root.ChildNodes;//返回子元素
            // These XPath expressions are absolute, so they match only when the root element is
            // named 项目名称.
            XmlNodeList nodeout = doc.SelectNodes("/项目名称/外机名称/内机名称");
            XmlNodeList nodeqri = doc.SelectNodes("/项目名称/内机全/内机名称");
            XmlNodeList nodeqrshengin = doc.SelectNodes("/项目名称/内机剩/内机名称");
            XmlNodeList nodexzin = doc.SelectNodes("/项目名称/内机选/内机名称");
            XmlNodeList nodexzout = doc.SelectNodes("/项目名称/外机选/外机名称");
            // Each stored name is looked up again with getAccess(3, name), and the first returned
            // row fills the columns; a name with no rows throws.
            foreach (XmlNode node in nodeqri)
            {
                //初始化内机dataGridview数据
                heatIndoorUnit.ds = heatIndoorUnit.db.getAccess(3, node.InnerText);
                // Rows.Add returns the new row's index, and every cell below is written through
                // that index.
                int index = heatIndoorUnit.getDatagridView().Rows.Add();
                // The label joins IDU with the shared counter, so a = 3 gives IDU3; cell 1 is left
                // unset.
                heatIndoorUnit.getDatagridView().Rows[index].Cells[0].Value = "IDU" + heatIndoorUnit.a;
                heatIndoorUnit.getDatagridView().Rows[index].Cells[2].Value = heatIndoorUnit.ds.Tables[0].Rows[0]["内机型号"];
                heatIndoorUnit.getDatagridView().Rows[index].Cells[3].Value = heatIndoorUnit.ds.Tables[0].Rows[0]["制冷量英制"];
                heatIndoorUnit.getDatagridView().Rows[index].Cells[4].Value = heatIndoorUnit.ds.Tables[0].Rows[0]["制冷量国际制"];
                heatIndoorUnit.getDatagridView().Rows[index].Cells[5].Value = heatIndoorUnit.ds.Tables[0].Rows[0]["制热量英制"];
                heatIndoorUnit.getDatagridView().Rows[index].Cells[6].Value = heatIndoorUnit.ds.Tables[0].Rows[0]["制热量国际制"];
                heatIndoorUnit.getDatagridView().Rows[index].Cells[7].Value = heatIndoorUnit.ds.Tables[0].Rows[0]["冷媒"];
                heatIndoorUnit.getDatagridView().Rows[index].Cells[8].Value = heatIndoorUnit.ds.Tables[0].Rows[0]["气管英制"];
                heatIndoorUnit.getDatagridView().Rows[index].Cells[9].Value = heatIndoorUnit.ds.Tables[0].Rows[0]["外形英制"];
                heatIndoorUnit.getDatagridView().Rows[index].Cells[10].Value = heatIndoorUnit.ds.Tables[0].Rows[0]["供电电源电压最小值"];
                heatIndoorUnit.getDatagridView().Rows[index].Cells[11].Value = heatIndoorUnit.ds.Tables[0].Rows[0]["最小电流"];
                heatIndoorUnit.getDatagridView().Rows[index].Cells[12].Value = heatIndoorUnit.ds.Tables[0].Rows[0]["熔断电流"];
                // The counter advances after the label is written, so the next row gets the next
                // number, and initpipe runs once per added row.
                heatIndoorUnit.a++;
                heatIndoorUnit.initpipe();
            }
            // The stored leftover indoor names go into the Schema tree as plain text nodes.
            foreach (XmlNode node in nodeqrshengin)
            {
                Schema.gettree().Nodes.Add(node.InnerText);
            }
            foreach (XmlNode node in nodexzin)
            {
            }
            // The stored selected outdoor names are added to the outdoor tree.
            foreach (XmlNode node in nodexzout)
            {
                Schema.gettreeout().Nodes.Add(node.InnerText);
            }
        }

        /// <summary>
        /// Returns the pro attribute of the root, or an empty string for an empty path.
        /// </summary>
        public static string projecttype(string path)
        {
            if (path == "")
            {
                return "";
            }
            /********打开项目文件********/
            /*******读取XML文档********/
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            // Needs a 项目名称 root that carries a pro attribute.
            XmlNode root = doc.SelectSingleNode("/项目名称");
            string prot = root.Attributes["pro"].InnerText;
            return prot;
        }
    }
}
