namespace VRFDataBase.Interface
{
    using System;
    using System.Collections.Generic;

    using System.Collections.ObjectModel;

    using VRFModel.BMS;
    using VRFModel.Enum;
    using VRFModel.IndoorUnit;

    /// <summary>
    /// Controller selection by id, model, plan, area or unit. GetStandardController and
    /// GetOptionalController are overloaded on their inputs.
    /// </summary>
    public interface IDBControllerHelper
    {
        /// <summary>
        /// Looks up a controller by its numeric id. The model-based lookups take strings instead.
        /// </summary>
        Controller GetController(int id);

        /// <summary>
        /// 根据型号获取控制器编号
        /// </summary>
        /// <param name="model">型号</param>
        /// <returns>返回编号</returns>
        string GetControllerID(string model);

        /// <summary>
        /// 根据配置获取控制器清单
        /// </summary>
        /// <param name="plans"></param>
        /// <param name="IsAll"> </param>
        /// <returns></returns>
        ObservableCollection<Controller> GetControllerPlan(ObservableCollection<string> plans, Boolean IsAll);

        /// <summary>
        /// 获取配置文件的控制器ID
        /// </summary>
        /// <param name="plans"></param>
        /// <returns></returns>
        List<string> GetControllerIDFromPlan(string plans);

        /// <summary>
        /// 获取控制器图片
        /// </summary>
        /// <param name="id"> </param>
        /// <returns></returns>
        ControllerModel GetControllerImage(string id);

        /// <summary>
        /// 根据机型初始化(配置)控制器
        /// </summary>
        void Init();

        /// <summary>
        /// 初始化控制器
        /// </summary>
        void InitControllerGenerator();

        /// <summary>
        /// 根据区域、室内机类型， 室内机风量，几外飘板，获取控制器
        /// </summary>
        /// <param name="AreadID"></param>
        /// <param name="IDU"></param>
        /// <param name="IsDuct"></param>
        /// <param name="Flag"></param>
        /// <returns></returns>
        Controller GetStandardController(int AreadID, BaseIDUInfo IDU, Boolean IsDuct, string Flag);

        /// <summary>
        /// 根据区域，室外机容量，获取控制器
        /// </summary>
        /// <param name="AreadID"></param>
        /// <param name="m_GeneratorType"></param>
        /// <param name="str_Model"></param>
        /// <returns></returns>
        Controller GetStandardController(int AreadID, GeneratorType m_GeneratorType, string str_Model);

        /// <summary>
        /// 控制器自动替换功能再开放日本后废止
        /// </summary>
        /// <param name="AreadID"></param>
        /// <param name="IDU"></param>
        /// <returns></returns>
        Controller GetStandardController(int AreadID, BaseIDUInfo IDU);

        /// <summary>
        /// 根据区域，室内机类型，室内机风量，几外飘板，选取可选的控制器
        /// </summary>
        /// <param name="AreadID"></param>
        /// <param name="controllerGroup"></param>
        /// <param name="IsDuct"></param>
        /// <returns></returns>
        List<Controller> GetOptionalController(int AreadID, string controllerGroup, Boolean IsDuct);

        /// <summary>
        /// 根据区域，室外机容量， 几种控制器分组获取控制器
        /// </summary>
        /// <param name="AreadID"></param>
        /// <param name="GeneratorModle"></param>
        /// <returns></returns>
        List<Controller> GetOptionalController(int AreadID, string GeneratorModle);
        /// <summary>
        /// Returns a controller id for a model. GetControllerID takes the same input.
        /// </summary>
        string GetControllerIDByModel(string model);
    }
}
