/*
 * Builds an XML project record and writes it to a file. Under one root tagged with a value from
 * Base, it lists a model for each DataSet passed in, the text of each node in the two trees
 * returned by Schema, and an empty selected-indoor list. The file is written only when a non-empty
 * path is given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;  
namespace fennoVex
{
    class heatsaveProject
    {
        public static void savaxml(string path, List<DataSet> indoorname)
        {
            XmlDocument doc = new XmlDocument();
            //创建类型申明节点  
            XmlNode node = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.AppendChild(node);
            //创建根节点  
            XmlElement root = doc.CreateElement("项目名称");
            root.SetAttribute("pro", Base.systemwai);
            doc.AppendChild(root);
            //创建项目内机的节点列表
            XmlElement nodelist = doc.CreateElement("内机全");
            root.AppendChild(nodelist);
            //创建节点数
            for (int i = 0; i < indoorname.Count; i++)
            {
                //添加节点  
                XmlElement element1 = doc.CreateElement("内机名称");
                // Reads the first row of each DataSet's first table, so an empty table throws, and
                // a non-string cell fails the cast.
                element1.InnerText = (string)indoorname[i].Tables[0].Rows[0]["内机型号"];
                // The index gives each entry its own tag, for example ln0, ln1, while the
                // remaining-unit entries below all share plain ln.
                element1.SetAttribute("indoorname", "ln" + i);
                nodelist.AppendChild(element1);
            }
            //创建系统剩余内机的节点列表
            XmlElement nodelist0 = doc.CreateElement("内机剩");
            root.AppendChild(nodelist0);
            foreach (TreeNode indoor in Schema.gettree().Nodes)
            {
                //添加节点  
                XmlElement element1 = doc.CreateElement("内机名称");
                element1.InnerText = indoor.Text;
                element1.SetAttribute("indoorname", "ln");
                nodelist0.AppendChild(element1);
            }
            //创建选择的外机节点列表
            XmlElement nodelist1 = doc.CreateElement("外机选");
            root.AppendChild(nodelist1);
            foreach (TreeNode outdoor in Schema.gettreeout().Nodes)
            {
                //添加节点  
                XmlElement element1 = doc.CreateElement("外机名称");
                // Keeps only the text before the first space, so "A B" is stored as "A".
                element1.InnerText = outdoor.Text.Split(' ')[0];
                element1.SetAttribute("outdoorname", "lnout");
                nodelist1.AppendChild(element1);
            }
            //创建选择的内机节点列表
            XmlElement nodelist2 = doc.CreateElement("内机选");
            // This list is added with no child elements.
            root.AppendChild(nodelist2);
            // With an empty path the document is built but never saved.
            if (path != "")
            {
                //保存  
                doc.Save(path);
            }        
        }
    }
}
