/*
 * Pairs one outdoor system wiring model with the centralized controller used locally by that
 * system, exposing both as properties whose setters go through the base UpdateProper helper.
 */
using System;
using VRFModel.Common;
using VRFSelector.ViewModel.Model.WringModel;

namespace VRFSelector.ViewModel.Model
{
    [Serializable]
    public class BMS_OutdoorSystem : BaseModel
    {
        #region Private Variable
        private OutdoorSystemWring outdoorSystem;
        private CentralizedCtrlModel loaclController;
        #endregion

        /// <summary>
        /// The constructor only stores the system; LoaclController stays null until a caller
        /// assigns it, so readers must allow for a missing controller.
        /// </summary>
        public BMS_OutdoorSystem(OutdoorSystemWring ODUSys)
        {
            outdoorSystem = ODUSys;
        }

        #region Public Property
        public OutdoorSystemWring OutdoorSystem
        {
            get
            {
                return outdoorSystem;
            }
            set
            {
                UpdateProper(ref outdoorSystem, value);
            }
        }

        /// <summary>
        /// only tell BMS about its local controller information . 
        /// </summary>
        public CentralizedCtrlModel LoaclController
        {
            get
            {
                return loaclController;
            }
            set
            {
                UpdateProper(ref loaclController, value);
            }
        }
        #endregion
    }
}
