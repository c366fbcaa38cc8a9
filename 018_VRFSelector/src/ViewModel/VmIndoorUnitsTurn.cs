/*
 * Supplies the data and the calls used to reorder the indoor units of one outdoor system. The
 * constructor finds the project system whose m_GuidSelf matches the given system's Id. For
 * heat-recovery systems only, it also arranges the flat group list into a tree by ParentId.
 * getModelTreeData flattens that tree into per-group guid lists for ChangeIDUOrderHR and
 * ChangeIDUOrderHWHR to hand to the wiring system, while ChangeIDUOrderHP takes a plain guid list
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFModel;
using VRFModel.Enum;
using VRFProject;
using VRFProject.OutdoorUnit;
using VRFProject.Project;
using VRFProject.Wring;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.PipingModel;
using VRFSelector.ViewModel.Model.WringModel;
using File = System.IO.File;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// windIndoorUnitsTurn 
    /// </summary>
    [Serializable]
    public class VmIndoorUnitsTurn
    {
        /// <summary>
        /// 当前系统
        /// </summary>
        public OutdoorSystemWring CurrentSystem;
        /// <summary>
        /// 室内机分组数据
        /// </summary>
        public ObservableCollection<Group> treeData;
        /// <summary>
        /// 当前加载的项目
        /// </summary>
        private Project ProjectInfo;
        /// <summary>
        /// 室外机系统
        /// </summary>
        public ProjectSystem projectSystem;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentSystem"></param>
        public VmIndoorUnitsTurn(OutdoorSystemWring currentSystem)
        {
            //记录当前项目
            ProjectInfo = ProjectHelper.GetCurrProject();
            // FirstOrDefault yields null when no project system has a matching guid.
            projectSystem = ProjectInfo.m_ProjectSystem.FirstOrDefault<ProjectSystem>(item => item.m_GuidSelf == currentSystem.Id);
            CurrentSystem = currentSystem;
            // For any other system type, treeData stays null.
            if (currentSystem.SystemType == FuncType.HeatRecovery)
                treeData = getTreeData(0, CurrentSystem.lstGroup);
        }

        /// <summary>
        /// 生成树
        /// </summary>
        /// <param name="parentid"></param>
        /// <param name="nodes"></param>
        /// <returns></returns>
        private ObservableCollection<Group> getTreeData(int parentid, ObservableCollection<Group> nodes)
        {
            ObservableCollection<Group> list = new ObservableCollection<Group>();
            ObservableCollection<Group> tempList = new ObservableCollection<Group>();
            foreach (var item in nodes)
            {
                // Nodes are split into direct children of parentid and all the rest, and the rest
                // is passed down when looking for each child's own children. Example: A (ID 1,
                // ParentId 0), B (ID 2, ParentId 1) and C (ID 3, ParentId 2) put A under the root,
                // B under A and C under B.
                if (item.ParentId == parentid)
                    list.Add(item);
                else
                    tempList.Add(item);
            }
            foreach (var item in list)
            {
                // Nodes is replaced on the Group objects themselves, so the tree is built from the
                // same instances that CurrentSystem.lstGroup holds.
                item.Nodes = getTreeData(item.ID, tempList);
            }
            return list;
        }

        /// <summary>
        /// 获取配管关系
        /// </summary>
        /// <param name="treeData"></param>
        /// <returns></returns>
        public List<ModelTreeData> getModelTreeData(ObservableCollection<Group> treeData)
        {
            List<ModelTreeData> wringlist = new List<ModelTreeData>();
            foreach (var item in treeData)
            {
                ModelTreeData _datalist = new ModelTreeData();
                _datalist._guid = item.g_Guid;
                // Only two levels below each top-level group are read. The key is the position of
                // a child group, and the value holds the guids of that child's own nodes in order.
                // A group with children X (nodes p, q) and Y (node r) yields {0: [p, q], 1: [r]};
                // anything deeper is ignored.
                Dictionary<int, List<Guid>> _iduData = new Dictionary<int, List<Guid>>();
                for (int i = 0; i < item.Nodes.Count; i++)
                {
                    List<Guid> _idulist = new List<Guid>();
                    for (int k = 0; k < item.Nodes[i].Nodes.Count; k++)
                    {
                        _idulist.Add(item.Nodes[i].Nodes[k].g_Guid);
                    }
                    _iduData.Add(i, _idulist);
                }
                _datalist._iduData = _iduData;
                wringlist.Add(_datalist);
            }
            return wringlist;
        }
        /// <summary>
        /// 调整室内机的先后顺序
        /// </summary>
        /// <param name="iduList"></param>
        public void ChangeIDUOrderHP(List<Guid> iduList)
        {
            // The runtime type of the wiring system picks which ChangeIDUOrder runs; when it is
            // neither of these types, the call does nothing.
            if (projectSystem.m_WringSys as HeatPumpWringSys != null)
            {
                HeatPumpWringSys WringSys = projectSystem.m_WringSys as HeatPumpWringSys;
                WringSys.ChangeIDUOrder(iduList);
            }
            else if (projectSystem.m_WringSys as HeatWaterWring != null)
            {
                HeatWaterWring WringSys = projectSystem.m_WringSys as HeatWaterWring;
                WringSys.ChangeIDUOrder(iduList);
            }
        }
        /// <summary>
        /// 调整室内机的先后顺序
        /// </summary>
        /// <param name="iduList"></param>
        public void ChangeIDUOrderHR(List<ModelTreeData> iduList)
        {
            // Expects the wiring system to be a HeatRecoveryWringSys and takes ModelTreeData
            // entries of the kind getModelTreeData builds.
            HeatRecoveryWringSys WringSys = projectSystem.m_WringSys as HeatRecoveryWringSys;
            WringSys.ChangeModleOrder(iduList);
        }
        /// <summary>
        /// 调整室内机的先后顺序
        /// </summary>
        /// <param name="iduList"></param>
        public void ChangeIDUOrderHWHR(List<ModelTreeData> iduList)
        {           
            // Same as ChangeIDUOrderHR, but for an HWHeatRecoveryWringSys wiring system.
            HWHeatRecoveryWringSys WringSys = projectSystem.m_WringSys as HWHeatRecoveryWringSys;
            WringSys.ChangeModleOrder(iduList);
        }
    }
}
