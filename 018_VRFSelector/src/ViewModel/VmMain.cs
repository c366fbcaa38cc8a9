using System;
using System.Windows;
using BaseData.AHU;
using VRFWCFService.AHUData;
using AHUSelector.EngineManager;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;
using VRFProject;
using System.ServiceModel.Description;
using IVRFWCFService.VALVAFENAzure;
using VRFModel.RealtimeEngine;
using VRFWCFService.VRFData;
using VRFCommon;
using VRFWCFService.WaterData;
using VRF_Selector;

namespace VRFSelector.ViewModel
{
    [Serializable]
    public class VmMain
    {
        #region RibbonMenu
        public void AddProject()
        {


        }

        public void OpenProject()
        {
        }

        public void SaveProject()
        {

        }

        public void SettingProject()
        {

        }

        public void AboutProject()
        {

        }
        #endregion
    }
}
