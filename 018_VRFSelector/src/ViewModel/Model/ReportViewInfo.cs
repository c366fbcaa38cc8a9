using System;
using System.Collections.Generic;

namespace VRFSelector.ViewModel.Model
{
    [Serializable]
    public class ReportViewInfo
    {
        /// <summary>
        /// Word is the default export format for the preview.
        /// </summary>
        public ReportViewInfo()
        {
            this.PreWord = true;
            this.PreExcel = false;
        }


        public string ReprotPath { get; set; }

        public string ReprotName { get; set; }
        /// <summary>
        /// 选中所有
        /// </summary>
        public bool? CheckAll { get; set; }
        /// <summary>
        /// 打开Word文档
        /// </summary>
        public bool? Word { get; set; }
        /// <summary>
        /// 打开Excel文档
        /// </summary>
        public bool? Excel { get; set; }
        /// <summary>
        /// 打开Pdf文档
        /// </summary>
        public bool? Pdf { get; set; }
        /// <summary>
        /// 打开选型时选择的Word文档
        /// </summary>
        public bool? SWord { get; set; }
        /// <summary>
        /// 打开选型时选择的Excel文档
        /// </summary>
        public bool? SExcel { get; set; }
        /// <summary>
        /// 打开Cad总图
        /// </summary>
        public bool? CAD { get; set; }
        /// <summary>
        /// 打开Cad机组图
        /// </summary>
        public bool? CAD_Device { get; set; }
        /// <summary>
        /// 打开Piping图
        /// </summary>
        public bool? Piping { get; set; }

        /// <summary>
        /// 是否打开Wiring图
        /// </summary>
        public bool? Wring { get; set; }
        /// <summary>
        /// 是否打开Submittal
        /// </summary>
        public bool? Submittal { get; set; }

        public bool? PreWord { get; set; }

        public bool? PreExcel { get; set; }
        /// <summary>
        /// 根据选中的系统类型，记录对应的选择的系统GUID
        /// 使用，在ReportExcelViewControl点击RecommendWiringAccessory时使用，只记录选中的系统的配件
        /// </summary>
        public List<Guid> SelectSystem = new List<Guid>();

        /// <summary>
        /// 根据选中的机组的type，记录对应机组的GUID，在ReportExcelViewControl点击RecommendWiringAccessory时使用，只记录选中的系统的配件
        /// </summary>
        public List<Guid> SelectControlGroups = new List<Guid>();
    }
}
