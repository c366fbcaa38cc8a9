using System;
using System.Collections.Generic;
using System.Linq;
using VRFCommon;
using VRFDataBase;
using VRFModel.Canvas;
using VRFModel.Enum;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFSelectionLogic;
using VRFCommon.Units;
using VRFCommon.Units.Enum;

namespace VRFProject.Piping.Helper
{
    /// <summary>
    /// Process-wide singleton; the three helper references are taken once in the private
    /// constructor, so every check shares the same project and database helpers.
    /// </summary>
    [Serializable]
    public class AreaMinRefrigerantHelper
    {
        private ProjectContainerHelpr projHelper;

        private DBPipingThicknessHelper DBPipingHelper;

        /// <summary>
        /// Source of the per-length refrigerant mass for a pipe diameter, used by
        /// GetReleaseRefOfPipes.
        /// </summary>
        private DBPipingRefrigerantHelper DBRefrigerantHelper;

        /// <summary>
        /// Created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static AreaMinRefrigerantHelper Instance;

        private AreaMinRefrigerantHelper()
        {
            projHelper = ProjectContainerHelpr.GetInstance();
            DBPipingHelper = DBPipingThicknessHelper.GetInstance();
            DBRefrigerantHelper = DBPipingRefrigerantHelper.GetInstance();
        }

        /// <summary>
        /// Lazily creates the single instance on first use; every later call returns that same
        /// object.
        /// </summary>
        public static AreaMinRefrigerantHelper GetInstance()
        {
            if (Instance == null)
            {
                Instance = new AreaMinRefrigerantHelper();
            }
            return Instance;
        }

