/*
 * Report data holders for the engineering export. OdrDetail carries one outdoor unit's selection
 * results, mostly as preformatted strings, plus lists of its basic units, electrical rows and ETAS
 * rows. Pipes and WaterPipes are priced pipe rows whose total is derived from length and unit
 * price. ProjectProposal groups the proposal's items by category into lists that start empty.
 * Apart from that pipe total, none of these types computes anything: callers fill them and read
 * them back.
 */
using VALVAFENServer;
using GMVWCFService;
using VRFCommon;
using VRFDataBase;
using VRFModel;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.ViewModel.Logic;
using VRFSelector.ViewModel.Model.ReportModel.V1_0;
using System;
using System.Collections.Generic;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// Almost every figure here is a string, so values are already formatted when they are stored
    /// and this class does no unit conversion or rounding.
    /// </summary>
    public class OdrDetail
    {
        /// <summary>
        /// Sixteen result strings start as empty strings, so readers get "" rather than null for
        /// them. m_Model, m_SeriseName, m_PowerSupply, m_PressureRange, m_MaxIDUCount, the three
        /// refrigerant strings, m_ConnectionRatio, m_Noise and both simultaneous-use factors stay
        /// null until set, as do the three lists and m_condition.
        /// </summary>
        public OdrDetail()
        {
            m_ActlH = "";
            m_ActlPIC = "";
            m_ActlPIH = "";
            m_ActlTc = "";
            EER = "";
            COP = "";
            m_BasicUnit = "";
            m_RtH = "";
            m_RtPIC = "";
            m_RtPIH = "";
            m_RtTC = "";
            m_TotalIdrCapa = "";
            m_TotalIdrReqH = "";
            m_TotalIdrReqSC = "";
            m_TotalIdrReqTC = "";
            m_TotalOdrCapa = "";
        }
        /// <summary>
        /// 室外机型号
        /// </summary>
        public string m_Model
        {
            get;
            set;
        }
        /// <summary>
        /// 机型
        /// </summary>
        public string m_BasicUnit
        {
            get;
            set;
        }
        /// <summary>
        /// The constructor does not create this list, so a caller must assign one before adding to
        /// it.
        /// </summary>
        public List<VRFModel.OutdoorUnit.BasicUnit> m_BasicUnitList
        {
            get;
            set;
        }
        /// <summary>
        /// 产品系列
        /// </summary>
        public string m_SeriseName
        {
            get;
            set;
        }
        /// <summary>
        /// 电源
        /// </summary>
        public string m_PowerSupply
        {
            get;
            set;
        }
        /// <summary>
        /// 室外机范围
        /// </summary>
        public string m_PressureRange
        {
            get;
            set;
        }
        /// <summary>
        /// 接室内机最大数量
        /// </summary>
        public string m_MaxIDUCount
        {
            get;
            set;
        }
        /// <summary>
        /// 室外机冷媒
        /// </summary>
        public string m_Refrigerant
        {
            get;
            set;
        }
        /// <summary>
        /// 外载冷媒
        /// </summary>
        public string m_ExRefrigerant
        {
            get;
            set;
        }
        /// <summary>
        /// 总的冷媒充注量
        /// </summary>
        public string m_TotalRefrigerant
        {
            get;
            set;
        }
        /// <summary>
        /// 室内机制冷量(冷暖模式下也使用m_TotalIdrReqTC)
        /// </summary>
        public string m_TotalIdrReqTC
        {
            get;
            set;
        }
        /// <summary>
        /// 室内机显热量
        /// </summary>
        public string m_TotalIdrReqSC
        {
            get;
            set;
        }
        /// <summary>
        /// 暖气需求量(暖气需求量)
        /// </summary>
        public string m_TotalIdrReqH
        {
            get;
            set;
        }
        /// <summary>
        /// 制冷量
        /// </summary>
        public string m_RtTC
        {
            get;
            set;
        }
        /// <summary>
        /// 暖气量
        /// </summary>
        public string m_RtH
        {
            get;
            set;
        }
        /// <summary>
        /// 制冷设备消费电力
        /// </summary>
        public string m_RtPIC
        {
            get;
            set;
        }
        /// <summary>
        /// 暖气设备消费电力
        /// </summary>
        public string m_RtPIH
        {
            get;
            set;
        }
        /// <summary>
        /// 室内机总制冷能力
        /// </summary>
        public string m_TotalIdrCapa
        {
            get;
            set;
        }
        /// <summary>
        /// 室外机总制冷能力
        /// </summary>
        public string m_TotalOdrCapa
        {
            get;
            set;
        }
        /// <summary>
        /// 连接率
        /// </summary>
        public string m_ConnectionRatio
        {
            get;
            set;
        }
        /// <summary>
        /// 制冷结果
        /// </summary>
        public string m_ActlTc
        {
            get;
            set;
        }
        /// <summary>
        /// 制暖(热)结果
        /// </summary>
        public string m_ActlH
        {
            get;
            set;
        }
        /// <summary>
        /// 制冷机组耗电量
        /// </summary>
        public string m_ActlPIC
        {
            get;
            set;
        }
        /// <summary>
        /// 制暖机组耗电量
        /// </summary>
        public string m_ActlPIH
        {
            get;
            set;
        }
        /// <summary>
        /// EER
        /// </summary>
        public string EER
        {
            get;
            set;
        }
        /// <summary>
        /// COP
        /// </summary>
        public string COP
        {
            get;
            set;
        }
        /// <summary>
        /// 选型结果绘制操作的 Condition对象
        /// </summary>
        public Condition m_condition
        {
            get;
            set;
        }
        /// <summary>
        /// ODU搭配电源集合
        /// </summary>
        public List<OdrElectricCollocate> m_ElectricCollocates
        {
            get;
            set;
        }
        /// <summary>
        /// Like m_ElectricCollocates and m_BasicUnitList, this list is null until a caller assigns
        /// it.
        /// </summary>
        public List<VRFModel.Report.OdrETAS> m_ETAS
        {
            get;
            set;
        }
        /// <summary>
        /// 是否使用了水冷模块
        /// </summary>
        public bool m_IsWater
        {
            // Defaults to false; nothing in this class sets it.
            get;
            set;
        }
        /// <summary>
        /// 噪音叠加之前的室外机噪音
        /// </summary>
        public string m_Noise
        {
            get;
            set;
        }
        /// <summary>
        /// The cooling (_C) and heating (_H) values are kept as separate text properties, and the
        /// constructor leaves both null.
        /// </summary>
        public string m_MaxIDUUseAtTheSameTimeFactor_C
        {
            get;
            set;
        }
        public string m_MaxIDUUseAtTheSameTimeFactor_H
        {
            get;
            set;
        }
    }
    /// <summary>
    /// 室外机搭配开关用量
    /// </summary>
    public class OdrElectricCollocate
    {
        public Guid id = new Guid();

        /// <summary>
        /// 型号
        /// </summary>
        public string m_Model
        {
            get;
            set;
        }
        public string m_ModelStand
        {
            get;
            set;
        }
        /// <summary>
        /// 尺寸
        /// </summary>
        public string m_Size
        {
            get;
            set;
        }
        /// <summary>
        /// 重量
        /// </summary>
        public string m_NetWeight
        {
            get;
            set;
        }
        /// <summary>
        /// 室外机电器保护（断路器）
        /// </summary>
        public string m_Breaker
        {
            get;
            set;
        }
        /// <summary>
        /// 现场电线断面积
        /// </summary>
        public string m_Wiresectioncores
        {
            get;
            set;
        }
        /// <summary>
        /// 额定电流
        /// </summary>
        public string m_FLA
        {
            get;
            set;
        }
        /// <summary>
        /// 最大过流保护值
        /// </summary>
        public string m_MOP
        {
            get;
            set;
        }
        /// <summary>
        /// 额定电量值
        /// </summary>
        public string m_MCA
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Pipe类，用于导出利用风险控制系数表生成的Excel表
    /// </summary>
    [Serializable]
    public class Pipes
    {
        /// <summary>
        /// m_Type only wraps this field, so every new Pipes row reports ProposalType.Pipe until
        /// m_Type is reassigned.
        /// </summary>
        private ProposalType _Type = ProposalType.Pipe;  //添加字典表的时候带着，再解析的时候也能根据Type类型判断。

        public string m_PipeOrder
        {
            get;
            set;
        }
        /// <summary>
        /// 配管系统图中配管属性
        /// </summary>
        public string m_PipediaCol_Imperial
        {
            get;
            set;
        }
        /// <summary>
        /// 配管系统图中配管属性
        /// </summary>
        public string m_PipediaCol
        {
            // The metric and imperial diameter texts sit side by side, so a report can print
            // either one without converting here.
            get;
            set;
        }

        /// <summary>
        /// Backing store for m_Length; the setter below is the only place where m_TotalPrice is
        /// derived from it.
        /// </summary>
        private double _Length;
        /// <summary>
        /// 配管长度
        /// </summary>
        public double m_Length
        {
            get
            {
                return _Length;
            }
            set
            {
                _Length = value;
                // The total uses whatever m_Price holds when the length is set, so m_Price must be
                // assigned first. With m_Price 12.5 and a length of 4 the total is 50. Setting the
                // length while m_Price is still 0 leaves the total at 0, and changing m_Price
                // afterwards does not recompute it.
                m_TotalPrice = _Length * m_Price;
            }
        }
        /// <summary>
        /// 液管长度
        /// </summary>
        public double m_Length_Liquid
        {
            // The liquid, gas and high-pressure gas lengths are separate figures and do not feed
            // m_Length or m_TotalPrice.
            get;
            set;
        }
        /// <summary>
        /// 气管长度
        /// </summary>
        public double m_Length_Gas
        {
            get;
            set;
        }
        /// <summary>
        /// 高压气管长度
        /// </summary>
        public double m_Length_GasH
        {
            get;
            set;
        }
        /// <summary>
        /// 弯头个数
        /// </summary>
        public string m_Elbows
        {
            get;
            set;
        }
        /// <summary>
        /// 配管最小厚度
        /// </summary>
        public string m_Thickness
        {
            get;
            set;
        }
        /// <summary>
        /// 配管类型(注意：贵金属表里的gas管其实是铜管，管的样式都是U95.。所以这里的液管和气管和之前softbook网页上不用。)
        /// </summary>
        public string m_PipingType
        {
            get;
            set;
        }
        /// <summary>
        /// 配管
        /// </summary>
        public ProposalType m_Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
        /// <summary>
        /// 每米价格
        /// </summary>
        public double m_Price
        {
            // Only the m_Length setter reads this value; assigning it alone does not touch
            // m_TotalPrice.
            get;
            set;
        }
        /// <summary>
        /// 总价格
        /// </summary>
        public double m_TotalPrice
        {
            // Normally written by the m_Length setter, but the setter here is public, so a direct
            // assignment replaces the derived value until m_Length is set again.
            get;
            set;
        }
        /// <summary>
        /// 设备的类型(ODAC,配管)
        /// </summary>
        public DevicePriceType m_deviceType
        {
            // Stays at the enum's default value until assigned, unlike m_Type, which starts as
            // ProposalType.Pipe.
            get;
            set;
        }
    }

    /// <summary>
    /// Pipe类，用于导出利用风险控制系数表生成的Excel表
    /// </summary>
    [Serializable]
    public class WaterPipes
    {
        /// <summary>
        /// WaterPipes uses the same pricing rule as Pipes with fewer fields. Its type also defaults
        /// to ProposalType.Pipe, so m_Type alone does not tell a water row from a refrigerant pipe
        /// row.
        /// </summary>
        private ProposalType _Type = ProposalType.Pipe;  //添加字典表的时候带着，再解析的时候也能根据Type类型判断。
        private double _Length;
        /// <summary>
        /// 配管长度
        /// </summary>
        public double m_Length
        {
            get
            {
                return _Length;
            }
            set
            {
                _Length = value;
                // Same order rule as Pipes: m_Price must be set before m_Length for the total to
                // include it.
                m_TotalPrice = _Length * m_Price;
            }
        }
        /// <summary>
        /// 配管类型(注意：贵金属表里的gas管其实是铜管，管的样式都是U95.。所以这里的液管和气管和之前softbook网页上不用。)
        /// </summary>
        public string m_PipingType
        {
            get;
            set;
        }
        public DevicePriceType m_deviceType
        {
            get;
            set;
        }
        /// <summary>
        /// 配管
        /// </summary>
        public ProposalType m_Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
        /// <summary>
        /// 每米价格
        /// </summary>
        public double m_Price
        {
            get;
            set;
        }
        /// <summary>
        /// 总价格
        /// </summary>
        public double m_TotalPrice
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Keeps one list per item category. Every backing field starts as an empty list, so callers
    /// can add to it directly, but each setter accepts any replacement, including null.
    /// </summary>
    public class ProjectProposal
    {
        private List<ProposalBasicInfo> _DictODAC = new List<ProposalBasicInfo>();
        /// <summary>
        /// 室外机
        /// </summary>
        public List<ProposalBasicInfo> m_DictODAC
        {
            get
            {
                return _DictODAC;
            }
            set
            {
                _DictODAC = value;
            }
        }
        private List<ProposalBasicInfo> _DictBranch = new List<ProposalBasicInfo>();
        /// <summary>
        /// 分歧管
        /// </summary>
        public List<ProposalBasicInfo> m_DictBranch
        {
            get
            {
                return _DictBranch;
            }
            set
            {
                _DictBranch = value;
            }
        }
        private List<ProposalBasicInfo> _Dict_RE_Pipe = new List<ProposalBasicInfo>();
        /// <summary>
        /// 管接头
        /// </summary>
        public List<ProposalBasicInfo> m_Dict_RE_Pipe
        {
            get
            {
                return _Dict_RE_Pipe;
            }
            set
            {
                _Dict_RE_Pipe = value;
            }
        }
        private List<ProposalBasicInfo> _Controller = new List<ProposalBasicInfo>();
        /// <summary>
        /// 控制器
        /// </summary>
        public List<ProposalBasicInfo> m_Controller
        {
            get
            {
                return _Controller;
            }
            set
            {
                _Controller = value;
            }
        }
        private List<ProposalBasicInfo> _SafetyAlarms = new List<ProposalBasicInfo>();
        /// <summary>
        /// 安全报警器
        /// </summary>
        public List<ProposalBasicInfo> m_SafetyAlarms
        {
            get
            {
                return _SafetyAlarms;
            }
            set
            {
                _SafetyAlarms = value;
            }
        }
        private List<ProposalBasicInfo> _BlockValve = new List<ProposalBasicInfo>();
        /// <summary>
        /// 球阀
        /// </summary>
        public List<ProposalBasicInfo> m_BlockValve
        {
            get
            {
                return _BlockValve;
            }
            set
            {
                _BlockValve = value;
            }
        }
        private List<ProposalBasicInfo> _Mode = new List<ProposalBasicInfo>();
        /// <summary>
        /// 冷媒回路切换单元
        /// </summary>
        public List<ProposalBasicInfo> m_Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
            }
        }
        private List<ProposalBasicInfo> _EXV = new List<ProposalBasicInfo>();
        /// <summary>
        /// EXV
        /// </summary>
        public List<ProposalBasicInfo> m_EXV
        {
            get
            {
                return _EXV;
            }
            set
            {
                _EXV = value;
            }
        }
        /// <summary>
        /// Unlike the ProposalBasicInfo lists above, pipe rows use the Pipes type, so each one
        /// carries its own length, unit price and derived total.
        /// </summary>
        private List<Pipes> _DictPipe = new List<Pipes>();
        /// <summary>
        /// 配管信息
        /// </summary>
        public List<Pipes> m_DictPipe
        {
            get
            {
                return _DictPipe;
            }
            set
            {
                _DictPipe = value;
            }
        }
        private List<Accessories> _Accessories = new List<Accessories>();
        /// <summary>
        /// 配附件信息
        /// </summary>
        public List<Accessories> m_Accessories
        {
            get
            {
                return _Accessories;
            }
            set
            {
                _Accessories = value;
            }
        }
        /// <summary>
        /// Water piping is a single WaterPipes object, not a list. The default instance has length,
        /// price and total all at 0, so reading it never meets null unless a caller assigns null.
        /// </summary>
        private WaterPipes _DictPipeWater = new WaterPipes();
        /// <summary>
        /// 浸水管路
        /// </summary>
        public WaterPipes m_DictPipeWater
        {
            get
            {
                return _DictPipeWater;
            }
            set
            {
                _DictPipeWater = value;
            }
        }
    }
}
