/*
 * Measures pipe runs in an indoor piping network by walking a graph of connection devices (Y
 * branches, combined branches, ModeCvert units) and the CuPipe objects between them. One path
 * collects, for every terminal unit, the ordered list of devices and pipes leading to it; each
 * path is then scored, either as plain pipe length or as an equivalent length with fixed
 * allowances per elbow, Y branch and ModeCvert outlet, and the longest or shortest is kept. A
 * second path recursively sums every pipe below a starting device, scaling pipes that feed further
 * branching by a caller-given factor. A third looks only at the m_Pipe_Next links between chained
 * ModeCvert units. Path lists are copied at each fork, so sibling branches share a prefix but
 * never a tail.
 */
using System;
using System.Collections.Generic;
using FileUtility;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFProject.Piping.PipingSys
{
    public partial class HWHR_IndoorPipingSys : BaseIndoorPipingSys
    {
        #region 计算长度关于热回收
        /// <summary>
        /// Scores every HRGenerator path in dicIDUs with CalcTotalLength and keeps the longest when
        /// Flag is 1, otherwise the shortest; LengthFlag picks plain (0) or equivalent (1) length.
        /// Comparisons are strict, so on a tie the first key in dictionary order wins. Example with
        /// Flag 1 and path totals 10, 14, 12: 14 is returned and ltPipes ends up holding that
        /// path's pipes. If dicIDUs is empty the result is double.MinValue or double.MaxValue and
        /// ltPipes is left as passed in.
        /// </summary>
        public double GetFarthestOrNearestHRGeneratorLength(Dictionary<P_HRGenerator, List<object>> dicIDUs, ref List<BasePipe> ltPipes, int LengthFlag, int Flag)
        {
            double douLength = 0;
            if (Flag == 1)
            {
                // Starting from the lowest double means the first finite total always replaces it,
                // so a non-empty dictionary always sets ltPipes.
                douLength = double.MinValue;
                foreach (P_HRGenerator pHRGenerator in dicIDUs.Keys)
                {
                    List<object> ltDevs = dicIDUs[pHRGenerator];
                    List<BasePipe> ltTemp = new List<BasePipe>();
                    double temp = CalcTotalLength(ltDevs, ltTemp, LengthFlag);
                    if (temp > douLength)
                    {
                        douLength = temp;
                        // ltPipes is re-pointed to the winning temporary list rather than filled,
                        // so the list object the caller passed in stays untouched.
                        ltPipes = ltTemp;
                    }
                }
            }
            else
            {
                // Mirror of the Flag 1 branch, starting from the highest double so the first path
                // always wins the first comparison.
                douLength = double.MaxValue;
                foreach (P_HRGenerator pHRGenerator in dicIDUs.Keys)
                {
                    List<object> ltDevs = dicIDUs[pHRGenerator];
                    List<BasePipe> ltTemp = new List<BasePipe>();
                    double temp = CalcTotalLength(ltDevs, ltTemp, LengthFlag);
                    if (temp < douLength)
                    {
                        douLength = temp;
                        ltPipes = ltTemp;
                    }
                }
            }
            return douLength;
        }
        #endregion
        #region 长度计算
        /// <summary>
        /// Walks one stored path in order and adds up its length, appending each pipe met to
        /// ltPipes. LengthFlag 0 counts only pipe lengths and skips every non-pipe entry;
        /// LengthFlag 1 also adds fitting allowances; any other value returns 0 and adds nothing to
        /// ltPipes. An empty path gives 0.
        /// </summary>
        private double CalcTotalLength(List<object> ltDevs, List<BasePipe> ltPipes, int LengthFlag)
        {
            double douLength = 0;
            if (LengthFlag == 0)
            {
                foreach (object obj in ltDevs)
                {
                    if (obj is BasePipe)
                    {
                        BasePipe pipe = obj as BasePipe;
                        douLength += pipe.m_douLength.CalcValue;
                        ltPipes.Add(pipe);
                    }
                }
            }
            else if (LengthFlag == 1)
            {
                foreach (object obj in ltDevs)
                {
                    if (obj is BasePipe)
                    {
                        BasePipe pipe = obj as BasePipe;
                        douLength += pipe.m_douLength.CalcValue;
                        // Each elbow counts as 0.5 of extra length; a pipe of 3.2 with two elbows
                        // contributes 3.2 + 1.0 = 4.2.
                        douLength += pipe.m_iElbows * 0.5;
                        ltPipes.Add(pipe);
                    }
                    else if (obj is BaseConnDev)
                    {
                        BaseConnDev Dev = obj as BaseConnDev;
                        // Only the device types listed below add length; a device of any other
                        // type in the path, such as the terminal unit, adds nothing.
                        switch (Dev.m_DevType)
                        {
                            case Enum.DevType.BranchY:
                            case Enum.DevType.BranchYCombined:
                                // A plain or combined Y branch adds a flat 0.5 whichever outlet
                                // the path takes.
                                douLength += 0.5;
                                break;
                            case Enum.DevType.ModeCvert1:
                                ModeCvert1 Cvert1 = Dev as ModeCvert1;
                                // Each ModeCvert adds 1 per outlet that ends directly at a device
                                // of type IDU, counted over all its outlets and not only the one
                                // this path leaves through.
                                douLength += CalcModeCvertEquivalLength(Cvert1);
                                break;
                            case Enum.DevType.ModeCvert2:
                                ModeCvert2 Cvert2 = Dev as ModeCvert2;
                                douLength += CalcModeCvertEquivalLength(Cvert2);
                                break;
                            case Enum.DevType.ModeCvert4:
                                ModeCvert4 Cvert4 = Dev as ModeCvert4;
                                douLength += CalcModeCvertEquivalLength(Cvert4);
                                break;
                            case Enum.DevType.ModeCvert8:
                                ModeCvert8 Cvert8 = Dev as ModeCvert8;
                                douLength += CalcModeCvertEquivalLength(Cvert8);
                                break;
                        }
                    }
                }
            }
            return douLength;
        }
        /// <summary>
        /// The four overloads below differ only in how many outlet pipes they test. A match
        /// requires exactly DevType.IDU, so outlets ending at AHUKIT or at a branch do not count; a
        /// ModeCvert4 with two outlets to IDUs and two to Y branches gives 2.
        /// </summary>
        private double CalcModeCvertEquivalLength(ModeCvert1 Cvert)
        {
            int branch = 0;
            if (Cvert.m_Pipe1.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            return branch * 1;
        }
        private double CalcModeCvertEquivalLength(ModeCvert2 Cvert)
        {
            int branch = 0;
            if (Cvert.m_Pipe1.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            if (Cvert.m_Pipe2.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            return branch * 1;
        }
        private double CalcModeCvertEquivalLength(ModeCvert4 Cvert)
        {
            int branch = 0;
            if (Cvert.m_Pipe1.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            if (Cvert.m_Pipe2.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            if (Cvert.m_Pipe3.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            if (Cvert.m_Pipe4.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            return branch * 1;
        }
        private double CalcModeCvertEquivalLength(ModeCvert8 Cvert)
        {
            int branch = 0;
            if (Cvert.m_Pipe1.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            if (Cvert.m_Pipe2.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            if (Cvert.m_Pipe3.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            if (Cvert.m_Pipe4.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            if (Cvert.m_Pipe5.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            if (Cvert.m_Pipe6.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            if (Cvert.m_Pipe7.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            if (Cvert.m_Pipe8.m_NextDev.m_DevType == Enum.DevType.IDU)
                branch++;
            return branch * 1;
        }
        /// <summary>
        /// Sums the length of every pipe reachable below Dev, excluding any pipe that leads into
        /// Dev itself. A BranchY adds both outlets; ModeCvert2, 4 and 8 add their outlets in pairs
        /// through CalcTotalLength_Cvert. Any device type not listed, such as BranchYCombined or a
        /// terminal unit, gives 0.
        /// </summary>
        private double CalcTotalLength(BaseConnDev Dev, int factor)
        {
            double douLength = 0;
            switch (Dev.m_DevType)
            {
                
                case Enum.DevType.BranchY:
                    BranchY BY = Dev as BranchY;
                    double length = CalcTotalLength(BY.m_Pipe1, factor);
                    double length1 = CalcTotalLength(BY.m_Pipe2, factor);
                    douLength = length + length1;
                    break;
                case Enum.DevType.ModeCvert1:
                    ModeCvert1 Cvert1 = Dev as ModeCvert1;
                    // For a ModeCvert1 only m_Pipe1 is counted.
                    douLength = CalcTotalLength(Cvert1.m_Pipe1, factor);//一次串联模块暂时没有支路
                    break;
                case Enum.DevType.ModeCvert2:
                    ModeCvert2 Cvert2 = Dev as ModeCvert2;
                    douLength = CalcTotalLength_Cvert(Cvert2.m_Pipe1, Cvert2.m_Pipe2, factor);
                    break;
                case Enum.DevType.ModeCvert4:
                    ModeCvert4 Cvert4 = Dev as ModeCvert4;
                    douLength += CalcTotalLength_Cvert(Cvert4.m_Pipe1, Cvert4.m_Pipe2, factor);
                    douLength += CalcTotalLength_Cvert(Cvert4.m_Pipe3, Cvert4.m_Pipe4, factor);
                    break;
                case Enum.DevType.ModeCvert8:
                    ModeCvert8 Cvert8 = Dev as ModeCvert8;
                    douLength += CalcTotalLength_Cvert(Cvert8.m_Pipe1, Cvert8.m_Pipe2, factor);
                    douLength += CalcTotalLength_Cvert(Cvert8.m_Pipe3, Cvert8.m_Pipe4, factor);
                    douLength += CalcTotalLength_Cvert(Cvert8.m_Pipe5, Cvert8.m_Pipe6, factor);
                    douLength += CalcTotalLength_Cvert(Cvert8.m_Pipe7, Cvert8.m_Pipe8, factor);
                    break;
            }
            return douLength;
        }
        /// <summary>
        /// Returns the length of Pipe plus everything below it. A pipe ending at IDU, AHUKIT or
        /// HRGenerator counts once at its own length whatever the factor; a pipe ending at a
        /// BranchY or ModeCvert counts as its length times factor, plus its subtree. Example: a 5 m
        /// pipe into a BranchY whose outlets run 2 m and 3 m to IDUs, factor 2, gives 2 + 3 + 5×2 =
        /// 15. ODU and the BranchA/T4/T8 types give 0, as do any types not listed.
        /// </summary>
        private double CalcTotalLength(CuPipe Pipe, int factor)
        {
            double douLength = 0;
            switch (Pipe.m_NextDev.m_DevType)
            {
                case Enum.DevType.IDU:
                case Enum.DevType.AHUKIT:
                    douLength = Pipe.m_douLength.CalcValue;
                    break;
                case Enum.DevType.HRGenerator:
                    douLength = Pipe.m_douLength.CalcValue;
                    break;
                case Enum.DevType.BranchY:
                    BranchY BY = Pipe.m_NextDev as BranchY;
                    double length = CalcTotalLength(BY.m_Pipe1, factor);
                    double length1 = CalcTotalLength(BY.m_Pipe2, factor);
                    // Unlike the ModeCvert cases, the outlet recursion is written out here rather
                    // than delegated to the device overload, but the sum is the same.
                    douLength = length + length1 + Pipe.m_douLength.CalcValue * factor;
                    break;
                case Enum.DevType.BranchYCombined:
                    BranchCombined BC = Pipe.m_NextDev as BranchCombined;
                    // Only the combined branch's outgoing pipe subtree is returned; the length of
                    // Pipe itself, which feeds the combined branch, is not added.
                    douLength = CalcTotalLength(BC.m_ToIDU, factor);//合成支管只存在一个IDU
                    break;
                case Enum.DevType.ModeCvert1:
                    ModeCvert1 Cvert1 = Pipe.m_NextDev as ModeCvert1;
                    // length is the variable declared in the BranchY case; all case sections of a
                    // switch share one scope, and it is assigned here before it is read.
                    length = CalcTotalLength(Cvert1.m_Pipe1, factor);//一次串联模块暂时没有支路
                    douLength = length + Pipe.m_douLength.CalcValue * factor;
                    break;
                case Enum.DevType.ModeCvert2:
                    ModeCvert2 Cvert2 = Pipe.m_NextDev as ModeCvert2;
                    douLength = CalcTotalLength_Cvert(Cvert2.m_Pipe1, Cvert2.m_Pipe2, factor);
                    douLength += Pipe.m_douLength.CalcValue * factor;
                    break;
                case Enum.DevType.ModeCvert4:
                    ModeCvert4 Cvert4 = Pipe.m_NextDev as ModeCvert4;
                    douLength += CalcTotalLength_Cvert(Cvert4.m_Pipe1, Cvert4.m_Pipe2, factor);
                    douLength += CalcTotalLength_Cvert(Cvert4.m_Pipe3, Cvert4.m_Pipe4, factor);
                    douLength += Pipe.m_douLength.CalcValue * factor;
                    break;
                case Enum.DevType.ModeCvert8:
                    ModeCvert8 Cvert8 = Pipe.m_NextDev as ModeCvert8;
                    douLength += CalcTotalLength_Cvert(Cvert8.m_Pipe1, Cvert8.m_Pipe2, factor);
                    douLength += CalcTotalLength_Cvert(Cvert8.m_Pipe3, Cvert8.m_Pipe4, factor);
                    douLength += CalcTotalLength_Cvert(Cvert8.m_Pipe5, Cvert8.m_Pipe6, factor);
                    douLength += CalcTotalLength_Cvert(Cvert8.m_Pipe7, Cvert8.m_Pipe8, factor);
                    douLength += Pipe.m_douLength.CalcValue * factor;
                    break;
                case Enum.DevType.ODU:
                case Enum.DevType.BranchA:
                case Enum.DevType.BranchT4:
                case Enum.DevType.BranchT8:
                    break;
            }
            return douLength;
        }
        /// <summary>
        /// Adds the two outlets of one ModeCvert pair. When the first outlet leads into a combined
        /// branch, only Pipe1's result is used and Pipe2 is not visited, so the pair is treated as
        /// feeding one combined branch. This matches the way the path walker below handles the same
        /// pair.
        /// </summary>
        private double CalcTotalLength_Cvert(CuPipe Pipe1, CuPipe Pipe2, int factor)
        {
            double douLength = 0;
            if (Pipe1.m_NextDev.m_DevType == Enum.DevType.BranchYCombined)
            {
                douLength = CalcTotalLength(Pipe1, factor);
            }
            else
            {
                double length = CalcTotalLength(Pipe1, factor);
                double length1 = CalcTotalLength(Pipe2, factor);
                douLength = length + length1;
            }
            return douLength;
        }
        /// <summary>
        /// Total pipe length under the device returned by GetIndoorFirstBranch, using the device
        /// overload, so the pipe that leads into that first branch is not part of the sum.
        /// </summary>
        public double CalcTotalLengthFromFirstBranch(int factor)
        {
            double douLength = 0;
            BaseConnDev Branch = GetIndoorFirstBranch();
            douLength = CalcTotalLength(Branch, factor);
            return douLength;
        }
        #endregion
        #region 扩展功能
        /// <summary>
        /// Collects first-branch paths with GetFirstBranchToAllIDUTotalLength and asks
        /// GetFarthestOrNearestIDULength for the farthest one, passing Flag in the position that
        /// GetFarthestOrNearestHRGeneratorLength uses as LengthFlag and 1 as its selection flag.
        /// The chosen path's pipes are thrown away; the overload below returns them.
        /// </summary>
        public double FirstBranchToFarestIDULength(int Flag)
        {
            double douLength = 0;
            List<BasePipe> ltPipes = new List<BasePipe>();
            Dictionary<P_IDU, List<object>> dicIDUs = new Dictionary<P_IDU, List<object>>();
            GetFirstBranchToAllIDUTotalLength(dicIDUs);
            douLength = GetFarthestOrNearestIDULength(dicIDUs, ref ltPipes, Flag, 1);
            return douLength;
        }
        public double FirstBranchToFarestIDULength(int Flag, ref List<BasePipe> PathPipes)
        {
            double douLength = 0;
            // A null list is replaced so the selector always has a list to work with; after the
            // call PathPipes may refer to a different list than the one passed in.
            if (null == PathPipes) PathPipes = new List<BasePipe>();
            Dictionary<P_IDU, List<object>> dicIDUs = new Dictionary<P_IDU, List<object>>();
            GetFirstBranchToAllIDUTotalLength(dicIDUs);
            douLength = GetFarthestOrNearestIDULength(dicIDUs, ref PathPipes, Flag, 1);
            return douLength;
        }
        /// <summary>
        /// HRGenerator counterpart of the farthest-IDU query: gathers paths from the first branch
        /// and keeps the largest total, with Flag again selecting plain or equivalent length.
        /// PathPipes is re-pointed to the winning path's pipes, or left as given if no HRGenerator
        /// was found.
        /// </summary>
        public double FirstBranchToFarestHRGeneratorLength(int Flag, ref List<BasePipe> PathPipes)
        {
            double douLength = 0;
            if (null == PathPipes) PathPipes = new List<BasePipe>();
            Dictionary<P_HRGenerator, List<object>> dicIDUs = new Dictionary<P_HRGenerator, List<object>>();
            GetFirstBranchToAllHRGeneratorTotalLength(dicIDUs);
            douLength = GetFarthestOrNearestHRGeneratorLength(dicIDUs, ref PathPipes, Flag, 1);
            return douLength;
        }
        /// <summary>
        /// Same as FirstBranchToFarestIDULength, but the paths start at the head of each ModeCvert
        /// series chain instead of at the first indoor branch.
        /// </summary>
        public double FirstModeCvertSeriesFarestIDULength(int Flag, ref List<BasePipe> PathPipes)
        {
            double douLength = 0;
            if (null == PathPipes) PathPipes = new List<BasePipe>();
            Dictionary<P_IDU, List<object>> dicIDUs = new Dictionary<P_IDU, List<object>>();
            GetFirstModeCvertSeriesToAllIDUTotalLength(dicIDUs);
            douLength = GetFarthestOrNearestIDULength(dicIDUs, ref PathPipes, Flag, 1);
            return douLength;
        }
        /// <summary>
        /// A chain head is a Series-type ModeCvert whose upstream device is not itself a ModeCvert;
        /// each head starts its own walk with an empty path, and all heads write into the same
        /// dictionary.
        /// </summary>
        private void GetFirstModeCvertSeriesToAllIDUTotalLength(Dictionary<P_IDU, List<object>> dicIDUs)
        {
            foreach (BaseModeCvert item in m_obModeCvert)
            {
                if (item.m_ModeCvertType == Enum.ModeCvertType.Series && ((item.m_UpstreamDev as BaseModeCvert)==null))
                {
                    GetFirstModeCvertSeriesToAllIDUTotalLength(item, new List<object>(), dicIDUs);
                }  
            }
        }
        /// <summary>
        /// Depth-first walk that carries the path so far in ltDevs and records it when it reaches
        /// an IDU or AHUKIT. At each fork it copies the list after adding the forking device but
        /// before adding the outlet pipe, so each branch gets its own tail. Because Dictionary.Add
        /// throws when the key already exists, reaching the same unit by two routes raises an
        /// exception.
        /// </summary>
        private void GetFirstModeCvertSeriesToAllIDUTotalLength(BaseConnDev Dev, List<object> ltDevs, Dictionary<P_IDU, List<object>> dicIDUs)
        {
            switch (Dev.m_DevType)
            {
                case Enum.DevType.IDU:
                case Enum.DevType.AHUKIT:
                    P_IDU UIDU = Dev as P_IDU;
                    // The path list is stored as is, not copied; this is sound because no caller
                    // adds to a list after passing it down.
                    dicIDUs.Add(UIDU, ltDevs);
                    return;
                case Enum.DevType.BranchY:
                    BranchY BY = Dev as BranchY;
                    // Adding the branch before copying puts it in both outlet paths; each copy
                    // then gets only its own outlet pipe.
                    ltDevs.Add(Dev);
                    List<object> ltDevs1 = new List<object>(ltDevs);
                    ltDevs.Add(BY.m_Pipe1);
                    ltDevs1.Add(BY.m_Pipe2);
                    GetFirstModeCvertSeriesToAllIDUTotalLength(BY.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    GetFirstModeCvertSeriesToAllIDUTotalLength(BY.m_Pipe2.m_NextDev, ltDevs1, dicIDUs);
                    return;
                case Enum.DevType.BranchYCombined:
                    BranchCombined BC = Dev as BranchCombined;
                    ltDevs.Add(Dev);
                    ltDevs.Add(BC.m_ToIDU);
                    // The combined branch and its outgoing pipe join the path, and the walk
                    // continues from the device that pipe reaches.
                    GetFirstModeCvertSeriesToAllIDUTotalLength(BC.m_ToIDU.m_NextDev, ltDevs, dicIDUs);
                    return;
                case Enum.DevType.ModeCvert1:
                    ModeCvert1 Cvert1 = Dev as ModeCvert1;
                    ltDevs.Add(Dev);
                    // This snapshot holds the path up to and including the ModeCvert but not its
                    // outlet pipe, so the series continuation below starts from the unit itself.
                    List<object> ltTemp = new List<object>(ltDevs);
                    ltDevs.Add(Cvert1.m_Pipe1);
                    GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert1.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    // Only Series-type units follow m_Pipe_Next to the next unit in the chain; the
                    // outlet walk above runs for every type.
                    if (Cvert1.m_ModeCvertType == Enum.ModeCvertType.Series)
                    {
                        ltTemp.Add(Cvert1.m_Pipe_Next);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert1.m_Pipe_Next.m_NextDev, ltTemp, dicIDUs);
                    }
                    return;
                case Enum.DevType.ModeCvert2:
                    ModeCvert2 Cvert2 = Dev as ModeCvert2;
                    ltDevs.Add(Cvert2);
                    List<object> ltTemp1 = new List<object>(ltDevs);
                    // When the first outlet feeds a combined branch, neither outlet pipe is added
                    // and m_Pipe2 is never walked; the combined branch case adds itself and its
                    // m_ToIDU pipe instead, matching CalcTotalLength_Cvert.
                    if (Cvert2.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert2.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    }
                    else
                    {
                        List<object> ltDevs2 = new List<object>(ltDevs);
                        ltDevs.Add(Cvert2.m_Pipe1);
                        ltDevs2.Add(Cvert2.m_Pipe2);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert2.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert2.m_Pipe2.m_NextDev, ltDevs2, dicIDUs);
                    }
                    if (Cvert2.m_ModeCvertType == Enum.ModeCvertType.Series)
                    {
                        ltTemp1.Add(Cvert2.m_Pipe_Next);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert2.m_Pipe_Next.m_NextDev, ltTemp1, dicIDUs);
                    }
                    return;
                case Enum.DevType.ModeCvert4:
                    ModeCvert4 Cvert4 = Dev as ModeCvert4;
                    ltDevs.Add(Cvert4);
                    // Four copies are taken up front, all ending at this unit: ltTemp2 for the
                    // series continuation, ltDevs and ltDevs3 for outlets 1 and 2, ltDevs4 and
                    // ltDevs5 for outlets 3 and 4. A copy is left unused when its pair goes
                    // through a combined branch.
                    List<object> ltTemp2 = new List<object>(ltDevs);
                    List<object> ltDevs3 = new List<object>(ltDevs);
                    List<object> ltDevs4 = new List<object>(ltDevs);
                    List<object> ltDevs5 = new List<object>(ltDevs);
                    if (Cvert4.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert4.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    }
                    else
                    {
                        ltDevs.Add(Cvert4.m_Pipe1);
                        ltDevs3.Add(Cvert4.m_Pipe2);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert4.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert4.m_Pipe2.m_NextDev, ltDevs3, dicIDUs);
                    }
                    // The second pair follows the same combined-branch rule as the first,
                    // independently.
                    if (Cvert4.m_Pipe3.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert4.m_Pipe3.m_NextDev, ltDevs4, dicIDUs);
                    }
                    else
                    {
                        ltDevs4.Add(Cvert4.m_Pipe3);
                        ltDevs5.Add(Cvert4.m_Pipe4);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert4.m_Pipe3.m_NextDev, ltDevs4, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert4.m_Pipe4.m_NextDev, ltDevs5, dicIDUs);
                    }
                    if (Cvert4.m_ModeCvertType == Enum.ModeCvertType.Series)
                    {
                        ltTemp2.Add(Cvert4.m_Pipe_Next);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert4.m_Pipe_Next.m_NextDev, ltTemp2, dicIDUs);
                    }
                    return;
                case Enum.DevType.ModeCvert8:
                    ModeCvert8 Cvert8 = Dev as ModeCvert8;
                    ltDevs.Add(Cvert8);
                    // Same scheme as ModeCvert4 with four outlet pairs: (1,2) use ltDevs/ltDevs7,
                    // (3,4) ltDevs8/ltDevs9, (5,6) ltDevs11/ltDevs12, (7,8) ltDevs13/ltDevs14, and
                    // ltTemp3 is kept for the series continuation.
                    List<object> ltTemp3 = new List<object>(ltDevs);
                    List<object> ltDevs7 = new List<object>(ltDevs);
                    List<object> ltDevs8 = new List<object>(ltDevs);
                    List<object> ltDevs9 = new List<object>(ltDevs);
                    List<object> ltDevs11 = new List<object>(ltDevs);
                    List<object> ltDevs12 = new List<object>(ltDevs);
                    List<object> ltDevs13 = new List<object>(ltDevs);
                    List<object> ltDevs14 = new List<object>(ltDevs);
                    if (Cvert8.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    }
                    else
                    {
                        ltDevs.Add(Cvert8.m_Pipe1);
                        ltDevs7.Add(Cvert8.m_Pipe2);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe2.m_NextDev, ltDevs7, dicIDUs);
                    }
                    if (Cvert8.m_Pipe3.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe3.m_NextDev, ltDevs8, dicIDUs);
                    }
                    else
                    {
                        ltDevs8.Add(Cvert8.m_Pipe3);
                        ltDevs9.Add(Cvert8.m_Pipe4);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe3.m_NextDev, ltDevs8, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe4.m_NextDev, ltDevs9, dicIDUs);
                    }
                    if (Cvert8.m_Pipe5.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe5.m_NextDev, ltDevs11, dicIDUs);
                    }
                    else
                    {
                        ltDevs11.Add(Cvert8.m_Pipe5);
                        ltDevs12.Add(Cvert8.m_Pipe6);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe5.m_NextDev, ltDevs11, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe6.m_NextDev, ltDevs12, dicIDUs);
                    }
                    if (Cvert8.m_Pipe7.m_NextDev is BranchCombined)
                    {
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe7.m_NextDev, ltDevs13, dicIDUs);
                    }
                    else
                    {
                        ltDevs13.Add(Cvert8.m_Pipe7);
                        ltDevs14.Add(Cvert8.m_Pipe8);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe7.m_NextDev, ltDevs13, dicIDUs);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe8.m_NextDev, ltDevs14, dicIDUs);
                    }
                    // As in the smaller units, the series continuation is walked after all
                    // outlets, from the snapshot that lacks any outlet pipe.
                    if (Cvert8.m_ModeCvertType == Enum.ModeCvertType.Series)
                    {
                        ltTemp3.Add(Cvert8.m_Pipe_Next);
                        GetFirstModeCvertSeriesToAllIDUTotalLength(Cvert8.m_Pipe_Next.m_NextDev, ltTemp3, dicIDUs);
                    }
                    return;
                // These types end the walk without recording a path; any type not listed,
                // HRGenerator among them, falls out of the switch the same way.
                case Enum.DevType.ODU:
                    return;
                case Enum.DevType.BranchA:
                    return;
                case Enum.DevType.BranchT4:
                    return;
                case Enum.DevType.BranchT8:
                    return;
            }
        }
        /// <summary>
        /// For each ModeCvert with no ModeCvert upstream, measures the m_Pipe_Next links to the
        /// next unit, and to the unit after that when it is also a ModeCvert, keeping the largest
        /// total and its pipes. At most two links are added. Example: A→B via a 4 m pipe, B→C via a
        /// 6 m pipe, C a ModeCvert: total 10, PathPipes = [A's m_Pipe_Next, B's m_Pipe_Next].
        /// PathPipes is filled in place, and if no total beats 0 it is returned as it was passed
        /// in.
        /// </summary>
        public double BetweenModeCvertSeriesMaxLength(ref List<BasePipe> PathPipes)
        {
            double douLength = 0;
            double total = 0;
            if (null == PathPipes) PathPipes = new List<BasePipe>();
            foreach (BaseModeCvert item in m_obModeCvert)
            {
                if ((item.m_UpstreamDev as BaseModeCvert) == null)
                {
                    // The first link only counts when it ends at another ModeCvert; a head whose
                    // m_Pipe_Next reaches anything else adds no candidate.
                    if (item.m_Pipe_Next.m_NextDev as BaseModeCvert !=null)
                    {
                        BaseModeCvert Temp = item.m_Pipe_Next.m_NextDev as BaseModeCvert;
                        if (Temp.m_Pipe_Next.m_NextDev as BaseModeCvert != null)
                        {
                            total = item.m_Pipe_Next.m_douLength.CalcValue + Temp.m_Pipe_Next.m_douLength.CalcValue;
                            // Strict comparison keeps the earlier chain, in m_obModeCvert order,
                            // on ties; Clear runs only when a new maximum is found.
                            if (total > douLength)
                            {
                                PathPipes.Clear();
                                douLength = total;
                                PathPipes.Add(item.m_Pipe_Next);
                                PathPipes.Add(Temp.m_Pipe_Next);
                            }
                        }
                        else
                        {
                            // When the second unit's next device is not a ModeCvert, only the
                            // single link from the head is measured.
                            total = item.m_Pipe_Next.m_douLength.CalcValue;
                            if (total > douLength)
                            {
                                PathPipes.Clear();
                                douLength = total;
                                PathPipes.Add(item.m_Pipe_Next);
                            }
                        }
                    }
                }
                
            }
            return douLength;
        }
        #endregion
    }
}
