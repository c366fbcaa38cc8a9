/*
 * Loads localized texts from Language\{name}.xml under the application base directory. Each
 * /InitTexts/{model}/inittext node's first attribute becomes a key for its inner text.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.IO;


namespace fennoVex
{
    class XmlOperator
    {
        public XmlOperator()
        {
        }

        /// <summary>
        /// 读取XML文件
        /// </summary>
        public static Dictionary<string, string> ReadXML(string name,string model) 
        {

            //设XML文件路径
            string xmlPath = AppDomain.CurrentDomain.BaseDirectory + "Language\\" + name + ".xml";
            Dictionary<string, string> dicXML = new Dictionary<string,string>();

            XmlDocument xDoc = new XmlDocument();
            // A null resolver keeps the loader from fetching external DTDs or entities.
            xDoc.XmlResolver = null;
            try
            {
                // A missing file yields an empty dictionary, not null.
                if (File.Exists(xmlPath))
                {
                    xDoc.Load(xmlPath); //加载XML文件 
                    //获取XML文件中 /InitTexts/model 下面的所有 inittext 节点

                    XmlNodeList xNodeLst = xDoc.SelectNodes("/InitTexts/"+model+"/inittext"); //设置完之后，就可以使用xNodeLst这个集合了。

                    if (xNodeLst != null)
                        foreach (XmlNode xNode in xNodeLst)
                        {
                            // A duplicate key or a node without attributes throws here, and the
                            // catch turns that into null.
                            dicXML.Add(xNode.Attributes[0].Value, xNode.InnerText);
                        }
                }
                return dicXML;
            }
            catch (Exception)
            {
                return null;
            }


        }


    }
}
