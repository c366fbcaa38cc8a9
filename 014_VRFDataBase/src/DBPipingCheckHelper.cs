using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;
using VRFModel;
using VRFModel.Enum;
using VRFModel.Piping;
using VRFCommon.Units;
using VRFCommon.Units.Enum;

namespace VRFDataBase
{
    public class DBPipingCheckHelper : Interface.IDBPipingCheckHelper
    {
        private readonly Interface.IDbExecutor _dbExecutor;
        #region Instance
        private static DBPipingCheckHelper Instance;
        #endregion

        private List<PipingCheckItem> ltPipingCheckItem = new List<PipingCheckItem>();
        private List<PipingCheckItem_Umatch> ltPipingCheckItem_Umatch = new List<PipingCheckItem_Umatch>();

        /// <summary>
        /// Both tables load during construction, so a query or conversion failure on any row stops
        /// creation.
        /// </summary>
        public DBPipingCheckHelper(Interface.IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
            Init();
            Init_Umatch();
        }

        // Backward compat: no-arg for static-to-instance bridge
        private DBPipingCheckHelper() { throw new InvalidOperationException("DBPipingCheckHelper must be resolved via DI container. Ensure AppServices.Provider is initialized before calling GetInstance()."); }

        public static DBPipingCheckHelper GetInstance()
        {
            if (Instance == null)
            {
                if (AppServices.Provider != null)
                {
                    Instance = AppServices.Provider.GetRequiredService<DBPipingCheckHelper>();
                }
                else
                {
                    Instance = new DBPipingCheckHelper();
                }
            }
            return Instance;
        }

        void Init()
        {
            ltPipingCheckItem = _dbExecutor.Query<PipingCheckItem>(
                "Select * From PipingCheckItem",
                reader =>
                {
                    PipingCheckItem refPipingCheckItem = new PipingCheckItem();
                    refPipingCheckItem.m_PipingCheckType = (PipingCheckType)Convert.ToInt32(reader["PipingCheckType"].ToString());
                    refPipingCheckItem.m_PipingCheckItemType = (PipingCheckItemType)Convert.ToInt32(reader["CheckItem"].ToString());
                    double value = Convert.ToDouble(reader["LimitValue"].ToString());
                    // The limit is stored as a raw CalcValue, with no unit conversion.
                    refPipingCheckItem.m_LimitValue = new Length() { CalcValue = value };
                    return refPipingCheckItem;
                });
        }

        void Init_Umatch()
        {
            ltPipingCheckItem_Umatch = _dbExecutor.Query<PipingCheckItem_Umatch>(
                "Select * From PipingCheckItem_Umatch",
                reader =>
                {
                    PipingCheckItem_Umatch refPipingCheckItem = new PipingCheckItem_Umatch();
                    refPipingCheckItem.m_PipingLimitGroup = Convert.ToInt32(reader["PipingLimitGroup"].ToString());
                    // CapaMin and CapaMax are parsed as integers, so a fractional value in the
                    // table throws here.
                    refPipingCheckItem.m_CapaMin = Convert.ToInt32(reader["CapaMin"].ToString());
                    refPipingCheckItem.m_CapaMax = Convert.ToInt32(reader["CapaMax"].ToString());
                    double value = Convert.ToDouble(reader["PipingLength"].ToString());
                    refPipingCheckItem.m_PipingLength = new Length() { CalcValue = value };
                    value = Convert.ToDouble(reader["FallHeight"].ToString());
                    refPipingCheckItem.m_FallHeight = new Length() { CalcValue = value };
                    refPipingCheckItem.m_IsMetric = (reader["IsMetric"].ToString()).ToBooleanForDB();

                    return refPipingCheckItem;
                });
        }

        /// <summary>
        /// Returns null when no row matches the pair.
        /// </summary>
        public PipingCheckItem getPipingCheckItem(PipingCheckType pipingType, PipingCheckItemType checkItemType)
        {
            return ltPipingCheckItem.FirstOrDefault((PipingCheckItem item) =>
            {
                return (item.m_PipingCheckType == pipingType) && (item.m_PipingCheckItemType == checkItemType);
            });
        }

