/*
 * Loads hot-water equipment data (storage tanks, generators, per-outdoor-unit tank limits and
 * heating room types) from the `HW_*` tables through the injected `IDbExecutor`, and keeps it in
 * instance lists. Most getters fill their list on first use, when its `Count` is zero, and later
 * calls reuse it. Tank getters return filtered copies of the cache. Generator getters return the
 * cached list object itself. Limit lookups match the outdoor unit model and return -1 when nothing
 * matches. The HR limit variants fall back to capacity-based rows whose model contains "VQ". A
 * static accessor hands out one shared instance, resolved from `AppServices.Provider`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFDataBase.Interface;
using VRFModel;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.OutdoorUnit;
using VRFModel.HotWater;
using VRFCommon;
using VRFCommon.Units;
using Microsoft.Extensions.DependencyInjection;

namespace VRFDataBase
{
    public class DBHotWaterHelper : IDBHotWaterHelper
    {
        /// <summary>
        /// Shared instance set by `GetInstance` on its first successful call; later calls return it
        /// unchanged.
        /// </summary>
        private static DBHotWaterHelper _DBHotWaterHelper;
        private readonly IDbExecutor _dbExecutor;
        
        /// <summary>
        /// Cache of every `HW_WaterTank` row, filled by `InitWaterTank`. If the table returns no
        /// rows, the count stays zero and the query runs again on the next request.
        /// </summary>
        List<WaterTank> ltWaterTank = new List<WaterTank>();
        /// <summary>
        /// Cache of `HW_WaterTank_ODU` rows, read by each limit lookup. The first lookup triggers
        /// loading.
        /// </summary>
        List<ODULimit> ltODULimit = new List<ODULimit>();
        /// <summary>
        /// Cache of every `HW_Generator` row, with outdoor series IDs parsed.
        /// </summary>
        List<Generator> ltGenerator = new List<Generator>();
        /// <summary>
        /// Declared but not filled anywhere in this class.
        /// </summary>
        List<WaterTank> ltHRWaterTank = new List<WaterTank>();
        /// <summary>
        /// Cache of only the generator rows with id 5 or 7, filled by `InitHRGenerator`.
        /// </summary>
        List<Generator> HRltGenerator = new List<Generator>();
        /// <summary>
        /// Room types; `GetHeatingRoom` reloads this list on every call.
        /// </summary>
        List<HeatingRoom> ltHeatingRoom = new List<HeatingRoom>();
        
        /// <summary>
        /// Fallback constructor; always throws, the instance must come from the DI container.
        /// </summary>
        private DBHotWaterHelper()
        {
            // Only `GetInstance` reaches this constructor, when no provider is set. That call then
            // throws instead of returning an instance without an executor.
            throw new InvalidOperationException(
                "DBHotWaterHelper must be resolved via DI container. " +
                "Ensure AppServices.Provider is initialized before calling GetInstance().");
        }

        /// <summary>
        /// DI constructor — receives IDbExecutor from the service provider.
        /// </summary>
        public DBHotWaterHelper(IDbExecutor dbExecutor)
        {
            // Every query in this class runs through this executor.
            _dbExecutor = dbExecutor;
        }

        /// <summary>
        /// Backward-compatible singleton accessor.
        /// Resolves from the DI container if available, otherwise creates via the parameterless private constructor.
        /// </summary>
        public static DBHotWaterHelper GetInstance()
        {
            // The provider is checked only while no instance exists. Once an instance is stored,
            // it is returned even if the provider changes later.
            if (_DBHotWaterHelper == null)
            {
                if (AppServices.Provider != null)
                {
                    // `GetRequiredService` throws `InvalidOperationException` if
                    // `DBHotWaterHelper` is not registered in the container.
                    _DBHotWaterHelper = AppServices.Provider.GetRequiredService<DBHotWaterHelper>();
                }
                else
                {
                    // This constructor always throws, so the field stays null and the exception
                    // reaches the caller.
                    _DBHotWaterHelper = new DBHotWaterHelper();
                }
            }

            return _DBHotWaterHelper;
        }
        #region 儲熱水箱

        /// <summary>
        /// Returns a new list built by `FindAll`. Removing items below changes only that copy, not
        /// the `ltWaterTank` cache.
        /// </summary>
        public List<WaterTank> GetWaterTank(OutWindOrentation OutWindOrentation, bool CanConnSolar, bool bHeating, List<BasicUnit> basicUnits)
        {
            if (ltWaterTank.Count == 0)
            {
                this.InitWaterTank();
            }

            List<WaterTank> lt = new List<WaterTank>();

            // Any orientation other than `Side` is matched against the `m_OutWind_Up` flag.
            if (OutWindOrentation == OutWindOrentation.Side)
            {
                // With `bHeating` false the internal-coil flag is ignored, so tanks with and
                // without a coil both pass.
                if (bHeating)
                {
                    lt = ltWaterTank.FindAll(delegate (WaterTank item)
                    {
                        // `m_IsInSideCoil == bHeating` here equals requiring a coil, because this
                        // branch runs only when `bHeating` is true.
                        return item.m_IsInSideCoil == bHeating && item.m_CanConnSolarPower == CanConnSolar && item.m_OutWind_Horizontal == true;
                    });
                }
                else
                {
                    lt = ltWaterTank.FindAll(delegate (WaterTank item)
                    {
                        return item.m_CanConnSolarPower == CanConnSolar && item.m_OutWind_Horizontal == true;
                    });
                }
                
            }
            else
            {
                if (bHeating)
                {
                    lt = ltWaterTank.FindAll(delegate (WaterTank item)
                    {
                        return item.m_IsInSideCoil == bHeating && item.m_CanConnSolarPower == CanConnSolar && item.m_OutWind_Up == true;
                    });
                }
                else
                {
                    lt = ltWaterTank.FindAll(delegate (WaterTank item)
                    {
                        return item.m_CanConnSolarPower == CanConnSolar && item.m_OutWind_Up == true;
                    });
                }
            }

            #region 熱泉貯存罐 有内置盤管的儲熱水箱不显示（G3-V8不支持）
            // Only the first unit's series ID is checked. A null list skips this step.
            if (basicUnits != null && basicUnits[0].m_iSeriesID == 111)
            {
                // Each pass finds and removes the first coil tank. The loop ends when none is
                // left, e.g. `[A(coil), B, C(coil)]` becomes `[B]` after two passes.
                while (lt.FirstOrDefault(item => item.m_IsInSideCoil) != null)
                {
                    var temp = lt.FirstOrDefault(item => item.m_IsInSideCoil);
                    if (temp != null)
                    {
                        lt.Remove(temp);
                    }
                };
            }
            #endregion

            return lt;
        }
        /// <summary>
        /// 獲取水箱
        /// </summary>
        /// <param name="OutWindOrentation">室外機進風口朝向</param>
        /// <param name="CanConnSolar">是否連接太陽能</param>
        /// <param name="bHeating">是否熱泉</param>
        /// <returns></returns>
        public List<WaterTank> HRGetWaterTank(OutWindOrentation OutWindOrentation, bool CanConnSolar, bool bHeating)
        {
            if (ltWaterTank.Count == 0)
            {
                this.InitWaterTank();
            }

            List<WaterTank> lt = new List<WaterTank>();

            // Side orientation applies the coil test only when `bHeating` is true, as in
            // `GetWaterTank`.
            if (OutWindOrentation == OutWindOrentation.Side)
            {
                if (bHeating)
                {
                    lt = ltWaterTank.FindAll(delegate (WaterTank item)
                    {
                        return item.m_IsInSideCoil == bHeating && item.m_CanConnSolarPower == CanConnSolar && item.m_OutWind_Horizontal == true;
                    });
                }
                else
                {
                    lt = ltWaterTank.FindAll(delegate (WaterTank item)
                    {
                        return item.m_CanConnSolarPower == CanConnSolar && item.m_OutWind_Horizontal == true;
                    });
                }
            }
            else
            {
                // Non-side orientation always requires an internal coil, whatever `bHeating` is.
                lt = ltWaterTank.FindAll(delegate (WaterTank item)
                {
                    return item.m_IsInSideCoil && item.m_CanConnSolarPower == CanConnSolar && item.m_OutWind_Up == true;
                });
            }

            return lt;
        }

        #endregion

        #region 發生器

        /// <summary>
        /// 獲取-發生器
        /// </summary>
        /// <returns></returns>
        public List<Generator> GetGenerator()
        {
            // Returns the cached list object itself, so a caller that adds or removes items
            // changes what later callers see.
            if (ltGenerator.Count == 0)
            {
                this.InitGenerator();
            }

            return ltGenerator;
        }
        /// <summary>
        /// 獲取-發生器
        /// </summary>
        /// <returns></returns>
        public List<Generator> HRGetGenerator()
        {
            // Lazily loads only the id 5 and id 7 generators; like `GetGenerator`, it returns the
            // shared cached list.
            if (HRltGenerator.Count == 0)
            {
                this.InitHRGenerator();
            }

            return HRltGenerator;
        }
        #endregion

        #region 室外機限制


        /// <summary>
        /// 水箱數量最大值
        /// </summary>
        /// <param name="UnitModel"></param>
        /// <returns></returns>
        public int GetWaterTankCountLimit(String UnitModel)
        {
            // -1 is the "model not found" result. `GetHRWaterTankCountLimit` tests for exactly
            // this value.
            int lstCount = -1;
            if (ltODULimit.Count == 0)
            {
                this.InitODULimit();
            }

            // Exact, case-sensitive string match on `UnitModel`. The first matching row wins if
            // the table holds duplicates.
            ODULimit odlimet = ltODULimit.FirstOrDefault(item => item.UnitModel == UnitModel);
            if (odlimet != null)
            {
                lstCount = odlimet.WaterTankMaxQty;
            }
                        
            return lstCount;
        }

        /// <summary>
        /// 水箱容量
        /// </summary>
        /// <param name="UnitModel"></param>
        /// <returns></returns>
        public double GetWaterTanVolLimit(String UnitModel)
        {
            double lstVol = -1;
            if (ltODULimit.Count == 0)
            {
                this.InitODULimit();
            }

            ODULimit odlimet = ltODULimit.FirstOrDefault(item => item.UnitModel == UnitModel);
            if (odlimet != null)
            {
                // Returns the display-unit value of the `Volume` built from the raw
                // `WaterTankMaxVolume` column, not the stored number.
                lstVol = odlimet.WaterMaxVolume.UIValue;
            }         

            return lstVol;
        }
        /// <summary>
        /// 水箱数量最大值
        /// </summary>
        /// <param name="Capa"></param>
        /// <param name="UnitModel"></param>
        /// <returns></returns>
        public int GetHRWaterTankCountLimit(Energy Capa, String UnitModel)
        {
            int lstCount = -1;
            if (ltODULimit.Count == 0)
            {
                this.InitODULimit();
            }

            // An exact model match takes priority. The capacity search below runs only when this
            // returns -1.
            int WatertankvalueCount = GetWaterTankCountLimit(UnitModel);
            if(WatertankvalueCount!=-1)
            {
                lstCount = WatertankvalueCount;
            }
            else
            {
                // `LastOrDefault` picks the last row, in table order, among "VQ" rows whose
                // `GeneratorMaxPower` is at most `Capa`. With rows VQ-A (10) and VQ-B (20): `Capa`
                // 15 gives VQ-A, and 25 gives VQ-B.
                ODULimit odlimet = ltODULimit.LastOrDefault(item => Capa.CalcValue >= item.GeneratorMaxPower && item.UnitModel.Contains("VQ"));

                if (odlimet != null)
                {
                    lstCount = odlimet.WaterTankMaxQty;
                }
                else
                {
                    // When `Capa` is below every "VQ" threshold (e.g. 5 in the example above), the
                    // first "VQ" row in table order is used.
                    odlimet = ltODULimit.FirstOrDefault(item => item.UnitModel.Contains("VQ"));
                    lstCount = odlimet.WaterTankMaxQty;
                }

            }

            return lstCount;
        }

        /// <summary>
        /// 水箱容量
        /// </summary>
        /// <param name="Capa"></param>
        /// <param name="UnitModel"></param>
        /// <returns></returns>
        public double GetHRWaterTanVolLimit(Energy Capa, String UnitModel)
        {
            double lstVol = -1;
            if (ltODULimit.Count == 0)
            {
                this.InitODULimit();
            }

            // Same search order as `GetHRWaterTankCountLimit`: exact model first, then capacity
            // threshold, then first "VQ" row. Here the result is the tank volume's display value.
            double Watertankvalue =  GetWaterTanVolLimit(UnitModel);
            if(Watertankvalue!=-1)
            {
                lstVol = Watertankvalue;
            }
            else
            {
                // `Capa.CalcValue` is compared with the raw `GeneratorMaxPower` column value, not
                // a display value.
                ODULimit odlimet = ltODULimit.LastOrDefault(item => Capa.CalcValue >= item.GeneratorMaxPower && item.UnitModel.Contains("VQ"));

                if (odlimet != null)
                {
                    lstVol = odlimet.WaterMaxVolume.UIValue;
                }
                else
                {
                    odlimet = ltODULimit.FirstOrDefault(item => item.UnitModel.Contains("VQ"));
                    lstVol = odlimet.WaterMaxVolume.UIValue;
                }
            }

            return lstVol;
        }

        /// <summary>
        /// 發生器最大功率
        /// </summary>
        /// <param name="UnitModel"></param>
        /// <returns></returns>
        public double GeneratorMaxPower(String UnitModel)
        {
            double lstPower = -1;
            if (ltODULimit.Count == 0)
            {
                this.InitODULimit();
            }
            ODULimit odlimet = ltODULimit.FirstOrDefault(item => item.UnitModel == UnitModel);

            if (odlimet != null)
            {
                // Returns the raw column value parsed in `InitODULimit`, with no unit object
                // involved.
                lstPower = odlimet.GeneratorMaxPower;
            }
            return lstPower;
        }

        /// <summary>
        /// 制熱最大負荷
        /// </summary>
        /// <param name="UnitModel"></param>
        /// <returns></returns>
        public double HeatingMaxLoad(String UnitModel)
        {
            double HeatMaxLoad = -1;
            if (ltODULimit.Count == 0)
            {
                this.InitODULimit();
            }
            ODULimit odlimet = ltODULimit.FirstOrDefault(item => item.UnitModel == UnitModel);

            if (odlimet != null)
            {
                // Uses `UIValue_Capa` of the `Energy` built from the `HeatingMaxLoad` column.
                HeatMaxLoad = odlimet.HeatMaxLoad.UIValue_Capa;
            }
            return HeatMaxLoad;
        }

        #endregion





        #region 房间类型

        /// <summary>
        /// Unlike the other getters, this one queries the table on every call. Callers holding the
        /// returned list see it cleared and refilled by later calls.
        /// </summary>
        public List<HeatingRoom> GetHeatingRoom()
        {
            this.InitHeatingRoom();

            return ltHeatingRoom;
        }

        #endregion


        #region 水箱
        private void InitWaterTank()
        {            
            // `Price` is selected but not mapped onto the tank. Each of the four flags goes
            // through `ToBooleanForDB` on the column's text form.
            string strSql = string.Format(string.Format("select ImageName,CanConnSolar,UnitModel,UnitModelCustomer,Volume,IsInSideCoil,OutWind_Up,OutWind_Horizontal,Price from HW_WaterTank ")); ;

            var ltWaterTankItem = _dbExecutor.Query<WaterTank>(strSql, reader =>
            {
                WaterTank item = new WaterTank();
                item.m_strImgName = reader["ImageName"].ToString();
                item.m_UnitModel = reader["UnitModel"].ToString();
                item.m_UnitModelCustomer = reader["UnitModelCustomer"].ToString();
                var WaterTankVol = 0d;
                // The parsed number comes back through the `out` argument; `WaterTankVol` starts
                // at 0 before the call.
                reader["Volume"].ToString().ToDoubleForDB(out WaterTankVol);
                item.m_WaterTankVol = new Volume() { CalcValue = WaterTankVol };
                item.m_CanConnSolarPower = reader["CanConnSolar"].ToString().ToBooleanForDB();
                item.m_IsInSideCoil = reader["IsInSideCoil"].ToString().ToBooleanForDB();
                item.m_OutWind_Up = reader["OutWind_Up"].ToString().ToBooleanForDB();
                item.m_OutWind_Horizontal = reader["OutWind_Horizontal"].ToString().ToBooleanForDB();

                return item;
            });

            // Appends rather than replaces. This keeps the cache correct only because callers load
            // it while it is empty.
            ltWaterTank.AddRange(ltWaterTankItem);
        }
        


        #endregion


        #region 常规室外机水箱限制
        private void InitODULimit()
        {
            string strSql = string.Format(string.Format("select * from HW_WaterTank_ODU ")); ;

            var ltWaterTankItem = _dbExecutor.Query<ODULimit>(strSql, reader =>
            {
                ODULimit item = new ODULimit();


                var HeatMaxload = 0d;
                // `HeatingMaxLoad` feeds both the raw double and the `Energy` object below, so the
                // two always hold the same number.
                reader["HeatingMaxLoad"].ToString().ToDoubleForDB(out HeatMaxload);


                item.GeneratorMaxPower = Convert.ToDouble(reader["GeneratorMaxPower"].ToString());
                item.HeatingMaxLoad = HeatMaxload;
                item.HeatMaxLoad = new Energy() { CalcValue = HeatMaxload };
                item.UnitModel = reader["UnitModel"].ToString();
                item.WaterTankMaxQty = Convert.ToInt32(reader["WaterTankMaxQty"].ToString());


                var WaterTankMaxVolume = 0d;
                reader["WaterTankMaxVolume"].ToString().ToDoubleForDB(out WaterTankMaxVolume);
                item.WaterTankMaxVolume = WaterTankMaxVolume;
                // The raw double and the `Volume` wrapper keep the same parsed number; the getters
                // read the wrapper's `UIValue`.
                item.WaterMaxVolume = new Volume() { CalcValue = WaterTankMaxVolume };
                return item;
            });

            ltODULimit.AddRange(ltWaterTankItem);
        }
        #endregion

        #region 發生器數據initialize
                    
        private void InitGenerator()
        {
            string strSql = string.Format(string.Format("select * from HW_Generator"));

            var ltGeneratorItem = _dbExecutor.Query<Generator>(strSql, reader =>
            {
                Generator item = new Generator();
                
                // `ID`, `capacity`, `FHCap` and `MaxWater` are converted straight from the reader
                // value, not from its string form.
                item.m_GID = Convert.ToInt32(reader["ID"]);
                item.m_capacity = new Energy() { CalcValue = Convert.ToDouble(reader["capacity"]) };
                item.m_power = new Energy() { CalcValue = Convert.ToDouble(reader["FHCap"]) };
                item.m_MaxWater = new Volume() { CalcValue = Convert.ToDouble(reader["MaxWater"]) };
                item.m_strImgName = reader["ImageName"].ToString();
                // The numeric `FuncType` column is cast to `GeneratorType` with no range check, so
                // unknown numbers stay as undefined enum values.
                item.m_GeneratorType = (GeneratorType)Convert.ToInt32(reader["FuncType"].ToString());
                item.m_UnitModel = reader["UnitModel"].ToString();
                item.m_UnitModelCustomer = reader["UnitModelCustomer"].ToString();
                item.m_ElectricSource = new ElectricSource() { Voltage = reader["Voltage"].ToString(), Frequence = Convert.ToInt32(reader["Frequence"].ToString()), Phase = Convert.ToInt32(reader["Phase"].ToString()) };
                item.m_Size = new Size() { Length = reader["Length"].ToString(), Width = reader["Width"].ToString(), Height = reader["Height"].ToString() };

                // Comma-separated series list. Entries that fail `int.TryParse` are skipped, so
                // "101,102,," adds only 101 and 102.
                string[] seriesIDs = reader["OutdoorSeriesID"].ToString().Split(',');
                foreach (var id in seriesIDs)
                {
                    int tempID = 0;
                    if (int.TryParse(id, out tempID))
                    {
                        item.m_OduSeriesIDs.Add(tempID);
                    }
                }

                var NetWeight = 0d;
                reader["NetWeight"].ToString().ToDoubleForDB(out NetWeight);
                Weight weight = new Weight();
                // Net weight is stored in kilograms.
                weight.SetValue(NetWeight, VRFCommon.Units.Enum.WeightUnit.kg);
                item.m_NetWeight = weight;

                return item;
            });

            ltGenerator.AddRange(ltGeneratorItem);
        }


        /// <summary>
        /// 获取发生器的所属控制组
        /// </summary>
        /// <param name="unitModel">发生器机型名称</param>
        /// <returns></returns>
        public string GetGeneratorControllerGroup(string unitModel)
        {
            // Doubling single quotes keeps the model inside the SQL string literal: `O'X` becomes
            // `O''X`. A null model stays null.
            string safeUnitModel = unitModel == null ? null : unitModel.Replace("'", "''");
            string strSql = string.Format(string.Format("select * from HW_Generator where UnitModel='{0}'", safeUnitModel));
            string controllerGroups = _dbExecutor.QuerySingle<string>(strSql, reader => reader["ControllerGroup"].ToString());
            // A null result from `QuerySingle` is turned into an empty string, so callers never
            // get null.
            return controllerGroups ?? string.Empty;
        }
        /// <summary>
        /// Fills the `HRGetGenerator` cache from the two generator ids in the `WHERE` clause. It
        /// maps the same columns as `InitGenerator` but leaves the outdoor series IDs unset.
        /// </summary>
        private void InitHRGenerator()
        {
            string strSql = string.Format(string.Format("select * from HW_Generator where id=5 or id=7"));

            var ltGeneratorItem = _dbExecutor.Query<Generator>(strSql, reader =>
            {
                Generator item = new Generator();

                item.m_GID = Convert.ToInt32(reader["ID"]);
                item.m_capacity = new Energy() { CalcValue = Convert.ToDouble(reader["capacity"]) };
                item.m_power = new Energy() { CalcValue = Convert.ToDouble(reader["FHCap"]) };
                item.m_MaxWater = new Volume() { CalcValue = Convert.ToDouble(reader["MaxWater"]) };
                item.m_strImgName = reader["ImageName"].ToString();
                item.m_GeneratorType = (GeneratorType)Convert.ToInt32(reader["FuncType"].ToString());
                item.m_UnitModel = reader["UnitModel"].ToString();
                item.m_UnitModelCustomer = reader["UnitModelCustomer"].ToString();
                item.m_ElectricSource = new ElectricSource() { Voltage = reader["Voltage"].ToString(), Frequence = Convert.ToInt32(reader["Frequence"].ToString()), Phase = Convert.ToInt32(reader["Phase"].ToString()) };
                item.m_Size = new Size() { Length = reader["Length"].ToString(), Width = reader["Width"].ToString(), Height = reader["Height"].ToString() };

                var NetWeight = 0d;
                reader["NetWeight"].ToString().ToDoubleForDB(out NetWeight);
                Weight weight = new Weight();
                weight.SetValue(NetWeight, VRFCommon.Units.Enum.WeightUnit.kg);
                item.m_NetWeight = weight;

                return item;
            });

            HRltGenerator.AddRange(ltGeneratorItem);
        }
        
        #endregion

        #region 房間類型


        private void InitHeatingRoom()
        {
            string strSql = string.Format(string.Format("select * from HW_HeatingRoom"));

            var ltHeatingRoomItem = _dbExecutor.Query<HeatingRoom>(strSql, reader =>
            {
                HeatingRoom item = new HeatingRoom();

                item.m_RoomType = reader["RoomType"].ToString();


                var DefaultHeatLoad = 0d;
                reader["DefaultHeatLoad"].ToString().ToDoubleForDB(out DefaultHeatLoad);
                HeatLoad hl = new HeatLoad();
                // The default, maximum and minimum heat-load indexes are all stored in W/m².
                hl.SetValue(DefaultHeatLoad, VRFCommon.Units.Enum.HeatLoadUnit.w_m2);
                item.m_HeatLoadIndex = hl;

                var HeatLoadMax = 0d;
                reader["HeatLoadMax"].ToString().ToDoubleForDB(out HeatLoadMax);
                HeatLoad hlMax = new HeatLoad();
                hlMax.SetValue(HeatLoadMax, VRFCommon.Units.Enum.HeatLoadUnit.w_m2);
                item.m_HeatLoadIndexUp = hlMax;

                var HeatLoadMin = 0d;
                reader["HeatLoadMin"].ToString().ToDoubleForDB(out HeatLoadMin);
                HeatLoad hlMin = new HeatLoad();
                hlMin.SetValue(HeatLoadMin, VRFCommon.Units.Enum.HeatLoadUnit.w_m2);
                item.m_HeatLoadIndexLow = hlMin; 

                return item;
            });

            // Clearing before adding stops repeated `GetHeatingRoom` calls from piling up
            // duplicate room types.
            if (ltHeatingRoom.Count != 0)
            {
                ltHeatingRoom.Clear();
            }
            ltHeatingRoom.AddRange(ltHeatingRoomItem);
        }
        
        #endregion

    }
}
