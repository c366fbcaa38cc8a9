using System;
using VRFSelector.ViewModel.VModel;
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
