/*
 * Lists the bill of materials for the report. Outdoor units, indoor units, modules, controllers
 * and central controllers are ProposalBasicInfo rows, alongside total pipe rows and per-key added
 * wiring length and refrigerant. All collections are created empty with the object, and each
 * dictionary holds one value per key.
 */
using System;
using System.Collections.Generic;

namespace VRFSelector.ViewModel.Model.ReportModel
{
    [Serializable]
    public class Proposal
    {
        /// <summary>
        /// 室外机
        /// </summary>
        public List<ProposalBasicInfo> dictODAC = new List<ProposalBasicInfo>();

        /// <summary>
        /// 室内机
        /// </summary>
        public List<ProposalBasicInfo> dictBranch = new List<ProposalBasicInfo>();

        /// <summary>
        /// 模块
        /// </summary>
        public List<ProposalBasicInfo> dictMode = new List<ProposalBasicInfo>();

        /// <summary>
        /// 控制器
        /// </summary>
        public List<ProposalBasicInfo> dictContral = new List<ProposalBasicInfo>();

        /// <summary>
        /// 集中控制器
        /// </summary>
        public List<ProposalBasicInfo> dictCentContral = new List<ProposalBasicInfo>();

        /// <summary>
        /// 总管材
        /// </summary>
        public List<TotalPipe> dictPipe = new List<TotalPipe>();

        /// <summary>
        /// 需增加配线
        /// </summary>
        public Dictionary<string, double> wringLength = new Dictionary<string, double>();

        /// <summary>
        /// 需增加制冷剂
        /// </summary>
        public Dictionary<string, double> defrigerant = new Dictionary<string, double>();
    }

    /// <summary>
    /// 配置单基础信息
    /// </summary>
    [Serializable]
    public class ProposalBasicInfo
    {
        /// <summary>
        /// Leaves Counts at 0 and every string null, unlike the two-argument constructor.
        /// </summary>
        public ProposalBasicInfo()
        {

        }
        /// <summary>
        /// Builds a row for one unit. Counts starts at 1, a null model or description becomes an
        /// empty string, and both price fields start as empty text.
        /// </summary>
        public ProposalBasicInfo(string model, string desribe)
        {
            Counts = 1;
            Model = model==null?"":model;
            Describe = desribe==null?"":desribe;
            Price = "";
            TotalPrice = "";
        }
        public int Counts { get; set; }
        public string Model { get; set; }
        public string Describe { get; set; }
        public string Price { get; set; }
        public string TotalPrice { get; set; }
    }
}
