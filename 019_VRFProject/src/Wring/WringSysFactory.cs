/*
 * Builds the wiring-system object for each kind of piping system. The heat-pump and hot-water
 * overloads pass their inputs straight to the wiring constructors. The heat-recovery overloads
 * first walk the indoor piping from its first branch and collect mode converters in depth-first
 * order. For each converter, GetModeCvert sorts every port into an indoor-unit list or a generator
 * list, selects the converter model from the port count and the outdoor model, and then builds a
 * W_ModeCvert. The hot-water heat-recovery overload also wraps the piping system's own generator
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFModel.HotWater;
using VRFModel.OutdoorUnit;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFProject.Wring.WringDevice;
using VRFProject.IndoorUnit;
using FileUtility;

namespace VRFProject.Wring
{
    /// <summary>
    /// Holds only static methods, and the class itself keeps no state.
    /// </summary>
    [Serializable]
    public class WringSysFactory
    {
        /// <summary>
        /// No mode-converter work is done for heat-pump piping; the outdoor info and the indoor
        /// piping go to HeatPumpWringSys unchanged.
        /// </summary>
        public static HeatPumpWringSys CreatWringFactory(BaseODUInfo ODU, HP_IndoorPipingSys m_IndoorPipingSys)
        {
            return new HeatPumpWringSys(ODU, m_IndoorPipingSys);
        }
        /// <summary>
        /// The steps run in a fixed order: collect the converters, then convert them. GetModeCvert
        /// both reads each converter's ports and writes its m_ModeConverter before
        /// HeatRecoveryWringSys receives the results.
        /// </summary>
        public static HeatRecoveryWringSys CreatWringFactory(BaseODUInfo ODU, HR_IndoorPipingSys PipingSys)
        {
            // IsImperial is the inverse of the outdoor unit's metric flag. GetModeCvert inverts it
            // back when it selects the converter model, and passes it unchanged to WringHelper.
            bool IsImperial = !ODU.IsMetric;
            // The order of this list, depth-first from the first indoor branch, becomes the order
            // of the wiring converter collection. With no first branch, the list is empty and so
            // is the collection.
            List<BaseModeCvert> ltModeCvert = GetAllModeCvertInOrder(PipingSys);
            // The outdoor model string drives converter model selection for every converter in the
            // list.
            ObservableCollection<W_ModeCvert> ltWModeCvert = GetModeCvert(IsImperial, ltModeCvert, ODU.m_strModel);
            return new HeatRecoveryWringSys(ODU, ltWModeCvert);
        }

        /// <summary>
        /// Follows the same converter steps as the heat-recovery overload, and adds a generator
        /// list taken from the piping system's own generator collection.
        /// </summary>
        public static HWHeatRecoveryWringSys CreatWringFactory(BaseODUInfo ODU, HWHR_IndoorPipingSys PipingSys)
        {
            bool IsImperial = !ODU.IsMetric;
            List<BaseModeCvert> ltModeCvert = GetAllModeCvertInOrder(PipingSys);
            ObservableCollection<W_ModeCvert> ltWModeCvert = GetModeCvert(IsImperial, ltModeCvert, ODU.m_strModel);
            // These generators come from m_obGenerator, separately from any generators that
            // GetModeCvert finds behind converter ports.
            List<W_Generator> ltGenerator = getGeneratorList(PipingSys);
            return new HWHeatRecoveryWringSys(ODU, ltWModeCvert,ltGenerator);
        }
        /// <summary>
        /// Wraps each entry's m_Generator in a W_Generator and keeps the collection's index order;
        /// an empty collection gives an empty list.
        /// </summary>
        private static List<W_Generator> getGeneratorList(HWHR_IndoorPipingSys PipingSys) 
        {
            List<W_Generator> ltGenerator = new List<W_Generator> ();
            for (int i = 0; i < PipingSys.m_obGenerator.Count; i++) 
            
            {
                W_Generator w = new W_Generator(PipingSys.m_obGenerator[i].m_Generator);
                ltGenerator.Add(w);
            }

            return ltGenerator;
        }

        /// <summary>
        /// No traversal happens here: the outdoor info, indoor units and generators are handed to
        /// HeatWaterWring as given.
        /// </summary>
        public static HeatWaterWring CreatWringFactory(VRFModel.OutdoorUnit.BaseODUInfo ODU, List<SystemIDU> IDUs, List<Generator> ItGenerator)
        {
            return new HeatWaterWring(ODU, IDUs, ItGenerator);
        }


        /// <summary>
        /// For each converter, builds two dictionaries keyed by port number, from 1 up to the
        /// converter's port count. One holds the indoor units and the other the generators that can
        /// be reached through that port. Each port handled below goes into exactly one of the two
        /// dictionaries, so Dictionary.Add never gets a duplicate key.
        /// </summary>
        private static ObservableCollection<W_ModeCvert> GetModeCvert(bool IsImperial, List<BaseModeCvert> ltModeCvert, string m_oduModel)
        {
            ObservableCollection<W_ModeCvert> ltWCvert = new ObservableCollection<W_ModeCvert>();
            // These two locals are reassigned for every port. Each GetAll call returns a new list,
            // so no two dictionary entries share a list.
            List<SystemIDU> ltIDU = new List<SystemIDU>();
            List<P_HRGenerator> ltGenerator = new List<P_HRGenerator>();
            // One helper instance from GetInstance serves every converter in the loop.
            HR_PipingSelectHelper helper = HR_PipingSelectHelper.GetInstance();
            foreach (BaseModeCvert cvert in ltModeCvert)
            {
                // New dictionaries for each converter keep one converter's ports out of the next
                // converter's wiring.
                Dictionary<int, List<SystemIDU>> dicIDU = new Dictionary<int, List<SystemIDU>>();
                Dictionary<int, List<P_HRGenerator>> dicHRGenerator = new Dictionary<int, List<P_HRGenerator>>();

                // A converter whose DevType matches none of the four cases below reads no ports
                // and gets no model selected here, so its W_ModeCvert gets no branches.
                switch (cvert.m_DevType)
                {
                    // A single-port converter. Unlike the multi-port cases, it does not look
                    // through a BranchCombined, so anything other than a directly attached
                    // generator is read as indoor units.
                    case DevType.ModeCvert1:
                        ModeCvert1 ModeCvert1 = cvert as ModeCvert1;
                        if (ModeCvert1.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.Device.P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(1, ModeCvert1.m_Pipe1);
                            dicHRGenerator.Add(1, ltGenerator);
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(1, ModeCvert1.m_Pipe1);
                            dicIDU.Add(1, ltIDU);
                        }
                        // Model selection uses the port count, the outdoor model and the metric
                        // flag (the inverse of IsImperial). It must run before the W_ModeCvert
                        // constructor, which reads this model's power line count.
                        ModeCvert1.m_ModeConverter = helper.ModeConverterSelect(1, m_oduModel, !IsImperial);
                        break;
                    // Two ports, each decided the same way. A directly attached generator makes a
                    // generator port, and so does a combined branch whose IDU-side pipe leads to a
                    // generator; anything else makes an indoor-unit port.
                    case DevType.ModeCvert2:
                        ModeCvert2 ModeCvert2 = cvert as ModeCvert2;
                        if (ModeCvert2.m_Pipe1.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(1, ModeCvert2.m_Pipe1);
                            dicHRGenerator.Add(1, ltGenerator);
                        }
                        else if (ModeCvert2.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            // Looks one device past the combined branch: only the device on its
                            // m_ToIDU pipe decides whether this port counts as a generator port.
                            BranchCombined branchType = ModeCvert2.m_Pipe1.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(1, ModeCvert2.m_Pipe1);
                                dicHRGenerator.Add(1, ltGenerator);
                            }
                            else
                            {
                                // Example: port 1 feeding a combined branch whose IDU side reaches
                                // an indoor unit goes into dicIDU under key 1.
                                ltIDU = GetAllIDUs(1, ModeCvert2.m_Pipe1);
                                dicIDU.Add(1, ltIDU);
                            }
                        }
                        else
                        {
                            // Any other attached device is traversed for indoor units.
                            ltIDU = GetAllIDUs(1, ModeCvert2.m_Pipe1);
                            dicIDU.Add(1, ltIDU);
                        }

                        // Port 2 repeats the port 1 test with key 2. Because the port is even,
                        // GetAllIDUs or GetAllGenerators may return an empty list here. That empty
                        // list still adds an entry, which becomes a labelled branch with no
                        // devices.
                        if (ModeCvert2.m_Pipe2.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(2, ModeCvert2.m_Pipe2);
                            dicHRGenerator.Add(2, ltGenerator);
                        }
                        else if (ModeCvert2.m_Pipe2.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert2.m_Pipe2.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(2, ModeCvert2.m_Pipe2);
                                dicHRGenerator.Add(2, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(2, ModeCvert2.m_Pipe2);
                                dicIDU.Add(2, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(2, ModeCvert2.m_Pipe2);
                            dicIDU.Add(2, ltIDU);
                        }
                        // Port count 2 selects the two-port converter model.
                        ModeCvert2.m_ModeConverter = helper.ModeConverterSelect(2, m_oduModel, !IsImperial);
                        break;
                    case DevType.ModeCvert4:
                        // Four ports, each tested in turn under its own key with the same
                        // generator-or-indoor-unit rule as the two-port case.
                        ModeCvert4 ModeCvert4 = cvert as ModeCvert4;
                        //判断是里面第一个IDU是不是与外面是指定的接口
                        if (ModeCvert4.m_Pipe1.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(1, ModeCvert4.m_Pipe1);
                            dicHRGenerator.Add(1, ltGenerator);
                        }
                        else if (ModeCvert4.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert4.m_Pipe1.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(1, ModeCvert4.m_Pipe1);
                                dicHRGenerator.Add(1, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(1, ModeCvert4.m_Pipe1);
                                dicIDU.Add(1, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(1, ModeCvert4.m_Pipe1);
                            dicIDU.Add(1, ltIDU);
                        }

                        // Port 2 is even, so a BranchYCombined here gives an empty list in
                        // whichever dictionary it goes into.
                        if (ModeCvert4.m_Pipe2.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(2, ModeCvert4.m_Pipe2);
                            dicHRGenerator.Add(2, ltGenerator);
                        }
                        else if (ModeCvert4.m_Pipe2.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert4.m_Pipe2.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(2, ModeCvert4.m_Pipe2);
                                dicHRGenerator.Add(2, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(2, ModeCvert4.m_Pipe2);
                                dicIDU.Add(2, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(2, ModeCvert4.m_Pipe2);
                            dicIDU.Add(2, ltIDU);
                        }

                        // Port 3 is odd, so even a BranchYCombined attachment is traversed.
                        if (ModeCvert4.m_Pipe3.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(3, ModeCvert4.m_Pipe3);
                            dicHRGenerator.Add(3, ltGenerator);
                        }
                        else if (ModeCvert4.m_Pipe3.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert4.m_Pipe3.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(3, ModeCvert4.m_Pipe3);
                                dicHRGenerator.Add(3, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(3, ModeCvert4.m_Pipe3);
                                dicIDU.Add(3, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(3, ModeCvert4.m_Pipe3);
                            dicIDU.Add(3, ltIDU);
                        }

                        // Port 4 is even, like port 2, and follows the same empty-list rule.
                        if (ModeCvert4.m_Pipe4.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(4, ModeCvert4.m_Pipe4);
                            dicHRGenerator.Add(4, ltGenerator);
                        }
                        else if (ModeCvert4.m_Pipe4.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert4.m_Pipe4.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(4, ModeCvert4.m_Pipe4);
                                dicHRGenerator.Add(4, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(4, ModeCvert4.m_Pipe4);
                                dicIDU.Add(4, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(4, ModeCvert4.m_Pipe4);
                            dicIDU.Add(4, ltIDU);
                        }

                        // Port count 4 selects the four-port converter model.
                        ModeCvert4.m_ModeConverter = helper.ModeConverterSelect(4, m_oduModel, !IsImperial);
                        break;
                    case DevType.ModeCvert8:
                        // Eight ports follow the same pattern. Keys 2, 4, 6 and 8 are the even
                        // ports that fall under the BranchYCombined rule in GetAllIDUs and
                        // GetAllGenerators.
                        ModeCvert8 ModeCvert8 = cvert as ModeCvert8;
                        //判断是里面第一个IDU是不是与外面是指定的接口
                        if (ModeCvert8.m_Pipe1.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(1, ModeCvert8.m_Pipe1);
                            dicHRGenerator.Add(1, ltGenerator);
                        }
                        else if (ModeCvert8.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert8.m_Pipe1.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(1, ModeCvert8.m_Pipe1);
                                dicHRGenerator.Add(1, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(1, ModeCvert8.m_Pipe1);
                                dicIDU.Add(1, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(1, ModeCvert8.m_Pipe1);
                            dicIDU.Add(1, ltIDU);
                        }

                        // Port 2 of eight, which is even and tested the same way as port 2 of the
                        // four-port converter.
                        if (ModeCvert8.m_Pipe2.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(2, ModeCvert8.m_Pipe2);
                            dicHRGenerator.Add(2, ltGenerator);
                        }
                        else if (ModeCvert8.m_Pipe2.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert8.m_Pipe2.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(2, ModeCvert8.m_Pipe2);
                                dicHRGenerator.Add(2, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(2, ModeCvert8.m_Pipe2);
                                dicIDU.Add(2, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(2, ModeCvert8.m_Pipe2);
                            dicIDU.Add(2, ltIDU);
                        }

                        if (ModeCvert8.m_Pipe3.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(3, ModeCvert8.m_Pipe3);
                            dicHRGenerator.Add(3, ltGenerator);
                        }
                        else if (ModeCvert8.m_Pipe3.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert8.m_Pipe3.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(3, ModeCvert8.m_Pipe3);
                                dicHRGenerator.Add(3, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(3, ModeCvert8.m_Pipe3);
                                dicIDU.Add(3, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(3, ModeCvert8.m_Pipe3);
                            dicIDU.Add(3, ltIDU);
                        }

                        if (ModeCvert8.m_Pipe4.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(4, ModeCvert8.m_Pipe4);
                            dicHRGenerator.Add(4, ltGenerator);
                        }
                        else if (ModeCvert8.m_Pipe4.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert8.m_Pipe4.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(4, ModeCvert8.m_Pipe4);
                                dicHRGenerator.Add(4, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(4, ModeCvert8.m_Pipe4);
                                dicIDU.Add(4, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(4, ModeCvert8.m_Pipe4);
                            dicIDU.Add(4, ltIDU);
                        }

                        // Ports 5 to 8 mirror ports 1 to 4; only the pipe and the key change.
                        if (ModeCvert8.m_Pipe5.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(5, ModeCvert8.m_Pipe5);
                            dicHRGenerator.Add(5, ltGenerator);
                        }
                        else if (ModeCvert8.m_Pipe5.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert8.m_Pipe5.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(5, ModeCvert8.m_Pipe5);
                                dicHRGenerator.Add(5, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(5, ModeCvert8.m_Pipe5);
                                dicIDU.Add(5, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(5, ModeCvert8.m_Pipe5);
                            dicIDU.Add(5, ltIDU);
                        }

                        if (ModeCvert8.m_Pipe6.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(6, ModeCvert8.m_Pipe6);
                            dicHRGenerator.Add(6, ltGenerator);
                        }
                        else if (ModeCvert8.m_Pipe6.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert8.m_Pipe6.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(6, ModeCvert8.m_Pipe6);
                                dicHRGenerator.Add(6, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(6, ModeCvert8.m_Pipe6);
                                dicIDU.Add(6, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(6, ModeCvert8.m_Pipe6);
                            dicIDU.Add(6, ltIDU);
                        }

                        if (ModeCvert8.m_Pipe7.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(7, ModeCvert8.m_Pipe7);
                            dicHRGenerator.Add(7, ltGenerator);
                        }
                        else if (ModeCvert8.m_Pipe7.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert8.m_Pipe7.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(7, ModeCvert8.m_Pipe7);
                                dicHRGenerator.Add(7, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(7, ModeCvert8.m_Pipe7);
                                dicIDU.Add(7, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(7, ModeCvert8.m_Pipe7);
                            dicIDU.Add(7, ltIDU);
                        }

                        if (ModeCvert8.m_Pipe8.m_NextDev is P_HRGenerator)
                        {
                            ltGenerator = GetAllGenerators(8, ModeCvert8.m_Pipe8);
                            dicHRGenerator.Add(8, ltGenerator);
                        }
                        else if (ModeCvert8.m_Pipe8.m_NextDev is BranchCombined)
                        {
                            BranchCombined branchType = ModeCvert8.m_Pipe8.m_NextDev as BranchCombined;
                            if (branchType.m_ToIDU.m_NextDev is P_HRGenerator)
                            {
                                ltGenerator = GetAllGenerators(8, ModeCvert8.m_Pipe8);
                                dicHRGenerator.Add(8, ltGenerator);
                            }
                            else
                            {
                                ltIDU = GetAllIDUs(8, ModeCvert8.m_Pipe8);
                                dicIDU.Add(8, ltIDU);
                            }
                        }
                        else
                        {
                            ltIDU = GetAllIDUs(8, ModeCvert8.m_Pipe8);
                            dicIDU.Add(8, ltIDU);
                        }

                        // Port count 8 selects the eight-port model, and W_ModeCvert reads that
                        // model's power line count.
                        ModeCvert8.m_ModeConverter = helper.ModeConverterSelect(8, m_oduModel, !IsImperial);
                        break;
                }

                // Built after the switch, so the converter already carries its selected model and
                // both dictionaries are complete.
                W_ModeCvert wcvert = new W_ModeCvert(IsImperial, cvert, dicIDU, dicHRGenerator);
                ltWCvert.Add(wcvert);
            }
            // The collection is in the same order as the input list from GetAllModeCvertInOrder.
            return ltWCvert;
        }

        /// <summary>
        /// Collects into a new list the indoor units that can be reached from the device after the
        /// given port pipe, using PipingHelper.GetAllIDUs_ModeCvert.
        /// </summary>
        private static List<SystemIDU> GetAllIDUs(int BranchIndex, CuPipe Pipe)
        {
            List<SystemIDU> ltIDU = new List<SystemIDU>();
            // Only even ports are checked. With port 2 and a BranchYCombined as the next device
            // the result is empty, while port 1 with the same device is traversed.
            if (BranchIndex % 2 == 0)
            {
                if (Pipe.m_NextDev.m_DevType == DevType.BranchYCombined)  //偶数侧端接UP,HP,B分歧,PL三通时返回空列表
                {
                    return ltIDU;
                }
            }

            // PipingHelper appends into ltIDU, so the caller receives whatever that traversal
            // adds, possibly nothing.
            PipingHelper.GetAllIDUs_ModeCvert(Pipe.m_NextDev, ltIDU);
            return ltIDU;
        }

        /// <summary>
        /// The generator counterpart of GetAllIDUs, with the same rule for a BranchYCombined on an
        /// even port.
        /// </summary>
        private static List<P_HRGenerator> GetAllGenerators(int BranchIndex, CuPipe Pipe)
        {
            List<P_HRGenerator> ltGenerator = new List<P_HRGenerator>();
            if (BranchIndex % 2 == 0)
            {
                if (Pipe.m_NextDev.m_DevType == DevType.BranchYCombined)  //偶数侧端接UP,HP,B分歧,PL三通时返回空列表
                {
                    return ltGenerator;
                }
            }
            // Appends the generators found after the port into the new list.
            PipingHelper.GetAllHRGenerators_ModeCvert(Pipe.m_NextDev, ltGenerator);
            return ltGenerator;
        }

        /// <summary>
        /// Entry point of the traversal for heat-recovery piping. A null first branch gives an
        /// empty list instead of a traversal.
        /// </summary>
        private static List<BaseModeCvert> GetAllModeCvertInOrder(HR_IndoorPipingSys PipingSys)
        {
            List<BaseModeCvert> ltModeCverts = new List<BaseModeCvert>();
            BaseConnDev Branch = PipingSys.GetIndoorFirstBranch();
            if (Branch != null)
            {
                GetAllModeCvertInOrder(Branch, ltModeCverts);
            }
            return ltModeCverts;
        }
        /// <summary>
        /// Same as the heat-recovery version, for hot-water heat-recovery piping.
        /// </summary>
        private static List<BaseModeCvert> GetAllModeCvertInOrder(HWHR_IndoorPipingSys PipingSys)
        {
            List<BaseModeCvert> ltModeCverts = new List<BaseModeCvert>();
            BaseConnDev Branch = PipingSys.GetIndoorFirstBranch();
            if (Branch != null)
            {
                GetAllModeCvertInOrder(Branch, ltModeCverts);
            }
            return ltModeCverts;
        }

        /// <summary>
        /// A depth-first walk that appends converters to ltModeCverts in the order it visits them
        /// and returns that same list. Dev must be non-null because its m_DevType is read first. A
        /// device of any other type ends that path of the walk.
        /// </summary>
        private static List<BaseModeCvert> GetAllModeCvertInOrder(BaseConnDev Dev, List<BaseModeCvert> ltModeCverts)
        {
            switch (Dev.m_DevType)
            {
                // A Y branch visits its m_Pipe1 side fully before its m_Pipe2 side. For converter
                // A on pipe 1 and converter B on pipe 2, the order is A, then B.
                case DevType.BranchY:
                    BranchY BranchY = Dev as BranchY;
                    GetAllModeCvertInOrder(BranchY.m_Pipe1.m_NextDev, ltModeCverts);
                    GetAllModeCvertInOrder(BranchY.m_Pipe2.m_NextDev, ltModeCverts);
                    break;
                case DevType.ModeCvert1:
                case DevType.ModeCvert2:
                case DevType.ModeCvert4:
                case DevType.ModeCvert8:
                    BaseModeCvert cvert = Dev as BaseModeCvert;
                    // The converter is added before anything after it, so converters chained in
                    // series appear in upstream-first order.
                    ltModeCverts.Add(cvert);
                    // Only series converters continue along m_Pipe_Next; for other converters the
                    // walk stops here and does not go into their ports.
                    if (cvert.m_ModeCvertType==ModeCvertType.Series)
                    {
                        GetAllModeCvertInOrder(cvert.m_Pipe_Next.m_NextDev,ltModeCverts);
                    }
                    break;
            }
            // Returns the list that was passed in; the wrappers and the recursive calls use that
            // list and ignore this return value.
            return ltModeCverts;
        }
    }
}
