/*
 * Tallies how many data sets share each model value: one tally for mainHome.dsarray and one for
 * AddOutdoorUnit.dsoutarray, each read from the named column in the first row of that set's first
 * table. Every key and count is then written to the console. The results stay in the two static
 * dictionaries for other code to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace fennoVex

{
    class inoroutcount
    {
        public static Dictionary<string, int> incount = new Dictionary<string, int>();
        public static Dictionary<string, int> outcount = new Dictionary<string, int>();
        public static void getincount()
        {
            // New dictionaries on each call mean repeated calls recount from scratch rather than
            // adding to earlier totals.
            incount = new Dictionary<string, int>();
            outcount = new Dictionary<string, int>();
            for (int i = 0; i < mainHome.dsarray.Count; i++)
            {
                if (incount.Keys.Contains((string)mainHome.dsarray[i].Tables[0].Rows[0]["内机型号"]))
                {
                    // The first occurrence of a model stores 1 and later ones increment it, so
                    // three sets with the same model give a count of 3.
                    incount[(string)mainHome.dsarray[i].Tables[0].Rows[0]["内机型号"]]++;
                }
                else
                {
                    incount[(string)mainHome.dsarray[i].Tables[0].Rows[0]["内机型号"]] = 1;
                }
            }

            for (int i = 0; i < AddOutdoorUnit.dsoutarray.Count; i++)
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
            foreach (KeyValuePair<string, int> pair in incount)
            {
                Console.WriteLine("nihao" + pair.Key);
                Console.WriteLine("你好" + pair.Value);
            }

            foreach (KeyValuePair<string, int> pair in outcount)
            {
                Console.WriteLine(pair.Key);
                Console.WriteLine(pair.Value);
            }
        }
    }
}
