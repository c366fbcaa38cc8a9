/*
 * Finds where a string's trailing run of digits begins, returning the index of the last non-digit
 * character, or -1 when there is no such run.
 */
using System;

namespace fennoVex.util
{
    class GlobalFunctionUtil
    {
        public static int getLastIntegerFromString(string indoorName)
        {
            // Empty or whitespace-only input returns -1.
            if (indoorName.Length == 0 || indoorName.Trim().Equals(""))
            {
                return -1;
            }
            int index = indoorName.Length - 1;
            for (int i = index; i >= 0; i--)
            {
                int tempChar = (int)indoorName[i];
                if (tempChar >= 48 && tempChar <= 57)
                {
                    continue;
                }
                else
                {
                    // For "Room12", scanning stops at 'm', so index becomes 3.
                    index = i;
                    break;
                }
            }
            Console.WriteLine("last number index:{0},", index);
            // An all-digit string never breaks the loop, so index stays at the end and -1 is
            // returned.
            if (index < indoorName.Length - 1)
            {
                return index;
            }
            else
            {
                return -1;
            }
        }
    }
}
