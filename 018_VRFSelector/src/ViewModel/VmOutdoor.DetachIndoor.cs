/*
 * Takes an indoor unit out of a project system, clears its system link and recalculates that
 * system's outdoor design, returning the detached unit; the second method passes a detached unit
 * to the project's MoveIDU_SystemToProject.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

using VRFDataBase;
using TalsaNor;
using VRFModel;
using VRFProject;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;

namespace VRFSelector.ViewModel
{
    public partial class VmOutdoor : BaseViewModel
    {
        /// <summary>
        /// 室内机对应的系统关联
        /// </summary>
        public SystemIDU GetConnectedSystemIDU(Guid systemGuid, Guid systemIDU)
        {
            SystemIDU resSystemIDU = null;
            ProjectSystem projectSystem = GetProjectSystem(systemGuid);
            if (projectSystem != null)
            {
                // The unit is matched by its own Guid; if no unit matches, or the system is not
                // found, nothing changes and null is returned.
                resSystemIDU = projectSystem.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == systemIDU);
                if (resSystemIDU != null)
                {
                    //系统中移除已选的IDU
                    projectSystem.RemoveIDU(resSystemIDU);
                    // new Guid() is Guid.Empty, so the returned unit no longer points at the
                    // system it left.
                    resSystemIDU.m_Guid_Sys = new Guid();
                    //室外机设计更新
                    UpdateSystemOutdoorDesign(projectSystem);
                }
            }
            return resSystemIDU;
        }

        /// <summary>
        /// 添加系统上未选择的IDU
        /// </summary>
        public void AddUnconnectedSystemIDU(SystemIDU systemIDU)
        {
            // A null unit is ignored.
            if (systemIDU != null)
            {
                project.MoveIDU_SystemToProject(systemIDU);
            }
        }
    }
}
