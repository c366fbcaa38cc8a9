/*
 * Keeps a list of systems, each a Guid plus a name, along with one selected entry, and exposes
 * both as properties that update through UpdateProperty. Each system is looked up by Guid with a
 * linear scan, so adding, removing and renaming each walk the collection once. Adding a system
 * when nothing is selected selects the first entry. Removing the selected system moves the
 * selection to the first one that remains.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace VRFSelectionCanvas
{
    public class VmSelectSystem : INPCBase
    {
        private SystemInfo SelectSystemInfo;
        private ObservableCollection<SystemInfo> SystemInfos = new ObservableCollection<SystemInfo>();

        public VmSelectSystem()
        {
        }

        public SystemInfo m_SelectSystemInfo
        {
            get
            {
                return SelectSystemInfo;
            }
            set
            {
                UpdateProperty(ref SelectSystemInfo, value, "m_SelectSystemInfo");
            }
        }
        public ObservableCollection<SystemInfo> m_SystemInfos
        {
            get
            {
                return SystemInfos;
            }
            set
            {
                UpdateProperty(ref SystemInfos, value, "m_SystemInfos");
            }
        }

        /// <summary>
        /// Returns -1 when nothing is selected, or when the selected item is not in the current
        /// collection, for instance after m_SystemInfos was replaced.
        /// </summary>
        public int GetSelectSystemInfoIndex()
        {
            return m_SystemInfos.IndexOf(m_SelectSystemInfo);
        }

        public void AddSystemInfo(Guid sysGuid, string name)
        {
            // If the Guid is already present, the call does nothing, and the existing entry keeps
            // its old name.
            SystemInfo systemInfo = SystemInfos.Where(item => item.m_sysGuid == sysGuid).FirstOrDefault();
            if (systemInfo == null)
            {
                SystemInfos.Add(new SystemInfo(sysGuid, name));
                if (SelectSystemInfo == null)
                {
                    // Writes the backing field directly, so this skips m_SelectSystemInfo and its
                    // UpdateProperty call. SystemInfos[0] is the new entry only when the list was
                    // empty before the add.
                    SelectSystemInfo = SystemInfos[0];
                }
            }
        }

        public void RemoveSystemInfo(Guid sysGuid)
        {
            // Unknown Guids are ignored. For example, with [A, B, C] and B selected, removing B
            // clears the selection and then selects A, while removing C leaves B selected.
            SystemInfo systemInfo = SystemInfos.Where(item => item.m_sysGuid == sysGuid).FirstOrDefault();
            if (systemInfo != null)
            {
                SystemInfos.Remove(systemInfo);
                // When the selected system is removed, or none was selected, the selection moves
                // to the first remaining one; removing another system keeps the selection.
                if (SelectSystemInfo != null && sysGuid == SelectSystemInfo.m_sysGuid)
                {
                    m_SelectSystemInfo = null;
                }
                if (SelectSystemInfo == null && SystemInfos.Count != 0)
                {
                    m_SelectSystemInfo = SystemInfos[0];
                }
            }
        }

        public void EditSystemInfoName(Guid sysGuid, string name)
        {
            SystemInfo systemInfo = SystemInfos.Where(item => item.m_sysGuid == sysGuid).FirstOrDefault();
            if (systemInfo != null)
            {
                // Assigns through the item's own property, so UpdateProperty runs on that
                // SystemInfo and not on the collection.
                systemInfo.m_systemName = name;
            }
        }

        public bool IsSystemInfosEmpty()
        {
            if(m_SystemInfos.Count == 0)
            {
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public class SystemInfo : INPCBase
    {
        private Guid sysGuid;
        private string systemName;

        /// <summary>
        /// Assigns through the properties rather than the fields, so UpdateProperty already runs
        /// for both values during construction.
        /// </summary>
        public SystemInfo(Guid guid,string name)
        {
            m_sysGuid = guid;
            m_systemName = name;
        }

        public Guid m_sysGuid
        {
            get
            {
                return sysGuid;
            }
            set
            {
                UpdateProperty(ref sysGuid, value, "m_sysGuid");
            }
        }
        public string m_systemName
        {
            get
            {
                return systemName;
            }
            set
            {
                UpdateProperty(ref systemName, value, "m_systemName");
            }
        }
    }
}
