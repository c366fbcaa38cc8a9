using VRFModel.OutdoorUnit;
using VRFModel.Piping;
using VRFModel.IndoorUnit;
using VRFModel.Enum;
using VRFModel.Common;

using VRFProject.OutdoorUnit;
using VRFProject.IndoorUnit;
using VRFProject.Piping.Enum;

using VRFCommon;
using FileUtility;
using VRFProject.BMS;

namespace VRFProject.Project
{
    // 项目过程
    public enum DeviceDataUpdateAction
    {
        /// <summary>
        /// 在项目下添加室内机
        /// </summary>
        AddIndoor_ToProject ,
        /// <summary>
        /// 删除项目下的室内机
        /// </summary>
        DeleteIndoor_FromProject,
        /// <summary>
        /// 从项目下移动室内机到系统名下
        /// </summary>
        MoveIndoor_ProjectToSystem,
        /// <summary>
        /// 从系统名下移动室内机到项目下
        /// </summary>
        MoveIndoor_SystemToProject,
        /// <summary>
        /// 创建系统
        /// </summary>
        Create_System,
        /// <summary>
        /// 删除系统
        /// </summary>
        Delete_System,
        /// <summary>
        /// 编辑系统
        /// </summary>
        Edit_System, 
        /// <summary>
        /// 编辑室内机
        /// </summary>
        Edit_Indoor,
        /// <summary>
        /// 系统相关数据发生了变化
        /// </summary>
        SystemDeviceDataChange,
        /// <summary>
        /// 从系统下删除了室内机
        /// </summary>
        DeleteSystemIndoor_FromProject,
        /// <summary>
        /// 将分支管从系统名下释放到项目下
        /// </summary>
        ReleaseSystemBranch,
        /// <summary>
        /// 修改系统名称
        /// </summary>
        SystemNameChange,
        /// <summary>
        /// 切换选型器种类
        /// </summary>
        SystemAutoSelectedChange,
    }

    /// <summary>
    /// 项目相关信息
    /// </summary>
    public interface iProjectContainerHelpr
    {
        /// <summary>
        /// 新创建项目
        /// </summary>
        /// <param name="Context"></param>
        void NewProject(ProjectContext Context);
        /// <summary>
        /// 打开当前项目
        /// </summary>
        void OpenProject(string path);

        /// <summary>
        /// 编辑项目信息
        /// </summary>
        void EditProjectInfo(ProjectContext Context);

        /// <summary>
        /// 项目另存为
        /// </summary>
        void SaveAsProject();

        /// <summary>
        /// 保存工程文件
        /// </summary>
        void SaveProject(string path);
        /// <summary>
        /// 获取工程当前区域
        /// </summary>
        /// <returns></returns>
        VRFModel.Enum.Area GetCurrArea();

        /// <summary>
        /// 获取当前工程频率类型
        /// </summary>
        /// <returns></returns>
        VRFModel.Enum.FrequenceType GetCurrFreq();

        /// <summary>
        /// 获取当前工程计算设置
        /// </summary>
        /// <returns></returns>
        VRFModel.Common.CalcSetting GetCalcSetting();
    }
}
