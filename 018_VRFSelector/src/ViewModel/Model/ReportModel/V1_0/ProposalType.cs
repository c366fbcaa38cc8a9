using System.ComponentModel;
using System.Linq;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// 方案评估报告类型,select from dictionary list
    /// </summary>
    public enum ProposalType
    {
        /// <summary>
        /// 室外机
        /// </summary>
        [Description("RTP0001")]
        ODU,

        /// <summary>
        /// 室内机
        /// </summary>
        [Description("RTP0002")]
        IDU,

        /// <summary>
        /// 风管机末端
        /// </summary>
        [Description("RTP0003")]
        AHUKIT,

        /// <summary>
        /// 新风机
        /// </summary>
        [Description("RTP0004")]
        ERV,


        /// <summary>
        /// 新风处理机
        /// </summary>
        [Description("RTP0005")]
        FAP,

        /// <summary>
        /// 混合空气处理机
        /// </summary>
        [Description("RTP0006")]
        MEU,

        /// <summary>
        /// 水箱机
        /// </summary>
        [Description("RTP0007")]
        HSM,

        /// <summary>
        /// 热水机
        /// </summary>
        [Description("RTP0008")]
        HB,

        /// <summary>
        /// 控制器
        /// </summary>
        [Description("RTP0009")]
        Controller,

        /// <summary>
        /// 分支管
        /// </summary>
        [Description("RTP0010")]
        Branch,

        /// <summary>
        /// 冷媒追加配管当量长度
        /// </summary>
        [Description("RTP0011")]
        RE_Pipe,

        /// <summary>
        /// 冷媒追加制冷剂量
        /// </summary>
        [Description("RTP0012")]
        RE_Info,

        /// <summary>
        /// 配管
        /// </summary>
        [Description("RTP0013")]
        Pipe,

        /// <summary>
        /// 动力线线径
        /// </summary>
        [Description("RTP0014")]
        PowerCord,  

        /// <summary>
        /// 通讯线线径
        /// </summary>
        [Description("RTP0015")]
        CommunicationWire,

        
        /// <summary>
        /// 运行参数（冷媒追加）
        /// </summary>
        [Description("RTP0016")]
        AdditionalRefrigerant,

        
        /// <summary>
        /// 热水机冷凝水过冷度
        /// </summary>
        [Description("RTP0017")]
        EXV,

        /// <summary>
        /// 热水机导风门
        /// </summary>
        [Description("RTP0018")]
        SSV,

        /// <summary>
        /// 温度
        /// </summary>
        [Description("RTP0019")]
        SA,

        /// <summary>
        /// 方案评估报告单位
        /// </summary>
        S,


    }
}
