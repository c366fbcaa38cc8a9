/*
 * Builds the wiring page's list by wrapping every system of the current project in an
 * OutdoorWringSys, RoofTop systems included. Before a system is wrapped, Reflish updates its
 * indoor units in place. It loads a missing controller-group series type from the database, fills
 * in blank controller IDs, and renumbers the names of non-multi controllers. The list is read once
 * when the object is built and does not follow later project changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFProject;
using VRFProject.OutdoorUnit;
using static VRFSelector.Common.PageConst;
using VRFSelector.ViewModel.Model.WringModel;

namespace VRFSelector.ViewModel
{
    public class VmPageWring
    {

        private VRFProject.Project.Project project;
        /// <summary>
        /// Refers to the project's own m_ProjectSystem collection, not to a copy.
        /// </summary>
        private ObservableCollection<VRFProject.OutdoorUnit.ProjectSystem> ObProjSys;
        /// <summary>
        /// user interface binding collection
        /// </summary>
        public ObservableCollection<OutdoorWringSys> OutdoorWringSysCollection { get; set; }

        /// <summary>
        /// Takes the current project at construction and does not subscribe to its changes.
        /// </summary>
        public VmPageWring()
        {

            project = ProjectHelper.GetCurrProject();
            OutdoorWringSysCollection = new ObservableCollection<OutdoorWringSys>();

            this.GetSystemList();
        }

        /// <summary>
        /// load system list
        /// </summary>
        private void GetSystemList()
        {

            ObProjSys = project.m_ProjectSystem;

            foreach (ProjectSystem item in ObProjSys)
            {
                // Runs before wrapping so that OutdoorWringSys receives the already updated indoor
                // units and controllers.
                this.Reflish(item);

                OutdoorWringSys sys = new OutdoorWringSys(item);
                OutdoorWringSysCollection.Add(sys);

            }
        }
        private void Reflish(VRFProject.OutdoorUnit.ProjectSystem ProjSys)
        {
            // Both database helpers are fetched once per system; the series helper depends on the
            // project's area and frequency.
            VRFDataBase.DBIDUSeriesHelper dBIDUSeriesHelper = VRFDataBase.DBIDUSeriesHelper.GetInstance(project.m_ProjectContext.m_Area, project.m_ProjectContext.m_Freq); 

            VRFDataBase.DBControllerHelper controllerHelper = VRFDataBase.DBControllerHelper.GetInstance();
            foreach (var item in ProjSys.m_SysIDU)
            {
                // A series type with a null or empty controller group is replaced from the
                // database.
                if (item.m_IDUInfo.m_IDUSeriesType.m_controllerGroup == "" || item.m_IDUInfo.m_IDUSeriesType.m_controllerGroup == null)
                {
                    var dt = dBIDUSeriesHelper.GetIDUSeries(item.m_IDUInfo.m_iSeriesID, item.m_SelectorType);
                    if (dt == null)
                    {
                        // If the first lookup returns null, GetIndoorSeriesInfo is called and the
                        // lookup is repeated. The code then expects at least one row from the
                        // retry, because it reads dt[0].
                        dBIDUSeriesHelper.GetIndoorSeriesInfo(item.m_IDUInfo.m_iSeriesID, item.m_SelectorType);
                        dt = dBIDUSeriesHelper.GetIDUSeries(item.m_IDUInfo.m_iSeriesID, item.m_SelectorType);
                    }
                    item.m_IDUInfo.m_IDUSeriesType = dt[0].m_IDUSeriesType;



                }
                // The controllers are copied to a snapshot before m_obController is cleared. The
                // loop reads the snapshot, so it can rebuild the collection in the original order.
                List<VRFModel.BMS.Controller> controllers = item.m_obController.ToList();
                item.m_obController.Clear();
                // The counter advances only for non-multi controllers. With A (single), B (multi)
                // and C (single) on unit "IDU1", A's copy ends in 1, B is kept unchanged, and C's
                // copy ends in 2.
                int i = 0;
                foreach (var controller in controllers) //获得正确的ID
                {
                    if (controller.m_ID == "" || controller.m_ID == null)
                    {
                        // The ID is written on the original before any copy is made.
                        controller.m_ID = controllerHelper.GetControllerID(controller.m_Model);
                    }
                    if (controller.m_IsMultiControl == false)
                    {
                        i++;
                        VRFModel.BMS.Controller ct = controller.CopyController();
                        // The name is rebuilt from m_IDUName each time, so running Reflish again
                        // renumbers from 1 and does not add to the previous suffix.
                        ct.m_name = item.m_IDUName + "_" + Common.LanguageHelper.GetControlLanguage("W17013") + i.ToString();
                        item.m_obController.Add(ct);
                    }
                    else
                    {
                        // Multi-control controllers are kept as the same instance rather than
                        // copied.
                        item.m_obController.Add(controller);
                    }

                }



            }
            // XRZ units follow the same series and controller rules as the indoor units above.
            foreach (var item in ProjSys.m_SysXRZ)
            {
                if (item.m_IDUInfo.m_IDUSeriesType.m_controllerGroup == "" || item.m_IDUInfo.m_IDUSeriesType.m_controllerGroup == null)
                {
                    var dt = dBIDUSeriesHelper.GetIDUSeries(item.m_IDUInfo.m_iSeriesID, item.m_SelectorType);
                    if (dt == null)
                    {
                        dBIDUSeriesHelper.GetIndoorSeriesInfo(item.m_IDUInfo.m_iSeriesID, item.m_SelectorType);
                        dt = dBIDUSeriesHelper.GetIDUSeries(item.m_IDUInfo.m_iSeriesID, item.m_SelectorType);
                    }
                    item.m_IDUInfo.m_IDUSeriesType = dt[0].m_IDUSeriesType;
                }

                List<VRFModel.BMS.Controller> controllers = item.m_obController.ToList();
                
                item.m_obController.Clear();
                int i = 0;
                foreach (var controller in controllers) //获得正确的ID
                {
                    if (controller.m_ID == "" || controller.m_ID == null)
                    {
                        controller.m_ID = controllerHelper.GetControllerID(controller.m_Model);
                    }
                    if (controller.m_IsMultiControl == false)
                    {
                        i++;
                        VRFModel.BMS.Controller ct = controller.CopyController();
                        ct.m_name = item.m_IDUName + "_" + Common.LanguageHelper.GetControlLanguage("W17013") + i.ToString();
                        item.m_obController.Add(ct);
                    }
                    else
                    {
                        item.m_obController.Add(controller);
                    }
                }


            }

        }


    }
}
