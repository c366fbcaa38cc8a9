/*
 * Counts how many times each indoor and outdoor unit model appears among the selected units held
 * in two shared DataSet lists. Each call replaces both static dictionaries, tallies one model per
 * DataSet, and prints every model with its count to the console.
 */
using fennoVex.ADO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace fennoVex
{
    class VRFinoroutcount
    {
        //统计方法 用到的两个全局变量如下
        public static Dictionary<string, int> incount = new Dictionary<string, int>();
        public static Dictionary<string, int> outcount = new Dictionary<string, int>();
        public static void VRFgetincount()
        {
            // New instances rather than Clear, so any reference kept to the old dictionaries still
            // holds the earlier counts.
            incount = new Dictionary<string, int>();
            outcount = new Dictionary<string, int>();

            for (int i = 0; i < VRF.dsarray.Count; i++)
            {       // 内机已选信息，若实体中已存在本次内机型号，数量加一，反之新建
                // Only the first row of each DataSet's first table is read. An empty table throws,
                // and a DBNull model throws on the string cast. Example: models X, X, Y give {X:
                // 2, Y: 1}.
                if (incount.Keys.Contains((string)VRF.dsarray[i].Tables[0].Rows[0]["内机型号"]))
                {
                    incount[(string)VRF.dsarray[i].Tables[0].Rows[0]["内机型号"]] += 1;
                }
                else
                {
                    incount[(string)VRF.dsarray[i].Tables[0].Rows[0]["内机型号"]] = 1;
                }
            }

            for (int i = 0; i < VRFAddOutdoorUnit.dsoutarray.Count; i++)
            {// 外机已选信息，若实体中已存在本次外机型号，数量加一，反之新建
                if (outcount.Keys.Contains((string)VRFAddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["外机型号"]))
                {
                    outcount[(string)VRFAddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["外机型号"]] += 1;
                }
                else
                {
                    outcount[(string)VRFAddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["外机型号"]] = 1;
                }
            }

            //调试用，统计型号和数量
            foreach (var key in incount)
            {
                Console.WriteLine(key.Key);
                Console.WriteLine(key.Value);
            }

            foreach (var key in outcount)
            {
                Console.WriteLine(key.Key);
                Console.WriteLine(key.Value);
            }
        }
    }
}
