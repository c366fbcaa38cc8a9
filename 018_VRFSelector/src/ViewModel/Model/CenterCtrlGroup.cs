/*
 * Holds one centralized-controller group for the controller grouping view: the chosen controller
 * model, the outdoor systems attached to it and the captions the view shows beside them. The
 * constructor fills every caption from LanguageHelper once, so the texts follow the language
 * active at construction, not later switches. The system and indoor-unit counts are plain settable
 * values; nothing here derives them from OutdoorSystem.
 */
using System;
using VRFModel.Common;
using System.Collections.ObjectModel;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Model
{
    [Serializable]
    public class CenterCtrlGroup : BaseModel
    {
        #region Constructor
        /// <summary>
        /// Each new group gets its own CentralizedCtrlModel, and with it a fresh Ctrl_Guid, plus an
        /// empty system collection, so OutdoorSystem is not null after construction unless a caller
        /// sets it so.
        /// </summary>
        public CenterCtrlGroup()
        {
            this.CentralizedCtrlModel = new CentralizedCtrlModel();
            OutdoorSystem = new ObservableCollection<OutdoorCenCtrl>();
            this.V_ConnectODU = LanguageHelper.GetControlLanguage("W16004"); //连接ODU
            this.SystemTip = LanguageHelper.GetControlLanguage("M40018"); // "SYSTEM"
            this.GatewayTip = LanguageHelper.GetControlLanguage("M40019"); // "Gateway"
            this.waterTip = LanguageHelper.GetControlLanguage("W16005");
            // The edit icon key starts as a fixed string; nothing in this class changes it
            // afterwards.
            this.GroupEditIco = "editProject";
        }
        #endregion
        #region Private Variable
        private string ctrl_GroupName;
        private string v_ConnectODU;
        private string _SystemTip;
        private string _GatewayTip;
        /// <summary>
        /// An auto-property outside UpdateProper, so assigning it goes straight to the backing
        /// store; it stays Guid.Empty until a caller sets it.
        /// </summary>
        public Guid m_GuidSelf { get; set; }

        #region BMS_M进行自动控制器分组的时候，弹出的统计信息
        private int systemCount;
        private int iduCount;
        #endregion

        private CentralizedCtrlModel centralizedCtrlModel;
        private ObservableCollection<OutdoorCenCtrl> outdoorSystem;

        private string waterTip;
        private string groupEditIco;
        #endregion

        #region Property
        /// <summary>
        /// 控制器组名称
        /// </summary>
        public string Ctrl_GroupName
        {
            get { return ctrl_GroupName; }
            set { UpdateProper(ref ctrl_GroupName, value); }
        }

        /// <summary>
        /// 连接ODU
        /// </summary>
        public string V_ConnectODU
        {
            get { return v_ConnectODU; }
            set { UpdateProper(ref v_ConnectODU, value); }
        }

        /// <summary>
        /// 系统
        /// </summary>
        public string SystemTip
        {
            get { return _SystemTip; }
            set { UpdateProper(ref _SystemTip, value); }
        }
        /// <summary>
        /// 网关
        /// </summary>
        public string GatewayTip
        {
            get { return _GatewayTip; }
            set { UpdateProper(ref _GatewayTip, value); }
        }

        public string GroupEditIco
        {
            get { return groupEditIco; }
            set { UpdateProper(ref groupEditIco, value); }
        }

        /// <summary>
        /// 中控器
        /// </summary>
        public CentralizedCtrlModel CentralizedCtrlModel
        {
            get { return centralizedCtrlModel; }
            set { UpdateProper(ref centralizedCtrlModel, value); }
        }

        /// <summary>
        /// 所连接的模块
        /// </summary>
        public ObservableCollection<OutdoorCenCtrl> OutdoorSystem
        {
            get { return outdoorSystem; }
            set { UpdateProper(ref outdoorSystem, value); }
        }

        /// <summary>
        /// SystemCount and IduCount are filled by whoever performs the grouping; this class neither
        /// computes them nor checks them against the controller's MaxSystem or MaxIdu.
        /// </summary>
        public int SystemCount
        {
            get { return systemCount; }
            set { UpdateProper(ref systemCount, value); }
        }

        public int IduCount
        {
            get { return iduCount; }
            set { UpdateProper(ref iduCount, value); }
        }

        /// <summary>
        /// 总水量
        /// </summary>
        public string WaterTip
        {
            get { return waterTip; }
            set { UpdateProper(ref waterTip, value); }
        }
        #endregion
    }
}
