/*
 * Keeps the building's wired-controller groups. Each group ties WG_IDU entries, possibly from
 * several systems, to one wired controller and records a standard indoor unit by GUID. The methods
 * keep the list consistent as indoor units and systems change. Removing an indoor unit strips it
 * from its group and controllers, and deleting a system drops every group that holds one of its
 * units. UpdateSystem refreshes cached system names. Copy clones the selected groups for a
 * duplicated system, using a map from old GUIDs to new objects and a map from group GUIDs to new
 * controllers; WG_IDU.Copy translates each member.
 */
using System;
using System.Collections.Generic;
using VRFModel;
using VRFModel.Common;
using System.Collections.ObjectModel;
using System.Linq;
using VRFProject.OutdoorUnit;
using VRFCommon;
using VRFProject.IndoorUnit;

namespace VRFProject.BMS
{
    [Serializable]
    public class BuildingWringControl : BaseModel
    {
        private ObservableCollection<WringGroup> _obWringGroups = new ObservableCollection<WringGroup>();
        public ObservableCollection<WringGroup> m_obWringGroups
        {
            get { return _obWringGroups; }
            set
            {
                UpdateProper(ref _obWringGroups, value);
            }
        }

        /// <summary>
        /// 删除有线控制器
        /// </summary>
        public void DelIDUControllerInfo(Guid SysId, SystemIDU IDU)
        {
            // The loop walks a ToList snapshot so that empty groups can be removed from
            // m_obWringGroups without breaking the enumeration.
            foreach (var groupT in m_obWringGroups.ToList())
            {
                #region 删除室内机
                if (groupT.m_IDUs.Any(p => p.m_GuidSys == SysId && p.m_GuidSelf == IDU.m_GuidSelf))
                {
                    //删除室内机所属的控制器
                    IDU.DelController(groupT.m_WringController);
                    //删除组里面的室内机
                    groupT.m_IDUs.Remove(groupT.m_IDUs.FirstOrDefault(p => p.m_GuidSys == SysId && p.m_GuidSelf == IDU.m_GuidSelf));
                    if (groupT.m_Standard_IDU == IDU.m_GuidSelf)
                    {
                        //当发现组里面的主控室内机被删除了就重置为空，需呀设定新的主控室内机
                        groupT.m_Standard_IDU = Guid.Empty;
                    }
                    // Returning here assumes the indoor unit sits in at most one group. It also
                    // skips the multi-control cleanup below, leaves this group in the list even if
                    // it is now empty, and leaves later empty groups unpruned until a later call.
                    return;
                }
                else
                {
                    //组里没有室内机，就删除组
                    if (groupT.m_IDUs.Count == 0)
                    {
                        // Only groups visited before a match are checked for emptiness.
                        m_obWringGroups.Remove(groupT);
                    }

                }
                #endregion
            }
            //清除室内机控制器里面的有线控制器
            int index = 0;
            // The index stays put after a deletion so that the element shifted into this slot is
            // examined next. Example: with controllers [M1, X, M2], where M marks multi-control,
            // M1 is deleted at index 0, X is kept and the index moves to 1, M2 is deleted, and [X]
            // remains. The loop relies on DelController removing Ctrl from m_obController.
            while (index < IDU.m_obController.Count)
            {
                VRFModel.BMS.Controller Ctrl = IDU.m_obController[index];
                if (Ctrl.m_IsMultiControl)
                {
                    IDU.DelController(Ctrl);
                }
                else index++;
            }

        }

        /// <summary>
        /// 增加一个控制组
        /// </summary>
        /// <param name="Group"></param>
        public void AddControlGroup(WringGroup Group)
        {
            // No duplicate check is made, so the edit lookup by GUID only reaches the first of any
            // duplicates.
            m_obWringGroups.Add(Group);
        }

        /// <summary>
        /// 修改控制组
        /// </summary>
        /// <param name="Group"></param>
        public void EditControlGroup(WringGroup Group)
        {
            // Replaces the stored group that has the same GUID, keeping its position. An unknown
            // GUID is ignored.
            WringGroup gTemp = m_obWringGroups.FirstOrDefault(item => item.m_GuidSelf == Group.m_GuidSelf);
            if (gTemp != null)
            {
                int index = m_obWringGroups.IndexOf(gTemp);
                if (index >= 0)
                {
                    m_obWringGroups[index] = Group;
                }
            }
        }

