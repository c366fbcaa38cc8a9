/*
 * Maps a unit-system flag and a power-line count to a comma-separated list of power terminal
 * names.
 */
using System;

namespace VRFProject.Wring
{
    [Serializable]
    public class WringHelper
    {
        /// <summary>
        /// 获取电源端子名称
        /// </summary>
        public static string GetPowerTerminal(bool IsImperial, int PLineCount)
        {
            string terminal = "";
            // Imperial 3 gives L1,L2 while metric 3 gives L,N; 4 gives L1,L2,L3 in both, and only
            // metric accepts 5. Any other count returns an empty string.
            if (IsImperial)
            {
                if (PLineCount == 4)
                {
                    terminal = "L1,L2,L3";
                }
                else if (PLineCount == 3)
                {
                    terminal = "L1,L2";
                }
            }
            else
            {
                if (PLineCount == 5)
                {
                    terminal = "L1,L2,L3,N";
                }
                else if (PLineCount == 4)
                {
                    terminal = "L1,L2,L3";
                }
                else if (PLineCount == 3)
                {
                    terminal = "L,N";
                }
            }
            return terminal;
        }
    }
}
