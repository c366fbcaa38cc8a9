/*
 * Finds devices in the current project whose name or customer model contains a search text, and
 * exposes the matches as DeviceInfo rows through DeviceInves. Search empties the collection and
 * then makes two passes. The first tests each system's own device data and adds one row per
 * outdoor unit in that system's piping. The second tests each indoor unit's own data and looks up
 * its system name by guid. Floor names come from the drawing's room and device management.
 * DeviceInfo raises change notification for each property through UpdateProperty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Project;
using static VRFSelector.Common.PageConst;
using VRFSelector.Model;
using VRFSelector.ViewModel;

namespace VRFSelector.ViewModel
{
    public class VmSearchDevice : BaseViewModel
    {
        private Project project;
        private ObservableCollection<DeviceInfo> deviceInves;

        public VmSearchDevice()
        {
            Init();
        }

        public ObservableCollection<DeviceInfo> DeviceInves
        {
            get { return deviceInves; }
            set
            {
                UpdateProperty(ref deviceInves, value);
            }
        }

        private void Init()
        {
            // The project is captured once here, and every later Search reads this snapshot.
            this.project = ProjectHelper.GetCurrProject();
            // Assigned through the property so that UpdateProperty can notify. Search then clears
            // and refills this same instance rather than replacing it, so bound views keep their
            // collection.
            this.DeviceInves = new ObservableCollection<DeviceInfo>();
        }

        /// <summary>
        /// String.Contains is an ordinal, case-sensitive match, so "Abc" does not match text "abc".
        /// </summary>
        public void Search(VmDrawing vmDrawing, string text)
        {
            this.DeviceInves.Clear();
            foreach (ProjectSystem item in project.m_ProjectSystem)
            {
                // The test is on the system's data, not on each outdoor unit. A matching system
                // with two outdoor units adds two rows, and a non-matching system adds none,
                // whatever its units' own names are.
                if (item.m_SystemDeviceData.m_Name.Contains(text) || item.m_SystemDeviceData.m_CustomerModel.Contains(text))
                {
                    ObservableCollection<P_ODU> odus = item.m_PipingSys.GetListOfPODU();
                    foreach (var itemOdu in odus)
                    {
                        DeviceInfo info = new DeviceInfo();
                        // Both the row name and the system name take the system's m_ODUName, not
                        // the outdoor unit's own name.
                        info.m_name = item.m_ODUName;
                        info.m_model = itemOdu.m_DeviceData.m_CustomerModel;
                        info.m_deviceGuid = itemOdu.m_DeviceData.m_DeviceGuid;
                        info.m_systemGuid = itemOdu.m_DeviceData.m_SysGuid;
                        info.m_floorGuid = itemOdu.m_DeviceData.m_FloorGuid;
                        info.m_systemName = item.m_ODUName;
                        var node = vmDrawing.m_VmRoomDevManagement.GetFloorNode(itemOdu.m_DeviceData.m_FloorGuid);
                        // If no floor node is found for the guid, m_floor keeps its default value.
                        if (node != null)
                        {
                            info.m_floor = node.Name;
                        }
                        this.DeviceInves.Add(info);

                    }
                }
            }

            // Indoor units are tested one by one. A unit is added here whenever its own name or
            // model matches, even if its system already matched in the first pass.
            foreach (var item in project.GetTotalProjectIDU())
            {
                if (item.m_DeviceData.m_Name.Contains(text) || item.m_DeviceData.m_CustomerModel.Contains(text))
                {
                    DeviceInfo info = new DeviceInfo();
                    info.m_name = item.m_IDUName;
                    info.m_model = item.m_DeviceData.m_CustomerModel;
                    info.m_deviceGuid = item.m_DeviceData.m_DeviceGuid;
                    info.m_systemGuid = item.m_DeviceData.m_SysGuid;
                    info.m_floorGuid = item.m_DeviceData.m_FloorGuid;
                    // The first system whose m_GuidSelf equals the unit's system guid supplies the
                    // name. With no match, m_systemName stays at its default.
                    var system = project.m_ProjectSystem.FirstOrDefault(item1 => item1.m_GuidSelf == item.m_DeviceData.m_SysGuid);
                    if (system != null)
                    {
                        info.m_systemName = system.m_ODUName;
                    }
                    var node = vmDrawing.m_VmRoomDevManagement.GetFloorNode(item.m_DeviceData.m_FloorGuid);
                    if (node != null)
                    {
                        info.m_floor = node.Name;
                    }
                    this.DeviceInves.Add(info);
                }
            }
        }
    }

    /// <summary>
    /// One search result row. Each setter goes through UpdateProperty, so a binding refreshes
    /// whenever a field is assigned.
    /// </summary>
    public class DeviceInfo : BaseViewModel
    {
        private string name;
        private string model;
        private string floor;
        private string systemName;
        private Guid deviceGuid;
        private Guid floorGuid;
        private Guid systemGuid;


        public string m_name
        { get { return name; } set { UpdateProperty(ref name, value); } }

        public string m_model
        { get { return model; } set { UpdateProperty(ref model, value); } }

        public string m_floor
        { get { return floor; } set { UpdateProperty(ref floor, value); } }

        public string m_systemName
        { get { return systemName; } set { UpdateProperty(ref systemName, value); } }

        public Guid m_deviceGuid
        { get { return deviceGuid; } set { UpdateProperty(ref deviceGuid, value); } }

        public Guid m_floorGuid
        { get { return floorGuid; } set { UpdateProperty(ref floorGuid, value); } }

        public Guid m_systemGuid
        { get { return systemGuid; } set { UpdateProperty(ref systemGuid, value); } }
    }
}