        /// <summary>
        /// 删除包含该机组室内机的控制组
        /// </summary>
        /// <param name="SysGuid"></param>
        public void DelControlGroup(Guid SysGuid)
        {
            int index = 0;
            while (index < m_obWringGroups.Count)
            {
                // A group is removed if any one of its members belongs to the system, even when it
                // also holds units of other systems.
                WG_IDU wringG = m_obWringGroups[index].m_IDUs.FirstOrDefault(it => it.m_GuidSys == SysGuid);
                if (wringG != null)
                {
                    m_obWringGroups.RemoveAt(index);
                    // RemoveAt shifts the next group into this index, so the index is not
                    // advanced. Example: for groups [A(S), B(S), C], A is removed and B moves to
                    // 0, B is removed, and C is kept.
                    continue;
                }
                index++;
            }
        }

        /// <summary>
        /// 更新机组
        /// </summary>
        /// <param name="ProjectSystem"></param>
        public void UpdateSystem(ObservableCollection<ProjectSystem> ProjectSystem)
        {
            foreach (var wgS in m_obWringGroups)
            {
                foreach (var iduS in wgS.m_IDUs)
                {
                    // Members whose system is missing from the passed collection keep their
                    // previous cached name.
                    ProjectSystem psT = ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == iduS.m_GuidSys);
                    if (psT != null)
                    {
                        iduS.m_SysName = psT.m_ODUName;
                    }
                }
            }
        }

        /// <summary>
        /// 深度拷贝对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T DeepCopy<T>(object obj)
        {
            // Same binary serialize-then-deserialize round trip as in the centralized control
            // class. The object graph must be [Serializable].
            object retval;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // 序列化成流
                System.Runtime.Serialization.IFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.Serialize(ms, obj);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                // 反序列化成对象
                retval = bf.Deserialize(ms);
                ms.Close();
            }
            
            return (T)retval;
        }
       
        /// <summary>
        /// 拷贝 
        /// </summary>
        /// <param name="sysName">新机组名称</param>
        /// <param name="ListOfGuid">原GUID与新对象的对应关系</param>
        /// <param name="ListofMultiControl">控制组GUID与新控制器的对应关系</param>
        public void Copy(string sysName, Dictionary<Guid,BaseModel> ListOfGuid, Dictionary<Guid, VRFModel.BMS.Controller> ListofMultiControl)
        {
            // Only groups whose GUID appears as a key in ListofMultiControl are cloned. Each clone
            // gets a fresh GUID and the mapped controller, and is appended next to the original.
            foreach (var ctr in ListofMultiControl)
            {
                WringGroup group = m_obWringGroups.FirstOrDefault(item => item.m_GuidSelf == ctr.Key);
                if (group != null)
                {
                    WringGroup newGourp = new WringGroup();
                    newGourp.m_GroupName = group.m_GroupName;
                    newGourp.m_GuidSelf = Guid.NewGuid();
                    // The standard indoor unit is remapped when its GUID is in ListOfGuid;
                    // otherwise the old GUID, including Guid.Empty, is kept. A mapped value must
                    // be a SystemIDU, or the as-cast yields null before m_GuidSelf is read.
                    if (ListOfGuid.ContainsKey(group.m_Standard_IDU))
                    {
                        SystemIDU iduTemp = ListOfGuid[group.m_Standard_IDU] as SystemIDU;
                        newGourp.m_Standard_IDU = iduTemp.m_GuidSelf;
                    }
                    else
                    {
                        newGourp.m_Standard_IDU = group.m_Standard_IDU;
                    }
                    newGourp.m_WringController = ctr.Value;
                    foreach (var idu in group.m_IDUs)
                    {
                        // Every member's GUID must be a key in ListOfGuid, because WG_IDU.Copy
                        // indexes the map directly.
                        newGourp.m_IDUs.Add(idu.Copy(sysName, ListOfGuid));
                    }
                    m_obWringGroups.Add(newGourp);
                }
            }
        }
    }
}
