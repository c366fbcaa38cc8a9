/*
 * Holds the whole report: the cover, the combined proposal, and one ACSystem per air-conditioning
 * system. Each ACSystem bundles its own proposal, conditions, unit model, piping and electrical
 * data. SPEC and ElectricCollocate carry the electrical rows, and AHUKITModelSystem carries the
 * airflow and pressure limits of each kit model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VRFSelector.ViewModel.Model.ReportModel
{
    #region 成套报告
    [Serializable]
    public class Report 
    {
        public CoverInfo Cover { get; set; }

        public Proposal AllProposal { get; set; }

        //记录多条空调系统
        public List<ACSystem> ACSystem { get; set; }
        /// <summary>
        /// Both image paths are built from Application.StartupPath each time a Report is created,
        /// so they point into the Resourse folder beside the running executable. Nothing here
        /// checks that the files exist.
        /// </summary>
        public string PicLogo = Application.StartupPath + "\\Resourse\\Image\\Brand\\CompanyLogo.jpg";//品牌Logo
        public string PicVALVAFEN = Application.StartupPath + "\\Resourse\\Image\\Brand\\SoftwareLogo_Big.png";//软件Logo     
    }

    /// <summary>
    /// Every reference here starts null, and Id starts as Guid.Empty, until the caller sets them.
    /// </summary>
    public class ACSystem
    {
        public Guid Id { get; set; }
        /// <summary>
        /// 系统名
        /// </summary>
        public string  System_Name { get; set; }
        /// <summary>
        /// 记录室内机室外机 配置表
        /// </summary>
        public Proposal Proposal_Self { get; set; }
        //系统
        public Condition Condition { get; set; }
        //系统模型
        public ModelSystem System { get; set; }
        //管道配管Model
        public Pipe Pipe { get; set; }

        //电器规格Model
        public SPEC Spec { get; set; }

        public string WringDiagramFilePath { get; set; }
    }

  
    #endregion

    

    #region 电气规格信息

    [Serializable]
    public class SPEC
    {
        //制冷剂的种类
        public string Refrigerant { get; set; }
       //制冷剂的充填量
        public string d_RefrigerantChargingAmount { get; set; }

        public List<ElectricCollocate> OdusElectric = new List<ElectricCollocate>();
        public List<ElectricCollocate> OdusUnits = new List<ElectricCollocate>();
        public List<ElectricCollocate> IdusUnits = new List<ElectricCollocate>();
        /// <summary>
        /// Totals keyed by string. Dictionary.Add throws on a repeated key, so adding to an
        /// existing key needs an indexer update instead.
        /// </summary>
        public Dictionary<string, double> WringUnits = new Dictionary<string, double>();
    }
    public class ElectricCollocate
    {
        public string ID { get; set; }
        //机械名称（设备名）
        public string ModelName { get; set; }
        //断路器容量
        public string Breaker { get; set; }
        //电线线芯个数
        public string Wiresectioncores { get; set; }
        //电源相数，电压
        public string Phase { get; set; }
    }   

    #endregion

    /// <summary>
    /// 室内机模型
    /// </summary>
    [Serializable]
    public class AHUKITModelSystem
    {
        ///机型
        public string Model { get; set; }
        //相对风量最小值
        public string Volume_Min { get; set; }
        //相对风量最大值
        public string Volume_Max { get; set; }
        /// <summary>
        /// Min and max are stored separately as text; nothing here checks that Min is not greater
        /// than Max.
        /// </summary>
        public string Wind_Min { get; set; }//风压MIN
        public string Wind_Max { get; set; }//风压MAX
        
    }
}
