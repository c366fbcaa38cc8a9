/*
 * Holds static references to an Init and a VRFAddIndoorUnit.
 */
using fennoVex.ADO;
using System.Windows.Forms;

namespace fennoVex
{
    internal class VRFmainForm
    {
        public static Init _init;
        public static VRFAddIndoorUnit _addindoor;
    }
}
