/*
 * Builds the text of an outdoor unit's mark on the piping drawing: the customer model name plus
 * rated and actual cooling, heating and sensible capacity lines. The constructor subscribes to the
 * device's own change events. InitODU rebuilds the strings only when the device reports that its
 * outdoor model was replaced; changes inside the outdoor model object are not observed. The
 * m_IsShow flags, image names and visibility are stored and announced for binding.
 */
using System;
using System.Windows;
using VRFModel.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFCommon.Units;
using VRFModel.OutdoorUnit;
using System.Threading;
using System.Windows.Threading;
using System.ComponentModel;

namespace VRFSelector.ViewModel.Model.PipingModel
{
    [Serializable()]
    public class VmPipingUnitMark_Odr : BaseViewModel
    {
        System.Windows.Threading.Dispatcher CurrDispatcher;
        /// <summary>
        /// Starts Visible and is not changed by this class. The setter raises no change
        /// notification.
        /// </summary>
        Visibility isVisible = Visibility.Visible;
        public Visibility IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }


        public VmPipingUnitMark_Odr(BaseConnDev Dev)
        {
            CurrDispatcher = Dispatcher.FromThread(Thread.CurrentThread);
            m_Dev = Dev;

            // Only three image names are set; the fresh-air and static-pressure image names stay
            // null.
            m_strCoolingImgName = "Cooling";
            m_strHeatingImgName = "Heating";
            m_strSensiblingImgName = "Sensibling";

            // Dev must be a P_ODU, because the cast result is dereferenced without a check. The
            // handler is attached directly, so the device keeps this mark reachable while the
            // subscription lasts.
            P_ODU ODU = Dev as P_ODU;
            ODU.PropertyChanged += m_ODU_PropertyChanged;
            // Runs once at construction so the mark has text before any event arrives.
            InitODU(ODU);
        }

        /// <summary>
        /// Reacts only to 'm_ODU' and re-reads the device through m_Dev rather than the sender; all
        /// other property names are ignored.
        /// </summary>
        private void m_ODU_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            P_ODU ODU = m_Dev as P_ODU;
            switch (e.PropertyName)
            {
                case "m_ODU":
                    #region ODU变化
                    InitODU(ODU);
                    #endregion
                    break;
                default:
                    break;
            }
        }



        private void m_IDUDgnContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }



        #region 属性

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
        /// Display strings filled by InitODU in the form rated / actual followed by the capacity
        /// symbol.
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
        /// The m_IsShow flags default to false, and this class never sets them; it only stores them
        /// and announces changes.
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
        /// 设置图框内的数据
        /// </summary>
        /// <param name="ODU"></param>
        private void InitODU(P_ODU ODU)
        {
            // With no outdoor model, the strings keep their previous values, which are null before
            // the first successful run.
            if (ODU.m_ODU != null)
            {
                BaseODUInfo OutBaseInfo = ODU.m_ODU;

                // Outdoor units always show the customer model name, with no per-type choice as in
                // the indoor mark.
                m_UnitModelCustomer = OutBaseInfo.m_strModelCustomer;

                //设置制冷
                {
                    // Uses one decimal place, unlike the indoor mark's two, and has no load part.
                    // For example, rated 22.4 and actual 20.16 give ' 22.4 / 20.2    ' followed by
                    // the capacity symbol.
                    m_strCooling = string.Format(" {0:F1} / {1:F1}    {2}", OutBaseInfo.m_douCapa_C.UIValue_Capa, OutBaseInfo.m_douActual_C.UIValue_Capa, UnitsSymbol.CapacitySymbol);
                }
                //设置制热
                {
                    m_strHeating = string.Format(" {0:F1} / {1:F1}    {2}", OutBaseInfo.m_douCapa_H.UIValue_Capa, OutBaseInfo.m_douActual_H.UIValue_Capa, UnitsSymbol.CapacitySymbol);
                }
                //设置显热
                {
                    // '--' stands where a rated sensible value would be, since only the actual
                    // sensible value is shown.
                    m_strSensibling = string.Format("  -- / {0:F1}    {1}", OutBaseInfo.m_douActual_S.UIValue_Capa, UnitsSymbol.CapacitySymbol);
                }
            }
        }
    }
}
