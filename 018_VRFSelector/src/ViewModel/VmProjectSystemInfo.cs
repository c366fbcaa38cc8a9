/*
 * Forwards operations on one outdoor system to the VmOutdoor the instance is built with. The
 * caller sets currentSys, which copying and both existence checks read. GetSysIndex instead looks
 * up vm.CurrentOutdoorShow. Deleting the last outdoor system also moves PageConst.CurrentFlow back
 * to an earlier step.
 */
namespace VRFSelector.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using VRFProject.OutdoorUnit;
    using System.Windows;
    using VRFSelector.Common;
    using static VRFSelector.Common.PageConst;

    /// <summary>
    /// 系统信息ViewModel
    /// </summary>
    public class VmProjectSystemInfo : BaseViewModel
    {
        private VmOutdoor vm;
        /// <summary>
        /// 当前的系统
        /// </summary>
        public ProjectSystem currentSys;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="vmOutdoor">室外机</param>
        public VmProjectSystemInfo(VmOutdoor vmOutdoor)
        {
            this.vm = vmOutdoor;
        }

        /// <summary>
        /// 复制系统
        /// </summary>
        /// <param name="count">个数</param>
        public void SysCopy(int count)
        {
            // Calls CopyOutdoor once per copy, with an index from 1 to count and the source
            // system's GUID; a count of zero or less copies nothing. Example: count 3 makes calls
            // with 1, 2 and 3.
            for (int i = 1; i <= count; i++)
            {
                vm.CopyOutdoor(i, this.currentSys.m_GuidSelf);
            }
        }

        /// <summary>
        /// 得到系统列表
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<ProjectSystem> GetSyetems()
        {
            return vm.GetProjectSystemList();
        }

        /// <summary>
        /// 更新此系统
        /// </summary>
        public void UpdateOutdoorDesignCollection()
        {
            vm.UpdateOutdoorDesignCollection();
        }

        /// <summary>
        /// 删除系统
        /// </summary>
        /// <param name="id">系统ID</param>
        public void DeleteSys(Guid id)
        {
            vm.DeleteOutdoor(id);
            // When the last outdoor design is gone, the flow steps back to BtnOutdoorUnits if
            // indoor units are still unconnected, and to BtnIndoorUnits otherwise. While any
            // outdoor design remains, the flow is unchanged.
            if (vm.OutdoorDesignCollection.Count <= 0)
            {
                if (vm.NotConnectionIndoorCollection.Count > 0)
                {
                    PageConst.CurrentFlow = "BtnOutdoorUnits";
                }
                else
                {
                    PageConst.CurrentFlow = "BtnIndoorUnits";
                }
            }
        }
        
        /// <summary>
        /// 系统存在判断1
        /// </summary>
        /// <returns></returns>
        public bool IsSystemExist()
        {
            // True only when currentSys is set and a system with its GUID is still in the project
            // list, so a system already removed reads as absent.
            if (this.currentSys != null && vm.GetProjectSystemList().FirstOrDefault(item =>
                        (item.m_GuidSelf == this.currentSys.m_GuidSelf)) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 系统存在判断2
        /// </summary>
        /// <returns></returns>
        public bool IsSystemExistAHUIsDoubleChiller()
        {
            /* 判断系统里是否存在双冷源风管机 */
            var Item = vm.GetProjectSystemList().FirstOrDefault(item =>
                        (item.m_GuidSelf == this.currentSys.m_GuidSelf));
            // currentSys must be set before this call, since its GUID is read directly. Returns
            // true when any indoor unit of the matching system has an AHU flagged IsDoubleChiller.
            if (Item != null)
            {
                var Item2 = Item.m_SysIDU.FirstOrDefault(item1 => item1.m_IDUInfo.m_AHU.IsDoubleChiller);
                if (Item2 != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 获取此系统在所有系统中的位置
        /// </summary>
        /// <returns></returns>
        public int GetSysIndex()
        {
            ObservableCollection<ProjectSystem> list = this.vm.GetProjectSystemList();
            // Zero-based position of vm.CurrentOutdoorShow.Id; starting at -1 makes an empty list
            // return -1. Example: three systems with the match second: i becomes 0 on the first,
            // then 1 on the match, the loop breaks and 1 is returned.
            int i = -1;
            foreach (ProjectSystem item in list)
            {
                if (item.m_GuidSelf == vm.CurrentOutdoorShow.Id)
                {
                    i++;
                    break;
                }
                i++;
            }
            return i;
        }
    }
}
