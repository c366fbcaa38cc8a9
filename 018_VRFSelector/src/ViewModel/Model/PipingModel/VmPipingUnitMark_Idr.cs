/*
 * Builds the text of an indoor unit's mark on the piping drawing: the customer model name plus
 * cooling, heating and sensible capacity lines. InitIDU fills these strings from the device's
 * indoor model and design context. It reruns whenever one of three sources reports a relevant
 * change: the device when its indoor model is replaced, the indoor model on info or capacity
 * changes, and the design context on load changes. HookIDU moves the last two subscriptions to
 * whichever objects are current on each run, so a replaced model or context stops triggering
 * refreshes. The m_IsShow flags and image names are plain bound values.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelectionLogic.IndoorDesignContext;
using VRFCommon.Units;

namespace VRFSelector.ViewModel.Model.PipingModel
{
    [Serializable()]
    public class VmPipingUnitMark_Idr : BaseViewModel
    {
        System.Windows.Threading.Dispatcher CurrDispatcher;
        /// <summary>
        /// Starts Visible and the constructor collapses it for the FreshAir_D type. The setter does
        /// not call UpdateProperty, so it raises no change notification.
        /// </summary>
        Visibility isVisible = Visibility.Visible;
        public Visibility IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }
        public VmPipingUnitMark_Idr(BaseConnDev Dev)
        {
            CurrDispatcher = Dispatcher.FromThread(Thread.CurrentThread);
            m_Dev = Dev;

            // Image names are fixed strings set once here and not changed elsewhere in this class.
            m_strCoolingImgName = "Cooling";
            m_strHeatingImgName = "Heating";
            m_strSensiblingImgName = "Sensibling";
            m_strFreshAirImgName = "FreshAir";
            m_strStaticPressureImgName = "StaticPressure";

            // Dev must be a P_IDU whose m_IDU is set, because the cast result and m_IDU are
            // dereferenced without checks.
            P_IDU IDU = Dev as P_IDU;
            // Visibility is decided only here; InitIDU does not revisit it when the indoor model
            // changes later.
            if (IDU.m_IDU.m_IDUInfo != null && IDU.m_IDU.m_IDUInfo.m_IDUType == IDUType.FreshAir_D)
            {
                IsVisible = Visibility.Collapsed;
            }

            // Whole replacement of the indoor model is observed here; the indoor model and its
            // design context are observed through HookIDU, called from InitIDU.
            IDU.PropertyChanged += IDU_PropertyChanged;

            // Runs once at construction so the mark has text before any change event arrives, and
            // makes the first HookIDU subscriptions.
            InitIDU(IDU);
        }

        /// <summary>
        /// Handles only device-level replacement of the indoor model. InitIDU re-reads through
        /// m_Dev rather than the sender and rehooks the new model and context.
        /// </summary>
        private void IDU_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            P_IDU IDU = m_Dev as P_IDU;
            switch (e.PropertyName)
            {
                case "m_IDU":
                    #region IDU变化
                    InitIDU(IDU);
                    #endregion
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// Any listed property name of the indoor model triggers a full rebuild of the mark text;
        /// every other name is ignored.
        /// </summary>
        private void m_IDU_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            P_IDU IDU = m_Dev as P_IDU;
            switch (e.PropertyName)
            {
                case "m_IDUInfo":
                case "m_IDUDgnContext":
                case "m_douCapa_C":
                case "m_douCapa_H":
                case "m_douActual_C":
                case "m_douActual_H":
                case "m_douActual_S":
                    #region IDUInfo变化

                    InitIDU(IDU);
                    #endregion
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only cooling and heating load changes in the design context trigger a rebuild.
        /// </summary>
        private void m_IDUDgnContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            P_IDU IDU = m_Dev as P_IDU;
            switch (e.PropertyName)
            {
                case "m_douCoolingLoad":
                case "m_douHeatingLoad":
                    #region IDUDgnContext变化
                    InitIDU(IDU);
                    #endregion
                    break;
                default:
                    break;
            }
        }



        #region 属性

        /// <summary>
        /// Handlers read the device from this property rather than from the event sender.
        /// </summary>
        private BaseConnDev _Dev;
        protected BaseConnDev m_Dev
        {
            get { return _Dev; }
            set
            {
                UpdateProperty(ref _Dev, value);
            }
        }

        private string _UnitModelCustomer;

        /// <summary>
        /// 设备属性 显示的客户的型号
        /// </summary>
        public string m_UnitModelCustomer
        {
            get { return _UnitModelCustomer; }
            set
            {
                UpdateProperty(ref _UnitModelCustomer, value);
            }
        }
        private string _strCoolingImgName;

        public string m_strCoolingImgName
        {
            get { return _strCoolingImgName; }
            set
            {
                UpdateProperty(ref _strCoolingImgName, value);
            }
        }
        private string _strHeatingImgName;

        public string m_strHeatingImgName
        {
            get { return _strHeatingImgName; }
            set
            {
                UpdateProperty(ref _strHeatingImgName, value);
            }
        }
        private string _strSensiblingImgName;

        public string m_strSensiblingImgName
        {
            get { return _strSensiblingImgName; }
            set
            {
                UpdateProperty(ref _strSensiblingImgName, value);
            }
        }
        private string _strFreshAirImgName;

        public string m_strFreshAirImgName
        {
            get { return _strFreshAirImgName; }
            set
            {
                UpdateProperty(ref _strFreshAirImgName, value);
            }
        }
        private string _strStaticPressureImgName;

        public string m_strStaticPressureImgName
        {
            get { return _strStaticPressureImgName; }
            set
            {
                UpdateProperty(ref _strStaticPressureImgName, value);
            }
        }


        /// <summary>
        /// Display strings built by InitIDU in the form rated / actual (load) followed by the
        /// capacity symbol, or without the load part for some types.
        /// </summary>
        private string _strCooling;
        public string m_strCooling
        {
            get { return _strCooling; }
            set
            {
                UpdateProperty(ref _strCooling, value);
            }
        }
        private string _strHeating;
        public string m_strHeating
        {
            get { return _strHeating; }
            set
            {
                UpdateProperty(ref _strHeating, value);
            }
        }
        private string _strSensibling;
        public string m_strSensibling
        {
            get { return _strSensibling; }
            set
            {
                UpdateProperty(ref _strSensibling, value);
            }
        }
        private string _strFreshAirLoad;
        public string m_strFreshAirLoad
        {
            get { return _strFreshAirLoad; }
            set
            {
                UpdateProperty(ref _strFreshAirLoad, value);
            }
        }
        private string _strStaticPressure;
        public string m_strStaticPressure
        {
            get { return _strStaticPressure; }
            set
            {
                UpdateProperty(ref _strStaticPressure, value);
            }
        }





        /// <summary>
        /// The m_IsShow flags below default to false, and this class never sets them; it only
        /// stores them and announces changes for binding.
        /// </summary>
        private bool _IsShowUnitModel;
        /// <summary>
        /// 界面属性 显示型号 
        /// </summary>
        public bool m_IsShowUnitModel
        {
            get { return _IsShowUnitModel; }
            set
            {
                UpdateProperty(ref _IsShowUnitModel, value);
            }
        }

        private bool _IsShowCooling;
        /// <summary>
        /// 界面属性 显示冷量
        /// </summary>
        public bool m_IsShowCooling
        {
            get { return _IsShowCooling; }
            set
            {
                UpdateProperty(ref _IsShowCooling, value);
            }
        }

        private bool _IsShowHeating;
        /// <summary>
        /// 界面属性 显示热量
        /// </summary>
        public bool m_IsShowHeating
        {
            get { return _IsShowHeating; }
            set
            {
                UpdateProperty(ref _IsShowHeating, value);
            }
        }

        private bool _IsShowSensibling;
        /// <summary>
        /// 界面属性 显示显热量
        /// </summary>
        public bool m_IsShowSensibling
        {
            get { return _IsShowSensibling; }
            set
            {
                UpdateProperty(ref _IsShowSensibling, value);
            }
        }
        private bool _IsShowFreshAirLoad;
        /// <summary>
        /// 界面属性 显示新风热量
        /// </summary>
        public bool m_IsShowFreshAirLoad
        {
            get { return _IsShowFreshAirLoad; }
            set
            {
                UpdateProperty(ref _IsShowFreshAirLoad, value);
            }
        }
        private bool _IsShowStaticPressure;
        /// <summary>
        /// 界面属性 显示机外余压
        /// </summary>
        public bool m_IsShowStaticPressure
        {
            get { return _IsShowStaticPressure; }
            set
            {
                UpdateProperty(ref _IsShowStaticPressure, value);
            }
        }

        #endregion

        /// <summary>
        /// Objects HookIDU is currently subscribed to, kept so each handler can be removed from
        /// exactly the object it was added to.
        /// </summary>
        private INotifyPropertyChanged m_HookedIDU;
        private INotifyPropertyChanged m_HookedDgnCtx;

        /// <summary>
        /// Resubscribes only when the indoor model or its design context is a different instance
        /// from the one hooked before, so repeated InitIDU runs never attach a second handler to
        /// the same object. PropertyChangedEventManager holds listeners weakly, and the empty
        /// property name subscribes to changes of every property. When m_IDU is null, both hooks
        /// are dropped.
        /// </summary>
        private void HookIDU(P_IDU IDU)
        {
            INotifyPropertyChanged idu = IDU.m_IDU;
            if (!ReferenceEquals(idu, m_HookedIDU))
            {
                if (m_HookedIDU != null) PropertyChangedEventManager.RemoveHandler(m_HookedIDU, m_IDU_PropertyChanged, string.Empty);
                m_HookedIDU = idu;
                if (idu != null) PropertyChangedEventManager.AddHandler(idu, m_IDU_PropertyChanged, string.Empty);
            }
            INotifyPropertyChanged ctx = IDU.m_IDU == null ? null : IDU.m_IDU.m_IDUDgnContext;
            if (!ReferenceEquals(ctx, m_HookedDgnCtx))
            {
                if (m_HookedDgnCtx != null) PropertyChangedEventManager.RemoveHandler(m_HookedDgnCtx, m_IDUDgnContext_PropertyChanged, string.Empty);
                m_HookedDgnCtx = ctx;
                if (ctx != null) PropertyChangedEventManager.AddHandler(ctx, m_IDUDgnContext_PropertyChanged, string.Empty);
            }
        }

        /// <summary>
        /// 设置图框内的数据
        /// </summary>
        /// <param name="IDU"></param>
        private void InitIDU(P_IDU IDU)
        {
            // Hooking runs first, so the subscriptions are current even when m_IDUInfo is null and
            // the strings keep their previous values.
            HookIDU(IDU);
            if (IDU.m_IDU.m_IDUInfo != null)
            {
                BaseIDUInfo InBaseInfo = IDU.m_IDU.m_IDUInfo;

                // Duct units show the component model name and all other types show the unit model
                // name.
                if (InBaseInfo.m_IDUType == IDUType.Duct)
                {
                    m_UnitModelCustomer = InBaseInfo.m_strComponentModelCustomer;
                }
                else
                {
                    m_UnitModelCustomer = InBaseInfo.m_strModelCustomer;
                }

                // Types not listed, FreshAir_D among them, leave the capacity strings as they
                // were.
                switch (InBaseInfo.m_IDUType)
                {
                    case IDUType.NormalIDU:
                    case IDUType.Duct:
                    case IDUType.Umatch:
                    case IDUType.Umatch_FC:
                        #region 标准
                        {
                            // The design context must be a NormalIDUDgnContext here; otherwise the
                            // as-cast gives null and the load reads below throw.
                            var DgnCtx = IDU.m_IDU.m_IDUDgnContext as NormalIDUDgnContext;
                            //设置制冷
                            {
                                // Example: rated 5.6, actual 5.2 and load 4.8 give ' 5.60 / 5.20
                                // (4.80)  ' followed by the capacity symbol; F2 rounds each value
                                // to two decimals.
                                m_strCooling = string.Format(" {0:F2} / {1:F2}  ({2:F2})  {3}", InBaseInfo.m_douCapa_C.UIValue_Capa, InBaseInfo.m_douActual_C.UIValue_Capa, DgnCtx.m_douCoolingLoad.UIValue_Capa, UnitsSymbol.CapacitySymbol);
                            }
                            //设置制热
                            {
                                m_strHeating = string.Format(" {0:F2} / {1:F2}  ({2:F2})  {3}", InBaseInfo.m_douCapa_H.UIValue_Capa, InBaseInfo.m_douActual_H.UIValue_Capa, DgnCtx.m_douHeatingLoad.UIValue_Capa, UnitsSymbol.CapacitySymbol);
                            }
                            //设置显热
                            {
                                // No rated sensible value is shown, so '--' takes its place before
                                // the actual sensible value and the sensible load.
                                m_strSensibling = string.Format("  -- / {0:F2}  ({1:F2})  {2}", InBaseInfo.m_douActual_S.UIValue_Capa, DgnCtx.m_douSensibleLoad.UIValue_Capa, UnitsSymbol.CapacitySymbol);
                            }
                        }
                        #endregion
                        break;
                    // These two types show rated and actual values only, with no design-context
                    // load, so the context is not read.
                    case IDUType.AHUKIT:
                    case IDUType.FreshAir_X:
                        #region 高静压风管型:四面出风天井型
                        {
                            //设置制冷
                            {
                                m_strCooling = string.Format(" {0:F2} / {1:F2}   {2}", InBaseInfo.m_douCapa_C.UIValue_Capa, InBaseInfo.m_douActual_C.UIValue_Capa, UnitsSymbol.CapacitySymbol);
                            }
                            //设置制热
                            {
                                m_strHeating = string.Format(" {0:F2} / {1:F2}   {2}", InBaseInfo.m_douCapa_H.UIValue_Capa, InBaseInfo.m_douActual_H.UIValue_Capa, UnitsSymbol.CapacitySymbol);
                            }
                            //设置显热
                            {
                                m_strSensibling = string.Format("  -- / {0:F2}   {1}", InBaseInfo.m_douActual_S.UIValue_Capa, UnitsSymbol.CapacitySymbol);
                            }
                        }
                        #endregion
                        break;
                    // Same layout, and the same NormalIDUDgnContext requirement, as the standard
                    // group.
                    case IDUType.AHU:
                    case IDUType.XRZ:
                    case IDUType.Umatch_Duct:
                        #region 四面出风小风量机型:两面出风方形机:管机用可选件
                        {
                            var DgnCtx = IDU.m_IDU.m_IDUDgnContext as NormalIDUDgnContext;
                            //设置制冷
                            {
                                m_strCooling = string.Format(" {0:F2} / {1:F2}  ({2:F2})  {3}", InBaseInfo.m_douCapa_C.UIValue_Capa, InBaseInfo.m_douActual_C.UIValue_Capa, DgnCtx.m_douCoolingLoad.UIValue_Capa, UnitsSymbol.CapacitySymbol);
                            }
                            //设置制热
                            {
                                m_strHeating = string.Format(" {0:F2} / {1:F2}  ({2:F2})  {3}", InBaseInfo.m_douCapa_H.UIValue_Capa, InBaseInfo.m_douActual_H.UIValue_Capa, DgnCtx.m_douHeatingLoad.UIValue_Capa, UnitsSymbol.CapacitySymbol);
                            }
                            //设置显热
                            {
                                m_strSensibling = string.Format("  -- / {0:F2}  ({1:F2})  {2}", InBaseInfo.m_douActual_S.UIValue_Capa, DgnCtx.m_douSensibleLoad.UIValue_Capa, UnitsSymbol.CapacitySymbol);
                            }
                        }
                        #endregion
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