        /// <summary>
        /// Maps a piping system type to a check type, then looks up its limit. Returns -1 when no
        /// row exists, so callers must treat a negative value as no limit.
        /// </summary>
        public double GetPipingLimitValue(PipingSysType SysType, PipingCheckItemType ItemType, bool IsConnTranslator = false)
        {
            PipingCheckType CheckType = 0;
            if (SysType == PipingSysType.Liquid)
            {
                CheckType = PipingCheckType.O_DU_Liquid;
            }
            else if (SysType == PipingSysType.Suction)
            {
                CheckType = PipingCheckType.O_DU_Suction;
            }
            else if (SysType == PipingSysType.HGVtoIDU)
            {
                CheckType = PipingCheckType.O_DU_Gas;
            }
            else if (SysType == PipingSysType.Drain)
            {
                CheckType = PipingCheckType.O_DU_Drain;
            }
            else if (SysType == PipingSysType.Suction_One_OD)
            {
                // Suction_One_OD maps to the liquid single-OD check and Liquid_One_OD to the
                // suction one; the lookup follows this mapping as written.
                CheckType = PipingCheckType.O_DU_Liquid_SingleOD;
            }
            else if (SysType == PipingSysType.Liquid_One_OD)
            {
                CheckType = PipingCheckType.O_DU_Suction_SingleOD;
            }
            else if (SysType == PipingSysType.u_DG_HGV)
            {
                CheckType = PipingCheckType.U_DG_HGV;
            }
            else if (SysType == PipingSysType.u_DL_HLV)
            {
                CheckType = PipingCheckType.U_DL_HLV;
            }
            else if (SysType == PipingSysType.u_EGp_LGV)
            {
                CheckType = PipingCheckType.U_EGP_LGV;
            }
            else if (SysType == PipingSysType.u_EGp_LGVHalf)
            {
                CheckType = PipingCheckType.U_EGP_LGVHalf;
            }
            else if (SysType == PipingSysType.u_EG_LGV)
            {
                CheckType = PipingCheckType.U_EG_LGV;
            }
            else if (SysType == PipingSysType.u_EG_LLV)
            {
                CheckType = PipingCheckType.U_EG_LLV;
            }
            else if (SysType == PipingSysType.u_EG_LLV2)
            {
                CheckType = PipingCheckType.U_EG_LLV2;
            }
            else if (SysType == PipingSysType.u_EL_Sporadic_Total)
            {
                CheckType = PipingCheckType.U_EL_Sporadic_Total;
            }
            else if (SysType == PipingSysType.AC_Hydro)
            {
                // A connected translator uses the AC_Hydro limits; otherwise the direct-connection
                // limits apply.
                if (IsConnTranslator)
                {
                    CheckType = PipingCheckType.AC_Hydro;
                }
                else
                {
                    CheckType = PipingCheckType.AC_Hydro_DIRECT;
                }
            }
            else if (SysType == PipingSysType.AC_Leave_HE)
            {
                CheckType = PipingCheckType.AC_Leave_HE;
            }
            else
            {
                // Any type not listed above falls back to the Pump_Hydro limits.
                CheckType = PipingCheckType.Pump_Hydro;
            }

            PipingCheckItem item = ltPipingCheckItem.FirstOrDefault((PipingCheckItem item) =>
            {
                return (item.m_PipingCheckType == CheckType) && (item.m_PipingCheckItemType == ItemType);
            });
            if (item == null)
            {
                return -1;
            }

            return item.m_LimitValue.CalcValue;
        }

        /// <summary>
        /// Both capacity bounds are inclusive, and IsMetric must match exactly. Returns null when
        /// no row matches.
        /// </summary>
        public PipingCheckItem_Umatch GetUmatchPipingLimitValue(int PipingLimitGroup, int Capa, bool IsMetric = false)
        {
            PipingCheckItem_Umatch item = ltPipingCheckItem_Umatch.FirstOrDefault((PipingCheckItem_Umatch item) =>
            {
                return (item.m_PipingLimitGroup == PipingLimitGroup) && (item.m_CapaMax >= Capa) && (item.m_CapaMin <= Capa) && (item.m_IsMetric == IsMetric);
            });

            return item;
        }
    }
}
