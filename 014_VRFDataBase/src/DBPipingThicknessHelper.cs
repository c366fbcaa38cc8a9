/*
 * Loads the PipingThickness table once at construction into a list of PipingThickness records.
 * Each record holds a diameter, metric and imperial thickness text, a pipe type, an unavailable
 * flag and a per-metre area. Lookups match the requested diameter by exact double equality. When
 * nothing matches they fall back to empty default objects, or to reporting the diameter as
 * unavailable. UpdatePipingThickness first writes availability changes to the database and then
 * copies them onto the cached records. GetPipingThicknesses hands out the cached list itself, and
 * DBPipingRefrigerantHelper builds its mass table from it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Piping;
using VRFDataBase.Interface;

namespace VRFDataBase
{
    public class PipingThickness
    {
        /// <summary>
        /// Every lookup matches this by exact equality, so 12.7 and 12.70001 are different keys.
        /// </summary>
        public double PipingDim;
        public string Thickness_metric;
        public string Thicknesss_im;

        public string PipingType;
        /// <summary>
        /// Loaded from the table and changed in memory by UpdatePipingThickness;
        /// GetPipingDiaIsUnAvailable reports it.
        /// </summary>
        public bool IsUnAvailable;
        public VRFCommon.Units.Enum.Area2 m_Volume { get; set; }
    }

    public class DBPipingThicknessHelper : IDBPipingThicknessHelper
    {
        private static DBPipingThicknessHelper Instance;
        private readonly IDbExecutor _dbExecutor;

        /// <summary>
        /// Replaced as a whole by InitPipingThickness; it stays empty if the table query failed.
        /// </summary>
        List<PipingThickness> PipingThicknessList = new List<PipingThickness>();

        public DBPipingThicknessHelper(IDbExecutor dbExecutor)
        {
            _dbExecutor = dbExecutor;
            InitPipingThickness();
        }

        private DBPipingThicknessHelper()
        {
            throw new System.InvalidOperationException(
                "DBPipingThicknessHelper must be resolved via DI container. " +
                "Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        /// <summary>
        /// Backward-compatible static accessor. Returns the DI-managed singleton instance.
        /// WARNING: requires AppServices.Provider to be initialized.
        /// </summary>
        public static DBPipingThicknessHelper GetInstance()
        {
            if (Instance == null)
            {
                if (AppServices.Provider != null)
                    Instance = AppServices.Provider.GetRequiredService<DBPipingThicknessHelper>();
                else
                    Instance = new DBPipingThicknessHelper();
            }
            return Instance;
        }

        /// <summary>
        /// Returns the cached record for the diameter, or, when none exists, a new blank record
        /// with PipingDim 0, null strings and IsUnAvailable false; never null.
        /// </summary>
        public PipingThickness GetPipingThicknessByPipingDim(double pipingDim)
        {
            PipingThickness item = new PipingThickness();

            PipingThickness temp = PipingThicknessList.FirstOrDefault(it => it.PipingDim == pipingDim);
            if (temp != null)
            {
                return temp;
            }
            return item;
        }

        /// <summary>
        /// 单位不可用状态
        /// </summary>
        /// <param name="pipingDiaStates"></param>
        public void UpdatePipingThickness(ObservableCollection<PipingDiaState> pipingDiaStates)
        {
            // The database is updated first, then memory. Diameters in pipingDiaStates that have
            // no cached row are still written to the table but change nothing here.
            UpdatePipingDiaState(pipingDiaStates);

            foreach (var item in pipingDiaStates)
            {
                PipingThickness temp = PipingThicknessList.FirstOrDefault(it => it.PipingDim == item.m_PipingDim);
                if (temp != null)
                {
                    temp.IsUnAvailable = !item.m_IsAvailable;
                }
            }
        }

        public bool GetPipingDiaIsUnAvailable(string dia)
        {
            PipingThickness temp = PipingThicknessList.FirstOrDefault(item => item.PipingDim == dia.ToDoubleForDB());
            if (temp != null)
            {
                return temp.IsUnAvailable;
            }
            // A diameter with no cached row is reported as unavailable.
            return true;
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by UpdatePipingThickness are visible
        /// to every holder of it.
        /// </summary>
        public List<PipingThickness> GetPipingThicknesses()
        {
            return PipingThicknessList;
        }

        private void InitPipingThickness()
        {
            string sql = "select * from PipingThickness";
            List<PipingThickness> list = new List<PipingThickness>();
            // Any exception from the query or from parsing a row is swallowed and leaves the list
            // empty, so later lookups see no diameters at all.
            try
            {
                var res = _dbExecutor.Query(sql, reader =>
                {
                    PipingThickness item = new PipingThickness();
                    reader["PipingDim"].ToString().ToDoubleForDB(out double pipingDim);
                    item.PipingDim = pipingDim;
                    item.Thickness_metric = reader["Thickness_metric"].ToString().ToStringForDB();
                    item.Thicknesss_im = reader["Thickness_im"].ToString();
                    item.PipingType = reader["PipingType"].ToString();
                    item.IsUnAvailable = reader["IsUnAvailable"].ToString().ToBooleanForDB();
                    VRFCommon.Units.Enum.Area2 area = new VRFCommon.Units.Enum.Area2();
                    area.SetValue(Convert.ToDouble(reader["VolumePerMeter"].ToString()), VRFCommon.Units.Enum.AreaUnit.m2);
                    item.m_Volume = area;
                    return item;
                });
                list = res;
            }
            catch (Exception)
            {
            }

            PipingThicknessList = list;
        }

        /// <summary>
        /// Each state becomes one parameter set of unavailable flag and diameter text, so the flag
        /// written is the inverse of m_IsAvailable. The diameter is sent as the text of
        /// double.ToString, and only rows whose PipingDim the database compares equal to that text
        /// change. Returns true no matter how many rows were changed.
        /// </summary>
        public bool UpdatePipingDiaState(ObservableCollection<PipingDiaState> pipingDiaStates)
        {
            string sql = "update PipingThickness set IsUnAvailable = ? where PipingDim = ?";
            var parameters = pipingDiaStates
                .Select(item => new object[] { !item.m_IsAvailable, item.m_PipingDim.ToString() })
                .ToList();
            _dbExecutor.ExecuteMultiple(sql, parameters);
            return true;
        }

        /// <summary>
        /// (管道截面积 -管道内径截面积 ）x 1/2 (m2/m)
        /// </summary>
        /// <param name="PipeDiaStr"></param>
        /// <returns></returns>
        public VRFCommon.Units.Enum.Area2 GetPipeVolumePerMeters(string PipeDiaStr)
        {
            double PipeDia = PipeDiaStr.ToDoubleForDB();
            VRFCommon.Units.Enum.Area2 volume = new VRFCommon.Units.Enum.Area2();
            // Returns the cached per-metre area for the diameter, or a new default Area2 when the
            // diameter has no row.
            PipingThickness dbitem = PipingThicknessList.FirstOrDefault(item => item.PipingDim == PipeDia);
            if (dbitem != null)
            {
                volume = dbitem.m_Volume;
            }
            return volume;

        }
    }
}
