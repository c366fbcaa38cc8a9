/*
 * Measures pipe runs and height differences around the hot-water heat-recovery side of this indoor
 * piping system: generators, water tanks, mode converters, combined branches and the first branch.
 * Several methods walk m_obGenerator, m_obWaterTank or m_obIDU, read device fields directly or
 * call a per-device overload, and keep the largest value found. An optional list parameter
 * collects the pipes or devices behind that value, or the pipes over a limit. The public scanning
 * methods replace a null list with a local one, so passing null yields only the number. The
 * water-tank length scan also writes error flags onto water pipes and swaps m_obGenerator for a
 * fresh collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFCommon.Units;
using Enum = VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFProject.Piping.PipingSys
{
    public partial class HWHR_IndoorPipingSys : BaseIndoorPipingSys
    {
        /// <summary>
        /// Gets the length between the first branch and the indoor unit.
        /// </summary>
        /// <param name="LengFlag">Leng flag.</param>
        /// <param name="PathPipes">Path pipes.</param>
        public Length GetLengthBetweenBranchAndIndoor(int LengFlag, ref List<BasePipe> PathPipes)
        {
            double douLength = 0;
            // Only the first entry of m_obBranch is read, so at least one branch must exist and it
            // must be a BranchY; with any other type the as-cast gives null before m_Pipe2 is
            // read.
            BranchY branch = this.m_obBranch[0] as BranchY;
            // A flag of 0 gives the bare pipe length. Any other flag gives an equivalent length: a
            // fixed 0.5 plus 0.5 per elbow. For example, a 10 m pipe with 3 elbows gives 0.5 + 10
            // + 1.5 = 12.0.
            if (LengFlag == 0)
            {
                douLength = branch.m_Pipe2.m_douLength.CalcValue;
            }
            else
            {
                douLength += 0.5;
                douLength += (branch.m_Pipe2.m_douLength.CalcValue + branch.m_Pipe2.m_iElbows * 0.5);
            }

            // The pipe is appended whatever the flag is, so repeated calls with the same list add
            // m_Pipe2 again.
            PathPipes.Add(branch.m_Pipe2);
            // Only CalcValue is set on the returned Length.
            return new Length { CalcValue = douLength };
        }

        /// <summary>
        /// Returns the largest absolute m_FallToODU over all generators, and 0 when there are none.
        /// ltDevs receives every generator that raised the running maximum, so its last entry is
        /// the generator with the largest fall. Falls of 3, -5 and 4 return 5, and ltDevs gets the
        /// first two generators.
        /// </summary>
        public double GetFallGenerator_ODU(List<BaseConnDev> ltDevs = null)
        {
            double FallGenerator_ODU = 0;
            if (ltDevs == null)
            {
                ltDevs = new List<BaseConnDev>();
            }
            foreach (P_HRGenerator dev in this.m_obGenerator)
            {
                // The comparison is on absolute values and is strict, so a tie keeps the earlier
                // generator and does not add to ltDevs.
                if (Math.Abs(dev.m_Generator.m_FallToODU.CalcValue) > Math.Abs(FallGenerator_ODU))
                {
                    FallGenerator_ODU = dev.m_Generator.m_FallToODU.CalcValue;
                    ltDevs.Add(dev);
                }
            }
            return Math.Abs(FallGenerator_ODU);
        }

        /// <summary>
        /// Returns the largest absolute tank m_FallToODU; with no generators the loops never run
        /// and 0 is returned even if tanks exist. Each time the maximum rises, the current
        /// generator and tank are appended to ltDevs as a pair.
        /// </summary>
        public double GetFallGenerator_WaterTank(List<BaseConnDev> ltDevs = null)
        {
            double Max_HGT = 0;
            if (ltDevs == null)
            {
                ltDevs = new List<BaseConnDev>();
            }
            for (int i = 0; i < this.m_obGenerator.Count; i++)
            {
                for (int j = 0; j < this.m_obWaterTank.Count; j++)
                {
                    P_HRGenerator dev = this.m_obGenerator[i];
                    P_WaterTank tank = this.m_obWaterTank[j];
                    // The value depends only on the tank, not on the generator. The maximum is
                    // therefore reached during the first generator's pass, and the strict test
                    // below adds no pairs for later generators.
                    double _HGT = Math.Abs(tank.m_WaterTank.m_FallToODU.CalcValue);
                    if (_HGT > Max_HGT)
                    {
                        Max_HGT = _HGT;
                        ltDevs.Add(dev);
                        ltDevs.Add(tank);
                    }
                }
            }
            return Max_HGT;
        }

        /// <summary>
        /// For every generator, computes the water run to its tank and returns the longest. It sets
        /// m_IsShowError on that run's pipes when the run exceeds 5 and clears the flag otherwise,
        /// so a later call reflects edited lengths. Generators with no tank get a run of 0 and fall
        /// into the clearing branch.
        /// </summary>
        public double GetLengthGenerator_WaterTank(List<BasePipe> PathPipes = null)
        {
            double Max_Length = 0;
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }
            // The replacement collection receives the same generators in the original order. It is
            // built so that m_obGenerator can be swapped for a new instance at the end.
            System.Collections.ObjectModel.ObservableCollection<P_HRGenerator> obGenerator = new System.Collections.ObjectModel.ObservableCollection<P_HRGenerator>();
            foreach (P_HRGenerator dev in this.m_obGenerator)
            {
                double Length = GetLengthGenerator_WaterTank(dev, PathPipes);
                if (Length > Max_Length)
                {
                    Max_Length = Length;
                }
                
                // The limit is strict: a run of exactly 5 is not flagged, while 5.1 is.
                if (Length > 5)
                {
                    dev.m_WaterPipe.m_IsShowError = true;
                    if (dev.m_WaterPipe.m_NextDev is SanTong)
                    {
                        SanTong st = dev.m_WaterPipe.m_NextDev as SanTong;
                        // This picks the same SanTong leg that the per-generator overload added to
                        // the length: pipe1 if it ends at a tank, otherwise pipe2.
                        if (st.m_WaterPipe1.m_NextDev is P_WaterTank)
                        {
                            st.m_WaterPipe1.m_IsShowError = true;
                        }
                        else
                        {
                            st.m_WaterPipe2.m_IsShowError = true;
                        }
                        dev.m_WaterPipe.m_NextDev = st;
                    }
                }
                else
                {
                    // Both the generator pipe and the tank-side leg are cleared, mirroring the
                    // flagged branch, so no stale error remains.
                    dev.m_WaterPipe.m_IsShowError = false;
                    if (dev.m_WaterPipe.m_NextDev is SanTong)
                    {
                        SanTong st = dev.m_WaterPipe.m_NextDev as SanTong;
                        if (st.m_WaterPipe1.m_NextDev is P_WaterTank)
                        {
                            st.m_WaterPipe1.m_IsShowError = false;
                        }
                        else
                        {
                            st.m_WaterPipe2.m_IsShowError = false;
                        }
                        dev.m_WaterPipe.m_NextDev = st;
                    }
                }
                obGenerator.Add(dev);
            }               
            // The previous collection instance is emptied before the field is pointed at the new
            // one, so anything still holding the old reference sees no generators.
            this.m_obGenerator.Clear();
            this.m_obGenerator = obGenerator;
            return Max_Length;
        }

        /// <summary>
        /// The run length is the generator's water pipe, plus one three-way leg when the pipe ends
        /// at a SanTong. A generator whose water pipe reaches no tank has no run and gives 0.
        /// </summary>
        public double GetLengthGenerator_WaterTank(P_HRGenerator Generator, List<VRFProject.Piping.PipingComponent.BasePipe> PathPipes = null)
        {
            double DEV_Water_Length = 0;
            SanTong Tee = Generator.m_WaterPipe.m_NextDev as SanTong;
            // Returns 0 unless the water pipe ends at a tank directly, or ends at a SanTong with
            // at least one leg reaching a tank.
            if (!(Generator.m_WaterPipe.m_NextDev is P_WaterTank) && (Tee == null || !(Tee.m_WaterPipe1.m_NextDev is P_WaterTank || Tee.m_WaterPipe2.m_NextDev is P_WaterTank)))
            {
                return DEV_Water_Length;
            }
            DEV_Water_Length += Generator.m_WaterPipe.m_douLength.CalcValue;
            // When the pipe ends at a SanTong, the check above guarantees one leg reaches a tank.
            // The leg used is pipe1 if it does, else pipe2. For example, a 3 m pipe into a tee
            // with legs of 2 m (elsewhere) and 4 m (to the tank) gives 7.
            if (Generator.m_WaterPipe.m_NextDev is SanTong)
            {
                SanTong st = Generator.m_WaterPipe.m_NextDev as SanTong;
                if (st.m_WaterPipe1.m_NextDev is VRFProject.Piping.PipingComponent.Device.P_WaterTank)
                {
                    DEV_Water_Length += st.m_WaterPipe1.m_douLength.CalcValue;
                }
                else
                {
                    DEV_Water_Length += st.m_WaterPipe2.m_douLength.CalcValue;
                }
            }
            return DEV_Water_Length;          
        }

        /// <summary>
        /// Takes the largest per-generator converter length and returns 0 when there are no
        /// generators. PathPipes accumulates, across all generators, every outlet pipe longer than
        /// limitValue. Generators sharing a converter each rescan it, so the same pipe can be added
        /// more than once.
        /// </summary>
        public double GetLengthGenerator_ModeCvert(double limitValue, List<VRFProject.Piping.PipingComponent.BasePipe> PathPipes = null)
        {
            double Max_Length = 0;
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }
            foreach (P_HRGenerator dev in this.m_obGenerator)
            {
                double Length = GetLengthGenerator_ModeCvert(dev, limitValue, PathPipes);
                if (Length > Max_Length)
                {
                    Max_Length = Length;
                }
            }
            return Max_Length;
        }

        /// <summary>
        /// Same scan as the generator version, but over m_obIDU, and only for indoor units fed
        /// through a BranchCombined. Each over-limit m_ToIDU pipe found goes into PathPipes.
        /// </summary>
        public double GetLengthIDU_BranchCombined_ModeCvert(double limitValue, List<VRFProject.Piping.PipingComponent.BasePipe> PathPipes = null)
        {
            double Max_Length = 0;
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }
            foreach (P_IDU idu in this.m_obIDU)
            {
                double Length = GetLengthIDU_BranchCombined_ModeCvert(idu, limitValue, PathPipes);
                if (Length > Max_Length)
                {
                    Max_Length = Length;
                }
            }
            return Max_Length;
        }

        /// <summary>
        /// Returns 0 unless the unit's upstream device is a BranchCombined whose own upstream is a
        /// ModeCvert2, 4 or 8. Each check then tests an odd-numbered converter outlet for ending at
        /// some BranchCombined, and tests the combined branch's m_ToIDU for reaching a P_IDU. Every
        /// passing check adds the same m_ToIDU length, so the result is that single length.
        /// </summary>
        private double GetLengthIDU_BranchCombined_ModeCvert(P_IDU idu, double limitValue, List<VRFProject.Piping.PipingComponent.BasePipe> PathPipes = null)
        {
            double DEV_LDL_Length = 0;
            List<double> Liblengths = new List<double>();
            if (idu.m_UpstreamDev is BranchCombined)
            {
                BranchCombined devbcmp = idu.m_UpstreamDev as BranchCombined;
                if (devbcmp.m_UpstreamDev is ModeCvert2)
                {
                    ModeCvert2 devcvt2 = (devbcmp.m_UpstreamDev) as ModeCvert2;
                    // ModeCvert2 tests only m_Pipe1. ModeCvert4 tests m_Pipe1 and m_Pipe3.
                    // ModeCvert8 tests m_Pipe1, 3, 5 and 7.
                    if (devcvt2.m_Pipe1.m_NextDev is BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_IDU)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    // Enumerable.Max throws on an empty list, so this path requires at least one
                    // of the checks above to have passed.
                    DEV_LDL_Length = Liblengths.Max();
                }
                else if (devbcmp.m_UpstreamDev is ModeCvert4)
                {
                    ModeCvert4 devcvt4 = (devbcmp.m_UpstreamDev) as ModeCvert4;
                    if (devcvt4.m_Pipe1.m_NextDev is BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_IDU)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    // Several outlets may feed combined branches, and then the same m_ToIDU pipe
                    // can be added to PathPipes more than once.
                    if (devcvt4.m_Pipe3.m_NextDev is BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_IDU)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    DEV_LDL_Length = Liblengths.Max();
                }
                else if (devbcmp.m_UpstreamDev is ModeCvert8)
                {
                    ModeCvert8 devcvt8 = (devbcmp.m_UpstreamDev) as ModeCvert8;
                    if (devcvt8.m_Pipe1.m_NextDev is BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_IDU)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    if (devcvt8.m_Pipe3.m_NextDev is BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_IDU)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    if (devcvt8.m_Pipe5.m_NextDev is BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_IDU)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    if (devcvt8.m_Pipe7.m_NextDev is BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_IDU)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    DEV_LDL_Length = Liblengths.Max();
                }
            }
            return DEV_LDL_Length;
        }

        /// <summary>
        /// Finds the pipe feeding a generator from its upstream device, and returns 0 for any
        /// upstream type not tested below. ModeCvert1 yields its m_Pipe1 length without checking
        /// where that pipe ends. ModeCvert2, 4 and 8 yield the longest of their outlets that end at
        /// any P_HRGenerator, not only this one. A BranchCombined follows the same odd-outlet rule
        /// as the indoor-unit version.
        /// </summary>
        private double GetLengthGenerator_ModeCvert(P_HRGenerator Generator, double limitValue, List<VRFProject.Piping.PipingComponent.BasePipe> PathPipes = null)
        {
            double DEV_LDL_Length = 0;
            List<double> Liblengths = new List<double>();
            if (Generator.m_UpstreamDev is ModeCvert1)
            {
                ModeCvert1 devcvt1 = (Generator.m_UpstreamDev) as ModeCvert1;
                DEV_LDL_Length = devcvt1.m_Pipe1.m_douLength.CalcValue;
                if (DEV_LDL_Length > limitValue)
                {
                    PathPipes.Add(devcvt1.m_Pipe1);
                }
            }
            else if (Generator.m_UpstreamDev is VRFProject.Piping.PipingComponent.ModeCvert2)
            {
                VRFProject.Piping.PipingComponent.ModeCvert2 devcvt2 = (Generator.m_UpstreamDev) as VRFProject.Piping.PipingComponent.ModeCvert2;
                // For example, a ModeCvert4 with outlets of 6, 9, 3 and 12 m, where only the first
                // two end at generators, gives Liblengths {6, 9} and returns 9. With limitValue 8,
                // only m_Pipe2 goes into PathPipes.
                if (devcvt2.m_Pipe1.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt2.m_Pipe1.m_douLength.CalcValue);
                    if (devcvt2.m_Pipe1.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt2.m_Pipe1);
                    }
                }
                if (devcvt2.m_Pipe2.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt2.m_Pipe2.m_douLength.CalcValue);
                    if (devcvt2.m_Pipe2.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt2.m_Pipe2);
                    }
                }
                // As in the indoor-unit version, Max needs at least one outlet ending at a
                // generator; an empty list throws here.
                DEV_LDL_Length = Liblengths.Max();
            }
            else if (Generator.m_UpstreamDev is VRFProject.Piping.PipingComponent.ModeCvert4)
            {
                VRFProject.Piping.PipingComponent.ModeCvert4 devcvt4 = (Generator.m_UpstreamDev) as VRFProject.Piping.PipingComponent.ModeCvert4;
                if (devcvt4.m_Pipe1.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt4.m_Pipe1.m_douLength.CalcValue);
                    if (devcvt4.m_Pipe1.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt4.m_Pipe1);
                    }
                }
                if (devcvt4.m_Pipe2.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt4.m_Pipe2.m_douLength.CalcValue);
                    if (devcvt4.m_Pipe2.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt4.m_Pipe2);
                    }
                }
                if (devcvt4.m_Pipe3.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt4.m_Pipe3.m_douLength.CalcValue);
                    if (devcvt4.m_Pipe3.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt4.m_Pipe3);
                    }
                }
                if (devcvt4.m_Pipe4.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt4.m_Pipe4.m_douLength.CalcValue);
                    if (devcvt4.m_Pipe4.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt4.m_Pipe4);
                    }
                }
                DEV_LDL_Length = Liblengths.Max();
            }
            else if (Generator.m_UpstreamDev is VRFProject.Piping.PipingComponent.ModeCvert8)
            {
                VRFProject.Piping.PipingComponent.ModeCvert8 devcvt8 = (Generator.m_UpstreamDev) as VRFProject.Piping.PipingComponent.ModeCvert8;
                if (devcvt8.m_Pipe1.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt8.m_Pipe1.m_douLength.CalcValue);
                    if (devcvt8.m_Pipe1.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt8.m_Pipe1);
                    }
                }
                if (devcvt8.m_Pipe2.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt8.m_Pipe2.m_douLength.CalcValue);
                    if (devcvt8.m_Pipe2.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt8.m_Pipe2);
                    }
                }
                if (devcvt8.m_Pipe3.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt8.m_Pipe3.m_douLength.CalcValue);
                    if (devcvt8.m_Pipe3.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt8.m_Pipe3);
                    }
                }
                if (devcvt8.m_Pipe4.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt8.m_Pipe4.m_douLength.CalcValue);
                    if (devcvt8.m_Pipe4.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt8.m_Pipe4);
                    }
                }
                if (devcvt8.m_Pipe5.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt8.m_Pipe5.m_douLength.CalcValue);
                    if (devcvt8.m_Pipe5.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt8.m_Pipe5);
                    }
                }
                if (devcvt8.m_Pipe6.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt8.m_Pipe6.m_douLength.CalcValue);
                    if (devcvt8.m_Pipe6.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt8.m_Pipe6);
                    }
                }
                if (devcvt8.m_Pipe7.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt8.m_Pipe7.m_douLength.CalcValue);
                    if (devcvt8.m_Pipe7.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt8.m_Pipe7);
                    }
                }
                if (devcvt8.m_Pipe8.m_NextDev is P_HRGenerator)
                {
                    Liblengths.Add(devcvt8.m_Pipe8.m_douLength.CalcValue);
                    if (devcvt8.m_Pipe8.m_douLength.CalcValue > limitValue)
                    {
                        PathPipes.Add(devcvt8.m_Pipe8);
                    }
                }
                DEV_LDL_Length = Liblengths.Max();
            }
            else if (Generator.m_UpstreamDev is VRFProject.Piping.PipingComponent.BranchCombined)
            {
                // Same as the indoor-unit BranchCombined case, except that m_ToIDU must end at a
                // P_HRGenerator instead of a P_IDU.
                VRFProject.Piping.PipingComponent.BranchCombined devbcmp = (Generator.m_UpstreamDev) as VRFProject.Piping.PipingComponent.BranchCombined;
                if (devbcmp.m_UpstreamDev is VRFProject.Piping.PipingComponent.ModeCvert2)
                {
                    VRFProject.Piping.PipingComponent.ModeCvert2 devcvt2 = (devbcmp.m_UpstreamDev) as VRFProject.Piping.PipingComponent.ModeCvert2;
                    if (devcvt2.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_HRGenerator)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    DEV_LDL_Length = Liblengths.Max();
                }
                else if (devbcmp.m_UpstreamDev is VRFProject.Piping.PipingComponent.ModeCvert4)
                {
                    VRFProject.Piping.PipingComponent.ModeCvert4 devcvt4 = (devbcmp.m_UpstreamDev) as VRFProject.Piping.PipingComponent.ModeCvert4;
                    if (devcvt4.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_HRGenerator)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    if (devcvt4.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_HRGenerator)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    DEV_LDL_Length = Liblengths.Max();
                }
                else if (devbcmp.m_UpstreamDev is VRFProject.Piping.PipingComponent.ModeCvert8)
                {
                    VRFProject.Piping.PipingComponent.ModeCvert8 devcvt8 = (devbcmp.m_UpstreamDev) as VRFProject.Piping.PipingComponent.ModeCvert8;
                    if (devcvt8.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_HRGenerator)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    if (devcvt8.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_HRGenerator)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    if (devcvt8.m_Pipe5.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_HRGenerator)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    if (devcvt8.m_Pipe7.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined && devbcmp.m_ToIDU.m_NextDev is P_HRGenerator)
                    {
                        Liblengths.Add(devbcmp.m_ToIDU.m_douLength.CalcValue);
                        if (devbcmp.m_ToIDU.m_douLength.CalcValue > limitValue)
                        {
                            PathPipes.Add(devbcmp.m_ToIDU);
                        }
                    }
                    DEV_LDL_Length = Liblengths.Max();
                }
            }
            return DEV_LDL_Length;
        }

        /// <summary>
        /// Searches from the first branch to each generator, measures each path with
        /// PipingHelper.CalcTotalLength using flag 0, and returns the longest. PathPipes is cleared
        /// and refilled only when a longer path is found, so if no path measures above 0 the
        /// caller's list is left as passed.
        /// </summary>
        public double GetLengthGenerator_FirstBranch(List<VRFProject.Piping.PipingComponent.BasePipe> PathPipes = null)
        {
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }
            double Max_Length = 0;
            VRFProject.Piping.PipingComponent.BaseBranch Branch1 = this.m_obBranch[0];
            foreach (P_HRGenerator dev in this.m_obGenerator)
            {
                // A fresh list per generator keeps each path's pipes separate, so that only the
                // winning path is copied out.
                List<VRFProject.Piping.PipingComponent.BasePipe> _PathPipes = new List<BasePipe>();
                this.GetPipeGenerator_FirstBranch(Branch1, dev, _PathPipes);
                // Pipes arrive in this list from the generator end back toward the branch, because
                // each pipe is added only after the recursive call below it returns.
                Length length = PipingHelper.CalcTotalLength(0, _PathPipes);
                if (length.CalcValue > Max_Length)
                {
                    Max_Length = length.CalcValue;
                    PathPipes.Clear();
                    PathPipes.AddRange(_PathPipes);
                }
            }
            return Max_Length;
        }

        /// <summary>
        /// Depth-first search that returns true when Target is reachable below Dev. Pipes on the
        /// successful path are appended after their subtree reports success. Only the device types
        /// handled below are descended into. Any other type ends that path with false.
        /// </summary>
        private bool GetPipeGenerator_FirstBranch(VRFProject.Piping.PipingComponent.BaseConnDev Dev, P_HRGenerator Target, List<VRFProject.Piping.PipingComponent.BasePipe> Pipes)
        {
            bool result = false;
            switch (Dev.m_DevType)
            {
                // BranchA is cast to BranchY as well, so a BranchA device must be a BranchY
                // instance.
                case Enum.DevType.BranchY:
                case Enum.DevType.BranchA:
                    {
                        BranchY dev = (BranchY)Dev;
                        if (this.GetPipeGenerator_FirstBranch(dev.m_Pipe1.m_NextDev, Target, Pipes))
                        {
                            // Both outlets are searched even after the first one succeeds. If the
                            // same target were reachable twice, both routes' pipes would be
                            // collected.
                            Pipes.Add(dev.m_Pipe1);
                            result = true;
                        }
                        if (this.GetPipeGenerator_FirstBranch(dev.m_Pipe2.m_NextDev, Target, Pipes))
                        {
                            Pipes.Add(dev.m_Pipe2);
                            result = true;
                        }
                    }
                    break;
                // A generator branch is walked through its two generator outlets, m_ToGenerator1
                // and m_ToGenerator2.
                case Enum.DevType.GeneratorBranch:
                    {
                        BranchGenerator dev = (BranchGenerator)Dev;
                        if (this.GetPipeGenerator_FirstBranch(dev.m_ToGenerator1.m_NextDev, Target, Pipes))
                        {
                            Pipes.Add(dev.m_ToGenerator1);
                            result = true;
                        }
                        if (this.GetPipeGenerator_FirstBranch(dev.m_ToGenerator2.m_NextDev, Target, Pipes))
                        {
                            Pipes.Add(dev.m_ToGenerator2);
                            result = true;
                        }
                    }
                    break;
                case Enum.DevType.Generator:
                    {
                        VRFProject.Piping.PipingComponent.Device.P_Generator dev = (VRFProject.Piping.PipingComponent.Device.P_Generator)Dev;
                        // Matching is by m_GuidSelf, not by reference, so the target is found even
                        // when the walk reaches a different object with the same id.
                        if (dev.m_GuidSelf == Target.m_GuidSelf)
                        {
                            result = true;
                        }
                    }
                    break;
                default:
                    break;
            }
            return result;
        }

        public double GetLengthODU_FarestGenerator(List<VRFProject.Piping.PipingComponent.BasePipe> PathPipes = null)
        {
            double Max_Length = 0;
            return Max_Length;
        }

        /// <summary>
        /// Sums the raw lengths of the generator branch's two outlet pipes, with no elbow
        /// allowance, and records both pipes. Without m_GeneratorBranch it returns 0 and records
        /// nothing.
        /// </summary>
        public double GetTotalLengthOfGenerator(List<VRFProject.Piping.PipingComponent.BasePipe> PathPipes)
        {
            double GeneratorTotalLength = 0;
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }
            if (this.m_GeneratorBranch != null)
            {
                GeneratorTotalLength += (this.m_GeneratorBranch.m_ToGenerator1.m_douLength.CalcValue + this.m_GeneratorBranch.m_ToGenerator2.m_douLength.CalcValue);
                PathPipes.Add(this.m_GeneratorBranch.m_ToGenerator1);
                PathPipes.Add(this.m_GeneratorBranch.m_ToGenerator2);
            }
            return GeneratorTotalLength;          
        }

        /// <summary>
        /// 结果线长。
        /// </summary>
        /// <param name="LengthFlag"></param>
        /// <returns></returns>
        public Length GetTotalOutdoorPipesLength(int LengthFlag)
        {
            // Converts the CuPipe list into a new BasePipe list so that it can be passed to
            // PipingHelper.CalcTotalLength along with LengthFlag.
            List<CuPipe> _pipelist = this.GetAllPipes();
            return PipingHelper.CalcTotalLength(LengthFlag, _pipelist.ToList<BasePipe>());
        }
    }
}
