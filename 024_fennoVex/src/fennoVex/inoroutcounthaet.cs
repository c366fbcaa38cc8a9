/*
 * Counts how many indoor and outdoor units of each model have been added, reading the model from
 * the first row of each DataSet in heat.dsarray and heatAddOutdoorUnit.dsoutarray. The counts go
 * into the static incount and outcount dictionaries, which are replaced on every call, and each
 * pair is then written to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace fennoVex
{
    class inoroutcounthaet
    {
        /// <summary>
        /// Maps each indoor model (内机型号) to its number of units; rebuilt by getincountheat.
        /// </summary>
        public static Dictionary<string, int> incount = new Dictionary<string, int>();

        /// <summary>
        /// Maps each outdoor model (外机型号) to its number of units.
        /// </summary>
        public static Dictionary<string, int> outcount = new Dictionary<string, int>();

        public static void getincountheat()
        {

            // Each DataSet is one unit, keyed by its first row. For example, models A, B, A give A
            // = 2, B = 1. Fresh dictionaries on every call keep counts from accumulating;
            // references taken earlier keep the old tallies.
            incount = new Dictionary<string, int>();
            outcount = new Dictionary<string, int>();
            for (int ins = 0; ins < heat.dsarray.Count; ins++)
            {

                // The model cell must be a string: any other value becomes null through as string,
                // and a null key makes the lookup throw ArgumentNullException. Each DataSet also
                // needs at least one row.
                if (incount.Keys.Contains((heat.dsarray[ins].Tables[0].Rows[0]["内机型号"] as string)))
                {
                    incount[(heat.dsarray[ins].Tables[0].Rows[0]["内机型号"] as string)] += 1;
                }
                else
                {
                    string inkey = heat.dsarray[ins].Tables[0].Rows[0]["内机型号"] as string;
                    incount[inkey] = 1;
                }
               

            }
            for (int ins = 0; ins < heatAddOutdoorUnit.dsoutarray.Count; ins++)
            {

                if (outcount.Keys.Contains((heatAddOutdoorUnit.dsoutarray[ins].Tables[0].Rows[0]["外机型号"] as string)))
                {
                    outcount[(heatAddOutdoorUnit.dsoutarray[ins].Tables[0].Rows[0]["外机型号"] as string)] += 1;
                }
                else
                {
                    string outkey = heatAddOutdoorUnit.dsoutarray[ins].Tables[0].Rows[0]["外机型号"] as string;
                    outcount[outkey] = 1;
                }


            }
            // Each model is printed on one line and its count on the next.
            foreach (var ins in incount)
            {
                Console.WriteLine(ins.Key);
                Console.WriteLine(ins.Value);
            }
            foreach (var ins in outcount)
            {
                Console.WriteLine(ins.Key);
                Console.WriteLine(ins.Value);
            }
        }

    }
}
