/*
 * Declares an empty serializable class whose constructor does nothing.
 */
using System;
using VRFSelector.Common;



namespace VRFSelector.ViewModel.Logic
{
    [Serializable]
    public class WringLogic
    {
        public WringLogic()
        {

        }
    }

}
