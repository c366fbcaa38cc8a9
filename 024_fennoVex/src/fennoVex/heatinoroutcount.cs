/*
 * Counts how many times each indoor and outdoor unit model occurs in the data sets held by
 * mainHome and AddOutdoorUnit, and writes the tallies to the console. Each call rebuilds both
 * public dictionaries from scratch, so they reflect only the data-set lists as they stood at the
 * last call.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Linq;

namespace fennoVex
{
    class heatinoroutcount
    {
        /// <summary>
        /// Keyed by model name with its occurrence count; the field is reassigned, not cleared, on
        /// each call.
        /// </summary>
        public static Dictionary<string, int> incount = new Dictionary<string, int>();
        public static Dictionary<string, int> outcount = new Dictionary<string, int>();

        public static void getincount()
        {
            // Fresh dictionaries stop counts from adding up across repeated calls.
            incount = new Dictionary<string, int>(); outcount = new Dictionary<string, int>();
            for (var i = 0; i < mainHome.dsarray.Count; i++)
            {
                // Only the first row of each data set's first table is read, so every entry needs
                // at least one row; for models X, X, Y the result is {X: 2, Y: 1}.
                if (incount.Keys.Contains((string)mainHome.dsarray[i].Tables[0].Rows[0]["内机型号"]))
                {
                    incount[(string)mainHome.dsarray[i].Tables[0].Rows[0]["内机型号"]]++;
                }
                else
                {
                    incount[(string)mainHome.dsarray[i].Tables[0].Rows[0]["内机型号"]] = 1;
                }
            }
            // Outdoor units are tallied the same way from their own list and column.
            for(var i = 0; i < AddOutdoorUnit.dsoutarray.Count; i++)
            {
                if (outcount.Keys.Contains((string)AddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["外机型号"]))
                {
                    outcount[(string)AddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["外机型号"]]++;
                }
                else
                {
                    outcount[(string)AddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["外机型号"]] = 1;
                }
            }
            // Console output only; nothing is returned.
            foreach (var word in incount)
            {
                Console.WriteLine("nihao"+word.Key);
                Console.WriteLine("你好"+word.Value);
            }
            foreach (var word in outcount)
            {
                Console.WriteLine(word.Key);
                Console.WriteLine(word.Value);
            }
        }
    }
}
