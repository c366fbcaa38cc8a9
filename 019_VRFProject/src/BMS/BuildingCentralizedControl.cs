/*
 * Keeps the building's centralized control groups, each holding outdoor-unit entries that point at
 * project systems. Adding, editing and deleting act on the group list by group GUID. Deleting a
 * group also detaches it from each system it references. Once no remaining group references a
 * system, that system's local central controller and gateway are removed as well. Two handlers
 * react to project-system changes: a deleted system's entries are dropped from every group, and a
 * replaced system is rebound into the existing entries. DeepCopy clones any serializable object
 * graph by a binary round-trip.
 */
using System;
using System.Collections.Generic;
using VRFModel;
using VRFModel.Common;
using System.Collections.ObjectModel;
using System.Linq;
using VRFProject.OutdoorUnit;
using VRFCommon;
namespace VRFProject.BMS
{
    [Serializable]
    public class BuildingCentralizedControl : BaseModel
    {
        private ObservableCollection<ControlGroup> _obControlGroups = new ObservableCollection<ControlGroup>();
        /// <summary>
        /// Assigning a new collection goes through UpdateProper. Adding or removing groups mutates
        /// the existing ObservableCollection, which raises its own CollectionChanged notifications.
        /// </summary>
        public ObservableCollection<ControlGroup> m_obControlGroups { get { return _obControlGroups; } set { UpdateProper(ref _obControlGroups, value); } }

        /// <summary>
        /// 增加一个机组组
        /// </summary>
        /// <param name="Group"></param>
        public void AddControlGroup(ControlGroup Group)
        {
            // There is no duplicate check. If the same group is added twice, both entries share
            // one GUID, and Edit and Del only ever act on the first of them.
            m_obControlGroups.Add(Group);
        }

        /// <summary>
        /// 修改机组组
        /// </summary>
        /// <param name="Group"></param>
        public void EditControlGroup(ControlGroup Group)
        {
            // Matching is by m_GuidSelf rather than by reference, so an edited copy with the same
            // GUID replaces the stored instance at its old position. An unknown GUID changes
            // nothing.
            ControlGroup gTemp = m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == Group.m_GuidSelf);
            if (gTemp != null)
            {
                int index = m_obControlGroups.IndexOf(gTemp);
                if (index >= 0)
                {
                    // Assigning through the indexer raises a Replace notification rather than a
                    // remove followed by an add.
                    m_obControlGroups[index] = Group;
                }
            }
        }

        /// <summary>
        /// 删除机组
        /// </summary>
        /// <param name="Group"></param>
        public void DelControlGroup(ControlGroup Group)
        {
            // The ODU entries iterated below come from the stored instance gTemp, not from the
            // passed Group.
            ControlGroup gTemp = m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == Group.m_GuidSelf);
            if (gTemp != null)
            {
                int index = m_obControlGroups.IndexOf(gTemp);
                if (index >= 0)
                {
                    // The group is removed before the system checks, so IsAnyGroupIncludeSys scans
                    // only the groups that remain.
                    m_obControlGroups.RemoveAt(index);
                }
                foreach (var oduT in gTemp.m_ODUs)
                {
                    oduT.m_ODUSys.RemoveGroupControlGroup(Group.m_GuidSelf);
                    // Example: groups A and B both reference system S. Deleting A leaves B still
                    // referencing S, so S keeps its controller and gateway. Deleting B afterwards
                    // finds no other group, so both are removed from S.
                    if (!IsAnyGroupIncludeSys(oduT.m_ODUSys.m_GuidSelf, Group.m_GuidSelf))
                    {
                        oduT.m_ODUSys.RemoveLocalCentralControl();
                        oduT.m_ODUSys.RemoveLocalGateway();
                    }

                }
            }
        }

        /// <summary>
        /// 判断是否还有机组包含
        /// </summary>
        /// <param name="Sys_Guid"></param>
        /// <param name="group_Guid"></param>
        /// <returns></returns>
        private bool IsAnyGroupIncludeSys(Guid Sys_Guid, Guid group_Guid)
        {
            foreach (var groupS in m_obControlGroups)
            {
                foreach (var oduT in groupS.m_ODUs)
                {
                    // This returns on the first entry that belongs to the system in any group
                    // other than group_Guid.
                    if (oduT.m_ODUSys.m_GuidSelf == Sys_Guid && groupS.m_GuidSelf != group_Guid)
                    {
                        return true;
                    }
                }

            }
            return false;
        }


        /// <summary>
        /// 删除系统，影响集控被动
        /// </summary>
        /// <param name="ODUSys"></param>
        public void DelProjectSystemHandler(ProjectSystem ODUSys)
        {
            // Materializes the groups that contain at least one entry for this system, matched by
            // system GUID.
            List<ControlGroup> systemGroupT = m_obControlGroups.Where(item => item.m_ODUs.Any(p => p.m_ODUSys.m_GuidSelf == ODUSys.m_GuidSelf)).ToList();
            if (systemGroupT != null && systemGroupT.Count > 0)
            {
                foreach (ControlGroup groupT in systemGroupT)
                {

                    // Only the first matching entry in each group is removed per call. A group
                    // left without entries stays in the list.
                    BMS_ODU oduT = groupT.m_ODUs.FirstOrDefault(item => item.m_ODUSys.m_GuidSelf == ODUSys.m_GuidSelf);
                    if (oduT != null)
                    {
                        groupT.m_ODUs.Remove(oduT);
                    }
                }
            }
        }
        /// <summary>
        /// 替换了机组时，影响集控
        /// </summary>
        /// <param name="ODUSys"></param>
        public void ReplaceProjectSystemHandler(ProjectSystem ODUSys)
        {
            List<ControlGroup> systemGroupT = m_obControlGroups.Where(item => item.m_ODUs.Any(p => p.m_ODUSys.m_GuidSelf == ODUSys.m_GuidSelf)).ToList();
            if (systemGroupT != null && systemGroupT.Count > 0)
            {
                foreach (ControlGroup groupT in systemGroupT)
                {

                    // The entry is found by the new system's GUID, so the replacing ProjectSystem
                    // must carry the same m_GuidSelf as the one it replaces.
                    BMS_ODU oduT = groupT.m_ODUs.FirstOrDefault(item => item.m_ODUSys.m_GuidSelf == ODUSys.m_GuidSelf);
                    if (oduT != null)
                    {
                        // ReleaseListening is called on the old system object before its reference
                        // is overwritten. The entry keeps its place in the group.
                        oduT.m_ODUSys.ReleaseListening();
                        oduT.m_ODUSys = ODUSys;
                    }

                }

            }
        }
        /// <summary>
        /// Produces an independent copy by serializing obj into memory and reading it back. Every
        /// object in the graph must be [Serializable], and the cast throws if the result is not a
        /// T.
        /// </summary>
        public static T DeepCopy<T>(object obj)
        {
            object retval;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // 序列化成流
                System.Runtime.Serialization.IFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.Serialize(ms, obj);
                // Serialize leaves the stream positioned at its end, so it must be rewound before
                // Deserialize can read from the start.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                // 反序列化成对象
                retval = bf.Deserialize(ms);
                ms.Close();
            }

            return (T)retval;
        }
    }
}
