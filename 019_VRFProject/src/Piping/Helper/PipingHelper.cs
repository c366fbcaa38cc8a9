/*
 * Static helpers that read and rewrite a piping diagram stored as a graph of devices. Each device
 * points back through m_UpstreamDev, and each outlet pipe points forward through m_NextDev. The
 * checks walk these links, or the system's device lists, to answer yes/no questions: connectivity,
 * converter slot budgets, XDev outlet counts, branch capacity, missing pipe lengths and capacity
 * ratio. AddCheckItem merges PipingCheckItem records, such as those built for outdoor spacing,
 * into a system's check list and messages. SetPosition_Odr and SetPosition_Idr lay devices out on
 * a unit grid by recursion, and SetPosition_Idr measures subtrees it has already placed through
 * MaxHeightOfDev and MaxWidthOfDev, so the order of placement calls decides the layout; it can
 * also swap an XDev into the graph. The Named overloads assign names depth first with a per-type
 * counter dictionary shared across the whole walk, and the branch-list overload builds on those
 * names, so it must run afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VRFModel.Common ;
using VRFModel.Enum;

using VRFCommon;
using VRFCommon.Units;

using VRFDataBase;

using VRFSelectionLogic.OutdoorDesignContext;

using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFProject.OutdoorUnit;
using VRFProject.IndoorUnit;
namespace VRFProject.Piping.Helper
{
    /// <summary>
    /// All members are static, so no instance carries state; apart from the constants, the two
    /// public static int fields further down are the only values that can change at run time, and a
    /// change is seen by every caller in the process.
    /// </summary>
    [Serializable]
    public static class PipingHelper
    {
        /// <summary>
        /// Limit for CheckODU_to_LengthestODU_Over_Limit, compared with the summed CalcValue of the
        /// pipes from the first ODU's BranchY down to each ODU; a sum of exactly 10 still passes.
        /// As a const, its value is compiled into callers, so code in other assemblies must be
        /// rebuilt to see a change.
        /// </summary>
        public const int ODU_to_LengthestODU = 10;
        public const int FirstBranch_to_AnyIDU_Length = 30;

        public const double EquivalLength_BranchY = 0.5;
        public const double EquivalLength_ModeCvert_EveryBranch = 1;
        public const double EquivalLength_Elbow = 0.5;
        public const double EquivalLength_BranchT_EveryBranch = 1;

        public const double EquivalLength_Translator = 1;
        public const double IDUCapLimit = 28.14;

        public const double ModeCvertBranchCapLimit = 14.2;

        /// <summary>
        /// Total capacity caps grouped by converter outlet count 1, 2, 4 and 8; they rise with
        /// size, and the eight-outlet cap equals ModeCvert_SC_TotalCapLimit.
        /// </summary>
        public const double ModeCvert1TotalCapLimit = 14.2;
        public const double ModeCvert2TotalCapLimit = 28.14;
        public const double ModeCvert4TotalCapLimit = 45.14;
        public const double ModeCvert8TotalCapLimit = 68.00;

        public const double ModeCvert_SC_Counts = 3;
		/// <summary>
		/// IsOverModeCvertSeriesBranchCount compares its int sum of m_SplitCount along a series
		/// chain with this value, and only a sum above 12 is rejected.
		/// </summary>
		public const double ModeCvert_SC_BranchNumOfUse = 12;
		public const double ModeCvert_SC_TotalCapLimit = 68.00;

        public const double MaxBranchCapofBranchT = 16;
        public const double MaxTotalCapofBranchT4 = 40;
        /// <summary>
        /// Unlike the constants, these two are mutable statics, so a value assigned anywhere is
        /// shared by every later reader in the process; the _HR6 variant starts larger, 15 against
        /// 10.
        /// </summary>
        public static int Branch_to_IDU_Length = 10;
        public static int Branch_to_IDU_Length_HR6 = 15;

        /// <summary>
        /// Returns true unless some IDU in the system has a metric series, so an empty m_obIDU also
        /// yields true and a single metric IDU makes the whole system non-imperial.
        /// </summary>
        public static bool IsUsedImperial(BaseIndoorPipingSys IndoorSys)
        {
            bool bIsImperial = true;

            // The loop leaves at the first metric IDU, since one is enough to decide the result.
            foreach (P_IDU idu in IndoorSys.m_obIDU)
            {
                if (idu.m_IDU.m_IDUInfo.m_IDUSeriesType.m_IsMetric)
                {
                    bIsImperial = false;
                    break;
                }
            }

            return bIsImperial;
        }

        /// <summary>
        /// Appends to PathPipes the pipes from Dev down to Target in a chain where each BranchY has
        /// an ODU on one outlet and the rest of the chain on Pipe2. Example: BY1 has Pipe1 to ODU A
        /// and Pipe2 to BY2, and BY2 has Pipe1 to ODU B and Pipe2 to ODU C; Target C yields
        /// [BY1.Pipe2, BY2.Pipe2], while Target A yields [BY1.Pipe1]. The list is appended to, not
        /// cleared, so callers pass a fresh one.
        /// </summary>
        public static bool FindPath_Outdoor(VRFProject.Piping.PipingComponent.BaseConnDev Dev, P_ODU Target, List<VRFProject.Piping.PipingComponent.BasePipe> PathPipes)
        {
            bool bFind = false;
            // Only ODU and BranchY starts are handled; any other device type returns false and
            // leaves PathPipes as it was.
            switch (Dev.m_DevType)
            {
                // Reaching an ODU ends the walk; the pipe that led here was already added by the
                // BranchY above.
                case DevType.ODU:
                    P_ODU odu = Dev as P_ODU;
                    bFind = true;
                    break;
                case DevType.BranchY:
                    VRFProject.Piping.PipingComponent.BranchY BYBranch = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    // Pipe1 is tried first for the ODU to compare with, and Pipe2 only when
                    // Pipe1's device is not a P_ODU. One of the two outlets must hold a P_ODU,
                    // because targetOdu is dereferenced without a null check.
                    P_ODU targetOdu = BYBranch.m_Pipe1.m_NextDev as P_ODU;
                    if (targetOdu == null)
                    {
                        targetOdu = BYBranch.m_Pipe2.m_NextDev as P_ODU;
                    }
                    // Equals decides the match; unless P_ODU overrides it, this is reference
                    // identity, so Target must be the very instance held in the graph.
                    if (targetOdu.Equals(Target))
                    {
                        PathPipes.Add(BYBranch.m_Pipe1);
                    }
                    else
                    {
                        PathPipes.Add(BYBranch.m_Pipe2);
                        // The recursion continues from Pipe2's device with the same list, so pipes
                        // accumulate top-down and the depth equals the number of chained BranchYs.
                        FindPath_Outdoor(BYBranch.m_Pipe2.m_NextDev, Target, PathPipes);
                    }
                    // For a BranchY start the method returns true after the walk, independent of
                    // the recursive call's return value.
                    bFind = true;
                    break;
            }
            return bFind;
        }

        /// <summary>
        /// Adds the CalcValue of each pipe length in PathPipes and wraps the sum in a new Length;
        /// an empty list gives 0. Example: pipes of 3.5 and 7 give a CalcValue of 10.5.
        /// </summary>
        public static Length CalcTotalLength(int LengthFlag, List<VRFProject.Piping.PipingComponent.BasePipe> PathPipes)
        {
            double dbTotal = 0;

            foreach (VRFProject.Piping.PipingComponent.BasePipe Pipe in PathPipes)
            {
                dbTotal += Pipe.m_douLength.CalcValue;
            }
            Length length = new Length { CalcValue = dbTotal};
            return length;
        }

        /// <summary>
        /// Builds one PipingCheckItem per ODU holding the piped distance from the first ODU's
        /// upstream BranchY to that ODU, and marks the items above ODU_to_LengthestODU as errors.
        /// m_obODU must hold at least one unit, because index 0 is read before any test. When the
        /// first ODU is not fed by a BranchY, the result is an empty list, so such systems produce
        /// no items.
        /// </summary>
        public static List<PipingCheckItem> CheckODU_to_LengthestODU_Over_Limit(BaseOutdoorPipingSys PipingSys)
        {
            List<PipingCheckItem> listCheck = new List<PipingCheckItem>();

            VRFProject.Piping.PipingComponent.BranchY branchY = PipingSys.m_obODU[0].m_UpstreamDev as VRFProject.Piping.PipingComponent.BranchY; //模块机与树杈的连接
            // The BranchY above the first ODU is taken as the head of the outdoor chain, and
            // FindPath_Outdoor only walks downward from it.
            if (branchY != null)
            {
				// Every ODU gets an item, passing or failing, so the list length equals
				// m_obODU.Count whenever the check runs.
				for (int i = 0; i < PipingSys.m_obODU.Count; i++)
				{
					P_ODU odu = PipingSys.m_obODU[i];
					// A new list per ODU keeps the paths apart, since FindPath_Outdoor appends to
					// whatever list it receives.
					List<VRFProject.Piping.PipingComponent.BasePipe> listPipes = new List<VRFProject.Piping.PipingComponent.BasePipe>();
					FindPath_Outdoor(branchY, odu, listPipes);
					Length length = CalcTotalLength(0, listPipes);

					PipingCheckItem check = new PipingCheckItem();
					check.m_CheckType = PipingCheckItemType.ODU_to_LengthestODU;
					// Limit and actual are stored as separate new Length objects built from the
					// numbers, not as the Length returned by CalcTotalLength.
					check.m_Limit = new Length { CalcValue = ODU_to_LengthestODU };
					check.m_Actual = new Length { CalcValue = length.CalcValue };
					// Example: a path of 4 and 7.5 sums to 11.5, above the limit of 10, so this
					// ODU fails; a sum of exactly 10 passes because the test is strictly greater.
					if (length.CalcValue > ODU_to_LengthestODU)
					{
						// The tip uses key P10030 and carries the offending pipe list, then the
						// limit and actual values in their UIValue form, each followed by the
						// current UnitsSetting.LengthUnit.
						check.AddPipingTip
							(MesType.Error, "P10030", listPipes,
							check.m_Limit.UIValue, UnitsSetting.LengthUnit,
							check.m_Actual.UIValue, UnitsSetting.LengthUnit);
						// Only failures set m_IsSuccess; a passing item keeps whatever value a new
						// PipingCheckItem starts with.
						check.m_IsSuccess = false;
					}
					listCheck.Add(check);
				}
            }

            return listCheck;
        }

        /// <summary>
        /// True when every ODU has an upstream device; an empty m_obODU yields true, and the loop
        /// stops at the first unconnected unit.
        /// </summary>
        public static bool IsAllOutdoorUnitConnected(BaseOutdoorPipingSys OutdoorSys)
        {
            bool bIsConnected = true;

            foreach(P_ODU odu in OutdoorSys.m_obODU)
            {
                if (odu.m_UpstreamDev == null)
                {
                    bIsConnected = false;
                    break;
                }
            }

            return bIsConnected;
        }

        /// <summary>
        /// Umatch_Duct IDUs are skipped here and tested separately by IsAllXRZUnitConnected, so
        /// together the two methods cover every IDU in m_obIDU; an empty list yields true in both.
        /// </summary>
        public static bool IsAllIndoorUnitConnected(BaseIndoorPipingSys IndoorSys)
        {
            bool bIsConnected = true;

            foreach (P_IDU idu in IndoorSys.m_obIDU)
            {
                if (idu.m_UpstreamDev == null && idu.m_IDU.m_IDUInfo.m_IDUType != IDUType.Umatch_Duct)
                {
                    bIsConnected = false;
                    break;
                }
            }

            return bIsConnected;
        }

        /// <summary>
        /// Mirror of IsAllIndoorUnitConnected: only Umatch_Duct IDUs are inspected, and one without
        /// an upstream device makes the result false.
        /// </summary>
        public static bool IsAllXRZUnitConnected(BaseIndoorPipingSys IndoorSys)
        {
            bool bIsConnected = true;

            foreach (P_IDU idu in IndoorSys.m_obIDU)
            {
                //XRZ
                if (idu.m_UpstreamDev == null && idu.m_IDU.m_IDUInfo.m_IDUType == IDUType.Umatch_Duct)
                {
                    bIsConnected = false;
                    break;
                }
            }

            return bIsConnected;
        }

        /// <summary>
        /// True when every P_HRGenerator in m_obGenerator has an upstream device; an empty list
        /// yields true.
        /// </summary>
        public static bool IsAllHRGeneratorConnected(HWHR_IndoorPipingSys IndoorSys)
        {
            bool bIsConnected = true;

            foreach (P_HRGenerator gene in IndoorSys.m_obGenerator)
            {
                if (gene.m_UpstreamDev == null)
                {
                    bIsConnected = false;
                    break;
                }
            }

            return bIsConnected;
        } 

        /// <summary>
        /// The outdoor overload iterates m_obBranch as BranchY; foreach casts each element to that
        /// type, so an element that is not a BranchY would throw InvalidCastException. An empty
        /// list yields true.
        /// </summary>
        public static bool IsAllBranchConnected(BaseOutdoorPipingSys OutdoorSys)
        {
            bool bIsConnected = true;

            foreach (VRFProject.Piping.PipingComponent.BranchY y in OutdoorSys.m_obBranch)
            {
                if (y.m_UpstreamDev == null)
                {
                    bIsConnected = false;
                    break;
                }
            }

            return bIsConnected;
        }

        /// <summary>
        /// In the indoor overload any BaseBranch kind counts, and one branch without an upstream
        /// device makes the result false; an empty list yields true.
        /// </summary>
        public static bool IsAllBranchConnected(BaseIndoorPipingSys IndoorSys)
        {
            bool bIsConnected = true;

            foreach (VRFProject.Piping.PipingComponent.BaseBranch y in IndoorSys.m_obBranch)
            {
                if (y.m_UpstreamDev == null)
                {
                    bIsConnected = false;
                    break;
                }
            }

            return bIsConnected;
        }

        /// <summary>
        /// Each converter counts against a slot budget. With valvafen 5 the budget is 40 and the weights
        /// are 1/1/2/4 for 1/2/4/8 outlets. Otherwise it is 20 with weights 1/1/1/2. For example,
        /// under valvafen 5, ten ModeCvert8 use 40 slots and pass, and one more fails. Returns false
        /// when over budget.
        /// </summary>
        public static bool IsModeCvertConnectedRestrictions(HR_IndoorPipingSys IndoorSys,int valvafen)
        {
            bool bIsConnected = true;
            int usedCount = 0;
            // Any valvafen other than 5, including 0 or a negative value, takes the second branch
            // with the smaller 20-slot budget.
            if (valvafen == 5)
            {
                foreach (VRFProject.Piping.PipingComponent.BaseModeCvert y in IndoorSys.m_obModeCvert)
                {
                    // Device types outside the four converter sizes add nothing to usedCount.
                    switch (y.m_DevType)
                    {
                        case DevType.ModeCvert1:
                        case DevType.ModeCvert2:
                            usedCount += 1;
                            break;
                        case DevType.ModeCvert4:
                            usedCount += 2;
                            break;
                        case DevType.ModeCvert8:
                            usedCount += 4;
                            break;
                    }
                }

                // The test is strictly greater, so exactly 40 used slots still passes.
                if (usedCount > 40)
                {
                    bIsConnected = false;
                }
            }
            else
            {
                // Example for this branch: ten ModeCvert8 at 2 slots each use 20 and pass, and one
                // more ModeCvert1 makes 21 and fails; ModeCvert4 costs the same single slot as
                // ModeCvert1 and ModeCvert2 here.
                foreach (VRFProject.Piping.PipingComponent.BaseModeCvert y in IndoorSys.m_obModeCvert)
                {
                    switch (y.m_DevType)
                    {
                        case DevType.ModeCvert1:
                        case DevType.ModeCvert2:
                            usedCount += 1;
                            break;
                        case DevType.ModeCvert4:
                            usedCount += 1;
                            break;
                        case DevType.ModeCvert8:
                            usedCount += 2;
                            break;
                    }
                }

                if (usedCount > 20)
                {
                    bIsConnected = false;
                }
            }
            

            return bIsConnected;
        }

        /// <summary>
        /// Uses the same weights and 20-slot budget as the non-5 branch of the HR overload, with no
        /// valvafen choice. Example: eight ModeCvert4 (8 slots) plus six ModeCvert8 (12 slots)
        /// total 20 and pass; one more ModeCvert1 gives 21 and returns false.
        /// </summary>
        public static bool IsModeCvertConnectedRestrictions(HWHR_IndoorPipingSys IndoorSys)
        {
            bool bIsConnected = true;
            int usedCount = 0;
            foreach (VRFProject.Piping.PipingComponent.BaseModeCvert y in IndoorSys.m_obModeCvert)
            {
                switch (y.m_DevType)
                {
                    case DevType.ModeCvert1:
                    case DevType.ModeCvert2:
                        usedCount += 1;
                        break;
                    case DevType.ModeCvert4:
                        usedCount += 1;
                        break;
                    case DevType.ModeCvert8:
                        usedCount += 2;
                        break;
                }
            }

            if (usedCount > 20)
            {
                bIsConnected = false;
            }

            return bIsConnected;
        }

        /// <summary>
        /// True when every converter in m_obModeCvert has an upstream device, and an empty list
        /// yields true; the HWHR overload below applies the same rule to its own converter list.
        /// </summary>
        public static bool IsAllModeCvertConnected(HR_IndoorPipingSys IndoorSys)
        {
            bool bIsConnected = true;

            foreach (VRFProject.Piping.PipingComponent.BaseModeCvert y in IndoorSys.m_obModeCvert)
            {
                if (y.m_UpstreamDev == null)
                {
                    bIsConnected = false;
                    break;
                }
            }

            return bIsConnected;
        }

        public static bool IsAllModeCvertConnected(HWHR_IndoorPipingSys IndoorSys)
        {
            bool bIsConnected = true;

            foreach (VRFProject.Piping.PipingComponent.BaseModeCvert y in IndoorSys.m_obModeCvert)
            {
                if (y.m_UpstreamDev == null)
                {
                    bIsConnected = false;
                    break;
                }
            }

            return bIsConnected;
        }

        /// <summary>
        /// Returns false as soon as a BranchY in m_obBranch has an XDev on either outlet, and true
        /// otherwise, including for an empty list. Other branch kinds such as BranchT4 and BranchT8
        /// are not inspected. Both outlets of each BranchY must carry a device, because m_DevType
        /// is read without a null check.
        /// </summary>
        public static bool IsBranchYExistXDev(BaseIndoorPipingSys IndoorSys)
        {
            bool bIsConnected = true;

            foreach (VRFProject.Piping.PipingComponent.BaseBranch y in IndoorSys.m_obBranch)
            {
                if (y.m_DevType == DevType.BranchY)
                {
                    VRFProject.Piping.PipingComponent.BranchY branchY = y as VRFProject.Piping.PipingComponent.BranchY;
                    if (branchY.m_Pipe1.m_NextDev.m_DevType == DevType.XDev)
                    {
                        bIsConnected = false;
                        break;
                    }
                    else if (branchY.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
                    {
                        bIsConnected = false;
                        break;
                    }
                }
            }
            return bIsConnected;
        }

        /// <summary>
        /// The CheckBranchUsedLessLimit overloads count the outlets whose device is an XDev and
        /// return true once that count passes a per-type threshold. For a BranchY the threshold is
        /// zero, so a single XDev outlet out of two returns true. Every outlet pipe must carry a
        /// device, because m_DevType is read directly.
        /// </summary>
        public static bool CheckBranchUsedLessLimit(VRFProject.Piping.PipingComponent.BranchY branchY)
        {
            bool bIsLess = false;
            int usedCount = 0;
            if (branchY.m_Pipe1.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (branchY.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (usedCount > 0)
            {
                bIsLess = true;
            }
            return bIsLess;
        }

        /// <summary>
        /// A BranchT4 returns true at three or more XDev outlets out of four. Example: XDev on
        /// Pipe1 and Pipe2 with IDUs on Pipe3 and Pipe4 gives usedCount 2, which is not above 2, so
        /// the result is false.
        /// </summary>
        public static bool CheckBranchUsedLessLimit(VRFProject.Piping.PipingComponent.BranchT4 branchT4)
        {
            bool bIsLess = false;
            int usedCount = 0;
            if (branchT4.m_Pipe1.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (branchT4.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (branchT4.m_Pipe3.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (branchT4.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (usedCount > 2)
            {
                bIsLess = true;
            }
            return bIsLess;
        }

        /// <summary>
        /// A BranchT8 returns true at five or more XDev outlets out of eight, so up to half the
        /// outlets may be XDev before the result flips.
        /// </summary>
        public static bool CheckBranchUsedLessLimit(VRFProject.Piping.PipingComponent.BranchT8 branchT8)
        {
            bool bIsLess = false;
            int usedCount = 0;
            if (branchT8.m_Pipe1.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (branchT8.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (branchT8.m_Pipe3.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (branchT8.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (branchT8.m_Pipe5.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (branchT8.m_Pipe6.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (branchT8.m_Pipe7.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (branchT8.m_Pipe8.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (usedCount > 4)
            {
                bIsLess = true;
            }
            return bIsLess;
        }

        /// <summary>
        /// A ModeCvert1 has one outlet, so the result is just whether that outlet leads to an XDev.
        /// </summary>
        public static bool CheckBranchUsedLessLimit(VRFProject.Piping.PipingComponent.ModeCvert1 Cvert1)
        {
            bool bIsLess = false;
            int usedCount = 0;
            if (Cvert1.m_Pipe1.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (usedCount > 0)
            {
                bIsLess = true;
            }
            return bIsLess;
        }

        /// <summary>
        /// A ModeCvert2 returns true only when both outlets are XDev; one XDev gives usedCount 1,
        /// which is not above 1.
        /// </summary>
        public static bool CheckBranchUsedLessLimit(VRFProject.Piping.PipingComponent.ModeCvert2 Cvert2)
        {
            bool bIsLess = false;
            int usedCount = 0;
            if (Cvert2.m_Pipe1.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (Cvert2.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (usedCount > 1)
            {
                bIsLess = true;
            }
            return bIsLess;
        }

        /// <summary>
        /// A ModeCvert4 follows the BranchT4 rule: three or more XDev outlets out of four return
        /// true.
        /// </summary>
        public static bool CheckBranchUsedLessLimit(VRFProject.Piping.PipingComponent.ModeCvert4 Cvert4)
        {
            bool bIsLess = false;
            int usedCount = 0;
            if (Cvert4.m_Pipe1.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (Cvert4.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (Cvert4.m_Pipe3.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (Cvert4.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (usedCount > 2)
            {
                bIsLess = true;
            }
            return bIsLess;
        }

        /// <summary>
        /// A ModeCvert8 follows the BranchT8 rule: five or more XDev outlets out of eight return
        /// true.
        /// </summary>
        public static bool CheckBranchUsedLessLimit(VRFProject.Piping.PipingComponent.ModeCvert8 Cvert8)
        {
            bool bIsLess = false;
            int usedCount = 0;
            if (Cvert8.m_Pipe1.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (Cvert8.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (Cvert8.m_Pipe3.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (Cvert8.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (Cvert8.m_Pipe5.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (Cvert8.m_Pipe6.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (Cvert8.m_Pipe7.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (Cvert8.m_Pipe8.m_NextDev.m_DevType == DevType.XDev)
            {
                usedCount += 1;
            }
            if (usedCount > 4)
            {
                bIsLess = true;
            }
            return bIsLess;
        }

        /// <summary>
        /// Sums m_douUnitCapa over the outlets whose device type is IDU and compares the sum with
        /// the maximum DBPipingBranchHelper gives for a four-way T branch and the IsU flag. Outlets
        /// on other types, AHUKIT and XDev included, add nothing. The result is true while the sum
        /// is at or below the maximum and false once it exceeds it. Example: with a maximum of 16,
        /// IDUs of 5.6, 5.6 and 4.5 sum to 15.7 and return true; a fourth of 2.2 makes 17.9 and
        /// returns false.
        /// </summary>
        public static bool CheckBranchTCapaOverLimit(VRFProject.Piping.PipingComponent.BranchT4 branchT4,  bool IsU)
        {
            bool bIsOver = true;
            double capa = 0;
            if (branchT4.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
            {
                P_IDU idu = branchT4.m_Pipe1.m_NextDev as P_IDU;
                capa += idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT4.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
            {
                P_IDU idu = branchT4.m_Pipe2.m_NextDev as P_IDU;
                capa += idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT4.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
            {
                P_IDU idu = branchT4.m_Pipe3.m_NextDev as P_IDU;
                capa += idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT4.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
            {
                P_IDU idu = branchT4.m_Pipe4.m_NextDev as P_IDU;
                capa += idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }

            // The maximum is looked up on each call from the database helper, keyed by IsU and the
            // outlet count, which is 4 here and 8 in the BranchT8 overload.
            DBPipingBranchHelper dbhelper = DBPipingBranchHelper.GetInstance();
            Energy retCapa = dbhelper.GetBranchTMaxCapa(IsU, 4);
            // The comparison is strict, so a sum equal to the maximum keeps the result true.
            if (retCapa.CalcValue < capa)
            {
                bIsOver = false;
            }
            return bIsOver;
        }

        /// <summary>
        /// Applies the BranchT4 rule over eight outlets, with the database maximum looked up for
        /// outlet count 8.
        /// </summary>
        public static bool CheckBranchTCapaOverLimit(VRFProject.Piping.PipingComponent.BranchT8 branchT8, bool IsU)
        {
            bool bIsOver = true;
            double capa = 0;
            if (branchT8.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
            {
                P_IDU idu = branchT8.m_Pipe1.m_NextDev as P_IDU;
                capa += idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
            {
                P_IDU idu = branchT8.m_Pipe2.m_NextDev as P_IDU;
                capa += idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
            {
                P_IDU idu = branchT8.m_Pipe3.m_NextDev as P_IDU;
                capa += idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
            {
                P_IDU idu = branchT8.m_Pipe4.m_NextDev as P_IDU;
                capa += idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe5.m_NextDev.m_DevType == DevType.IDU)
            {
                P_IDU idu = branchT8.m_Pipe5.m_NextDev as P_IDU;
                capa += idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe6.m_NextDev.m_DevType == DevType.IDU)
            {
                P_IDU idu = branchT8.m_Pipe6.m_NextDev as P_IDU;
                capa += idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe7.m_NextDev.m_DevType == DevType.IDU)
            {
                P_IDU idu = branchT8.m_Pipe7.m_NextDev as P_IDU;
                capa += idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe8.m_NextDev.m_DevType == DevType.IDU)
            {
                P_IDU idu = branchT8.m_Pipe8.m_NextDev as P_IDU;
                capa += idu.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }

            DBPipingBranchHelper dbhelper = DBPipingBranchHelper.GetInstance();
            Energy retCapa = dbhelper.GetBranchTMaxCapa(IsU, 8);
            if (retCapa.CalcValue < capa)
            {
                bIsOver = false;
            }
            return bIsOver;
        }

        /// <summary>
        /// Returns false when any outlet pipe of a BranchY, BranchT4 or BranchT8 in m_obBranch has
        /// a length of zero or less; other branch kinds, and the pipes feeding the branches, are
        /// not tested. The loop does not stop early, but later findings cannot turn false back to
        /// true, so the outcome equals stopping at the first gap. An empty branch list yields true.
        /// </summary>
        public static bool CheckIsAllPipingLengthInputed(BaseIndoorPipingSys IndoorSys)
        {
            bool bHasData = true;

            foreach (VRFProject.Piping.PipingComponent.BaseBranch y in IndoorSys.m_obBranch)
            {
                switch (y.m_DevType)
                {
                    case DevType.BranchY:
                        VRFProject.Piping.PipingComponent.BranchY branchY = y as VRFProject.Piping.PipingComponent.BranchY;
                        if (branchY.m_Pipe1.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        if (branchY.m_Pipe2.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        break;
                    case DevType.BranchT4:
                        VRFProject.Piping.PipingComponent.BranchT4 branchT4 = y as VRFProject.Piping.PipingComponent.BranchT4;
                        if (branchT4.m_Pipe1.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        if (branchT4.m_Pipe2.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        if (branchT4.m_Pipe3.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        if (branchT4.m_Pipe4.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        break;
                    case DevType.BranchT8:
                        VRFProject.Piping.PipingComponent.BranchT8 branchT8 = y as VRFProject.Piping.PipingComponent.BranchT8;
                        if (branchT8.m_Pipe1.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        if (branchT8.m_Pipe2.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        if (branchT8.m_Pipe3.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        if (branchT8.m_Pipe4.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        if (branchT8.m_Pipe5.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        if (branchT8.m_Pipe6.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        if (branchT8.m_Pipe7.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        if (branchT8.m_Pipe8.m_douLength.CalcValue <= 0)
                        {
                            bHasData = false;
                        }
                        break;
                }
            }

            return bHasData;
        }

        /// <summary>
        /// Counts the outlets whose device is not an XDev and returns true when that count is below
        /// the converter's m_MininumBranchUsed. Example: a ModeCvert4 with a minimum of 2, one IDU
        /// and three XDev outlets counts 1 and returns true; with two IDUs it returns false. A
        /// converter type other than these four leaves usedCount at 0, so any positive minimum
        /// makes it return true.
        /// </summary>
        public static bool CheckModeCvertBranchUsedLessLimit(VRFProject.Piping.PipingComponent.BaseModeCvert Cvert)
        {
            bool bIsLess = false;
            int usedCount = 0;
            switch (Cvert.m_DevType)
            {
                case DevType.ModeCvert1:
                    VRFProject.Piping.PipingComponent.ModeCvert1 cvert1 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert1;
                    if (cvert1.m_Pipe1.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    break;
                case DevType.ModeCvert2:
                    VRFProject.Piping.PipingComponent.ModeCvert2 cvert2 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert2;
                    if (cvert2.m_Pipe1.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    if (cvert2.m_Pipe2.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    break;
                case DevType.ModeCvert4:
                    VRFProject.Piping.PipingComponent.ModeCvert4 cvert4 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert4;
                    if (cvert4.m_Pipe1.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    if (cvert4.m_Pipe2.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    if (cvert4.m_Pipe3.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    if (cvert4.m_Pipe4.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    break;
                case DevType.ModeCvert8:
                    VRFProject.Piping.PipingComponent.ModeCvert8 cvert8 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert8;
                    if (cvert8.m_Pipe1.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    if (cvert8.m_Pipe2.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    if (cvert8.m_Pipe3.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    if (cvert8.m_Pipe4.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    if (cvert8.m_Pipe5.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    if (cvert8.m_Pipe6.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    if (cvert8.m_Pipe7.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    if (cvert8.m_Pipe8.m_NextDev.m_DevType != DevType.XDev)
                    {
                        usedCount += 1;
                    }
                    break;
            }
            // Equality passes: a converter using exactly its minimum number of outlets returns
            // false.
            if (Cvert.m_ModeConverter.m_MininumBranchUsed > usedCount)
            {
                bIsLess = true;
            }
            return bIsLess;
        }

        public static bool CheckModeCvertSeriesConnectionLimit(VRFProject.Piping.PipingComponent.BaseModeCvert Cvert)
        {
            return true;
        }

        /// <summary>
        /// Searches below a BranchY for a converter, recursing through BranchY devices only. Pipe1
        /// is examined first; when it leads to a BranchY, the answer comes from that subtree alone
        /// and Pipe2 is not examined. Pipe2 is looked at only when Pipe1's device is neither a
        /// converter nor a BranchY, and both pipes must carry a device because m_DevType is read
        /// without a null check.
        /// </summary>
        public static bool IsExistModeCvertDownstream(VRFProject.Piping.PipingComponent.BranchY branchY)
        {
            // The is-test accepts every BaseModeCvert subtype, so a converter of any size ends the
            // search with true.
            if (branchY.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
            {
                return true;
            }
            else if (branchY.m_Pipe1.m_NextDev.m_DevType == DevType.BranchY)
            {
                VRFProject.Piping.PipingComponent.BranchY branch = branchY.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BranchY;
                return IsExistModeCvertDownstream(branch);
            }
            else if (branchY.m_Pipe2.m_NextDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
            {
                return true;
            }
            else if (branchY.m_Pipe2.m_NextDev.m_DevType == DevType.BranchY)
            {
                VRFProject.Piping.PipingComponent.BranchY branch = branchY.m_Pipe2.m_NextDev as VRFProject.Piping.PipingComponent.BranchY;
                return IsExistModeCvertDownstream(branch);
            }
            return false;
            
        }

        /// <summary>
        /// Climbs m_UpstreamDev links looking for a converter and stops with false at a device
        /// without an upstream or at a P_MainPipe. Dev itself counts, so a converter argument
        /// returns true at once. A converter reached because Dev hangs on its m_Pipe_Next, as in a
        /// series chain, makes the result false instead.
        /// </summary>
        public static bool IsExistModeCvertUpstream(VRFProject.Piping.PipingComponent.BaseConnDev Dev)
        {
            bool bIsExist = false;
            if (Dev is VRFProject.Piping.PipingComponent.BaseModeCvert)
            {
                bIsExist = true;
            }
            else
            {
                // The climb halts below a P_MainPipe, so nothing above the main pipe is searched.
                if (Dev.m_UpstreamDev != null && !(Dev.m_UpstreamDev is VRFProject.Piping.PipingComponent.Device.P_MainPipe))
                {
                    if(Dev.m_UpstreamDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
                    {
                        VRFProject.Piping.PipingComponent.BaseModeCvert cvert = Dev.m_UpstreamDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                        if (cvert.m_Pipe_Next.m_NextDev == Dev) //要查找自己之前的 模式转换器 当串联模式转换器的下游管也是模式转换器时，自己为串联转换器的下游
                        {
                            bIsExist = false;
                        }
                        else
                        {
                            // Recursing into the converter returns true at its first test, so this
                            // branch means Dev hangs on one of the converter's outlet pipes.
                            bIsExist = IsExistModeCvertUpstream(Dev.m_UpstreamDev);
                        }
                    }
                    else
                    {
                        // Upstream devices that are not converters, such as branches, are passed
                        // through and the search continues one level higher.
                        bIsExist = IsExistModeCvertUpstream(Dev.m_UpstreamDev);
                    }
                }
            }
            return bIsExist;
        }

        /// <summary>
        /// Returns true when Dev hangs on a BranchY or on the m_Pipe_Next of a converter, and false
        /// for any other upstream, including none; a Dev on a converter's outlet pipe gives false.
        /// </summary>
        public static bool IsModeCvertCanReplace(VRFProject.Piping.PipingComponent.BaseConnDev Dev) 
        {
            if (Dev.m_UpstreamDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
            {
                VRFProject.Piping.PipingComponent.BaseModeCvert cvert = Dev.m_UpstreamDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                if (cvert.m_Pipe_Next.m_NextDev == Dev) //要查找自己之前的 模式转换器
                {
                    return true; 
                }
                else
                {
                    return false; 
                }
            }
            else if (Dev.m_UpstreamDev is VRFProject.Piping.PipingComponent.BranchY)
	        {
                return true; 
	        }
            else
            {
                return false; 
            }
        }

        /// <summary>
        /// Narrower than IsModeCvertCanReplace: true only for a device attached through a
        /// converter's m_Pipe_Next, false under a BranchY and everywhere else.
        /// </summary>
        public static bool IsModeCvertPipeNextDev(VRFProject.Piping.PipingComponent.BaseConnDev Dev)
        {
            if (Dev.m_UpstreamDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
            {
                VRFProject.Piping.PipingComponent.BaseModeCvert cvert = Dev.m_UpstreamDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                if (cvert.m_Pipe_Next.m_NextDev == Dev) //要查找自己之前的 模式转换器
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts the converters a series chain would hold if ReplaceDev took Dev's place and
        /// returns true when the count exceeds 3. ReplaceDev counts 1, up to three more are found
        /// by climbing m_UpstreamDev from Dev, and up to two by following ReplaceDev's m_Pipe_Next.
        /// Example: Dev under converter A, A under converter B, and no converter after ReplaceDev
        /// gives 3 and passes; a converter after ReplaceDev makes 4 and returns true.
        /// </summary>
        public static bool IsOverModeCvertSeriesCounts(VRFProject.Piping.PipingComponent.BaseConnDev Dev, VRFProject.Piping.PipingComponent.BaseModeCvert ReplaceDev)
        {
            int counts = 1;
            VRFProject.Piping.PipingComponent.BaseModeCvert cvert = (Dev.m_UpstreamDev as VRFProject.Piping.PipingComponent.BaseModeCvert);
            if (cvert != null) //替换位置 上游的 模式转换器
            {
                counts += 1;
                if (cvert.m_UpstreamDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
                {
                    counts += 1;
                    VRFProject.Piping.PipingComponent.BaseModeCvert cvert2 = cvert.m_UpstreamDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                    if (cvert2.m_UpstreamDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
                    {
                        counts += 1; //最上级的模式转换器的台数 为 3是上限
                    }
                }
            }
            // ReplaceDev must already have its m_Pipe_Next pipe, since that pipe's m_NextDev is
            // read without a null check.
            VRFProject.Piping.PipingComponent.BaseModeCvert nextDevCvert = ReplaceDev.m_Pipe_Next.m_NextDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
            if (nextDevCvert != null) //替换位置 下游的 模式转换器
            {
                counts += 1;
                if (nextDevCvert.m_Pipe_Next.m_NextDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
                {
                    counts += 1;
                }
            }

            if (counts > 3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sums m_SplitCount over ReplaceCvert, up to two converters found climbing from Dev, and
        /// one converter after ReplaceCvert, then returns true when the total exceeds
        /// ModeCvert_SC_BranchNumOfUse. Example: split counts 4, 4 and 2 total 10 and pass; 8, 4
        /// and 2 total 14 and return true. Upstream converters are found by type through
        /// m_UpstreamDev, as in IsOverModeCvertSeriesCounts.
        /// </summary>
        public static bool IsOverModeCvertSeriesBranchCount(VRFProject.Piping.PipingComponent.BaseConnDev Dev, VRFProject.Piping.PipingComponent.BaseModeCvert ReplaceCvert)
        {
            int counts = 0;

            counts += ReplaceCvert.m_ModeConverter.m_SplitCount;
            VRFProject.Piping.PipingComponent.BaseModeCvert cvert = (Dev.m_UpstreamDev as VRFProject.Piping.PipingComponent.BaseModeCvert);
            if (cvert != null) //替换位置 上游的 模式转换器
            {
                counts += cvert.m_ModeConverter.m_SplitCount;
                VRFProject.Piping.PipingComponent.BaseModeCvert cvert2 = (cvert.m_UpstreamDev as VRFProject.Piping.PipingComponent.BaseModeCvert);
                if (cvert2 != null)
                {
                    counts += cvert2.m_ModeConverter.m_SplitCount;
                }
            }
            VRFProject.Piping.PipingComponent.BaseModeCvert nextDevCvert = (ReplaceCvert.m_Pipe_Next.m_NextDev as VRFProject.Piping.PipingComponent.BaseModeCvert);
            if (nextDevCvert != null) //替换位置 下游的 模式转换器
            {
                counts += nextDevCvert.m_ModeConverter.m_SplitCount; 
            }

            // The int sum is compared with the double constant 12, so a total of exactly 12 passes
            // and 13 is rejected.
            if (counts > ModeCvert_SC_BranchNumOfUse)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Dispatches on the runtime type of system to the HR or HWHR check helper; any other
        /// object, or null, yields false.
        /// </summary>
        public static bool IsOverModeCvertSeriesCapaLimit(object system, VRFProject.Piping.PipingComponent.BaseConnDev Dev, VRFProject.Piping.PipingComponent.BaseConnDev ReplaceDev)
        {
            if (system is HR_IndoorPipingSys)
            {
                return HR_PipingCheckHelper.CheckOverModeCvertSeriesCapaLimit(Dev, ReplaceDev);
            }
            else if(system is HWHR_IndoorPipingSys)
            {
                return HWHR_PipingCheckHelper.CheckOverModeCvertSeriesCapaLimit(Dev, ReplaceDev);
            }
            return false;
        }

        /// <summary>
        /// Appends to IDUs the SystemIDU of every IDU or AHUKIT below Dev, recursing through both
        /// BranchY outlets and the m_ToIDU pipe of a combined branch. Other device types,
        /// converters and XDev included, end their path without adding anything. The list is
        /// appended to, not cleared.
        /// </summary>
        public static void GetAllIDUs_ModeCvert(VRFProject.Piping.PipingComponent.BaseConnDev Dev,List<VRFProject.IndoorUnit.SystemIDU> IDUs)
        {
            switch (Dev.m_DevType)
            {
                // AHUKIT devices are read through the P_IDU cast as well, so they must be P_IDU
                // instances for m_IDU to be reachable.
                case DevType.IDU:
                case DevType.AHUKIT:
                    P_IDU idu = Dev as P_IDU; 
                    IDUs.Add(idu.m_IDU); 
                    break;
                case DevType.BranchY:
                    VRFProject.Piping.PipingComponent.BranchY branchY = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    GetAllIDUs_ModeCvert(branchY.m_Pipe1.m_NextDev, IDUs);
                    GetAllIDUs_ModeCvert(branchY.m_Pipe2.m_NextDev, IDUs);
                    break;
                case DevType.BranchYCombined:
                    VRFProject.Piping.PipingComponent.BranchCombined combineBranch = Dev as VRFProject.Piping.PipingComponent.BranchCombined;
                    GetAllIDUs_ModeCvert(combineBranch.m_ToIDU.m_NextDev, IDUs);
                    break;
            }
        }

        /// <summary>
        /// Same walk as GetAllIDUs_ModeCvert but collecting P_HRGenerator devices; IDUs and other
        /// unlisted types end their path without adding.
        /// </summary>
        public static void GetAllHRGenerators_ModeCvert(VRFProject.Piping.PipingComponent.BaseConnDev Dev, List<VRFProject.Piping.PipingComponent.Device.P_HRGenerator> HRGenerators)
        {
            switch (Dev.m_DevType)
            {
                case DevType.HRGenerator:
                    P_HRGenerator gene = Dev as P_HRGenerator;
                    HRGenerators.Add(gene);
                    break;
                case DevType.BranchY:
                    VRFProject.Piping.PipingComponent.BranchY branchY = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    GetAllHRGenerators_ModeCvert(branchY.m_Pipe1.m_NextDev, HRGenerators);
                    GetAllHRGenerators_ModeCvert(branchY.m_Pipe2.m_NextDev, HRGenerators);
                    break;
                case DevType.BranchYCombined:
                    VRFProject.Piping.PipingComponent.BranchCombined combineBranch = Dev as VRFProject.Piping.PipingComponent.BranchCombined;
                    GetAllHRGenerators_ModeCvert(combineBranch.m_ToIDU.m_NextDev, HRGenerators);
                    break;
            }
        }

        /// <summary>
        /// Lays out the outdoor tree on a grid with a step of 2. From a BranchY at (X, Y), Pipe1's
        /// device goes to (X+2, Y) and Pipe2's device to (X, Y-2), so the chain climbs toward
        /// smaller Y. Device types other than ODU, XDev and BranchY are neither placed nor
        /// descended into.
        /// </summary>
        public static void SetPosition_Odr(VRFProject.Piping.PipingComponent.BaseConnDev Dev, System.Windows.Point DevPt)
        {
            // A NaN in either coordinate stops placement for this device and everything below it,
            // and those devices keep their previous positions.
            if (double.IsNaN(DevPt.X) || double.IsNaN(DevPt.Y))
            {
                return;
            }
            switch (Dev.m_DevType)
            {
                case DevType.ODU:
                case DevType.XDev:
                    Dev.m_ReferPoisiton = DevPt;
                    break;
                case DevType.BranchY:
                    VRFProject.Piping.PipingComponent.BranchY branchY = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    branchY.m_ReferPoisiton = DevPt;

                    // When Pipe1 leads to another branch, both outlets use the plain offsets
                    // without the extra step for an ODU.
                    if (branchY.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BaseBranch)
                    {
                        System.Windows.Point pt1 = new System.Windows.Point { X = DevPt.X + 2, Y = DevPt.Y };
                        SetPosition_Odr(branchY.m_Pipe1.m_NextDev, pt1);
                        System.Windows.Point pt2 = new System.Windows.Point { X = DevPt.X, Y = DevPt.Y - 2 };
                        SetPosition_Odr(branchY.m_Pipe2.m_NextDev, pt2);
                    }
                    else
                    {
                        if (branchY.m_Pipe1.m_NextDev is P_ODU) //如果管道下游设备为 主机则 主机多转一个竖直管道的步长
                        {
                            System.Windows.Point pt1 = new System.Windows.Point { X = DevPt.X + 2, Y = DevPt.Y - 2 };
                            SetPosition_Odr(branchY.m_Pipe1.m_NextDev, pt1);
                        }
                        else
                        {
                            System.Windows.Point pt1 = new System.Windows.Point { X = DevPt.X + 2, Y = DevPt.Y };
                            SetPosition_Odr(branchY.m_Pipe1.m_NextDev, pt1);
                        }
                        // Pipe2's device goes one step up in the same column whatever Pipe1 holds.
                        // Example: a BranchY at (0, 10) with ODUs on both pipes places them at (2,
                        // 8) and (0, 8).
                        System.Windows.Point pt2 = new System.Windows.Point { X = DevPt.X, Y = DevPt.Y - 2 };
                        SetPosition_Odr(branchY.m_Pipe2.m_NextDev, pt2);
                    }
                    break;
            }
        }

        /// <summary>
        /// Assigns m_ReferPoisiton to Dev and, recursively, to what lies downstream on the indoor
        /// side, on a unit grid where X grows to the right and Y grows downward. Siblings are
        /// placed in a fixed order, and later ones are positioned from MaxHeightOfDev or
        /// MaxWidthOfDev of earlier ones, so a subtree must be placed before it is measured.
        /// IsReplaceXDev is passed down unchanged and only changes the series converter layouts.
        /// </summary>
        public static void SetPosition_Idr(
            this VRFProject.Piping.PipingComponent.BaseConnDev Dev,
            System.Windows.Point DevPt, bool IsReplaceXDev = false)
        {
            // A NaN coordinate stops layout for this device and its whole subtree, which keep
            // their previous positions.
            if (double.IsNaN(DevPt.X) || double.IsNaN(DevPt.Y))
            {
                return;
            }
            // Device types without a case here are left where they were and are not descended
            // into.
            switch (Dev.m_DevType)
            {
                // The main pipe itself is not moved: its optional first block valve goes one
                // column to the left, and the downstream device receives the same point.
                case DevType.MainPipe:
                    P_MainPipe mainPipe = Dev as P_MainPipe;
                    if (mainPipe.m_BlockValve1 != null)
                    {
                        mainPipe.m_BlockValve1.m_ReferPoisiton = new System.Windows.Point(DevPt.X - 1, DevPt.Y);
                    }
                    SetPosition_Idr(mainPipe.m_Pipe.m_NextDev, DevPt, IsReplaceXDev);
                    break;
                // Leaf devices simply take the point given; MaxHeightOfDev and MaxWidthOfDev add
                // their extent later, for example one extra row and two columns for an AHUKIT.
                case DevType.IDU:
                case DevType.WaterTank:
                case DevType.HeatingRoom:
                case DevType.XDev:
                case DevType.CombineKIT:
                case DevType.AHUKIT:
                    Dev.m_ReferPoisiton = DevPt;
                    break;
                // When Pipe2 leads to a P_KIT, the combined KIT sits one column right; otherwise
                // the inner branch goes diagonally to (X+1, Y+1) and the combined KIT two columns
                // right on the same row.
                case DevType.BranchYCombinedKIT:
                    VRFProject.Piping.PipingComponent.BranchYCombinedKIT BranchYCombinedKIT = Dev as VRFProject.Piping.PipingComponent.BranchYCombinedKIT;
                    if (BranchYCombinedKIT.m_Pipe2.m_NextDev.m_DevType == DevType.P_KIT)
                    {
                        BranchYCombinedKIT.m_ReferPoisiton = DevPt;
                        SetPosition_Idr(BranchYCombinedKIT.m_CombinedKIT, new System.Windows.Point(DevPt.X + 1, DevPt.Y), IsReplaceXDev);
                    }
                    else
                    {
                        BranchYCombinedKIT.m_ReferPoisiton = DevPt;
                        SetPosition_Idr(BranchYCombinedKIT.m_branch, new System.Windows.Point(DevPt.X + 1, DevPt.Y + 1), IsReplaceXDev);
                        SetPosition_Idr(BranchYCombinedKIT.m_CombinedKIT, new System.Windows.Point(DevPt.X + 2, DevPt.Y), IsReplaceXDev);
                    }
                    break;
                // BranchA devices are handled through the BranchY cast, so they must be BranchY
                // instances for branchY to be non-null.
                case DevType.BranchY:
                case DevType.BranchA:
                    VRFProject.Piping.PipingComponent.BranchY branchY = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    branchY.m_ReferPoisiton = DevPt;

                    // Pipe1 must be laid out first, because the next step measures the rows its
                    // subtree occupies.
                    System.Windows.Point pt1 = new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y };
                    SetPosition_Idr(branchY.m_Pipe1.m_NextDev, pt1, IsReplaceXDev);

                    // Example: a BranchY at (3, 5) with an IDU on Pipe1 places it at (4, 5);
                    // MaxHeightOfDev returns 5, so Pipe2's device lands at (4, 6). If Pipe1 held
                    // another BranchY whose lower IDU sat at (5, 6), Pipe2's device would move
                    // down to (4, 7).
                    double height = MaxHeightOfDev(branchY.m_Pipe1.m_NextDev);
                    System.Windows.Point pt2 = new System.Windows.Point { X = DevPt.X + 1, Y = height + 1 };
                    SetPosition_Idr(branchY.m_Pipe2.m_NextDev, pt2, IsReplaceXDev);
                    break;
                // A four-way T branch fans out as a staircase: Pipe4 is nearest the top at (X+4,
                // Y+1) and Pipe1 lowest at (X+1, Y+4), each outlet one column left and one row
                // lower than the one before.
                case DevType.BranchT4:
                    VRFProject.Piping.PipingComponent.BranchT4 branchT4 = Dev as VRFProject.Piping.PipingComponent.BranchT4;
                    branchT4.m_ReferPoisiton = DevPt;
                    // extC counts the extra rows taken by AHUKIT outlets placed so far; an AHUKIT
                    // spans two rows, so every later outlet moves down one. Example: an AHUKIT on
                    // Pipe4 puts Pipe3's device at Y+3 instead of Y+2.
                    double extC = 0;
                    SetPosition_Idr(branchT4.m_Pipe4.m_NextDev, new System.Windows.Point { X = DevPt.X + 4, Y = DevPt.Y + 1 + extC }, IsReplaceXDev);
                    if (branchT4.m_Pipe4.m_NextDev is P_AHUKIT)
                    {
                        extC += 1;
                    }
                    SetPosition_Idr(branchT4.m_Pipe3.m_NextDev, new System.Windows.Point { X = DevPt.X + 3, Y = DevPt.Y + 2 + extC }, IsReplaceXDev);
                    if (branchT4.m_Pipe3.m_NextDev is P_AHUKIT)
                    {
                        extC += 1;
                    }
                    SetPosition_Idr(branchT4.m_Pipe2.m_NextDev, new System.Windows.Point { X = DevPt.X + 2, Y = DevPt.Y + 3 + extC }, IsReplaceXDev);
                    if (branchT4.m_Pipe2.m_NextDev is P_AHUKIT)
                    {
                        extC += 1;
                    }
                    SetPosition_Idr(branchT4.m_Pipe1.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y + 4 + extC }, IsReplaceXDev);
                    if (branchT4.m_Pipe1.m_NextDev is P_AHUKIT)
                    {
                        extC += 1;
                    }
                    break;
                // The eight-way version repeats the T4 staircase across eight columns and rows,
                // with extC1 in the role of extC.
                case DevType.BranchT8:
                    VRFProject.Piping.PipingComponent.BranchT8 branchT8 = Dev as VRFProject.Piping.PipingComponent.BranchT8;
                    branchT8.m_ReferPoisiton = DevPt;
                    double extC1 = 0;
                    SetPosition_Idr(branchT8.m_Pipe8.m_NextDev, new System.Windows.Point { X = DevPt.X + 8, Y = DevPt.Y + 1 }, IsReplaceXDev);
                    if (branchT8.m_Pipe8.m_NextDev is P_AHUKIT)
                    {
                        extC1 += 1;
                    }
                    SetPosition_Idr(branchT8.m_Pipe7.m_NextDev, new System.Windows.Point { X = DevPt.X + 7, Y = DevPt.Y + 2 + extC1 }, IsReplaceXDev);
                    if (branchT8.m_Pipe7.m_NextDev is P_AHUKIT)
                    {
                        extC1 += 1;
                    }
                    SetPosition_Idr(branchT8.m_Pipe6.m_NextDev, new System.Windows.Point { X = DevPt.X + 6, Y = DevPt.Y + 3 + extC1 }, IsReplaceXDev);
                    if (branchT8.m_Pipe6.m_NextDev is P_AHUKIT)
                    {
                        extC1 += 1;
                    }
                    SetPosition_Idr(branchT8.m_Pipe5.m_NextDev, new System.Windows.Point { X = DevPt.X + 5, Y = DevPt.Y + 4 + extC1 }, IsReplaceXDev);
                    if (branchT8.m_Pipe5.m_NextDev is P_AHUKIT)
                    {
                        extC1 += 1;
                    }
                    SetPosition_Idr(branchT8.m_Pipe4.m_NextDev, new System.Windows.Point { X = DevPt.X + 4, Y = DevPt.Y + 5 + extC1 }, IsReplaceXDev);
                    if (branchT8.m_Pipe4.m_NextDev is P_AHUKIT)
                    {
                        extC1 += 1;
                    }
                    SetPosition_Idr(branchT8.m_Pipe3.m_NextDev, new System.Windows.Point { X = DevPt.X + 3, Y = DevPt.Y + 6 + extC1 }, IsReplaceXDev);
                    if (branchT8.m_Pipe3.m_NextDev is P_AHUKIT)
                    {
                        extC1 += 1;
                    }
                    SetPosition_Idr(branchT8.m_Pipe2.m_NextDev, new System.Windows.Point { X = DevPt.X + 2, Y = DevPt.Y + 7 + extC1 }, IsReplaceXDev);
                    if (branchT8.m_Pipe2.m_NextDev is P_AHUKIT)
                    {
                        extC1 += 1;
                    }
                    SetPosition_Idr(branchT8.m_Pipe1.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y + 8 + extC1 }, IsReplaceXDev);
                    if (branchT8.m_Pipe1.m_NextDev is P_AHUKIT)
                    {
                        extC1 += 1;
                    }
                    break;
                // A single-outlet converter puts its outlet one column right on its own row, then
                // its series successor below.
                case DevType.ModeCvert1:
                    VRFProject.Piping.PipingComponent.ModeCvert1 cvert1 = Dev as VRFProject.Piping.PipingComponent.ModeCvert1;
                    cvert1.m_ReferPoisiton = DevPt;
                    // An outlet device that does not point back to this converter is swapped for a
                    // new XDev linked in both directions, so layout also edits the graph, and the
                    // old device can no longer be reached through Pipe1.
                    if (cvert1.m_Pipe1.m_NextDev != null && cvert1.m_Pipe1.m_NextDev.m_UpstreamDev == null)
                    {
                        XDev xDev = new XDev();
                        cvert1.m_Pipe1.m_NextDev = xDev;
                        xDev.m_UpstreamDev = cvert1;
                    }
                    SetPosition_Idr(cvert1.m_Pipe1.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y }, IsReplaceXDev);
                    
                    // The successor on m_Pipe_Next goes one row below the larger of the
                    // converter's row and its outlet's extent. Example: a converter at (2, 4) with
                    // an IDU at (3, 4) puts the successor at (3, 5).
                    if (cvert1.m_Pipe_Next.m_NextDev != null)
                    {
                        List<double> listM = new List<double>();
                        listM.Add(cvert1.m_ReferPoisiton.Y);
                        listM.Add(MaxHeightOfDev(cvert1.m_Pipe1.m_NextDev));
                        if (cvert1.m_Pipe_Next.m_NextDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
                        {
                            double extMaxSplitM = 0; 
                            VRFProject.Piping.PipingComponent.BaseModeCvert BaseCvert = cvert1.m_Pipe_Next.m_NextDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                            switch (BaseCvert.m_DevType)
                            {
                                case DevType.ModeCvert1:
                                    VRFProject.Piping.PipingComponent.ModeCvert1 _Cvert1 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert1;
                                    extMaxSplitM = _Cvert1.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                    break;
                                case DevType.ModeCvert2:
                                    VRFProject.Piping.PipingComponent.ModeCvert2 _Cvert2 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert2;
                                    extMaxSplitM = _Cvert2.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                    break;
                                case DevType.ModeCvert4:
                                    VRFProject.Piping.PipingComponent.ModeCvert4 _Cvert4 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert4;
                                    extMaxSplitM = _Cvert4.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                    break;
                                case DevType.ModeCvert8:
                                    VRFProject.Piping.PipingComponent.ModeCvert8 _Cvert8 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert8;
                                    extMaxSplitM = _Cvert8.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                    break;
                            }
                        }
                        SetPosition_Idr(cvert1.m_Pipe_Next.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = listM.Max() + 1 }, IsReplaceXDev);
                    }
                    break;
                // A two-outlet converter either gives a combined branch on Pipe1 its own point and
                // places that branch's IDU one column right, or stacks the two outlets vertically
                // the way a BranchY does.
                case DevType.ModeCvert2:
                    VRFProject.Piping.PipingComponent.ModeCvert2 cvert2 = Dev as VRFProject.Piping.PipingComponent.ModeCvert2;
                    cvert2.m_ReferPoisiton = DevPt;
                    // In the combined case Pipe2's device is not positioned by this call.
                    if (cvert2.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                    {
                        VRFProject.Piping.PipingComponent.BranchCombined branch = cvert2.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                        branch.m_ReferPoisiton = DevPt;
                        SetPosition_Idr(branch.m_ToIDU.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y }, IsReplaceXDev);
                    }
                    else
                    {
                        SetPosition_Idr(cvert2.m_Pipe1.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y }, IsReplaceXDev);
                        // Pipe2 goes one row below the lowest row reached by Pipe1's subtree,
                        // which was placed just above.
                        double pipeMax = MaxHeightOfDev(cvert2.m_Pipe1.m_NextDev);
                        SetPosition_Idr(cvert2.m_Pipe2.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = pipeMax + 1 }, IsReplaceXDev);
                    }
                    if (cvert2.m_Pipe_Next.m_NextDev != null)
                    {
                        List<double> listM = new List<double>();
                        // The floor of Y+1 keeps the successor at least two rows below the
                        // converter. Example: a converter at (2, 4) with IDUs at (3, 4) and (3, 5)
                        // gives max(5, 4, 5) = 5, so the successor lands at (3, 6).
                        listM.Add(cvert2.m_ReferPoisiton.Y + 1);
                        listM.Add(MaxHeightOfDev(cvert2.m_Pipe1.m_NextDev));
                        listM.Add(MaxHeightOfDev(cvert2.m_Pipe2.m_NextDev));
                        if (cvert2.m_Pipe_Next.m_NextDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
                        {
                            double extMaxSplitM = 0; 
                            VRFProject.Piping.PipingComponent.BaseModeCvert BaseCvert = cvert2.m_Pipe_Next.m_NextDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                            switch (BaseCvert.m_DevType)
                            {
                                case DevType.ModeCvert1:
                                    VRFProject.Piping.PipingComponent.ModeCvert1 _Cvert1 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert1;
                                    extMaxSplitM = _Cvert1.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                    break;
                                case DevType.ModeCvert2:
                                    VRFProject.Piping.PipingComponent.ModeCvert2 _Cvert2 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert2;
                                    extMaxSplitM = _Cvert2.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                    break;
                                case DevType.ModeCvert4:
                                    VRFProject.Piping.PipingComponent.ModeCvert4 _Cvert4 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert4;
                                    extMaxSplitM = _Cvert4.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                    break;
                                case DevType.ModeCvert8:
                                    VRFProject.Piping.PipingComponent.ModeCvert8 _Cvert8 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert8;
                                    extMaxSplitM = _Cvert8.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                    break;
                            }
                        }
                        SetPosition_Idr(cvert2.m_Pipe_Next.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = listM.Max() + 1 }, IsReplaceXDev);
                    }
                    break;
                // The four-outlet converter has two layouts chosen by m_ModeCvertType; a type
                // other than Parallel or Series places no outlets.
                case DevType.ModeCvert4:
                    VRFProject.Piping.PipingComponent.ModeCvert4 cvert4 = Dev as VRFProject.Piping.PipingComponent.ModeCvert4;
                    System.Windows.Point referPoisition = cvert4.m_ReferPoisiton;
                    cvert4.m_ReferPoisiton = DevPt;
                    // bIsSplitUsed marks outlets that may span more than one row: a BranchY on any
                    // outlet, a combined branch on Pipe1 or Pipe3, a P_HRGenerator or a P_AHUKIT.
                    // Without one, every parallel outlet sits on row Y+1; with one, each outlet
                    // goes below the deepest outlet already placed to its right.
                    bool bIsSplitUsed = false;
                    if (cvert4.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchY || cvert4.m_Pipe2.m_NextDev is VRFProject.Piping.PipingComponent.BranchY || cvert4.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.BranchY || cvert4.m_Pipe4.m_NextDev is VRFProject.Piping.PipingComponent.BranchY
                        || cvert4.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined || cvert4.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined
                        || cvert4.m_Pipe1.m_NextDev is P_HRGenerator || cvert4.m_Pipe2.m_NextDev is P_HRGenerator || cvert4.m_Pipe3.m_NextDev is P_HRGenerator || cvert4.m_Pipe4.m_NextDev is P_HRGenerator
                        || cvert4.m_Pipe1.m_NextDev is P_AHUKIT || cvert4.m_Pipe2.m_NextDev is P_AHUKIT || cvert4.m_Pipe3.m_NextDev is P_AHUKIT || cvert4.m_Pipe4.m_NextDev is P_AHUKIT) { bIsSplitUsed = true; }
                    double BefHeight = 0;

                    switch (cvert4.m_ModeCvertType)
                    {
                        // Parallel layout runs right to left, Pipe4 at column X+4 first and then
                        // Pipe3, Pipe2 and Pipe1 one column further left each. Example without
                        // split use: a converter at (0, 0) puts four IDUs at (4, 1), (3, 1), (2,
                        // 1) and (1, 1).
                        case ModeCvertType.Parallel:
                            // A combined branch on Pipe3 stands for the Pipe3/Pipe4 pair: it sits
                            // at (X+2, Y+1), and only the device it feeds is placed, at (X+3,
                            // Y+1).
                            if (cvert4.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert4.m_Pipe3.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X + 2, DevPt.Y + 1);
                                SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = DevPt.X + 3, Y = DevPt.Y + 1 }, IsReplaceXDev);
                            }
                            else
                            {
                                SetPosition_Idr(cvert4.m_Pipe4.m_NextDev, new System.Windows.Point { X = DevPt.X + 4, Y = DevPt.Y + 1 }, IsReplaceXDev);
                                // Example with split use: if Pipe4 holds a BranchY whose lower IDU
                                // ends on row 2, MaxHeightOfModeCvertBranchDownstream(4) returns 2
                                // and Pipe3's device goes to row 3.
                                double ct1 = MaxHeightOfModeCvertBranchDownstream(4, cvert4);
                                BefHeight = bIsSplitUsed ? ct1 : DevPt.Y;
                                SetPosition_Idr(cvert4.m_Pipe3.m_NextDev, new System.Windows.Point { X = DevPt.X + 3, Y = BefHeight + 1 }, IsReplaceXDev);
                            }

                            // A combined branch on Pipe1 likewise stands for the Pipe1/Pipe2 pair
                            // and, with split use, is fed below the deepest of Pipe3 and Pipe4.
                            if (cvert4.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert4.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X, DevPt.Y + 1);
                                double ct1 = MaxHeightOfModeCvertBranchDownstream(3, cvert4);
                                BefHeight = bIsSplitUsed ? ct1 : DevPt.Y;
                                SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = BefHeight + 1 }, IsReplaceXDev);
                            }
                            else
                            {
                                double ct1 = MaxHeightOfModeCvertBranchDownstream(3, cvert4);
                                BefHeight = bIsSplitUsed ? ct1 : DevPt.Y;
                                SetPosition_Idr(cvert4.m_Pipe2.m_NextDev, new System.Windows.Point { X = DevPt.X + 2, Y = BefHeight + 1 }, IsReplaceXDev);
                                // The measurement now covers Pipe2 through Pipe4, all placed by
                                // this point, so Pipe1 clears every outlet to its right.
                                double ct2 = MaxHeightOfModeCvertBranchDownstream(2, cvert4);
                                BefHeight = bIsSplitUsed ? ct2 : DevPt.Y; 
                                SetPosition_Idr(cvert4.m_Pipe1.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = BefHeight + 1 }, IsReplaceXDev); 
                            }
                            break;
                        // Series layout puts Pipe1 and Pipe2 side by side on the converter's row
                        // and Pipe4 and Pipe3 side by side three rows lower, then hangs the
                        // successor below all of them.
                        case ModeCvertType.Series:
                            if (cvert4.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert4.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X, DevPt.Y);
                                SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y }, IsReplaceXDev);
                            }
                            else
                            {
                                SetPosition_Idr(cvert4.m_Pipe1.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y }, IsReplaceXDev); //目的是为了计算图元的宽
                                // Pipe2 starts one column after the first free column of Pipe1's
                                // subtree. Example: an IDU on Pipe1 at (3, 4) has width 4, so
                                // Pipe2's device goes to (5, 4).
                                double MaxMany = MaxWidthOfDev(cvert4.m_Pipe1.m_NextDev);
                                SetPosition_Idr(cvert4.m_Pipe2.m_NextDev, new System.Windows.Point { X = MaxMany + 1, Y = DevPt.Y }, IsReplaceXDev);
                            }
                            // With IsReplaceXDev the converter's own row moves to the lowest
                            // extent of the first pair, and the second pair and the successor
                            // follow it, since they are placed from m_ReferPoisiton rather than
                            // DevPt.
                            if (IsReplaceXDev == true)
                            {
                                if (cvert4.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                                {
                                    List<double> list = new List<double>() { 
                                    MaxHeightOfDev(cvert4.m_Pipe1.m_NextDev)-1, 
                                    MaxHeightOfDev(cvert4.m_Pipe2.m_NextDev)-1 };
                                    cvert4.m_ReferPoisiton = new System.Windows.Point { X = DevPt.X, Y = list.Max() }; //取相邻管道的最大Y值相同在向下+1
                                }
                                else
                                {
                                    List<double> list = new List<double>() { 
                                    MaxHeightOfDev(cvert4.m_Pipe1.m_NextDev), 
                                    MaxHeightOfDev(cvert4.m_Pipe2.m_NextDev)-1 }; 
                                    cvert4.m_ReferPoisiton = new System.Windows.Point { X = DevPt.X, Y = list.Max() };
                                }
                            }
                            // From here rows come from m_ReferPoisiton, which equals DevPt unless
                            // the IsReplaceXDev step above moved it.
                            if (cvert4.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert4.m_Pipe3.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X, cvert4.m_ReferPoisiton.Y + 2);
                                SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = cvert4.m_ReferPoisiton.Y + 2 }, IsReplaceXDev);
                            }
                            else
                            {
                                // Pipe4 is placed before Pipe3 so that Pipe3 can start after
                                // Pipe4's measured width.
                                SetPosition_Idr(cvert4.m_Pipe4.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = cvert4.m_ReferPoisiton.Y + 3 }, IsReplaceXDev);
                                double MaxMany = MaxWidthOfDev(cvert4.m_Pipe4.m_NextDev);
                                SetPosition_Idr(cvert4.m_Pipe3.m_NextDev, new System.Windows.Point { X = MaxMany + 1, Y = cvert4.m_ReferPoisiton.Y + 3 }, IsReplaceXDev);
                            }

                            // The successor goes one row below the lowest of the second pair's row
                            // and all four outlet extents.
                            if (cvert4.m_Pipe_Next.m_NextDev != null)
                            {
                                List<double> listM = new List<double>();
                                listM.Add(cvert4.m_ReferPoisiton.Y + 3);
                                listM.Add(MaxHeightOfDev(cvert4.m_Pipe1.m_NextDev));
                                listM.Add(MaxHeightOfDev(cvert4.m_Pipe2.m_NextDev));
                                listM.Add(MaxHeightOfDev(cvert4.m_Pipe3.m_NextDev));
                                listM.Add(MaxHeightOfDev(cvert4.m_Pipe4.m_NextDev));
                                if (cvert4.m_Pipe_Next.m_NextDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
                                {
                                    double extMaxSplitM = 0; 
                                    VRFProject.Piping.PipingComponent.BaseModeCvert BaseCvert = cvert4.m_Pipe_Next.m_NextDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                                    switch (BaseCvert.m_DevType)
                                    {
                                        case DevType.ModeCvert1:
                                            VRFProject.Piping.PipingComponent.ModeCvert1 _Cvert1 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert1;
                                            extMaxSplitM = _Cvert1.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                            break;
                                        case DevType.ModeCvert2:
                                            VRFProject.Piping.PipingComponent.ModeCvert2 _Cvert2 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert2;
                                            extMaxSplitM = _Cvert2.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                            break;
                                        case DevType.ModeCvert4:
                                            VRFProject.Piping.PipingComponent.ModeCvert4 _Cvert4 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert4;
                                            extMaxSplitM = _Cvert4.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                            break;
                                        case DevType.ModeCvert8:
                                            VRFProject.Piping.PipingComponent.ModeCvert8 _Cvert8 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert8;
                                            extMaxSplitM = _Cvert8.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                            break;
                                    }
                                }
                                SetPosition_Idr(cvert4.m_Pipe_Next.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = listM.Max() + 1 }, IsReplaceXDev);
                            }
                            break;
                    }
                    break;
                // The eight-outlet converter follows the four-outlet rules with four outlet pairs;
                // in both layouts a combined branch on the odd pipe of a pair stands in for the
                // whole pair.
                case DevType.ModeCvert8:
                    VRFProject.Piping.PipingComponent.ModeCvert8 cvert8 = Dev as VRFProject.Piping.PipingComponent.ModeCvert8;
                    cvert8.m_ReferPoisiton = DevPt;
                    // Same row-spanning test as for the four-outlet converter, covering eight
                    // outlets and the odd pipes for combined branches.
                    bool bIsSplitUsed1 = false;
                    if (cvert8.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchY || cvert8.m_Pipe2.m_NextDev is VRFProject.Piping.PipingComponent.BranchY || cvert8.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.BranchY || cvert8.m_Pipe4.m_NextDev is VRFProject.Piping.PipingComponent.BranchY || cvert8.m_Pipe5.m_NextDev is VRFProject.Piping.PipingComponent.BranchY || cvert8.m_Pipe6.m_NextDev is VRFProject.Piping.PipingComponent.BranchY || cvert8.m_Pipe7.m_NextDev is VRFProject.Piping.PipingComponent.BranchY || cvert8.m_Pipe8.m_NextDev is VRFProject.Piping.PipingComponent.BranchY
                        || cvert8.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined || cvert8.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined || cvert8.m_Pipe5.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined || cvert8.m_Pipe7.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined
                        || cvert8.m_Pipe1.m_NextDev is P_HRGenerator || cvert8.m_Pipe2.m_NextDev is P_HRGenerator || cvert8.m_Pipe3.m_NextDev is P_HRGenerator || cvert8.m_Pipe4.m_NextDev is P_HRGenerator || cvert8.m_Pipe5.m_NextDev is P_HRGenerator || cvert8.m_Pipe6.m_NextDev is P_HRGenerator || cvert8.m_Pipe7.m_NextDev is P_HRGenerator || cvert8.m_Pipe8.m_NextDev is P_HRGenerator
                        || cvert8.m_Pipe1.m_NextDev is P_AHUKIT || cvert8.m_Pipe2.m_NextDev is P_AHUKIT || cvert8.m_Pipe3.m_NextDev is P_AHUKIT || cvert8.m_Pipe4.m_NextDev is P_AHUKIT || cvert8.m_Pipe5.m_NextDev is P_AHUKIT || cvert8.m_Pipe6.m_NextDev is P_AHUKIT || cvert8.m_Pipe7.m_NextDev is P_AHUKIT || cvert8.m_Pipe8.m_NextDev is P_AHUKIT) { bIsSplitUsed1 = true; }

                    double BefHeight1 = 0;
                    switch (cvert8.m_ModeCvertType)
                    {
                        // Parallel layout fills the pairs right to left, Pipe8 at X+8 down to
                        // Pipe1 at X+1; without split use, all outlets share row Y+1.
                        case ModeCvertType.Parallel:
                            if (cvert8.m_Pipe7.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe7.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X + 6, DevPt.Y + 1);
                                SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = DevPt.X + 7, Y = DevPt.Y + 1 }, IsReplaceXDev);
                            }
                            else
                            {
                                SetPosition_Idr(cvert8.m_Pipe8.m_NextDev, new System.Windows.Point { X = DevPt.X + 8, Y = DevPt.Y + 1 }, IsReplaceXDev);
                                double ct1 = MaxHeightOfModeCvertBranchDownstream(8, cvert8);
                                BefHeight1 = bIsSplitUsed1 ? ct1 : DevPt.Y;
                                SetPosition_Idr(cvert8.m_Pipe7.m_NextDev, new System.Windows.Point { X = DevPt.X + 7, Y = BefHeight1 + 1 }, IsReplaceXDev);
                            }

                            if (cvert8.m_Pipe5.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe5.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X + 4, DevPt.Y + 1);
                                double ct1 = MaxHeightOfModeCvertBranchDownstream(7, cvert8);
                                BefHeight1 = bIsSplitUsed1 ? ct1 : DevPt.Y;
                                SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = DevPt.X + 5, Y = BefHeight1 + 1 }, IsReplaceXDev);
                            }
                            else
                            {
                                double ct1 = MaxHeightOfModeCvertBranchDownstream(7, cvert8);
                                BefHeight1 = bIsSplitUsed1 ? ct1 : DevPt.Y;
                                SetPosition_Idr(cvert8.m_Pipe6.m_NextDev, new System.Windows.Point { X = DevPt.X + 6, Y = BefHeight1 + 1 }, IsReplaceXDev);
                                double ct2 = MaxHeightOfModeCvertBranchDownstream(6, cvert8);
                                BefHeight1 = bIsSplitUsed1 ? ct2 : DevPt.Y;
                                SetPosition_Idr(cvert8.m_Pipe5.m_NextDev, new System.Windows.Point { X = DevPt.X + 5, Y = BefHeight1 + 1 }, IsReplaceXDev);
                            }

                            if (cvert8.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe3.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X + 2, DevPt.Y + 1);
                                double ct1 = MaxHeightOfModeCvertBranchDownstream(5, cvert8);
                                BefHeight1 = bIsSplitUsed1 ? ct1 : DevPt.Y;
                                SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = DevPt.X + 3, Y = BefHeight1 + 1 }, IsReplaceXDev);
                            }
                            else
                            {
                                double ct1 = MaxHeightOfModeCvertBranchDownstream(5, cvert8);
                                BefHeight1 = bIsSplitUsed1 ? ct1 : DevPt.Y;

                                // After a combined branch on Pipe5 that feeds a P_HRGenerator,
                                // Pipe4's row moves one step further down; with split use off that
                                // means row Y+2 instead of Y+1.
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe5.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined; 
                                if (bCombine != null)
                                {
                                    if (bCombine.m_ToIDU.m_NextDev is VRFProject.Piping.PipingComponent.Device.P_HRGenerator)
                                    {
                                        BefHeight1 += 1;
                                    }
                                }
                                SetPosition_Idr(cvert8.m_Pipe4.m_NextDev, new System.Windows.Point { X = DevPt.X + 4, Y = BefHeight1 + 1 }, IsReplaceXDev);
                                double ct2 = MaxHeightOfModeCvertBranchDownstream(4, cvert8);
                                BefHeight1 = bIsSplitUsed1 ? ct2 : DevPt.Y;
                                SetPosition_Idr(cvert8.m_Pipe3.m_NextDev, new System.Windows.Point { X = DevPt.X + 3, Y = BefHeight1 + 1 }, IsReplaceXDev);
                            }

                            if (cvert8.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X, DevPt.Y + 1);
                                double ct1 = MaxHeightOfModeCvertBranchDownstream(3, cvert8);
                                BefHeight1 = bIsSplitUsed1 ? ct1 : DevPt.Y;
                                SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = BefHeight1 + 1 }, IsReplaceXDev);
                            }
                            else
                            {
                                double ct1 = MaxHeightOfModeCvertBranchDownstream(3, cvert8);
                                BefHeight1 = bIsSplitUsed1 ? ct1 : DevPt.Y;
                                // The same extra step applies to Pipe2 after a combined branch on
                                // Pipe3 that feeds a P_HRGenerator.
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe3.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined; 
                                if (bCombine != null)
                                {
                                    if(bCombine.m_ToIDU.m_NextDev is VRFProject.Piping.PipingComponent.Device.P_HRGenerator)
                                    {
                                        BefHeight1 += 1;
                                    }
                                }
                                SetPosition_Idr(cvert8.m_Pipe2.m_NextDev, new System.Windows.Point { X = DevPt.X + 2, Y = BefHeight1 + 1 }, IsReplaceXDev);
                                double ct2 = MaxHeightOfModeCvertBranchDownstream(2, cvert8);
                                BefHeight1 = bIsSplitUsed1 ? ct2 : DevPt.Y;
                                SetPosition_Idr(cvert8.m_Pipe1.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = BefHeight1 + 1 }, IsReplaceXDev); //指定其下级IDU在其坐标的X轴右侧的下一个单元。特别是当其下级有4、5台IDU时
                            }
                            break;
                        // Series layout places Pipe1 to Pipe4 left to right on the converter's
                        // row, each starting after the previous subtree's measured width, and
                        // Pipe8 to Pipe5 the same way three rows lower.
                        case ModeCvertType.Series:
                            if (cvert8.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X, DevPt.Y);
                                SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y }, IsReplaceXDev);
                            }
                            else
                            {
                                SetPosition_Idr(cvert8.m_Pipe1.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y }, IsReplaceXDev); //目的是为了计算图元的宽
                                double MaxMany = MaxWidthOfDev(cvert8.m_Pipe1.m_NextDev);
                                SetPosition_Idr(cvert8.m_Pipe2.m_NextDev, new System.Windows.Point { X = MaxMany + 1, Y = DevPt.Y }, IsReplaceXDev);
                            }
                            if (cvert8.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe3.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X, DevPt.Y + 1);
                                double MaxMany = MaxWidthOfDev(cvert8.m_Pipe2.m_NextDev);
                                SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = MaxMany + 1, Y = DevPt.Y }, IsReplaceXDev);
                            }
                            else
                            {
                                double MaxMany = MaxWidthOfDev(cvert8.m_Pipe2.m_NextDev);
                                SetPosition_Idr(cvert8.m_Pipe3.m_NextDev, new System.Windows.Point { X = MaxMany + 1, Y = DevPt.Y }, IsReplaceXDev);
                                double MaxMany1 = MaxWidthOfDev(cvert8.m_Pipe3.m_NextDev);
                                SetPosition_Idr(cvert8.m_Pipe4.m_NextDev, new System.Windows.Point { X = MaxMany1 + 1, Y = DevPt.Y }, IsReplaceXDev);
                            }
                            // With IsReplaceXDev the converter's row moves to the lowest extent of
                            // the first row of outlets, and combined branches on Pipe1 and Pipe3
                            // are moved along with it.
                            if (IsReplaceXDev == true)
                            {
                                List<double> list = new List<double>(){ 
                                    MaxHeightOfDev(cvert8.m_Pipe1.m_NextDev), 
                                    MaxHeightOfDev(cvert8.m_Pipe2.m_NextDev), 
                                    MaxHeightOfDev(cvert8.m_Pipe3.m_NextDev), 
                                    MaxHeightOfDev(cvert8.m_Pipe4.m_NextDev)-1 };
                                cvert8.m_ReferPoisiton = new System.Windows.Point { X = DevPt.X, Y = list.Max() };

                                if (cvert8.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                                {
                                    VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                    bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X, cvert8.m_ReferPoisiton.Y);
                                }
                                if (cvert8.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                                {
                                    VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe3.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                    bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X, cvert8.m_ReferPoisiton.Y + 1);
                                }
                            }
                            else
                            {
                                List<double> list = new List<double>(){ 
                                    MaxHeightOfDev(cvert8.m_Pipe1.m_NextDev), 
                                    MaxHeightOfDev(cvert8.m_Pipe2.m_NextDev), 
                                    MaxHeightOfDev(cvert8.m_Pipe3.m_NextDev), 
                                    MaxHeightOfDev(cvert8.m_Pipe4.m_NextDev)-1 };

                                // temPos is how far the first row of outlets reaches below the
                                // converter; when positive, that row is laid out again shifted up
                                // by the same amount. Example: a converter at (0, 10) whose
                                // first-row extents reach row 12 gives temPos 2, so those outlets
                                // restart on row 8.
                                double temPos = (list.Max() - cvert8.m_ReferPoisiton.Y);
                                if (temPos > 0)
                                {
                                    if (cvert8.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                                    {
                                        VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                        bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X, DevPt.Y);
                                        SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = (DevPt.Y - temPos) }, IsReplaceXDev);
                                    }
                                    else
                                    {
                                        SetPosition_Idr(cvert8.m_Pipe1.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = (DevPt.Y - temPos) }, IsReplaceXDev); //目的是为了计算图元的宽
                                        double MaxMany = MaxWidthOfDev(cvert8.m_Pipe1.m_NextDev);
                                        SetPosition_Idr(cvert8.m_Pipe2.m_NextDev, new System.Windows.Point { X = MaxMany + 1, Y = (DevPt.Y - temPos) }, IsReplaceXDev);
                                    }
                                     
                                    if (cvert8.m_Pipe3.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                                    {
                                        VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe3.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                        bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X, DevPt.Y + 1);
                                        double MaxMany = MaxWidthOfDev(cvert8.m_Pipe2.m_NextDev);
                                        SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = MaxMany + 1, Y = (DevPt.Y - temPos) }, IsReplaceXDev);
                                    }
                                    else
                                    {
                                        double MaxMany11 = MaxWidthOfDev(cvert8.m_Pipe2.m_NextDev);
                                        SetPosition_Idr(cvert8.m_Pipe3.m_NextDev, new System.Windows.Point { X = MaxMany11 + 1, Y = (DevPt.Y - temPos) }, IsReplaceXDev);
                                        double MaxMany2 = MaxWidthOfDev(cvert8.m_Pipe3.m_NextDev);
                                        SetPosition_Idr(cvert8.m_Pipe4.m_NextDev, new System.Windows.Point { X = MaxMany2 + 1, Y = (DevPt.Y - temPos) }, IsReplaceXDev);
                                    }
                                }
                            }
                            // The second row hangs from m_ReferPoisiton.Y, and a combined branch
                            // on Pipe7 stands for the Pipe7/Pipe8 pair.
                            if (cvert8.m_Pipe7.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe7.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                bCombine.m_ReferPoisiton = new System.Windows.Point (DevPt.X, cvert8.m_ReferPoisiton.Y + 2);
                                SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = cvert8.m_ReferPoisiton.Y + 3 }, IsReplaceXDev);
                            }
                            else
                            {
                                SetPosition_Idr(cvert8.m_Pipe8.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = cvert8.m_ReferPoisiton.Y + 3 }, IsReplaceXDev);
                                double MaxMany = MaxWidthOfDev(cvert8.m_Pipe8.m_NextDev);
                                SetPosition_Idr(cvert8.m_Pipe7.m_NextDev, new System.Windows.Point { X = MaxMany + 1, Y = cvert8.m_ReferPoisiton.Y + 3 }, IsReplaceXDev);
                            }
                            if (cvert8.m_Pipe5.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                VRFProject.Piping.PipingComponent.BranchCombined bCombine = cvert8.m_Pipe5.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                                bCombine.m_ReferPoisiton = new System.Windows.Point(DevPt.X, cvert8.m_ReferPoisiton.Y + 2);
                                double MaxMany = MaxWidthOfDev(cvert8.m_Pipe7.m_NextDev);
                                SetPosition_Idr(bCombine.m_ToIDU.m_NextDev, new System.Windows.Point { X = MaxMany + 1, Y = cvert8.m_ReferPoisiton.Y + 2 }, IsReplaceXDev);
                            }
                            else
                            {
                                double MaxMany = MaxWidthOfDev(cvert8.m_Pipe7.m_NextDev);
                                SetPosition_Idr(cvert8.m_Pipe6.m_NextDev, new System.Windows.Point { X = MaxMany + 1, Y = cvert8.m_ReferPoisiton.Y + 3 }, IsReplaceXDev);
                                double MaxMany1 = MaxWidthOfDev(cvert8.m_Pipe6.m_NextDev);
                                SetPosition_Idr(cvert8.m_Pipe5.m_NextDev, new System.Windows.Point { X = MaxMany1 + 1, Y = cvert8.m_ReferPoisiton.Y + 3 }, IsReplaceXDev);
                            }

                            // As with the four-outlet converter, the successor goes one row below
                            // the lowest of the second row and all eight outlet extents.
                            if (cvert8.m_Pipe_Next.m_NextDev != null)
                            {
                                List<double> listM = new List<double>();
                                listM.Add(cvert8.m_ReferPoisiton.Y + 3);
                                listM.Add(MaxHeightOfDev(cvert8.m_Pipe1.m_NextDev));
                                listM.Add(MaxHeightOfDev(cvert8.m_Pipe2.m_NextDev));
                                listM.Add(MaxHeightOfDev(cvert8.m_Pipe3.m_NextDev));
                                listM.Add(MaxHeightOfDev(cvert8.m_Pipe4.m_NextDev));
                                listM.Add(MaxHeightOfDev(cvert8.m_Pipe5.m_NextDev));
                                listM.Add(MaxHeightOfDev(cvert8.m_Pipe6.m_NextDev));
                                listM.Add(MaxHeightOfDev(cvert8.m_Pipe7.m_NextDev));
                                listM.Add(MaxHeightOfDev(cvert8.m_Pipe8.m_NextDev));
                                if (cvert8.m_Pipe_Next.m_NextDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
                                {
                                    double extMaxSplitM = 0; 
                                    VRFProject.Piping.PipingComponent.BaseModeCvert BaseCvert = cvert8.m_Pipe_Next.m_NextDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                                    switch (BaseCvert.m_DevType)
                                    {
                                        case DevType.ModeCvert1:
                                            VRFProject.Piping.PipingComponent.ModeCvert1 _Cvert1 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert1;
                                            extMaxSplitM = _Cvert1.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                            break;
                                        case DevType.ModeCvert2:
                                            VRFProject.Piping.PipingComponent.ModeCvert2 _Cvert2 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert2;
                                            extMaxSplitM = _Cvert2.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                            break;
                                        case DevType.ModeCvert4:
                                            VRFProject.Piping.PipingComponent.ModeCvert4 _Cvert4 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert4;
                                            extMaxSplitM = _Cvert4.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                            break;
                                        case DevType.ModeCvert8:
                                            VRFProject.Piping.PipingComponent.ModeCvert8 _Cvert8 = BaseCvert as VRFProject.Piping.PipingComponent.ModeCvert8;
                                            extMaxSplitM = _Cvert8.m_Pipe1.m_NextDev.m_ReferPoisiton.Y;
                                            break;
                                    }
                                }
                                SetPosition_Idr(cvert8.m_Pipe_Next.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = listM.Max() + 1 }, IsReplaceXDev);
                            }
                            break;
                    }
                    break;
                // A generator places its water-side device two columns right, or one column right
                // when that device is a SanTong; P_HRGenerator below follows the same rule.
                case DevType.Generator:
                    P_Generator generator = Dev as P_Generator;
                    generator.m_ReferPoisiton = DevPt;
                    if (generator.m_WaterPipe.m_NextDev is VRFProject.Piping.PipingComponent.SanTong)
                    {
                        SetPosition_Idr(generator.m_WaterPipe.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y }, IsReplaceXDev);
                    }
                    else
                    {
                        SetPosition_Idr(generator.m_WaterPipe.m_NextDev, new System.Windows.Point { X = DevPt.X + 2, Y = DevPt.Y }, IsReplaceXDev);
                    }
                    break;
                case DevType.HRGenerator:
                    P_HRGenerator hrGenerator = Dev as P_HRGenerator;
                    hrGenerator.m_ReferPoisiton = DevPt;
                    if (hrGenerator.m_WaterPipe.m_NextDev is VRFProject.Piping.PipingComponent.SanTong)
                    {
                        SetPosition_Idr(hrGenerator.m_WaterPipe.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y }, IsReplaceXDev);
                    }
                    else
                    {
                        SetPosition_Idr(hrGenerator.m_WaterPipe.m_NextDev, new System.Windows.Point { X = DevPt.X + 2, Y = DevPt.Y }, IsReplaceXDev);
                    }
                    break;
                // A generator branch stacks its first generator above the branch row and its
                // second on the branch row. MaxHeightDiffOfDev gives how many rows the first
                // subtree spans. Example: a generator feeding a SanTong with two IDUs spans 1 + 1
                // = 2 rows, so it starts at (X+1, Y-2).
                case DevType.GeneratorBranch:
                    VRFProject.Piping.PipingComponent.BranchGenerator BGenerator = Dev as VRFProject.Piping.PipingComponent.BranchGenerator;
                    BGenerator.m_ReferPoisiton = DevPt;
                    double maxgen = MaxHeightDiffOfDev(BGenerator.m_ToGenerator1.m_NextDev);
                    SetPosition_Idr(BGenerator.m_ToGenerator1.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y - maxgen }, IsReplaceXDev);
                    SetPosition_Idr(BGenerator.m_ToGenerator2.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y }, IsReplaceXDev);
                    break;
                // A SanTong puts its first water pipe's device to the right on its row and its
                // second one row lower.
                case DevType.SanTong:
                    VRFProject.Piping.PipingComponent.SanTong san = Dev as VRFProject.Piping.PipingComponent.SanTong;
                    san.m_ReferPoisiton = DevPt;
                    SetPosition_Idr(san.m_WaterPipe1.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y }, IsReplaceXDev);
                    SetPosition_Idr(san.m_WaterPipe2.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y + 1 }, IsReplaceXDev);
                    break;
                // A translator puts the water tank two columns right on its row and the indoor
                // side one column right and one row down.
                case DevType.Translator:
                    P_Translator trans = Dev as P_Translator;
                    trans.m_ReferPoisiton = DevPt;
                    SetPosition_Idr(trans.m_ToWaterTank.m_NextDev, new System.Windows.Point { X = DevPt.X + 2, Y = DevPt.Y }, IsReplaceXDev);
                    SetPosition_Idr(trans.m_ToIndoor.m_NextDev, new System.Windows.Point { X = DevPt.X + 1, Y = DevPt.Y + 1 }, IsReplaceXDev);
                    break;
            }
        }

        /// <summary>
        /// Returns how many rows a water-side subtree spans: leaves count 1 and a combined branch
        /// 2, SanTong and BranchY add the spans of both outlets, and a generator passes its water
        /// pipe's span through. Unlisted types count 0. It reads no positions, so unlike
        /// MaxHeightOfDev it can run before layout.
        /// </summary>
        private static double MaxHeightDiffOfDev(VRFProject.Piping.PipingComponent.BaseConnDev Dev)
        {
            double dbHeightDiffFinal = 0;
            switch (Dev.m_DevType)
            {
                case DevType.IDU:
                case DevType.WaterTank:
                case DevType.HeatingRoom:
                case DevType.XDev:
                case DevType.AHUKIT:
                    dbHeightDiffFinal = 1;
                    break;
                case DevType.SanTong:
                    VRFProject.Piping.PipingComponent.SanTong san = Dev as VRFProject.Piping.PipingComponent.SanTong;
                    double dbHeightDiff1 = MaxHeightDiffOfDev(san.m_WaterPipe1.m_NextDev);
                    double dbHeightDiff2 = MaxHeightDiffOfDev(san.m_WaterPipe2.m_NextDev);
                    // Example: a SanTong feeding a BranchY with two IDUs on one pipe and a water
                    // tank on the other spans (1 + 1) + 1 = 3 rows.
                    dbHeightDiffFinal = dbHeightDiff1 + dbHeightDiff2; 
                    break;
                case DevType.Generator:
                    VRFProject.Piping.PipingComponent.Device.P_Generator generator = Dev as VRFProject.Piping.PipingComponent.Device.P_Generator;
                    dbHeightDiffFinal = MaxHeightDiffOfDev(generator.m_WaterPipe.m_NextDev); 
                    break;
                case DevType.BranchYCombined:
                    dbHeightDiffFinal = 2;
                    break;
                case DevType.BranchY:
                    VRFProject.Piping.PipingComponent.BranchY branchy = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    double dbHeightDiffa = MaxHeightDiffOfDev(branchy.m_Pipe1.m_NextDev);
                    double dbHeightDiffb = MaxHeightDiffOfDev(branchy.m_Pipe2.m_NextDev);
                    dbHeightDiffFinal = dbHeightDiffa + dbHeightDiffb;
                    break;
            }
            return dbHeightDiffFinal;
        }

        /// <summary>
        /// Returns the largest Y, that is the lowest row, reached by Dev's subtree, reading
        /// positions SetPosition_Idr has already assigned, so that subtree must be laid out first.
        /// Leaves return their own row, taller devices add rows, and branches and converters take
        /// the outlet that is placed lowest. Unlisted types return 0, and a null Dev throws because
        /// m_DevType is read directly.
        /// </summary>
        private static double MaxHeightOfDev(VRFProject.Piping.PipingComponent.BaseConnDev Dev)
        {
            double dbHeightResult = 0;
            switch (Dev.m_DevType)
            {
                case DevType.IDU:
                case DevType.WaterTank:
                case DevType.HeatingRoom:
                case DevType.XDev:
                    dbHeightResult = Dev.m_ReferPoisiton.Y;
                    break;
                // An AHUKIT spans two rows, so its extent ends one row below its point.
                case DevType.AHUKIT:
                    VRFProject.Piping.PipingComponent.Device.P_AHUKIT AHU = Dev as VRFProject.Piping.PipingComponent.Device.P_AHUKIT;
                    dbHeightResult = Dev.m_ReferPoisiton.Y+1;
                    break;
                // A P_KIT gets no position from the layout; its extent is taken as two rows below
                // its upstream device.
                case DevType.P_KIT:
                    dbHeightResult = Dev.m_UpstreamDev.m_ReferPoisiton.Y + 2;
                    break;
                case DevType.BranchYCombinedKIT:
                    VRFProject.Piping.PipingComponent.BranchYCombinedKIT BranchYCombinedKIT = Dev as VRFProject.Piping.PipingComponent.BranchYCombinedKIT;
                    dbHeightResult = MaxHeightOfDev(BranchYCombinedKIT.m_Pipe2.m_NextDev);
                    break;
                // A combined branch measures the device it feeds only when its parent is a
                // converter; under any other parent it returns 0, and both converter layouts
                // measure it the same way.
                case DevType.BranchYCombined:
                    VRFProject.Piping.PipingComponent.BranchCombined branchCombined = Dev as VRFProject.Piping.PipingComponent.BranchCombined;
                    if (branchCombined.m_UpstreamDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
                    {
                        VRFProject.Piping.PipingComponent.BaseModeCvert cvert = branchCombined.m_UpstreamDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                        switch (cvert.m_ModeCvertType)
                        {
                            case ModeCvertType.Parallel:
                                dbHeightResult = MaxHeightOfDev(branchCombined.m_ToIDU.m_NextDev);
                                break;
                            case ModeCvertType.Series:
                                dbHeightResult = MaxHeightOfDev(branchCombined.m_ToIDU.m_NextDev);
                                break;
                        }
                    }
                    break;
                // A SanTong covers its own row and the row below, where its second water pipe's
                // device is placed.
                case DevType.SanTong:
                    dbHeightResult = Dev.m_ReferPoisiton.Y + 1;
                    break;
                // Only Pipe2 is measured because SetPosition_Idr places Pipe2 below the whole
                // Pipe1 subtree, so its extent is the branch's lowest row.
                case DevType.BranchY:
                case DevType.BranchA:
                    VRFProject.Piping.PipingComponent.BranchY branch = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    dbHeightResult = MaxHeightOfDev(branch.m_Pipe2.m_NextDev);
                    break;
                // A series converter defers to the successor on m_Pipe_Next, which the layout
                // places below its outlets, so that device must exist; parallel and other types
                // measure the outlet instead.
                case DevType.ModeCvert1:
                    VRFProject.Piping.PipingComponent.ModeCvert1 cvert1 = Dev as VRFProject.Piping.PipingComponent.ModeCvert1;
                    switch (cvert1.m_ModeCvertType)
                    {
                        case ModeCvertType.Series:
                            dbHeightResult = MaxHeightOfDev(cvert1.m_Pipe_Next.m_NextDev);
                            break;
                        default:
                        case ModeCvertType.Parallel:
                            dbHeightResult = MaxHeightOfDev(cvert1.m_Pipe1.m_NextDev);
                            break;
                    }
                    break;
                case DevType.ModeCvert2:
                    VRFProject.Piping.PipingComponent.ModeCvert2 cvert2 = Dev as VRFProject.Piping.PipingComponent.ModeCvert2;
                    switch (cvert2.m_ModeCvertType)
                    {
                        case ModeCvertType.Series:
                            dbHeightResult = MaxHeightOfDev(cvert2.m_Pipe_Next.m_NextDev);
                            break;
                        default:
                        case ModeCvertType.Parallel:
                            // A parallel two-outlet converter measures Pipe2, stacked below Pipe1;
                            // when Pipe1 leads to a combined branch, the layout does not place
                            // Pipe2, so the extent is floored at the converter's row plus one.
                            if (cvert2.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
                            {
                                dbHeightResult = MaxHeightOfDev(cvert2.m_Pipe2.m_NextDev);
                                if (cvert2.m_ReferPoisiton.Y + 1 > dbHeightResult)
                                {
                                    dbHeightResult = cvert2.m_ReferPoisiton.Y + 1;
                                }
                            }
                            else
                            {
                                dbHeightResult = MaxHeightOfDev(cvert2.m_Pipe2.m_NextDev);
                            }
                            break;
                    }
                    break;
                case DevType.ModeCvert4:
                    VRFProject.Piping.PipingComponent.ModeCvert4 cvert4 = Dev as VRFProject.Piping.PipingComponent.ModeCvert4;
                    switch (cvert4.m_ModeCvertType)
                    {
                        case ModeCvertType.Series:
                            dbHeightResult = MaxHeightOfDev(cvert4.m_Pipe_Next.m_NextDev);
                            break;
                        default:
                        case ModeCvertType.Parallel:
                            // Parallel four- and eight-outlet converters take the largest of Y+2
                            // and every outlet's extent, since with split use any outlet may reach
                            // lowest.
                            dbHeightResult = Dev.m_ReferPoisiton.Y + 2;
                            double dbHeightResult1 = MaxHeightOfDev(cvert4.m_Pipe1.m_NextDev);
                            double dbHeightResult2 = MaxHeightOfDev(cvert4.m_Pipe2.m_NextDev);
                            double dbHeightResult3 = MaxHeightOfDev(cvert4.m_Pipe3.m_NextDev);
                            double dbHeightResult4 = MaxHeightOfDev(cvert4.m_Pipe4.m_NextDev);

                            List<double> listHeight = new List<double>() { dbHeightResult, dbHeightResult1, dbHeightResult2, dbHeightResult3, dbHeightResult4 };
                            dbHeightResult = listHeight.Max();
                            break;
                    }
                    break;
                case DevType.ModeCvert8:
                    VRFProject.Piping.PipingComponent.ModeCvert8 cvert8 = Dev as VRFProject.Piping.PipingComponent.ModeCvert8;
                    switch (cvert8.m_ModeCvertType)
                    {
                        case ModeCvertType.Series:
                            dbHeightResult = MaxHeightOfDev(cvert8.m_Pipe_Next.m_NextDev);
                            break;
                        default:
                        case ModeCvertType.Parallel:
                            dbHeightResult = Dev.m_ReferPoisiton.Y + 2;
                            double dbHeightResult1 = MaxHeightOfDev(cvert8.m_Pipe1.m_NextDev);
                            double dbHeightResult2 = MaxHeightOfDev(cvert8.m_Pipe2.m_NextDev);
                            double dbHeightResult3 = MaxHeightOfDev(cvert8.m_Pipe3.m_NextDev);
                            double dbHeightResult4 = MaxHeightOfDev(cvert8.m_Pipe4.m_NextDev);
                            double dbHeightResult5 = MaxHeightOfDev(cvert8.m_Pipe5.m_NextDev);
                            double dbHeightResult6 = MaxHeightOfDev(cvert8.m_Pipe6.m_NextDev);
                            double dbHeightResult7 = MaxHeightOfDev(cvert8.m_Pipe7.m_NextDev);
                            double dbHeightResult8 = MaxHeightOfDev(cvert8.m_Pipe8.m_NextDev);

                            List<double> listHeight = new List<double>() { dbHeightResult, dbHeightResult1, dbHeightResult2, dbHeightResult3, dbHeightResult4, dbHeightResult5, dbHeightResult6, dbHeightResult7, dbHeightResult8 };
                            dbHeightResult = listHeight.Max();
                            break;
                    }
                    break;
                // In a T branch's staircase Pipe1 sits lowest, so its extent is the branch's
                // extent.
                case DevType.BranchT4:
                    VRFProject.Piping.PipingComponent.BranchT4 T4branch = Dev as VRFProject.Piping.PipingComponent.BranchT4;
                    dbHeightResult = MaxHeightOfDev(T4branch.m_Pipe1.m_NextDev);
                    break;
                case DevType.BranchT8:
                    VRFProject.Piping.PipingComponent.BranchT8 T8branch = Dev as VRFProject.Piping.PipingComponent.BranchT8;
                    dbHeightResult = MaxHeightOfDev(T8branch.m_Pipe1.m_NextDev);
                    break;
                // Generators pass through to their water-side device, and a generator branch to
                // its second generator, which the layout places on the lower row.
                case DevType.Generator:
                    VRFProject.Piping.PipingComponent.Device.P_Generator generator = Dev as VRFProject.Piping.PipingComponent.Device.P_Generator;
                    dbHeightResult = MaxHeightOfDev(generator.m_WaterPipe.m_NextDev);
                    break;
                case DevType.HRGenerator:
                    VRFProject.Piping.PipingComponent.Device.P_HRGenerator hrGenerator = Dev as VRFProject.Piping.PipingComponent.Device.P_HRGenerator;
                    dbHeightResult = MaxHeightOfDev(hrGenerator.m_WaterPipe.m_NextDev);
                    break;
                case DevType.GeneratorBranch:
                    VRFProject.Piping.PipingComponent.BranchGenerator BGenerator = Dev as VRFProject.Piping.PipingComponent.BranchGenerator;
                    dbHeightResult = MaxHeightOfDev(BGenerator.m_ToGenerator2.m_NextDev);
                    break;
            }
            return dbHeightResult;
        }

        /// <summary>
        /// Returns the first free column to the right of Dev's subtree from positions already
        /// assigned: IDU, water tank, heating room and BranchYCombinedKIT occupy one column (X+1),
        /// an AHUKIT two (X+2), and an XDev none, returning its own X. Branch-like nodes take the
        /// largest of their own column plus one and both outlets. Converters, T branches and other
        /// unlisted types return 0.
        /// </summary>
        private static double MaxWidthOfDev(VRFProject.Piping.PipingComponent.BaseConnDev Dev)
        {
            double dbWidthResult = 0;
            switch (Dev.m_DevType)
            {
                case DevType.XDev:
                    dbWidthResult = Dev.m_ReferPoisiton.X;
                    break;
                case DevType.IDU:
                case DevType.WaterTank:
                case DevType.HeatingRoom:
                case DevType.BranchYCombinedKIT:
                    dbWidthResult = Dev.m_ReferPoisiton.X + 1;
                    break;
                case DevType.AHUKIT:
                    VRFProject.Piping.PipingComponent.Device.P_AHUKIT AHU = Dev as VRFProject.Piping.PipingComponent.Device.P_AHUKIT;
                    dbWidthResult = Dev.m_ReferPoisiton.X + 2;
                    break;
                case DevType.BranchYCombined:
                    VRFProject.Piping.PipingComponent.BranchCombined branchCombined = Dev as VRFProject.Piping.PipingComponent.BranchCombined;
                    dbWidthResult = MaxWidthOfDev(branchCombined.m_ToIDU.m_NextDev);
                    break;
                // Example: a BranchY at (4, 2) with IDUs at (5, 2) and (5, 3) returns max(5, 6, 6)
                // = 6.
                case DevType.BranchY:
                case DevType.BranchA:
                    VRFProject.Piping.PipingComponent.BranchY branch = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    dbWidthResult = Dev.m_ReferPoisiton.X + 1;
                    double dbWidthResult1 = MaxWidthOfDev(branch.m_Pipe1.m_NextDev);
                    double dbWidthResult2 = MaxWidthOfDev(branch.m_Pipe2.m_NextDev);
                    List<double> listWidth = new List<double>() { dbWidthResult, dbWidthResult1, dbWidthResult2 };
                    dbWidthResult = listWidth.Max();
                    break;
                case DevType.Generator:
                    VRFProject.Piping.PipingComponent.Device.P_Generator generator = Dev as VRFProject.Piping.PipingComponent.Device.P_Generator;
                    dbWidthResult = MaxWidthOfDev(generator.m_WaterPipe.m_NextDev);
                    break;
                case DevType.HRGenerator:
                    VRFProject.Piping.PipingComponent.Device.P_HRGenerator hrGenerator = Dev as VRFProject.Piping.PipingComponent.Device.P_HRGenerator;
                    dbWidthResult = MaxWidthOfDev(hrGenerator.m_WaterPipe.m_NextDev);
                    break;
                case DevType.SanTong:
                    VRFProject.Piping.PipingComponent.SanTong san = Dev as VRFProject.Piping.PipingComponent.SanTong;
                    dbWidthResult = Dev.m_ReferPoisiton.X + 1;
                    double dbWidthResult11 = MaxWidthOfDev(san.m_WaterPipe1.m_NextDev);
                    double dbWidthResult22 = MaxWidthOfDev(san.m_WaterPipe2.m_NextDev);
                    List<double> listWidth1 = new List<double>() { dbWidthResult, dbWidthResult11, dbWidthResult22 };
                    dbWidthResult = listWidth1.Max();
                    break;
                case DevType.GeneratorBranch:
                    VRFProject.Piping.PipingComponent.BranchGenerator BGenerator = Dev as VRFProject.Piping.PipingComponent.BranchGenerator;
                    dbWidthResult = MaxWidthOfDev(BGenerator.m_ToGenerator2.m_NextDev);
                    break;
            }
            return dbWidthResult;
        }

        /// <summary>
        /// Returns the lowest extent among a converter's outlets from the 1-based Postion through
        /// its last outlet, each found with MaxHeightOfDev. Example: Postion 3 on a ModeCvert4
        /// measures Pipe3 and Pipe4. A Postion above the outlet count, or a converter other than
        /// ModeCvert4 or ModeCvert8, returns 0, and a Postion of 0 or less makes GetRange throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static double MaxHeightOfModeCvertBranchDownstream(int Postion, VRFProject.Piping.PipingComponent.BaseModeCvert Cvert)
        {
            double dbResult = 0;
            // Turns the 1-based outlet number into a list index.
            Postion -= 1;
            if (Cvert is VRFProject.Piping.PipingComponent.ModeCvert4)
            {
                VRFProject.Piping.PipingComponent.ModeCvert4 Cvert4 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert4;
                // The delegates defer each measurement, so only the outlets in range are read.
                Func<double> f1 = () => { return MaxHeightOfDev(Cvert4.m_Pipe1.m_NextDev); };
                Func<double> f2 = () => { return MaxHeightOfDev(Cvert4.m_Pipe2.m_NextDev); };
                Func<double> f3 = () => { return MaxHeightOfDev(Cvert4.m_Pipe3.m_NextDev); };
                Func<double> f4 = () => { return MaxHeightOfDev(Cvert4.m_Pipe4.m_NextDev); };

                List<Func<double>> listFunc = new List<Func<double>>() { f1, f2, f3, f4 };
                if (Postion < listFunc.Count)
                {
                    listFunc = listFunc.GetRange(Postion, listFunc.Count - Postion);
                    foreach (Func<double> func in listFunc)
                    {
                        double dbTempMax = func();
                        // The running maximum starts at 0, so results are never below 0.
                        dbResult = ((dbResult > dbTempMax) ? dbResult : dbTempMax);
                    }
                }
            }
            else if (Cvert is VRFProject.Piping.PipingComponent.ModeCvert8)
            {
                VRFProject.Piping.PipingComponent.ModeCvert8 Cvert8 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert8;
                Func<double> f1 = () => { return MaxHeightOfDev(Cvert8.m_Pipe1.m_NextDev); };
                Func<double> f2 = () => { return MaxHeightOfDev(Cvert8.m_Pipe2.m_NextDev); };
                Func<double> f3 = () => { return MaxHeightOfDev(Cvert8.m_Pipe3.m_NextDev); };
                Func<double> f4 = () => { return MaxHeightOfDev(Cvert8.m_Pipe4.m_NextDev); };
                Func<double> f5 = () => { return MaxHeightOfDev(Cvert8.m_Pipe5.m_NextDev); };
                Func<double> f6 = () => { return MaxHeightOfDev(Cvert8.m_Pipe6.m_NextDev); };
                Func<double> f7 = () => { return MaxHeightOfDev(Cvert8.m_Pipe7.m_NextDev); };
                Func<double> f8 = () => { return MaxHeightOfDev(Cvert8.m_Pipe8.m_NextDev); };

                List<Func<double>> listFunc = new List<Func<double>>() { f1, f2, f3, f4, f5, f6, f7, f8 };
                if (Postion < listFunc.Count)
                {
                    listFunc = listFunc.GetRange(Postion, listFunc.Count - Postion);
                    foreach (Func<double> func in listFunc)
                    {
                        double dbTempMax = func();
                        dbResult = ((dbResult > dbTempMax) ? dbResult : dbTempMax);
                    }
                }
            }
            return dbResult;
        }

        /// <summary>
        /// Extension that climbs m_UpstreamDev to the top of Dev's tree on the indoor side. It
        /// stops at a device without an upstream, at a P_MainPipe passed in directly, or at the
        /// device just below a P_MainPipe, which it returns instead of the pipe. Example: an IDU
        /// under a BranchY under a main pipe returns the BranchY.
        /// </summary>
        public static VRFProject.Piping.PipingComponent.BaseConnDev GetRoot(this VRFProject.Piping.PipingComponent.BaseConnDev Dev)
        {
            if (Dev.m_UpstreamDev == null || Dev is VRFProject.Piping.PipingComponent.Device.P_MainPipe)
            {
                return Dev;
            }
            else
            {
                VRFProject.Piping.PipingComponent.Device.P_MainPipe mainpipe = Dev.m_UpstreamDev as VRFProject.Piping.PipingComponent.Device.P_MainPipe;
                if (mainpipe != null)
                {
                    return Dev;
                }
                return GetRoot(Dev.m_UpstreamDev);
            }
        }

        /// <summary>
        /// Same climb as GetRoot, except that on meeting a P_MainPipe above the current device it
        /// returns that main pipe rather than the device below it.
        /// </summary>
        public static VRFProject.Piping.PipingComponent.BaseConnDev GetRootInCanvas(VRFProject.Piping.PipingComponent.BaseConnDev Dev)
        {
            if (Dev.m_UpstreamDev == null || Dev is VRFProject.Piping.PipingComponent.Device.P_MainPipe)
            {
                return Dev;
            }
            else
            {
                VRFProject.Piping.PipingComponent.Device.P_MainPipe mainpipe = Dev.m_UpstreamDev as VRFProject.Piping.PipingComponent.Device.P_MainPipe;
                if (mainpipe != null)
                {
                    return mainpipe;
                }
                return GetRootInCanvas(Dev.m_UpstreamDev);
            }
        }

        /// <summary>
        /// Starts the length check at the system's main pipe; from there the walk goes to the main
        /// pipe's upstream device and down through BranchY outlets.
        /// </summary>
        public static bool CheckOdrPipingLengthIsInputed(BaseOutdoorPipingSys PipingSys)
        {
            bool isInputed = CheckIdrPipingLengthIsInputed(PipingSys.m_MainPipe);
            return isInputed;
        }

        /// <summary>
        /// Returns false when any visited pipe has a length of zero or less. It sets m_IsShowError
        /// on every visited pipe, true where the length is missing and false where it is present,
        /// so old marks are cleared. Only P_MainPipe and BranchY are descended into, and other
        /// types end a path with true. There is no early exit, so all missing lengths are marked in
        /// one pass.
        /// </summary>
        private static bool CheckIdrPipingLengthIsInputed(VRFProject.Piping.PipingComponent.BaseConnDev Dev)
        {
            bool isInputed = true;
            switch (Dev.m_DevType)
            {
                case DevType.MainPipe:
                    VRFProject.Piping.PipingComponent.Device.P_MainPipe Pipe = Dev as VRFProject.Piping.PipingComponent.Device.P_MainPipe;
                    if (Pipe.m_Pipe.m_douLength.CalcValue <= 0)
                    {
                        isInputed = false;
                        Pipe.m_Pipe.m_IsShowError = true;

                    }
                    else
                    {
                        Pipe.m_Pipe.m_IsShowError = false;
                    }
                    // The recursion goes to the main pipe's upstream device, not down its own
                    // pipe, and that upstream must be non-null because m_DevType is read directly.
                    if (!CheckIdrPipingLengthIsInputed(Pipe.m_UpstreamDev))
                    {
                        isInputed = false;
                    }
                    break;
                case DevType.BranchY:
                    VRFProject.Piping.PipingComponent.BranchY y = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    if (y.m_Pipe1.m_douLength.CalcValue <= 0)
                    {
                        isInputed = false;
                        y.m_Pipe1.m_IsShowError = true;
                    }
                    else
                    {
                        y.m_Pipe1.m_IsShowError = false;
                    }
                    if (!CheckIdrPipingLengthIsInputed(y.m_Pipe1.m_NextDev))
                    {
                        isInputed = false;
                    }
                    // Example: a BranchY with Pipe1 at 3 and Pipe2 at 0 clears Pipe1's mark, marks
                    // Pipe2 and returns false, after still checking both subtrees.
                    if (y.m_Pipe2.m_douLength.CalcValue <= 0)
                    {
                        isInputed = false;
                        y.m_Pipe2.m_IsShowError = true;
                    }
                    else
                    {
                        y.m_Pipe2.m_IsShowError = false;
                    }
                    if (!CheckIdrPipingLengthIsInputed(y.m_Pipe2.m_NextDev))
                    {
                        isInputed = false;
                    }
                    break;
            }

            return isInputed;
        }

        /// <summary>
        /// Registers a check result with a system. The item is stored only when its check type is
        /// above the enum's default value, and its tips are copied into the system messages only
        /// when the check failed and bMiss is false.
        /// </summary>
        public static void AddCheckItem(BasePipingSys PipingSys, PipingCheckItem CheckItem, bool bMiss = false) 
        {
            if (CheckItem.m_CheckType > default(PipingCheckItemType))
            {
                PipingSys.CheckItemsAddItem(CheckItem);
            }

            if (CheckItem.m_IsSuccess == false && bMiss == false)
            {
                foreach (Tip tip in CheckItem.m_Tips)
                {
                    // A tip whose m_LangKey already appears among the system's tips is skipped, so
                    // repeated failures with the same key show one message; each new tip scans all
                    // tips already held.
                    if (PipingSys.m_Mes.m_Tips.Count(i => i.m_LangKey == tip.m_LangKey) == 0)
                    {
                        PipingSys.m_Mes.AddTip(tip);
                    }
                }
            }
        }

        /// <summary>
        /// Warns and returns false when the ODU's actual capacity ratio lies outside the design
        /// context's range. It returns true without a warning when the system, its ODU info or its
        /// design context is missing, when the ODU capacity is zero or less, or when both ends of
        /// the range are 0.
        /// </summary>
        public static bool CheckCapaRatio(BasePipingSys PipingSys)
        {
            ProjectSystem sys = PipingSys.GetProjectSystem();
            if (sys == null || sys.m_ODUInfo == null || sys.m_ODUDgnContext == null) return true;

            var odu = sys.m_ODUInfo;
            if (odu.m_douUnitCapa.CalcValue <= 0) return true;

            BaseODUDgnContext con = sys.m_ODUDgnContext;
            var ratioRange = con.m_SysCapaRatioRange;
            if (ratioRange.low == 0 && ratioRange.high == 0) return true;

            double ratio = odu.m_douActualCapaRatio;
            double lo = ratioRange.low;
            double ho = ratioRange.high;

            // A positive design ratio below the range's upper end replaces that end. Example:
            // range 0.5 to 1.3, design ratio 1.2 and actual 1.25 give an upper end of 1.2, so 1.25
            // is out of range.
            if (con.m_douDgnCapaRatio > 0 && con.m_douDgnCapaRatio < ho)
            {
                ho = con.m_douDgnCapaRatio;
            }

            // Both bounds are inclusive: a ratio exactly equal to lo or ho passes.
            if (ratio < lo || ratio > ho)
            {
                // The message receives the ratio as a percentage rounded to one decimal and the
                // bounds as whole percentages, which for the example above are 125, 50 and 120.
                PipingSys.m_Mes.Add(MesType.Warn, "P20029", Math.Round(ratio * 100, 1), Math.Round(lo * 100, 0), Math.Round(ho * 100, 0));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Assigns OldPipe's length, elbow count and name to NewPipe; nothing happens when either
        /// pipe is null.
        /// </summary>
        public static void SetPipingInfo(VRFProject.Piping.PipingComponent.BasePipe NewPipe, VRFProject.Piping.PipingComponent.BasePipe OldPipe)
        {
            if (NewPipe != null && OldPipe != null)
            {
                NewPipe.m_douLength = OldPipe.m_douLength;
                NewPipe.m_iElbows = OldPipe.m_iElbows;
                NewPipe.m_DevName = OldPipe.m_DevName;
            }
        }

        /// <summary>
        /// Names Dev and the devices below it depth first, using dicIndex as a running counter per
        /// device type for the whole walk, so one dictionary serves one naming pass. Names are a
        /// prefix plus the counter, and pipes are named after their device; for example the second
        /// BranchY becomes BY2 with pipes BY2_P1 and BY2_P2. Every visited device increments a
        /// counter, including types with no naming case.
        /// </summary>
        public static void Named(VRFProject.Piping.PipingComponent.BaseConnDev Dev, Dictionary<DevType, int> dicIndex)
        {
            int tempIndex = 0;
            DevType Type = Dev.m_DevType;
            // BranchA and both combined-branch kinds share the BranchY counter, so their BY
            // numbers do not collide within one pass.
            switch (Dev.m_DevType)
            {
                case DevType.BranchA:
                case DevType.BranchY:
                case DevType.BranchYCombined:
                case DevType.BranchYCombinedKIT:
                    Type = DevType.BranchY;
                    break; 
            }
            // The first device of a type gets 1, and each later one gets the stored value plus
            // one.
            if (dicIndex.ContainsKey(Type))
            {
                tempIndex = dicIndex[Type] + 1;
                dicIndex[Type] = tempIndex;
            }
            else
            {
                tempIndex += 1;
                dicIndex.Add(Type, tempIndex);
            }
            switch (Dev.m_DevType)
            {
                // The main pipe consumes a MainPipe number, but only its pipe is named. Its
                // upstream side is named before its downstream side, so branches above the main
                // pipe get lower BY numbers than those below.
                case DevType.MainPipe:
                    VRFProject.Piping.PipingComponent.Device.P_MainPipe device = Dev as VRFProject.Piping.PipingComponent.Device.P_MainPipe;
                    device.m_Pipe.m_DevName = "MainPipe";
                    Named(device.m_UpstreamDev, dicIndex);
                    Named(device.m_Pipe.m_NextDev, dicIndex);
                    break;
                // Example: a BranchY named BY1 whose Pipe1 leads to another BranchY names that one
                // BY2 before anything under BY1's Pipe2 is reached, because the recursion is depth
                // first.
                case DevType.BranchY:
                case DevType.BranchA:
                    VRFProject.Piping.PipingComponent.BranchY branchY = Dev as VRFProject.Piping.PipingComponent.BranchY;
                    branchY.m_DevName = string.Format("BY{0}", tempIndex);
                    branchY.InitDeviceData();
                    branchY.m_Pipe1.m_DevName = string.Format("BY{0}_P1", tempIndex);
                    branchY.m_Pipe2.m_DevName = string.Format("BY{0}_P2", tempIndex);
                    Named(branchY.m_Pipe1.m_NextDev, dicIndex);
                    Named(branchY.m_Pipe2.m_NextDev, dicIndex);
                    break;
                // Only the inner branch is named further, and only when Pipe2 leads to a BranchY;
                // the combined KIT is not visited.
                case DevType.BranchYCombinedKIT:
                    VRFProject.Piping.PipingComponent.BranchYCombinedKIT BranchYCombinedKIT = Dev as VRFProject.Piping.PipingComponent.BranchYCombinedKIT;
                    BranchYCombinedKIT.m_DevName = string.Format("BY{0}", tempIndex);
                    BranchYCombinedKIT.InitDeviceData();
                    BranchYCombinedKIT.m_Pipe1.m_DevName = string.Format("BY{0}_P1", tempIndex);
                    BranchYCombinedKIT.m_Pipe2.m_DevName = string.Format("BY{0}_P2", tempIndex);
                    if (BranchYCombinedKIT.m_Pipe2.m_NextDev.m_DevType == DevType.BranchY)
                    {
                        Named(BranchYCombinedKIT.m_branch, dicIndex);
                    }
                    break;
                // T branches name their outlet pipes, for example T4_1_P1 through T4_1_P4, but do
                // not recurse, so devices below them are not renamed in this pass.
                case DevType.BranchT4:
                    VRFProject.Piping.PipingComponent.BranchT4 branchT4 = Dev as VRFProject.Piping.PipingComponent.BranchT4;
                    branchT4.m_DevName = string.Format("T4_{0}", tempIndex);
                    branchT4.m_Pipe1.m_DevName = string.Format("T4_{0}_P1", tempIndex);
                    branchT4.m_Pipe2.m_DevName = string.Format("T4_{0}_P2", tempIndex);
                    branchT4.m_Pipe3.m_DevName = string.Format("T4_{0}_P3", tempIndex);
                    branchT4.m_Pipe4.m_DevName = string.Format("T4_{0}_P4", tempIndex);
                    break;
                case DevType.BranchT8:
                    VRFProject.Piping.PipingComponent.BranchT8 branchT8 = Dev as VRFProject.Piping.PipingComponent.BranchT8;
                    branchT8.m_DevName = string.Format("T8_{0}", tempIndex);
                    branchT8.m_Pipe1.m_DevName = string.Format("T8_{0}_P1", tempIndex);
                    branchT8.m_Pipe2.m_DevName = string.Format("T8_{0}_P2", tempIndex);
                    branchT8.m_Pipe3.m_DevName = string.Format("T8_{0}_P3", tempIndex);
                    branchT8.m_Pipe4.m_DevName = string.Format("T8_{0}_P4", tempIndex);
                    branchT8.m_Pipe5.m_DevName = string.Format("T8_{0}_P5", tempIndex);
                    branchT8.m_Pipe6.m_DevName = string.Format("T8_{0}_P6", tempIndex);
                    branchT8.m_Pipe7.m_DevName = string.Format("T8_{0}_P7", tempIndex);
                    branchT8.m_Pipe8.m_DevName = string.Format("T8_{0}_P8", tempIndex);
                    break;
                // Converter names carry the outlet count, for example M1_2, and the successor on
                // m_Pipe_Next is named and followed only for series converters. ModeCvert1 and
                // ModeCvert8 pipe names carry no P (M1_2_1), unlike ModeCvert2 and ModeCvert4
                // (M2_2_P1).
                case DevType.ModeCvert1:
                    VRFProject.Piping.PipingComponent.ModeCvert1 cvert1 = Dev as VRFProject.Piping.PipingComponent.ModeCvert1;
                    cvert1.m_DevName = string.Format("M1_{0}", tempIndex);
                    cvert1.m_Pipe1.m_DevName = string.Format("M1_{0}_1", tempIndex);
                    Named(cvert1.m_Pipe1.m_NextDev, dicIndex);
                    if (cvert1.m_ModeCvertType == ModeCvertType.Series)
                    {
                        cvert1.m_Pipe_Next.m_DevName = string.Format("M1_{0}_Next", tempIndex);
                        Named(cvert1.m_Pipe_Next.m_NextDev, dicIndex);
                    }
                    break;
                case DevType.ModeCvert2:
                    VRFProject.Piping.PipingComponent.ModeCvert2 cvert2 = Dev as VRFProject.Piping.PipingComponent.ModeCvert2;
                    cvert2.m_DevName = string.Format("M2_{0}", tempIndex);
                    cvert2.m_Pipe1.m_DevName = string.Format("M2_{0}_P1", tempIndex);
                    cvert2.m_Pipe2.m_DevName = string.Format("M2_{0}_P2", tempIndex);
                    Named(cvert2.m_Pipe1.m_NextDev, dicIndex);
                    if (cvert2.m_Pipe1.m_NextDev.m_DevType != DevType.BranchYCombined)//模式转换器与相邻转换器连接时，相邻连接的一端并不产生一个 模式转换器内的单元。
                    {
                        Named(cvert2.m_Pipe2.m_NextDev, dicIndex);
                    }
                    if (cvert2.m_ModeCvertType == ModeCvertType.Series)
                    {
                        cvert2.m_Pipe_Next.m_DevName = string.Format("M2_{0}_Next", tempIndex);
                        Named(cvert2.m_Pipe_Next.m_NextDev, dicIndex);
                    }
                    break;
                // Each outlet pair is descended into only when the tested pipe, Pipe1 for the
                // first pair and Pipe4 for the second, does not lead to a combined branch.
                case DevType.ModeCvert4:
                    VRFProject.Piping.PipingComponent.ModeCvert4 cvert4 = Dev as VRFProject.Piping.PipingComponent.ModeCvert4;
                    cvert4.m_DevName = string.Format("M4_{0}", tempIndex);
                    cvert4.m_Pipe1.m_DevName = string.Format("M4_{0}_P1", tempIndex);
                    cvert4.m_Pipe2.m_DevName = string.Format("M4_{0}_P2", tempIndex);
                    cvert4.m_Pipe3.m_DevName = string.Format("M4_{0}_P3", tempIndex);
                    cvert4.m_Pipe4.m_DevName = string.Format("M4_{0}_P4", tempIndex);
                    if (cvert4.m_Pipe1.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        Named(cvert4.m_Pipe1.m_NextDev, dicIndex);
                        Named(cvert4.m_Pipe2.m_NextDev, dicIndex);
                    }
                    if (cvert4.m_Pipe4.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        Named(cvert4.m_Pipe3.m_NextDev, dicIndex);
                        Named(cvert4.m_Pipe4.m_NextDev, dicIndex);
                    }
                    if (cvert4.m_ModeCvertType == ModeCvertType.Series)
                    {
                        cvert4.m_Pipe_Next.m_DevName = string.Format("M4_{0}_Next", tempIndex);
                        Named(cvert4.m_Pipe_Next.m_NextDev, dicIndex);
                    }
                    break;
                // ModeCvert8 applies the same pair rule, testing the odd pipes 1, 3, 5 and 7.
                case DevType.ModeCvert8:
                    VRFProject.Piping.PipingComponent.ModeCvert8 cvert8 = Dev as VRFProject.Piping.PipingComponent.ModeCvert8;
                    cvert8.m_DevName = string.Format("M8_{0}", tempIndex);
                    cvert8.m_Pipe1.m_DevName = string.Format("M8_{0}_1", tempIndex);
                    cvert8.m_Pipe2.m_DevName = string.Format("M8_{0}_2", tempIndex);
                    cvert8.m_Pipe3.m_DevName = string.Format("M8_{0}_3", tempIndex);
                    cvert8.m_Pipe4.m_DevName = string.Format("M8_{0}_4", tempIndex);
                    cvert8.m_Pipe5.m_DevName = string.Format("M8_{0}_5", tempIndex);
                    cvert8.m_Pipe6.m_DevName = string.Format("M8_{0}_6", tempIndex);
                    cvert8.m_Pipe7.m_DevName = string.Format("M8_{0}_7", tempIndex);
                    cvert8.m_Pipe8.m_DevName = string.Format("M8_{0}_8", tempIndex);
                    if (cvert8.m_Pipe1.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        Named(cvert8.m_Pipe1.m_NextDev, dicIndex);
                        Named(cvert8.m_Pipe2.m_NextDev, dicIndex);
                    }
                    if (cvert8.m_Pipe3.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        Named(cvert8.m_Pipe3.m_NextDev, dicIndex);
                        Named(cvert8.m_Pipe4.m_NextDev, dicIndex);
                    }
                    if (cvert8.m_Pipe5.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        Named(cvert8.m_Pipe5.m_NextDev, dicIndex);
                        Named(cvert8.m_Pipe6.m_NextDev, dicIndex);
                    }
                    if (cvert8.m_Pipe7.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        Named(cvert8.m_Pipe7.m_NextDev, dicIndex);
                        Named(cvert8.m_Pipe8.m_NextDev, dicIndex);
                    }
                    if (cvert8.m_ModeCvertType == ModeCvertType.Series)
                    {
                        cvert8.m_Pipe_Next.m_DevName = string.Format("M8_{0}_Next", tempIndex);
                        Named(cvert8.m_Pipe_Next.m_NextDev, dicIndex);
                    }
                    break;
                // A combined branch takes a BY number and names its single pipe with a T suffix,
                // for example BY4_T, before naming the device it feeds.
                case DevType.BranchYCombined:
                    VRFProject.Piping.PipingComponent.BranchCombined branchCombined = Dev as VRFProject.Piping.PipingComponent.BranchCombined;
                    branchCombined.m_DevName = string.Format("BY{0}", tempIndex);
                    branchCombined.InitDeviceData();
                    branchCombined.m_ToIDU.m_DevName = string.Format("BY{0}_T", tempIndex);
                    Named(branchCombined.m_ToIDU.m_NextDev, dicIndex);
                    break;
                // A generator branch names its outdoor-side pipe with _O and its two generator
                // pipes with _1 and _2, then names both generators.
                case DevType.GeneratorBranch:
                    VRFProject.Piping.PipingComponent.BranchGenerator tbg = Dev as VRFProject.Piping.PipingComponent.BranchGenerator;
                    tbg.m_DevName = string.Format("BG{0}", tempIndex);
                    tbg.m_ToOutdoorUnit.m_DevName = string.Format("BG{0}_O", tempIndex);
                    tbg.m_ToGenerator1.m_DevName = string.Format("BG{0}_1", tempIndex);
                    tbg.m_ToGenerator2.m_DevName = string.Format("BG{0}_2", tempIndex);
                    Named(tbg.m_ToGenerator1.m_NextDev, dicIndex);
                    Named(tbg.m_ToGenerator2.m_NextDev, dicIndex);
                    break;
                // Generator and P_HRGenerator both use the G prefix but keep separate counters, so
                // one of each can be named G1 in the same pass.
                case DevType.Generator:
                    VRFProject.Piping.PipingComponent.Device.P_Generator generator = Dev as VRFProject.Piping.PipingComponent.Device.P_Generator;
                    generator.m_DevName = string.Format("G{0}", tempIndex);
                    if (generator.m_ToOutdoorUnit != null)
                    {
                        generator.m_ToOutdoorUnit.m_DevName = string.Format("G{0}_O", tempIndex);
                    }
                    generator.m_WaterPipe.m_DevName = string.Format("G{0}_1", tempIndex);
                    Named(generator.m_WaterPipe.m_NextDev, dicIndex);
                    break;
                case DevType.HRGenerator:
                    VRFProject.Piping.PipingComponent.Device.P_HRGenerator hrGenerator = Dev as VRFProject.Piping.PipingComponent.Device.P_HRGenerator;
                    hrGenerator.m_DevName = string.Format("G{0}", tempIndex);
                    if (hrGenerator.m_ToModeCvertUnit != null)
                    {
                        hrGenerator.m_ToModeCvertUnit.m_DevName = string.Format("G{0}_O", tempIndex);
                    }
                    hrGenerator.m_WaterPipe.m_DevName = string.Format("G{0}_1", tempIndex);
                    Named(hrGenerator.m_WaterPipe.m_NextDev, dicIndex);
                    break;
                // SanTong, translator and water tank use the prefixes S, TL and W, each with its
                // own counter.
                case DevType.SanTong: 
                    VRFProject.Piping.PipingComponent.SanTong santong = Dev as VRFProject.Piping.PipingComponent.SanTong;
                    santong.m_DevName = string.Format("S{0}", tempIndex);
                    santong.m_WaterPipe1.m_DevName = string.Format("S{0}_1", tempIndex);
                    santong.m_WaterPipe2.m_DevName = string.Format("S{0}_2", tempIndex);
                    Named(santong.m_WaterPipe1.m_NextDev, dicIndex);
                    Named(santong.m_WaterPipe2.m_NextDev, dicIndex);
                    break;
                case DevType.Translator:
                    VRFProject.Piping.PipingComponent.Device.P_Translator trans = Dev as VRFProject.Piping.PipingComponent.Device.P_Translator;
                    trans.m_DevName = string.Format("TL{0}", tempIndex);
                    trans.m_ToWaterTank.m_DevName = string.Format("TL{0}_1", tempIndex);
                    trans.m_ToIndoor.m_DevName = string.Format("TL{0}_2", tempIndex);
                    Named(trans.m_ToWaterTank.m_NextDev, dicIndex);
                    Named(trans.m_ToIndoor.m_NextDev, dicIndex);
                    break;
                case DevType.WaterTank:
                    VRFProject.Piping.PipingComponent.Device.P_WaterTank tank = Dev as VRFProject.Piping.PipingComponent.Device.P_WaterTank;
                    tank.m_DevName = string.Format("W{0}", tempIndex);
                    break;
            }
        }

        /// <summary>
        /// Names the variable-pipe parts of each branch after the branch's m_DevName, so it must
        /// run after Named(Dev, dicIndex) has set those names. BranchY-like kinds use the suffixes
        /// T, 1 and 2, and T branches use T and 1 to 8. Generator branches are skipped here and
        /// handled by the BranchGenerator overload.
        /// </summary>
        public static void Named(List<VRFProject.Piping.PipingComponent.BaseBranch> ListBranch)
        {
            foreach (VRFProject.Piping.PipingComponent.BaseBranch Branch in ListBranch)
            {
                switch (Branch.m_DevType)
                {
                    case DevType.BranchY:
                    case DevType.BranchA:
                        VRFProject.Piping.PipingComponent.BranchY branchy = Branch as VRFProject.Piping.PipingComponent.BranchY;
                        // Example: a BranchY named BY3 gives its total part the names BY3_T_HG,
                        // BY3_T_LG and BY3_T_LQ for those parts whose model is set.
                        branchy.m_branchTotal = NameVariablePipe(branchy.m_branchTotal, branchy.m_DevName, "T");
                        branchy.m_Branch_W = NameVariablePipe(branchy.m_Branch_W, branchy.m_DevName, "1");
                        branchy.m_Branch_Z = NameVariablePipe(branchy.m_Branch_Z, branchy.m_DevName, "2");
                        break;
                    case DevType.BranchT4:
                        VRFProject.Piping.PipingComponent.BranchT4 branchT4 = Branch as VRFProject.Piping.PipingComponent.BranchT4;
                        branchT4.m_branchTotal = NameVariablePipe(branchT4.m_branchTotal, branchT4.m_DevName, "T");
                        branchT4.m_Branch1 = NameVariablePipe(branchT4.m_Branch1, branchT4.m_DevName, "1");
                        branchT4.m_Branch2 = NameVariablePipe(branchT4.m_Branch2, branchT4.m_DevName, "2");
                        branchT4.m_Branch3 = NameVariablePipe(branchT4.m_Branch3, branchT4.m_DevName, "3");
                        branchT4.m_Branch4 = NameVariablePipe(branchT4.m_Branch4, branchT4.m_DevName, "4");
                        break;
                    case DevType.BranchT8:
                        VRFProject.Piping.PipingComponent.BranchT8 branchT8 = Branch as VRFProject.Piping.PipingComponent.BranchT8;
                        branchT8.m_branchTotal = NameVariablePipe(branchT8.m_branchTotal, branchT8.m_DevName, "T");
                        branchT8.m_Branch1 = NameVariablePipe(branchT8.m_Branch1, branchT8.m_DevName, "1");
                        branchT8.m_Branch2 = NameVariablePipe(branchT8.m_Branch2, branchT8.m_DevName, "2");
                        branchT8.m_Branch3 = NameVariablePipe(branchT8.m_Branch3, branchT8.m_DevName, "3");
                        branchT8.m_Branch4 = NameVariablePipe(branchT8.m_Branch4, branchT8.m_DevName, "4");
                        branchT8.m_Branch5 = NameVariablePipe(branchT8.m_Branch5, branchT8.m_DevName, "5");
                        branchT8.m_Branch6 = NameVariablePipe(branchT8.m_Branch6, branchT8.m_DevName, "6");
                        branchT8.m_Branch7 = NameVariablePipe(branchT8.m_Branch7, branchT8.m_DevName, "7");
                        branchT8.m_Branch8 = NameVariablePipe(branchT8.m_Branch8, branchT8.m_DevName, "8");
                        break;
                    case DevType.BranchYCombinedKIT:
                        VRFProject.Piping.PipingComponent.BranchYCombinedKIT branchYK = Branch as VRFProject.Piping.PipingComponent.BranchYCombinedKIT;
                        branchYK.m_branchTotal = NameVariablePipe(branchYK.m_branchTotal, branchYK.m_DevName, "T");
                        branchYK.m_Branch_W = NameVariablePipe(branchYK.m_Branch_W, branchYK.m_DevName, "1");
                        branchYK.m_Branch_Z = NameVariablePipe(branchYK.m_Branch_Z, branchYK.m_DevName, "2");
                        break;
                    case DevType.BranchYCombined:
                        VRFProject.Piping.PipingComponent.BranchCombined branchCombined = Branch as VRFProject.Piping.PipingComponent.BranchCombined;
                        branchCombined.m_branchTotal = NameVariablePipe(branchCombined.m_branchTotal, branchCombined.m_DevName, "T");
                        break;
                    case DevType.GeneratorBranch:
                        break;
                }
            }
        }

        /// <summary>
        /// Generator-branch counterpart of the list overload, with the same T, 1 and 2 suffixes.
        /// </summary>
        public static void Named(VRFProject.Piping.PipingComponent.BranchGenerator bg)
        {
            bg.m_branchTotal = NameVariablePipe(bg.m_branchTotal, bg.m_DevName, "T");
            bg.m_Branch_W = NameVariablePipe(bg.m_Branch_W, bg.m_DevName, "1");
            bg.m_Branch_Z = NameVariablePipe(bg.m_Branch_Z, bg.m_DevName, "2");
        }

        /// <summary>
        /// Names the three variable-pipe parts of bp, GH, GL and L, as deviceName, construct and
        /// then HG, LG or LQ joined by underscores, and records deviceName as their branch name. A
        /// part whose m_strModel is null or empty gets a null name, and its m_BranchName is left
        /// unchanged. The same bp is returned, and callers assign it back to the field they passed.
        /// </summary>
        private static VRFProject.Piping.PipingComponent.BranchPipe NameVariablePipe(VRFProject.Piping.PipingComponent.BranchPipe bp, string deviceName, string construct)
        {
            if (string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel))
            {
                bp.m_varPipe_GH.m_DevName = null;
            }
            else
            {
                // string.Format with no arguments returns its text unchanged only when it holds no
                // braces; a brace would make it throw or alter the name, and names built by Named
                // contain none.
                bp.m_varPipe_GH.m_DevName = string.Format(deviceName + "_" + construct + "_HG", new object[0]);
                bp.m_varPipe_GH.m_BranchName = deviceName;
            }
            if (string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel))
            {
                bp.m_varPipe_GL.m_DevName = null;
            }
            else
            {
                bp.m_varPipe_GL.m_DevName = string.Format(deviceName + "_" + construct + "_LG", new object[0]);
                bp.m_varPipe_GL.m_BranchName = deviceName;
            }
            if (string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
            {
                bp.m_varPipe_L.m_DevName = null;
            }
            else
            {
                bp.m_varPipe_L.m_DevName = string.Format(deviceName + "_" + construct + "_LQ", new object[0]);
                bp.m_varPipe_L.m_BranchName = deviceName;
            }
            return bp;
        }
    }
}
