/*
 * Declares an empty class with only a parameterless constructor.
 */
using System;

namespace VRFSelector.View.ViewCommon
{
    [Serializable]
    public class WringDrawing
    {
        public WringDrawing()
        {
            
        }

    }
}