        /// <summary>
        /// Runs the released-refrigerant check for one piping system and returns a PipingCheckItem
        /// of type ReleasedRefrigerant. For each indoor unit it computes the releasable amount,
        /// caps it at the total charge, then tests the unit's rooms; failures are collected in a
        /// ReleaseRefrigerantDeviceCount and each non-empty list becomes one error tip. If the
        /// system has no indoor units, no tip is added.
        /// </summary>
        public PipingCheckItem CheckSafetyOfRefrigerant(BasePipingSys PipingSys)
        {
            List<P_IDU> m_AllIndoors = PipingSys.GetAllIndoors();
            // A fresh set of result lists for this run, attached to the system before the loop
            // fills it, so the system holds this run's lists and not those of an earlier run.
            ReleaseRefrigerantDeviceCount DeviceCount = new ReleaseRefrigerantDeviceCount();
            PipingSys.m_ReleaseRefrigerantDeviceCount = DeviceCount;

            PipingCheckItem pipingCheckItem = new PipingCheckItem();//泄漏管路检验
            pipingCheckItem.m_CheckType = PipingCheckItemType.ReleasedRefrigerant;

            // Total charge of the whole system, computed once and used both as the cap on each
            // unit's release and as the Mc value compared in the European room rules.
            Weight MC = PipingSys.CalcAllRefrigerant();

            // Runs before any per-unit release is computed in the loop below, ahead of the R32
            // path that stores a result on a pipe and reuses it while CalcResultFlag is set.
            PipingSys.ClearAllBlockValveRefrigerant();
            foreach (P_IDU ltIDU in m_AllIndoors)
            {
                // Filled by the upstream walk with the pipes from this indoor unit up to its
                // valve, nearest the unit first; a new list per unit keeps one unit's path out of
                // the next.
                List<CuPipe> ltPipes = new List<CuPipe>();
                // Must come before the room check, because for R32 it is also where m_IsConnectSSV
                // is set to true when a valve is found upstream.
                Weight ReleasedRefrigerant = this.GetReleasedRefrigerant(PipingSys, MC, ltIDU, ltPipes);

                // The release can never exceed the whole charge; for example a computed 12 kg
                // against a 10 kg charge is replaced by 10 kg.
                if (ReleasedRefrigerant.GetValue(WeightUnit.kg) > MC.GetValue(WeightUnit.kg))
                {
                    ReleasedRefrigerant = MC;
                }

                // A unit without any room information cannot be checked and is listed under
                // DeviceNotSetRoomInfo instead.
                if (ltIDU.m_IDU.m_RoomContext.RoomInfos.Count > 0)
                {

                    foreach (RoomInfo roominfo in ltIDU.m_IDU.m_RoomContext.RoomInfos)
                    {
                        // Rooms are tested in order and the loop stops at the first room that
                        // fails, so each unit is added at most once to each failure list.
                        if (!this.CheckMaximumRoomRefrigerantLimit(DeviceCount, ltIDU, roominfo, ReleasedRefrigerant, MC))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    DeviceCount.DeviceNotSetRoomInfo.Add(ltIDU);
                }
            }

            // Drops the "P4" entry from the system's messages before this run's tips are produced.
            PipingSys.m_Mes.Remove("P4");
            // Each non-empty list marks the item failed and adds one error tip with its code;
            // m_IsSuccess is only ever set to false here, so its success value comes from the
            // PipingCheckItem constructor.
            if (DeviceCount.DeviceNotSetRoomInfo.Count > 0)
            {
                pipingCheckItem.m_IsSuccess = false;
                pipingCheckItem.AddPipingTip(MesType.Error, "P40001", DeviceCount.DeviceNotSetRoomInfo, GetStringOfList(DeviceCount.DeviceNotSetRoomInfo));
            }
            if (DeviceCount.DeviceReleaseRefExceedLimit.Count > 0)
            {
                pipingCheckItem.m_IsSuccess = false;
                pipingCheckItem.AddPipingTip(MesType.Error, "P40002", DeviceCount.DeviceReleaseRefExceedLimit, GetStringOfList(DeviceCount.DeviceReleaseRefExceedLimit));
            }
            if (DeviceCount.DeviceNeedSSV.Count > 0)
            {
                pipingCheckItem.m_IsSuccess = false;
                pipingCheckItem.AddPipingTip(MesType.Error, "P40003", DeviceCount.DeviceNeedSSV, GetStringOfList(DeviceCount.DeviceNeedSSV));
            }
            if (DeviceCount.DeviceNeedSA.Count > 0)
            {
                pipingCheckItem.m_IsSuccess = false;
                pipingCheckItem.AddPipingTip(MesType.Error, "P40004", DeviceCount.DeviceNeedSA, GetStringOfList(DeviceCount.DeviceNeedSA));
            }
            // Rooms are not devices, so this tip goes through AddTip with the room names only,
            // rather than AddPipingTip with a device list.
            if (DeviceCount.RoomNeedMV.Count > 0)
            {
                pipingCheckItem.m_IsSuccess = false;
                pipingCheckItem.AddTip(MesType.Error, "P40005", GetStringOfList(DeviceCount.RoomNeedMV));
            }

            return pipingCheckItem;
        }

        /// <summary>
        /// Joins indoor-unit names as "[name];" pieces; two units named A and B give "[A];[B];".
        /// Devices that are not P_IDU are skipped, and an empty list gives "".
        /// </summary>
        private string GetStringOfList(List<BaseConnDev> devices)
        {
            string result = "";
            foreach (BaseConnDev device in devices)
            {
                P_IDU m_P_IDU = device as P_IDU;
                if (m_P_IDU != null)
                {
                    result += "[" + m_P_IDU.m_IDU.m_IDUName + "];";
                }
            }
            return result;
        }

        /// <summary>
        /// Room overload of the name join; null entries are skipped, so a list of only nulls gives
        /// "".
        /// </summary>
        private string GetStringOfList(List<Room> rooms)
        {
            string result = "";
            foreach (Room device in rooms)
            {
                if (device != null)
                {
                    Room m_Room = device;
                    result += "[" + m_Room.m_RoomName + "];";
                }
            }
            return result;
        }

        /// <summary>
        /// Tests one indoor unit against one room and returns false when a limit is exceeded, after
        /// adding the unit to the matching failure lists in CountDevices. Mrel is the unit's capped
        /// releasable amount and Mc the system's total charge. Every branch that adds the unit to a
        /// list also sets the result to false, and a project type matching neither case returns
        /// true without recording anything.
        /// </summary>
        private bool CheckMaximumRoomRefrigerantLimit(ReleaseRefrigerantDeviceCount CountDevices, P_IDU IDU, RoomInfo Room, Weight Mrel, Weight Mc)
        {
            // Stays true unless a branch below records a failure.
            bool flag = true;
            Weight Humidifying = new Weight();
            Weight Cooling_UF_Or_UV = new Weight();
            Weight Cooling_HF_Or_Y = new Weight();
            // Effective height depends on the indoor unit's series type, so the same room can give
            // different capacities for different units; the release height is read separately and
            // only compared to 1.8.
            Length effectiveHeight = Room.GetEffectiveHeight(IDU.m_IDU.m_IDUInfo.m_IDUSeriesType);
            Length height = Room.GetH0ReleaseHeight();
            Area2 effectiveArea = Room.GetEffectiveArea2();
            switch (projHelper.GetCurrProject().m_ProjectContext.m_ReleasableRefrigerantType)
            {
                //国标B1
                case ReleasableRefrigerantType.Europe:
                    {
                        // Fixed upper value used for Mc in rooms that are not the lowest, when the
                        // unit has a built-in sensor or safety alarms and is connected to an SSV.
                        Weight h0 = new Weight { CalcValue = 79.82 };
                        // Two room capacities scale with effective area times effective height;
                        // for area 20 and height 2.5 the first is 20 × 0.1535 × 2.5 = 7.675 and
                        // the second 20 × 0.23025 × 2.5 = 11.5125.
                        Cooling_UF_Or_UV.CalcValue = effectiveArea.CalcValue * 0.1535 * effectiveHeight.CalcValue;       //（制冷工况）
                        Cooling_HF_Or_Y.CalcValue = effectiveArea.CalcValue * 0.23025 * effectiveHeight.CalcValue;     //（制冷工况）
                        // In the lowest room the smaller UF/UV capacity is the main limit;
                        // elsewhere the HF/Y capacity takes that role and h0 becomes the upper
                        // bound.
                        if (Room.m_Room.m_IsLowest)
                        {
                            // A unit with a built-in refrigerant sensor follows the same rule as
                            // one with safety alarms fitted below.
                            if (IDU.m_IDU.m_IDUInfo.m_IDUSeriesType.m_IsRefSensorBuiltIn)
                            {
                                if (IDU.m_IsConnectSSV)
                                {
                                    // With an SSV connected, both the whole charge and the unit's
                                    // own release are checked; with area 20 and height 2.5, Mc =
                                    // 12 fails against 11.5125 even if Mrel is below 7.675.
                                    if (Mc.GetValue(WeightUnit.kg) > Cooling_HF_Or_Y.GetValue(WeightUnit.kg) ||
                                        Mrel.GetValue(WeightUnit.kg) > Cooling_UF_Or_UV.GetValue(WeightUnit.kg))
                                    {
                                        flag = false;
                                        CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                                    }
                                }
                                else
                                {
                                    // Without an SSV only the whole charge is compared, and a
                                    // failure also lists the unit as needing an SSV.
                                    if (Mc.GetValue(WeightUnit.kg) > Cooling_UF_Or_UV.GetValue(WeightUnit.kg))
                                    {
                                        flag = false;
                                        CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                                        CountDevices.DeviceNeedSSV.Add(IDU);
                                    }
                                }
                            }
                            else
                            {
                                // Without a built-in sensor, a unit with at least one safety alarm
                                // is judged like a sensor unit.
                                if (IDU.m_IDU.m_obSafetyAlarms.Count > 0)
                                {
                                    if (IDU.m_IsConnectSSV)
                                    {
                                        if (Mc.GetValue(WeightUnit.kg) > Cooling_HF_Or_Y.GetValue(WeightUnit.kg) ||
                                            Mrel.GetValue(WeightUnit.kg) > Cooling_UF_Or_UV.GetValue(WeightUnit.kg))
                                        {
                                            flag = false;
                                            CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                                        }
                                    }
                                    else
                                    {
                                        if (Mc.GetValue(WeightUnit.kg) > Cooling_UF_Or_UV.GetValue(WeightUnit.kg))
                                        {
                                            flag = false;
                                            CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                                            CountDevices.DeviceNeedSSV.Add(IDU);
                                        }
                                    }
                                }
                                else
                                {
                                    // With neither sensor nor alarm, a failure lists the unit as
                                    // needing a safety alarm, and also an SSV when none is
                                    // connected.
                                    if (height.CalcValue >= 1.8)
                                    {
                                        if (Mc.GetValue(WeightUnit.kg) > Cooling_UF_Or_UV.GetValue(WeightUnit.kg))
                                        {
                                            flag = false;
                                            CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                                            CountDevices.DeviceNeedSA.Add(IDU);
                                            if (!IDU.m_IsConnectSSV)
                                            {
                                                CountDevices.DeviceNeedSSV.Add(IDU);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (Mc.GetValue(WeightUnit.kg) > Cooling_UF_Or_UV.GetValue(WeightUnit.kg))
                                        {
                                            flag = false;
                                            CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                                            CountDevices.DeviceNeedSA.Add(IDU);
                                            if (!IDU.m_IsConnectSSV)
                                            {
                                                CountDevices.DeviceNeedSSV.Add(IDU);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Rooms that are not the lowest: the same sensor, SSV and alarm
                            // structure as above, with the capacities shifted up one level.
                            if (IDU.m_IDU.m_IDUInfo.m_IDUSeriesType.m_IsRefSensorBuiltIn)
                            {
                                if (IDU.m_IsConnectSSV)
                                {
                                    // With an SSV the whole charge is bounded by the fixed h0 and
                                    // the unit's release by the HF/Y capacity.
                                    if (Mc.GetValue(WeightUnit.kg) > h0.GetValue(WeightUnit.kg) ||
                                        Mrel.GetValue(WeightUnit.kg) > Cooling_HF_Or_Y.GetValue(WeightUnit.kg))
                                    {
                                        flag = false;
                                        CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                                    }
                                }
                                else
                                {
                                    // Without an SSV the whole charge must fit the HF/Y capacity,
                                    // or the unit is listed as needing an SSV.
                                    if (Mc.GetValue(WeightUnit.kg) > Cooling_HF_Or_Y.GetValue(WeightUnit.kg))
                                    {
                                        flag = false;
                                        CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                                        CountDevices.DeviceNeedSSV.Add(IDU);
                                    }
                                }
                            }
                            else
                            {
                                // Safety alarms fitted in place of a built-in sensor give the same
                                // limits as the sensor case.
                                if (IDU.m_IDU.m_obSafetyAlarms.Count > 0)
                                {
                                    if (IDU.m_IsConnectSSV)
                                    {
                                        if (Mc.GetValue(WeightUnit.kg) > h0.GetValue(WeightUnit.kg) ||
                                            Mrel.GetValue(WeightUnit.kg) > Cooling_HF_Or_Y.GetValue(WeightUnit.kg))
                                        {
                                            flag = false;
                                            CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                                        }
                                    }
                                    else
                                    {
                                        if (Mc.GetValue(WeightUnit.kg) > Cooling_HF_Or_Y.GetValue(WeightUnit.kg))
                                        {
                                            flag = false;
                                            CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                                            CountDevices.DeviceNeedSSV.Add(IDU);
                                        }
                                    }
                                }
                                else
                                {
                                    // With neither sensor nor alarm, the release height decides
                                    // the limit: at 1.8 or more the larger HF/Y capacity applies,
                                    // below it the smaller UF/UV capacity.
                                    if (height.CalcValue >= 1.8)
                                    {
                                        if (Mc.GetValue(WeightUnit.kg) > Cooling_HF_Or_Y.GetValue(WeightUnit.kg))
                                        {
                                            flag = false;
                                            CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                                            CountDevices.DeviceNeedSA.Add(IDU);
                                            if (!IDU.m_IsConnectSSV)
                                            {
                                                CountDevices.DeviceNeedSSV.Add(IDU);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Same listing as the branch above: exceeded, needs a
                                        // safety alarm, and needs an SSV if none is connected.
                                        if (Mc.GetValue(WeightUnit.kg) > Cooling_UF_Or_UV.GetValue(WeightUnit.kg))
                                        {
                                            flag = false;
                                            CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                                            CountDevices.DeviceNeedSA.Add(IDU);
                                            if (!IDU.m_IsConnectSSV)
                                            {
                                                CountDevices.DeviceNeedSSV.Add(IDU);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                //UL
                case ReleasableRefrigerantType.North_American:
                    {
                        // Only one capacity is used for this type; for area 20 and height 2.5 it
                        // is 20 × 0.153 × 2.5 = 7.65.
                        Humidifying.CalcValue = effectiveArea.CalcValue * 0.153 * effectiveHeight.CalcValue;        //（加湿工况）
                        // Only the unit's own release is compared here, not the whole charge, and
                        // no SSV or alarm need is recorded.
                        if (Mrel.GetValue(WeightUnit.kg) > Humidifying.GetValue(WeightUnit.kg))
                        {
                            CountDevices.DeviceReleaseRefExceedLimit.Add(IDU);
                            flag = false;
                        }
                        break;
                    }
            }
            return flag;
        }

        private bool GetTheMinimumRoomArea(Weight weight, RoomInfo Room)
        {
            Area2 Humidifying = new Area2();
            Area2 Cooling_UF_Or_UV = new Area2();
            Area2 Cooling_HF_Or_Y = new Area2();

            switch (projHelper.GetCurrProject().m_ProjectContext.m_ReleasableRefrigerantType)
            {
                //国标B1
                case ReleasableRefrigerantType.Europe:
                    {
                        Cooling_UF_Or_UV.CalcValue = weight.CalcValue / (0.1535 * Room.m_Room.m_Height.CalcValue);        //（制冷工况）
                        Cooling_HF_Or_Y.CalcValue = weight.CalcValue / (0.23025 * Room.m_Room.m_Height.CalcValue);        //（制冷工况）
                        break;
                    }
                //UL
                case ReleasableRefrigerantType.North_American:
                    {
                        Humidifying.CalcValue = weight.CalcValue / (0.153 * Room.m_Room.m_Height.CalcValue);              //（加湿工况）
                        break;
                    }
            }
            return true;
        }

        /// <summary>
        /// Chooses the release calculation by the refrigerant of the system's outdoor unit type;
        /// any type other than R410A and R32 returns a freshly constructed Weight.
        /// </summary>
        private Weight GetReleasedRefrigerant(BasePipingSys PipingSys, Weight Mc, P_IDU ltIDU, List<CuPipe> ltPipes)
        {
            ProjectSystem projectSystem = PipingSys.GetProjectSystem();
            Weight value = new Weight();
            switch (projectSystem.m_ODUInfo.m_ODUType.m_RefrigerantType)
            {
                case RefrigerantType.R410A:
                    value = this.GetReleasedRefrigerant_R410A(PipingSys, ltIDU, ltPipes);
                    break;
                case RefrigerantType.R32:
                    value = this.GetReleasedRefrigerant_R32(PipingSys, Mc, ltIDU, ltPipes);
                    break;
            }
            return value;
        }

        private Weight GetReleasedRefrigerant_R410A(BasePipingSys PipingSys, P_IDU ltIDU, List<CuPipe> ltPipes)
        {
            double douResult = 0.0;
            return new Weight { CalcValue = douResult };
        }

        /// <summary>
        /// Computes how much refrigerant an indoor unit could release, from the section behind the
        /// nearest upstream valve. When a valve and a pipe next to it are found, the result is
        /// computed once, stored on that pipe and reused for every other unit behind the same pipe;
        /// otherwise the whole charge Mc is returned.
        /// </summary>
        private Weight GetReleasedRefrigerant_R32(BasePipingSys PipingSys, Weight Mc, P_IDU ltIDU, List<CuPipe> ltPipes)
        {
            ProjectSystem projectSystem = PipingSys.GetProjectSystem();
            // Fills ltPipes from the indoor unit upward; the returned device is the valve-like
            // device the walk stopped at, or null if none was reached.
            BaseConnDev valve = this.TraverseUpstreamValve(ltIDU, ltPipes);
            // The last pipe added is the one nearest the valve, which is the key for the cached
            // result.
            CuPipe cuPipe = ((ltPipes.Count > 0) ? ltPipes[ltPipes.Count - 1] : null);
            // A valve with no collected pipe, as when the walk stops at a BlockValveStandard
            // without adding a pipe, falls through to returning the whole charge.
            if (valve != null && cuPipe != null)
            {
                // Read later by CheckMaximumRoomRefrigerantLimit; this method only ever sets it to
                // true.
                ltIDU.m_IsConnectSSV = true;
                // Skips the calculation when another indoor unit behind the same pipe has already
                // stored a result in this run.
                if (!cuPipe.CalcResultFlag)
                {
                    double DouHumidifyingMode = 0.0;
                    List<CuPipe> ltCalcPipes = new List<CuPipe>();
                    List<P_IDU> ltCalcIndoors = new List<P_IDU>();
                    // Gathers the pipes and indoor units whose refrigerant counts for this valve's
                    // section.
                    this.TraverseValveDownstream(valve, cuPipe, PipingSys, ltCalcPipes, ltCalcIndoors);
                    double ReleaseRef_Cooling_Mv1 = 0.0;
                    double ReleaseRef_Heating_Mv1 = 0.0;
                    double ReleaseRef_Heating_MNA = 0.0;
                    // Both heating values stay 0 for Europe, so only the cooling total feeds the
                    // maximum in that case.
                    switch (projHelper.GetCurrProject().m_ProjectContext.m_ReleasableRefrigerantType)
                    {
                        //国标B1
                        case ReleasableRefrigerantType.Europe:
                            {
                                ReleaseRef_Cooling_Mv1 = this.GetReleaseRefOfPipes(ltCalcPipes, RefrigerantType.R32, ReleasableRefrigerantType.Europe, OperatingModeType.Cooling) + this.GetReleaseRefOfIndoors(ltCalcIndoors, RefrigerantType.R32, ReleasableRefrigerantType.Europe, OperatingModeType.Cooling);
                                // Adds terms for the total charge and the outdoor type's m_TCL to
                                // the section amount; with a section amount of 1.2, Mc 15 and
                                // m_TCL 50 the result is 1.2 + 2.0 + 0.14 + 0.084 = 3.424.
                                DouHumidifyingMode = Math.Max(ReleaseRef_Cooling_Mv1, Math.Max(ReleaseRef_Heating_Mv1, ReleaseRef_Heating_MNA)) + Mc.CalcValue / 7.5 + projectSystem.m_ODUInfo.m_ODUType.m_TCL * 0.0028 + 0.084;//基本要求
                                break;
                            }
                        //UL
                        case ReleasableRefrigerantType.North_American:
                            {
                                // Cooling and heating totals are both computed from the same pipes
                                // and indoor units, each with its own mode's table values.
                                ReleaseRef_Cooling_Mv1 = this.GetReleaseRefOfPipes(ltCalcPipes, RefrigerantType.R32, ReleasableRefrigerantType.North_American, OperatingModeType.Cooling) + this.GetReleaseRefOfIndoors(ltCalcIndoors, RefrigerantType.R32, ReleasableRefrigerantType.North_American, OperatingModeType.Cooling);
                                ReleaseRef_Heating_Mv1 = this.GetReleaseRefOfPipes(ltCalcPipes, RefrigerantType.R32, ReleasableRefrigerantType.North_American, OperatingModeType.Heating) + this.GetReleaseRefOfIndoors(ltCalcIndoors, RefrigerantType.R32, ReleasableRefrigerantType.North_American, OperatingModeType.Heating);
                                ReleaseRef_Heating_MNA = this.GetReleaseRefOfPipes(ltCalcPipes, RefrigerantType.R32, ReleasableRefrigerantType.North_American, OperatingModeType.Heating) + this.GetReleaseRefOfIndoors(ltCalcIndoors, RefrigerantType.R32, ReleasableRefrigerantType.North_American, OperatingModeType.Heating);
                                // The largest mode total plus a fixed 0.204; cooling 1.0 and
                                // heating 1.3 give 1.504.
                                DouHumidifyingMode = Math.Max(ReleaseRef_Cooling_Mv1, Math.Max(ReleaseRef_Heating_Mv1, ReleaseRef_Heating_MNA)) + 0.204;//加湿工况
                                break;
                            }
                    }
                    // Storing the result and setting the flag together lets later units behind
                    // this pipe return it directly.
                    cuPipe.m_ReleasedRefrigerant = new Weight { CalcValue = DouHumidifyingMode };
                    cuPipe.CalcResultFlag = true;
                }
                return cuPipe.m_ReleasedRefrigerant;
            }
            else
            {
                // With no valve found upstream, all of the system's charge counts as releasable
                // for this unit.
                return Mc;
            }
        }

        /// <summary>
        /// Starts the upstream walk at the indoor unit's own upstream device, with the unit itself
        /// as the device the walk came from.
        /// </summary>
        private BaseConnDev TraverseUpstreamValve(P_IDU ltIDU, List<CuPipe> ltPipes)
        {
            BaseConnDev baseConnDev = this.TraverseUpstreamDev(ltIDU.m_UpstreamDev, ltIDU, ltPipes);
            return baseConnDev;
        }

        /// <summary>
        /// Recursive upstream walk: at each device it adds the pipe or pipes whose m_NextDev is
        /// connDev, the device the walk came from, then moves up through m_UpstreamDev. It stops
        /// and returns the device at ModeCvert and block valve types, and returns null at a null
        /// upstream or any type not listed. For IDU ← BranchY ← ModeCvert2 the list ends as
        /// [BranchY pipe to the unit, ModeCvert2 pipe to the BranchY] and ModeCvert2 is returned.
        /// Each case casts by m_DevType, so the device type must match its runtime class.
        /// </summary>
        private BaseConnDev TraverseUpstreamDev(BaseConnDev upstreamDev, BaseConnDev connDev, List<CuPipe> ltPipes)
        {
            BaseConnDev baseConnDev = null;
            if (upstreamDev != null)
            {
                switch (upstreamDev.m_DevType)
                {
                    // A main pipe with its own block valve ends the walk at that valve, adding the
                    // valve's first pipe.
                    case DevType.MainPipe:
                        {
                            P_MainPipe mainPipeDev = upstreamDev as P_MainPipe;
                            BlockValve1 blockValve = mainPipeDev.m_BlockValve1;
                            if (blockValve != null)
                            {
                                ltPipes.Add(blockValve.m_Pipe1);
                                baseConnDev = blockValve;
                            }
                            else
                            {
                                ltPipes.Add(mainPipeDev.m_Pipe);
                                // Without a block valve the walk only continues when the main pipe
                                // sits directly under an outdoor unit; otherwise it returns null.
                                if (upstreamDev.m_UpstreamDev as P_ODU != null)
                                {
                                    baseConnDev = this.TraverseUpstreamDev(upstreamDev.m_UpstreamDev, upstreamDev, ltPipes);
                                }
                            }
                            break;
                        }
                    case DevType.ODU:
                        {
                            P_ODU odu = upstreamDev as P_ODU;
                            // The walk passes through an outdoor unit only when its type has a
                            // built-in SSV, continuing into the unit's block valve; otherwise it
                            // ends with null.
                            if (odu.m_ODU.m_ODUType.m_IsSSVBulitIn)
                            {
                                baseConnDev = this.TraverseUpstreamDev(odu.m_BlockValve, odu, ltPipes);
                            }
                            break;
                        }
                    // Translators and combined branches add their single pipe toward the indoor
                    // side without checking which device it leads to.
                    case DevType.Translator:
                        {
                            P_Translator translator = upstreamDev as P_Translator;
                            ltPipes.Add(translator.m_ToIndoor);
                            baseConnDev = this.TraverseUpstreamDev(upstreamDev.m_UpstreamDev, upstreamDev, ltPipes);
                            break;
                        }
                    // Passed through without adding a pipe.
                    case DevType.BranchYCombinedKIT:
                        {
                            baseConnDev = this.TraverseUpstreamDev(upstreamDev.m_UpstreamDev, upstreamDev, ltPipes);
                            break;
                        }
                    // BranchA is handled as a BranchY; only the outlet pipe that leads to the
                    // device below is added, so at most one per outlet that matches.
                    case DevType.BranchY:
                    case DevType.BranchA:
                        {
                            BranchY branchY = upstreamDev as BranchY;
                            if (branchY.m_Pipe1.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchY.m_Pipe1);
                            }
                            if (branchY.m_Pipe2.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchY.m_Pipe2);
                            }
                            baseConnDev = this.TraverseUpstreamDev(upstreamDev.m_UpstreamDev, upstreamDev, ltPipes);
                            break;
                        }
                    // Same outlet matching as BranchY, over four outlet pipes.
                    case DevType.BranchT4:
                        {
                            BranchT4 branchT = upstreamDev as BranchT4;
                            if (branchT.m_Pipe1.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchT.m_Pipe1);
                            }
                            if (branchT.m_Pipe2.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchT.m_Pipe2);
                            }
                            if (branchT.m_Pipe3.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchT.m_Pipe3);
                            }
                            if (branchT.m_Pipe4.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchT.m_Pipe4);
                            }
                            baseConnDev = this.TraverseUpstreamDev(upstreamDev.m_UpstreamDev, upstreamDev, ltPipes);
                            break;
                        }
                    // Same outlet matching over eight outlet pipes.
                    case DevType.BranchT8:
                        {
                            BranchT8 branchT2 = upstreamDev as BranchT8;
                            if (branchT2.m_Pipe1.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchT2.m_Pipe1);
                            }
                            if (branchT2.m_Pipe2.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchT2.m_Pipe2);
                            }
                            if (branchT2.m_Pipe3.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchT2.m_Pipe3);
                            }
                            if (branchT2.m_Pipe4.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchT2.m_Pipe4);
                            }
                            if (branchT2.m_Pipe5.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchT2.m_Pipe5);
                            }
                            if (branchT2.m_Pipe6.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchT2.m_Pipe6);
                            }
                            if (branchT2.m_Pipe7.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchT2.m_Pipe7);
                            }
                            if (branchT2.m_Pipe8.m_NextDev == connDev)
                            {
                                ltPipes.Add(branchT2.m_Pipe8);
                            }
                            baseConnDev = this.TraverseUpstreamDev(upstreamDev.m_UpstreamDev, upstreamDev, ltPipes);
                            break;
                        }
                    // Adds the combined branch's pipe toward the indoor side and keeps walking up.
                    case DevType.BranchYCombined:
                        {
                            BranchCombined branchCombined = upstreamDev as BranchCombined;
                            ltPipes.Add(branchCombined.m_ToIDU);
                            baseConnDev = this.TraverseUpstreamDev(upstreamDev.m_UpstreamDev, upstreamDev, ltPipes);
                            break;
                        }
                    // Mode converters end the walk and are returned as the valve even when none of
                    // their pipes leads to connDev.
                    case DevType.ModeCvert1:
                        {
                            ModeCvert1 modeCvert = upstreamDev as ModeCvert1;
                            if (modeCvert.m_Pipe1.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert.m_Pipe1);
                            }
                            baseConnDev = modeCvert;
                            break;
                        }
                    case DevType.ModeCvert2:
                        {
                            ModeCvert2 modeCvert2 = upstreamDev as ModeCvert2;
                            if (modeCvert2.m_Pipe1.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert2.m_Pipe1);
                            }
                            if (modeCvert2.m_Pipe2.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert2.m_Pipe2);
                            }
                            baseConnDev = modeCvert2;
                            break;
                        }
                    // Four- and eight-outlet converters follow the same rule: add the matching
                    // outlet pipes, then stop here.
                    case DevType.ModeCvert4:
                        {
                            ModeCvert4 modeCvert3 = upstreamDev as ModeCvert4;
                            if (modeCvert3.m_Pipe1.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert3.m_Pipe1);
                            }
                            if (modeCvert3.m_Pipe2.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert3.m_Pipe2);
                            }
                            if (modeCvert3.m_Pipe3.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert3.m_Pipe3);
                            }
                            if (modeCvert3.m_Pipe4.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert3.m_Pipe4);
                            }

                            baseConnDev = modeCvert3;
                            break;
                        }
                    case DevType.ModeCvert8:
                        {
                            ModeCvert8 modeCvert4 = upstreamDev as ModeCvert8;
                            if (modeCvert4.m_Pipe1.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert4.m_Pipe1);
                            }
                            if (modeCvert4.m_Pipe2.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert4.m_Pipe2);
                            }
                            if (modeCvert4.m_Pipe3.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert4.m_Pipe3);
                            }
                            if (modeCvert4.m_Pipe4.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert4.m_Pipe4);
                            }
                            if (modeCvert4.m_Pipe5.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert4.m_Pipe5);
                            }
                            if (modeCvert4.m_Pipe6.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert4.m_Pipe6);
                            }
                            if (modeCvert4.m_Pipe7.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert4.m_Pipe7);
                            }
                            if (modeCvert4.m_Pipe8.m_NextDev == connDev)
                            {
                                ltPipes.Add(modeCvert4.m_Pipe8);
                            }
                            baseConnDev = modeCvert4;
                            break;
                        }
                    // Ends the walk without adding a pipe, which leaves ltPipes empty when this
                    // valve is directly above the unit.
                    case DevType.BlockValveStandard:
                        {
                            BlockValve1 blockValveStandard = upstreamDev as BlockValve1;
                            baseConnDev = blockValveStandard;
                            break;
                        }
                    // Adds the valve's first pipe when it leads to connDev, then ends the walk
                    // here.
                    case DevType.BlockValve1:
                        {
                            BlockValve1 blockValve2 = upstreamDev as BlockValve1;
                            if (blockValve2.m_Pipe1.m_NextDev == connDev)
                            {
                                ltPipes.Add(blockValve2.m_Pipe1);
                            }
                            baseConnDev = blockValve2;
                            break;
                        }
                }
            }
            return baseConnDev;
        }
        //从阀出去找配管
        private void TraverseValveDownstream(BaseConnDev valve, CuPipe cuPipe, BasePipingSys PipingSys, List<CuPipe> calcPipes, List<P_IDU> calcIndoors)
        {
            // Collects into calcPipes and calcIndoors what counts for a valve's section, with
            // cuPipe being the pipe next to the valve found by the upstream walk. A null valve or
            // a type not listed adds nothing, which leaves both totals at 0.
            if (valve != null)
            {
                switch (valve.m_DevType)
                {
                    // A standard block valve counts every pipe returned by GetAllPipes(true) and
                    // every indoor unit of the system.
                    case DevType.BlockValveStandard:
                        calcPipes.AddRange(PipingSys.GetAllPipes(true));
                        calcIndoors.AddRange(PipingSys.GetAllIndoors());
                        break;
                    case DevType.BlockValve1:
                        {
                            BaseBlockValve blockValve1 = valve as BaseBlockValve;
                            switch (blockValve1.m_BlockValve.m_BlockValveType)
                            {
                                // An outdoor-type block valve counts its own pipe plus
                                // GetAllPipes(false) and all indoor units.
                                case BlockValveType.Outdoor:
                                    calcPipes.Add(cuPipe);
                                    calcPipes.AddRange(PipingSys.GetAllPipes(false));
                                    calcIndoors.AddRange(PipingSys.GetAllIndoors());
                                    break;
                                // Any other BlockValve1 type counts its own pipe and passes the
                                // device beyond that pipe to the four-argument overload.
                                default:
                                    calcPipes.Add(cuPipe);
                                    this.TraverseValveDownstream(cuPipe.m_NextDev, PipingSys, calcPipes, calcIndoors);
                                    break;
                            }
                            break;
                        }
                    // Multi-outlet block valves count the pipe next to the valve and continue from
                    // the device it leads to.
                    case DevType.BlockValve2:
                    case DevType.BlockValve4:
                    case DevType.BlockValve8:
                        calcPipes.Add(cuPipe);
                        this.TraverseValveDownstream(cuPipe.m_NextDev, PipingSys, calcPipes, calcIndoors);
                        break;
                    // Mode converters are handled like multi-outlet block valves.
                    case DevType.ModeCvert1:
                    case DevType.ModeCvert2:
                    case DevType.ModeCvert4:
                    case DevType.ModeCvert8:
                        calcPipes.Add(cuPipe);
                        this.TraverseValveDownstream(cuPipe.m_NextDev, PipingSys, calcPipes, calcIndoors);
                        break;
                    default:
                        break;
                }
            }
        }

        //从阀出去找配件
        private void TraverseValveDownstream(BaseConnDev valve, BasePipingSys PipingSys, List<CuPipe> calcPipes, List<P_IDU> calcIndoors)
        {
            if (valve != null)
            {
                switch (valve.m_DevType)
                {
                    case DevType.MainPipe:
                        break;
                    case DevType.IDU:
                        {//碰到室内机，已经到末端，结束了
                            break;
                        }
                    case DevType.ODU:
                        break;
                    case DevType.BranchY:
                        break;
                    case DevType.BranchA:
                        break;
                    case DevType.BranchT4:
                        break;
                    case DevType.BranchT8:
                        break;
                    case DevType.BranchYCombined:
                        break;
                    case DevType.ModeCvert1:
                    case DevType.ModeCvert2:
                    case DevType.ModeCvert4:
                    case DevType.ModeCvert8:
                    case DevType.BlockValve1:
                    case DevType.BlockValve2:
                    case DevType.BlockValve4:
                    case DevType.BlockValve8:
                        {
                            break;
                        }
                    case DevType.WaterTank:
                        break;
                    case DevType.HeatingRoom:
                        break;
                    case DevType.Generator:
                        break;
                    case DevType.Translator:
                        break;
                    case DevType.GeneratorBranch:
                        break;
                    case DevType.SanTong:
                        break;
                    case DevType.XDev:
                        break;
                    case DevType.CombineKIT:
                        break;
                    case DevType.BranchYCombinedKIT:
                        break;
                    case DevType.HRGenerator:
                        break;
                    case DevType.P_HRGenerator:
                        break;
                    case DevType.P_KIT:
                        break;
                }
            }
        }

        /// <summary>
        /// Sums, over all pipes, the mass per length of the gas-low, gas-high and liquid lines
        /// times the pipe length. With 0.05, 0.02 and 0.3 kg per length and length 10 the pipe adds
        /// 3.7; an empty list gives 0.
        /// </summary>
        private double GetReleaseRefOfPipes(List<CuPipe> calcPipes, RefrigerantType refType, ReleasableRefrigerantType releaseType, OperatingModeType operatingMode)
        {
            double total = 0.0;
            foreach (CuPipe pipe in calcPipes)
            {
                // Each of the three diameters is looked up separately for the given refrigerant,
                // release type and operating mode.
                Weight weight1 = DBRefrigerantHelper.GetRefMassUnitOfPipe(refType, releaseType, operatingMode, DiaType.GasLow, pipe.m_douGaseLow);
                Weight weight2 = DBRefrigerantHelper.GetRefMassUnitOfPipe(refType, releaseType, operatingMode, DiaType.GasHigh, pipe.m_douGaseHigh);
                Weight weight3 = DBRefrigerantHelper.GetRefMassUnitOfPipe(refType, releaseType, operatingMode, DiaType.Liquid, pipe.m_douLiquid);
                // The three masses are converted to kg before being added, while the length is
                // used as its CalcValue.
                total += (weight1.GetValue(WeightUnit.kg) + weight2.GetValue(WeightUnit.kg) + weight3.GetValue(WeightUnit.kg)) * pipe.m_douLength.CalcValue;
            }
            return total;
        }

        /// <summary>
        /// Sums each indoor unit's stored release weight for the given release type and mode, in
        /// kg; an empty list gives 0.
        /// </summary>
        private double GetReleaseRefOfIndoors(List<P_IDU> calcIndoors, RefrigerantType refType, ReleasableRefrigerantType releaseType, OperatingModeType operatingMode)
        {
            double total = 0.0;
            foreach (P_IDU idu in calcIndoors)
            {
                // An indoor unit that appears twice in the list is counted twice.
                total += idu.m_IDU.m_IDUInfo.m_RefReleaseWeight.GetRefReleaseWeight(releaseType, operatingMode).GetValue(WeightUnit.kg);
            }
            return total;
        }
    }
}
