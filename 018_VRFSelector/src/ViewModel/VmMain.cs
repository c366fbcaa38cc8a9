/*
 * Groups project ribbon menu actions (add, open, save, settings, about) as parameterless instance
 * methods; the class holds no state.
 */
using System;
using System.Windows;
using VRFProject;
using VRFCommon;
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
