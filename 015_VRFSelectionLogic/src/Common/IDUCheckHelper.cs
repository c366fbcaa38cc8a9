/*
 * Provides two checks used during indoor unit selection through one lazily created instance. The
 * first marks fresh-air units as stand-alone when the design airflow is large. The second turns
 * the counts of units meeting capacity and pressure into a pass or fail result, leaving at most
 * one error code in the message list. Neither method keeps state between calls.
 */
using System;
using System.Collections.Generic;
using VRFModel.IndoorUnit;
using VRFCommon;
using VRFModel.Enum;
using VRFModel.Common;
using VRFSelectionLogic.IndoorDesignContext;

namespace VRFSelectionLogic.Common
{
    [Serializable]
    public class IDUCheckHelper
    {
        #region SingleTon
        private static IDUCheckHelper _Instance;

        private IDUCheckHelper()
        {

        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object afterward.
        /// </summary>
        public static IDUCheckHelper GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new IDUCheckHelper();
            }
            return _Instance;
        }
        #endregion

        #region ==========Public Method==========

        #region 新风机组是否独个使用

        /// <summary>
        /// 新风机组--是否独个使用
        /// 风量 > 2500 时 ，强制为独个使用
        /// </summary>
        public void IsFreshAirOnlyOneByOne(List<BaseIDUInfo> ltIDU, BaseIDUDgnContext IDUDgnContext)
        {
            // Only a fresh-air design context triggers the update; any other context leaves the
            // units untouched.
            FreshAirDgnContex FreshAir = IDUDgnContext as FreshAirDgnContex;
            bool bOnlyOneByOne = false;
            if (FreshAir != null)
            {
                // The test is strictly greater than 2500: a load of 2500 leaves the flag false,
                // and 2501 sets it true. The flag is written to every fresh-air unit either way,
                // so an earlier true is reset.
                if (FreshAir.m_douWindLoad.CalcValue > 2500)
                {
                    bOnlyOneByOne = true;
                }
                try
                {
                    // Items not typed FreshAir_X are tried as FreshAir_D, and items that are
                    // neither are skipped by the null checks. An exception is logged and ends the
                    // loop, so later units keep their old flag.
                    for (int i = 0; i < ltIDU.Count; i++)
                    {
                        if (ltIDU[i].m_IDUType == IDUType.FreshAir_X)
                        {
                            FreshAir_X FreshAir_X = ltIDU[i] as FreshAir_X;
                            if (FreshAir_X != null)
                            {
                                FreshAir_X.m_bOnlyOneByOne = bOnlyOneByOne;
                            }
                        }
                        else
                        {
                            FreshAir_D FreshAir_D = ltIDU[i] as FreshAir_D;
                            if (FreshAir_D != null)
                            {
                                FreshAir_D.m_bOnlyOneByOne = bOnlyOneByOne;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
                }
            }
        }

        #endregion

        #region 筛选失败条件判断功能函数

        /// <summary>
        /// 筛选失败条件判断功能函数
        /// </summary>
        /// <print name="Type">机组类型</print> 
        /// <print name="CapaCount">能力满足个数</print> 
        /// <print name="PressureCount">压力满足个数</print>
        /// <print name="_Mes">错误信息</print>
        /// <print name="bReturn">返回筛选成功与否</print>
        public bool CheckIDUSelection(IDUType Type, int CapaCount, int PressureCount, Mes _Mes)
        {
            // When both counts are positive, every type passes. Otherwise the type decides. For
            // the first group only capacity matters, so capacity 3 with pressure 0 still returns
            // true. For the fresh-air and duct group, capacity is checked before pressure, so
            // capacity 3 with pressure 0 returns false with Error014.
            bool bReturn = true;
            if (CapaCount > 0 && PressureCount > 0)
            {
                bReturn = true;
                _Mes.Clear();
            }
            else
            {
                // Types outside both groups return true and leave the message list as it was.
                switch (Type)
                {
                    case IDUType.NormalIDU:
                    case IDUType.AHUKIT:
                    case IDUType.Umatch:
                    case IDUType.Umatch_FC:
                        // The list is cleared before adding, so it ends with a single code rather
                        // than collecting codes across calls.
                        if (CapaCount == 0)
                        {
                            bReturn = false;
                            _Mes.Clear();
                            _Mes.Add(MesType.Error, "Error013");
                        }
                        else
                        {
                            _Mes.Clear();
                        }
                        break;
                    case IDUType.FreshAir_X:
                    case IDUType.FreshAir_D:
                    case IDUType.Duct:
                    case IDUType.Umatch_Duct:
                        if (CapaCount == 0)
                        {
                            bReturn = false;
                            _Mes.Clear();
                            _Mes.Add(MesType.Error, "Error013");
                        }
                        else
                        {
                            if (PressureCount == 0)
                            {
                                bReturn = false;
                                _Mes.Clear();
                                _Mes.Add(MesType.Error, "Error014");
                            }
                            else
                            {
                                _Mes.Clear();
                            }
                        }
                        break;
                }
            }
            return bReturn;
        }

        #endregion 
                
        #endregion
    }
}
