/*
 * Loads two tables of piping limits once, at construction, and serves lookups from the in-memory
 * lists. PipingCheckItem holds limits per check type and check item, and PipingCheckItem_Umatch
 * holds length and fall-height limits per limit group, capacity band and unit flag.
 * GetPipingLimitValue first maps a PipingSysType to a PipingCheckType, splitting HW_S1 by the
 * translator flag and sending HW_S2 to its generator variant, and then returns the matching limit
 * or -1. GetInstance shares one static instance and needs AppServices.Provider to be set before
 * its first call.
 */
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

        /// <summary>
        /// Both lists are filled only by the constructor. Lookups take the first match in the order
        /// the executor returns.
        /// </summary>
        private List<PipingCheckItem> ltPipingCheckItem = new List<PipingCheckItem>();
        private List<PipingCheckItem_Umatch> ltPipingCheckItem_Umatch = new List<PipingCheckItem_Umatch>();

        public DBPipingCheckHelper(Interface.IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
            Init();
            // Both loads run before the constructor returns, so GetInstance never hands out an
            // instance with unfilled lists.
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

        /// <summary>
        /// Each PipingCheckItem row becomes one item. The enum columns are cast from integers
        /// without a range check.
        /// </summary>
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
                    // CapaMin and CapaMax are parsed as whole numbers, so a cell such as "12.5"
                    // throws a FormatException.
                    refPipingCheckItem.m_CapaMin = Convert.ToInt32(reader["CapaMin"].ToString());
                    refPipingCheckItem.m_CapaMax = Convert.ToInt32(reader["CapaMax"].ToString());
                    double value = Convert.ToDouble(reader["PipingLength"].ToString());
                    refPipingCheckItem.m_PipingLength = new Length() { CalcValue = value };
                    value = Convert.ToDouble(reader["FallHeight"].ToString());
                    refPipingCheckItem.m_FallHeight = new Length() { CalcValue = value };
                    // This flag is what GetUmatchPipingLimitValue compares against its IsMetric
                    // argument. Metric and non-metric rows for the same band can therefore
                    // coexist.
                    refPipingCheckItem.m_IsMetric = (reader["IsMetric"].ToString()).ToBooleanForDB();

                    return refPipingCheckItem;
                });
        }

        /// <summary>
        /// Returns null when no item matches. This differs from GetPipingLimitValue, which turns a
        /// miss into -1.
        /// </summary>
        public PipingCheckItem getPipingCheckItem(PipingCheckType pipingType, PipingCheckItemType checkItemType)
        {
            return ltPipingCheckItem.FirstOrDefault((PipingCheckItem item) =>
            {
                return (item.m_PipingCheckType == pipingType) && (item.m_PipingCheckItemType == checkItemType);
            });
        }

        public double GetPipingLimitValue(PipingSysType SysType, PipingCheckItemType ItemType, bool IsConnTranslator = false)
        {
            // Every branch of the chain below assigns CheckType, so the starting value of 0 is
            // never used.
            PipingCheckType CheckType = 0;
            // Each system type listed here maps to the check type with the same name.
            if (SysType == PipingSysType.HP_A)
            {
                CheckType = PipingCheckType.HP_A;
            }
            else if (SysType == PipingSysType.HP_B)
            {
                CheckType = PipingCheckType.HP_B;
            }
            else if (SysType == PipingSysType.HP_C)
            {
                CheckType = PipingCheckType.HP_C;
            }
            else if (SysType == PipingSysType.HP_C_1)
            {
                CheckType = PipingCheckType.HP_C_1;
            }
            else if (SysType == PipingSysType.HP_A6)
            {
                CheckType = PipingCheckType.HP_A6;
            }
            else if (SysType == PipingSysType.HP_F)
            {
                CheckType = PipingCheckType.HP_F;
            }
            else if (SysType == PipingSysType.HP_G)
            {
                CheckType = PipingCheckType.HP_G;
            }
            else if (SysType == PipingSysType.HP_H)
            {
                CheckType = PipingCheckType.HP_H;
            }
            else if (SysType == PipingSysType.HP_I)
            {
                CheckType = PipingCheckType.HP_I;
            }
            else if (SysType == PipingSysType.HR_Q)
            {
                CheckType = PipingCheckType.HR_Q;
            }
            else if (SysType == PipingSysType.HR_VQ)
            {
                CheckType = PipingCheckType.HR_VQ;
            }
            else if (SysType == PipingSysType.HP_C_2)
            {
                CheckType = PipingCheckType.HP_C_2;
            }
            else if (SysType == PipingSysType.HP_C_3)
            {
                CheckType = PipingCheckType.HP_C_3;
            }
            else if (SysType == PipingSysType.HP_J)
            {
                CheckType = PipingCheckType.HP_J;
            }
            else if (SysType == PipingSysType.HW_S1)
            {
                // A connected translator uses the HW_S1_Translator limits; otherwise the generator
                // limits apply.
                if (IsConnTranslator)
                {
                    // With a connected translator, HW_S1 is checked against the translator limits
                    // instead of the generator limits.
                    CheckType = PipingCheckType.HW_S1_Translator;
                }
                else
                {
                    CheckType = PipingCheckType.HW_S1_Generator;
                }
            }
            else if (SysType == PipingSysType.HW_S2)
            {
                // HW_S2 always uses the generator limits, and IsConnTranslator is not consulted
                // for it.
                CheckType = PipingCheckType.HW_S2_Generator;
            }
            else
            {
                // Any type not listed above uses the check type of the same name and value.
                CheckType = (PipingCheckType)SysType;
            }

            // The lookup needs both the mapped check type and the item type. The first matching
            // row in list order wins.
            PipingCheckItem item = ltPipingCheckItem.FirstOrDefault((PipingCheckItem item) =>
            {
                return (item.m_PipingCheckType == CheckType) && (item.m_PipingCheckItemType == ItemType);
            });
            if (item == null)
            {
                // -1 is returned when no row matches. For example, a system type that falls to the
                // cast above but has no rows ends here.
                return -1;
            }

            // The stored limit is returned as a raw CalcValue, in whatever unit the table holds.
            return item.m_LimitValue.CalcValue;
        }

        /// <summary>
        /// Returns the first row of the limit group whose CapaMin to CapaMax band holds Capa, with
        /// both ends inclusive, and whose metric flag equals IsMetric. For example, Capa 120
        /// matches a band from 80 to 120. A miss returns null, which also happens when the group
        /// has rows only for the other unit flag.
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
