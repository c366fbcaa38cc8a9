/*
 * Edits the logical refrigerant-flow tree of a heat-recovery indoor piping system. It inserts mode
 * converters and Y branches with placeholder XDev ends on their outlet pipes, reshapes a mode
 * converter when it switches between parallel and series, and removes indoor units and other
 * devices. Devices are linked both ways: a pipe's m_NextDev points down to a child, and the
 * child's m_UpstreamDev points back up. Each edit here rewrites these links. New devices are
 * registered in the shared m_obModeCvert or m_obBranch lists. Reshaping and IDU removal then find
 * the root with PipingHelper.GetRoot and call PipingHelper.SetPosition_Idr, so grid positions are
 * recomputed after the links change.
 */
using System;
using System.Windows;
using VRFCommon.Units;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFProject.Piping.PipingSys
{
    /// <summary>
    /// 逻辑上的热回收室内机管路系统：即冷媒流动方向上的管路信息，不含管路的物理信息，热回收的管路必须通过冷媒流动方向来确定模块如何划分
    /// </summary>
    public partial class HWHR_IndoorPipingSys : BaseIndoorPipingSys
    {
        #region 添加多个部件

        //新增模式切换器（头模式 --> 头管）
        public BaseConnDev AddEmptyModeCvert(DevType DevType, Point pt, BaseModeCvert baseCvert, bool IsMetric)
        {
            // Stays null when the converter type or DevType matches no case; nothing is then
            // created or registered, and callers get null back.
            BaseConnDev newDev = null;

            // Parallel layouts hang placeholders only on the branch outlets. Series layouts also
            // place one on m_Pipe_Next, so a further device can be chained below the converter.
            switch (baseCvert.m_ModeCvertType)
            {
                case ModeCvertType.Parallel:
                    switch (DevType)
                    {
                        case DevType.ModeCvert1:
                            ModeCvert1 ModeCvert1 = new ModeCvert1(baseCvert);  //创建一个头模式
                            // The outlet count passed here (1, 2, 4 or 8) matches the number of
                            // outlet pipes given placeholders below. It is combined with the
                            // outdoor model and the unit system to pick the converter data.
                            ModeCvert1.m_ModeConverter = instatnce.ModeConverterSelect(1, ODUModel, IsMetric);
                            ModeCvert1.m_ReferPoisiton = pt;

                            // Outlets sit one grid column right of the reference point. A second
                            // outlet goes one row lower, as in the ModeCvert2 case.
                            PipeAddXDev(ModeCvert1, ModeCvert1.m_Pipe1, new Point(pt.X + 1, pt.Y));

                            // Registering the converter in m_obModeCvert keeps it in the system's
                            // device list alongside the tree links.
                            m_obModeCvert.Add(ModeCvert1);
                            newDev = ModeCvert1;
                            break;

                        case DevType.ModeCvert2:
                            ModeCvert2 ModeCvert2 = new ModeCvert2(baseCvert);  //创建一个模式切换器
                            ModeCvert2.m_ModeConverter = instatnce.ModeConverterSelect(2, ODUModel, IsMetric);
                            ModeCvert2.m_ReferPoisiton = pt;

                            PipeAddXDev(ModeCvert2, ModeCvert2.m_Pipe1, new Point(pt.X + 1, pt.Y));
                            PipeAddXDev(ModeCvert2, ModeCvert2.m_Pipe2, new Point(pt.X + 1, pt.Y + 1));

                            m_obModeCvert.Add(ModeCvert2);
                            newDev = ModeCvert2;
                            break;

                        case DevType.ModeCvert4:
                            ModeCvert4 ModeCvert4 = new ModeCvert4(baseCvert);   //创建一个模式切换器
                            ModeCvert4.m_ModeConverter = instatnce.ModeConverterSelect(4, ODUModel, IsMetric);
                            ModeCvert4.m_ReferPoisiton = pt;

                            // With four or eight outlets, the placeholders run along the row below
                            // the reference point, one column apart. A ModeCvert4 at (10,5) gets
                            // ends at (11,6), (12,6), (13,6) and (14,6).
                            PipeAddXDev(ModeCvert4, ModeCvert4.m_Pipe1, new Point(pt.X + 1, pt.Y + 1));
                            PipeAddXDev(ModeCvert4, ModeCvert4.m_Pipe2, new Point(pt.X + 2, pt.Y + 1));
                            PipeAddXDev(ModeCvert4, ModeCvert4.m_Pipe3, new Point(pt.X + 3, pt.Y + 1));
                            PipeAddXDev(ModeCvert4, ModeCvert4.m_Pipe4, new Point(pt.X + 4, pt.Y + 1));

                            m_obModeCvert.Add(ModeCvert4);
                            newDev = ModeCvert4;
                            break;

                        case DevType.ModeCvert8:
                            ModeCvert8 ModeCvert8 = new ModeCvert8(baseCvert);   //创建一个模式切换器
                            ModeCvert8.m_ModeConverter = instatnce.ModeConverterSelect(8, ODUModel, IsMetric);
                            ModeCvert8.m_ReferPoisiton = pt;

                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe1, new Point(pt.X + 1, pt.Y + 1));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe2, new Point(pt.X + 2, pt.Y + 1));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe3, new Point(pt.X + 3, pt.Y + 1));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe4, new Point(pt.X + 4, pt.Y + 1));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe5, new Point(pt.X + 5, pt.Y + 1));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe6, new Point(pt.X + 6, pt.Y + 1));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe7, new Point(pt.X + 7, pt.Y + 1));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe8, new Point(pt.X + 8, pt.Y + 1));
                            m_obModeCvert.Add(ModeCvert8);
                            newDev = ModeCvert8;
                            break;
                    }
                    break;

                case ModeCvertType.Series:
                    switch (DevType)
                    {
                        case DevType.ModeCvert1:
                            ModeCvert1 ModeCvert1 = new ModeCvert1(baseCvert);  //创建一个头模式
                            ModeCvert1.m_ModeConverter = instatnce.ModeConverterSelect(1, ODUModel, IsMetric);
                            ModeCvert1.m_ReferPoisiton = pt;

                            // In series, the next pipe sits one row under the single outlet, so
                            // the chain continues downward from the converter.
                            PipeAddXDev(ModeCvert1, ModeCvert1.m_Pipe1, new Point(pt.X + 1, pt.Y));
                            PipeAddXDev(ModeCvert1, ModeCvert1.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 1));

                            m_obModeCvert.Add(ModeCvert1);
                            newDev = ModeCvert1;
                            break;

                        case DevType.ModeCvert2:
                            ModeCvert2 ModeCvert2 = new ModeCvert2(baseCvert);  //创建一个模式切换器
                            ModeCvert2.m_ModeConverter = instatnce.ModeConverterSelect(2, ODUModel, IsMetric);
                            ModeCvert2.m_ReferPoisiton = pt;

                            PipeAddXDev(ModeCvert2, ModeCvert2.m_Pipe1, new Point(pt.X + 1, pt.Y));
                            PipeAddXDev(ModeCvert2, ModeCvert2.m_Pipe2, new Point(pt.X + 1, pt.Y + 1));
                            // The next pipe goes below both outlet rows, at pt.Y+2.
                            PipeAddXDev(ModeCvert2, ModeCvert2.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 2));

                            m_obModeCvert.Add(ModeCvert2);
                            newDev = ModeCvert2;
                            break;

                        case DevType.ModeCvert4:
                            ModeCvert4 ModeCvert4 = new ModeCvert4(baseCvert);   //创建一个模式切换器
                            ModeCvert4.m_ModeConverter = instatnce.ModeConverterSelect(4, ODUModel, IsMetric);
                            ModeCvert4.m_ReferPoisiton = pt;

                            // Series layouts split the outlets. The first half goes on an upper
                            // row at pt.Y, left to right. The second half goes on a lower row at
                            // pt.Y+3, right to left. The next pipe is at pt.Y+4. A ModeCvert4 at
                            // (10,5) gets (11,5), (12,5), (12,8) and (11,8), with the next
                            // placeholder at (11,9).
                            PipeAddXDev(ModeCvert4, ModeCvert4.m_Pipe1, new Point(pt.X + 1, pt.Y));
                            PipeAddXDev(ModeCvert4, ModeCvert4.m_Pipe2, new Point(pt.X + 2, pt.Y));
                            PipeAddXDev(ModeCvert4, ModeCvert4.m_Pipe3, new Point(pt.X + 2, pt.Y + 3));
                            PipeAddXDev(ModeCvert4, ModeCvert4.m_Pipe4, new Point(pt.X + 1, pt.Y + 3));
                            PipeAddXDev(ModeCvert4, ModeCvert4.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 4));

                            m_obModeCvert.Add(ModeCvert4);
                            newDev = ModeCvert4;
                            break;

                        case DevType.ModeCvert8:
                            ModeCvert8 ModeCvert8 = new ModeCvert8(baseCvert);   //创建一个模式切换器
                            ModeCvert8.m_ModeConverter = instatnce.ModeConverterSelect(8, ODUModel, IsMetric);
                            ModeCvert8.m_ReferPoisiton = pt;

                            // The same U-shaped order with four columns: outlets 1 to 4 run left
                            // to right on pt.Y, and outlets 5 to 8 run right to left on pt.Y+3.
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe1, new Point(pt.X + 1, pt.Y));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe2, new Point(pt.X + 2, pt.Y));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe3, new Point(pt.X + 3, pt.Y));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe4, new Point(pt.X + 4, pt.Y));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe5, new Point(pt.X + 4, pt.Y + 3));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe6, new Point(pt.X + 3, pt.Y + 3));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe7, new Point(pt.X + 2, pt.Y + 3));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe8, new Point(pt.X + 1, pt.Y + 3));
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 4));

                            m_obModeCvert.Add(ModeCvert8);
                            newDev = ModeCvert8;
                            break;
                    }
                    break;
            }

            // The returned device is the concrete converter, already registered and carrying
            // placeholders, but not yet positioned by SetPosition_Idr.
            return newDev;
        }

        //修改模式切换器的外形
        public void UpdateModeCvert(BaseConnDev Dev, VRFModel.Common.Mes mes)
        {
            // Dev must be a BaseModeCvert whose m_ModeCvertType already holds the new type. The
            // cast below is used without a null check.
            DevType devType = Dev.m_DevType;
            Point pt = Dev.m_ReferPoisiton;
            BaseModeCvert BaseCvert = Dev as BaseModeCvert;

            BaseConnDev Root;
            switch (BaseCvert.m_ModeCvertType)
            {
                case ModeCvertType.Parallel:
                    // Switching to parallel cuts off whatever hangs on the next pipe. Both link
                    // directions are cleared, so the downstream chain becomes a separate tree.
                    if (BaseCvert.m_Pipe_Next.m_NextDev != null)
                    {
                        BaseConnDev NextDev = BaseCvert.m_Pipe_Next.m_NextDev;
                        if (NextDev != null)
                        {
                            NextDev.m_UpstreamDev = null;
                        }
                        BaseCvert.m_Pipe_Next.m_NextDev = null;

                        // The detached chain has no upstream link now, so it is laid out on its
                        // own from its root's current reference position.
                        Root = PipingHelper.GetRoot(NextDev);
                        PipingHelper.SetPosition_Idr(Root, Root.m_ReferPoisiton, true);
                    }
                    break;

                case ModeCvertType.Series:
                    // Series chaining is refused when the capacity check fails. The type is put
                    // back to Parallel, any earlier messages are replaced by error P20027, and the
                    // method returns before the relayout at the end.
                    if (PipingHelper.IsOverModeCvertSeriesCapaLimit(this, BaseCvert, BaseCvert))
                    {
                        mes.Clear();
                        mes.Add(VRFModel.Enum.MesType.Error, "P20027");
                        BaseCvert.m_ModeCvertType = ModeCvertType.Parallel;
                        return;
                    }

                    // Only a fresh placeholder is hung on m_Pipe_Next, at the same offsets
                    // AddEmptyModeCvert uses for series layouts. The outlet pipes keep the devices
                    // they already have.
                    switch (devType)
                    {
                        case DevType.ModeCvert1:
                            ModeCvert1 ModeCvert1 = Dev as ModeCvert1;
                            ModeCvert1.m_ReferPoisiton = pt;
                            PipeAddXDev(ModeCvert1, ModeCvert1.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 1));
                            break;

                        case DevType.ModeCvert2:
                            ModeCvert2 ModeCvert2 = Dev as ModeCvert2;
                            ModeCvert2.m_ReferPoisiton = pt;
                            PipeAddXDev(ModeCvert2, ModeCvert2.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 2));
                            break;

                        case DevType.ModeCvert4:
                            ModeCvert4 ModeCvert4 = Dev as ModeCvert4;
                            ModeCvert4.m_ReferPoisiton = pt;
                            PipeAddXDev(ModeCvert4, ModeCvert4.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 4));
                            break;

                        case DevType.ModeCvert8:
                            ModeCvert8 ModeCvert8 = Dev as ModeCvert8;
                            ModeCvert8.m_ReferPoisiton = pt;
                            PipeAddXDev(ModeCvert8, ModeCvert8.m_Pipe_Next, new Point(pt.X + 1, pt.Y + 4));
                            break;
                    }
                    break;
            }

            // The parallel path and the successful series path both end here, laying out again the
            // tree that still contains Dev.
            Root = PipingHelper.GetRoot(Dev);
            PipingHelper.SetPosition_Idr(Root, Root.m_ReferPoisiton, true);
        }

        #region 新增BRANCH
        /// <summary>
        /// Only DevType.BranchY is handled. Any other type returns null and adds nothing.
        /// </summary>
        public BaseConnDev AddEmptyBranch(DevType DevType, Point pt)
        {
            BaseConnDev newDev = null;

            switch (DevType)
            {
                case DevType.BranchY:
                    newDev = AddBranchY(pt);
                    break;
            }

            return newDev;
        }

        private BranchY AddBranchY(Point pt)
        {
            // The Y branch gets its two placeholders at (x+1,y) and (x+1,y+1), like a two-outlet
            // converter, and is then registered in m_obBranch.
            BranchY newBranch = new BranchY();
            newBranch.m_ReferPoisiton = pt;

            PipeAddXDev(newBranch, newBranch.m_Pipe1, new Point(pt.X + 1, pt.Y));
            PipeAddXDev(newBranch, newBranch.m_Pipe2, new Point(pt.X + 1, pt.Y + 1));

            m_obBranch.Add(newBranch);

            return newBranch;
        }
        #endregion

        /// <summary>
        /// 在管路尾上衔接一个device
        /// </summary>
        /// <param name="Pipe"></param>
        /// <param name="pt"></param>
        private void PipeAddXDev(BaseConnDev Dev, CuPipe Pipe, Point pt)
        {
            // Any device already on Pipe is replaced. The replaced device's own m_UpstreamDev is
            // not touched here, so a caller that overwrites a live outlet must unlink the old
            // device itself.
            XDev x = new XDev();
            x.m_ReferPoisiton = pt;
            Pipe.m_NextDev = x;
            x.m_UpstreamDev = Dev;
        }

        #endregion

        #region 删除设备 2017/9/7

        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="Dev"></param>
        public void DelDev(BaseConnDev Dev)
        {
            // IDU and AHUKIT both go through DelIDU. Types with no case are ignored without error.
            switch (Dev.m_DevType)
            {
                case DevType.IDU:
                case DevType.AHUKIT:
                    P_IDU IDU = Dev as P_IDU;
                    DelIDU(IDU);
                    break;

                case DevType.BranchY:
                    BaseBranch Branch = Dev as BaseBranch;
                    DelBranch(Branch);
                    break;

                case DevType.ModeCvert1:
                case DevType.ModeCvert2:
                case DevType.ModeCvert4:
                case DevType.ModeCvert8:
                    BaseModeCvert ModeCvert = Dev as BaseModeCvert;
                    DelModeCvert(ModeCvert);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Detaches IDU from the tree. If it had an upstream device, a placeholder takes its place
        /// on that outlet, and the unit's position is set to NaN so it no longer occupies a grid
        /// cell.
        /// </summary>
        private void DelIDU(P_IDU IDU)
        {
            //IDU 状态 =>  has disconnect status
            IDU.m_IsConnectUpstream = false;

            // An IDU with no upstream is already loose, so only its position is cleared. When it
            // is absent from m_obIDU, the tree headed by m_obIDU[0] is laid out again, which needs
            // m_obIDU to hold at least one unit.
            if (IDU.m_UpstreamDev == null)
            {
                if (!m_obIDU.Contains(IDU))
                {
                    BaseConnDev FirstDev = PipingHelper.GetRoot(m_obIDU[0]);

                    PipingHelper.SetPosition_Idr(FirstDev, FirstDev.m_ReferPoisiton, true);
                }
                IDU.m_ReferPoisiton = new Point(double.NaN, double.NaN);
            }
            else
            {
                // NewXDev is the placeholder that takes the IDU's place. It is also the node from
                // which the root is found for the final relayout.
                XDev NewXDev = new XDev();
                // Looks for the device on the IDU's path that hangs directly on a mode converter.
                // That device's upstream is the converter whose per-branch capacity limit applies.
                BaseConnDev MaybeModeCvertDev = HR_PipingSelectHelper.FindDevConnModeCvertDirected(IDU);

                // Stays at its default when no converter is found. The short-circuit on ModeCvert
                // == null then skips the comparison.
                Energy MaxModeCvertCoolCapa = new Energy();
                BaseModeCvert ModeCvert = null;
                if (MaybeModeCvertDev != null)
                {
                    // Without a mode converter upstream, no per-branch limit applies and the IDU's
                    // outlet is freed directly.
                    ModeCvert = MaybeModeCvertDev.m_UpstreamDev as BaseModeCvert;
                    MaxModeCvertCoolCapa = ModeCvert.m_ModeConverter.m_MaxIDUCapaOfBranch;
                }

                // Units within the limit occupy a single outlet and are swapped for one
                // placeholder. For example, with m_MaxIDUCapaOfBranch at 14.2 and a unit capacity
                // of 16.0, the test fails, and the unit is handled as one fed through a combined
                // branch.
                if ((ModeCvert == null) || (IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= MaxModeCvertCoolCapa.CalcValue))//要判断11.2及14.2的设定值
                {
                    // The outlet holding IDU is found by reference comparison. When no earlier
                    // pipe matches, the last one is taken without a check.
                    switch (IDU.m_UpstreamDev.m_DevType)
                    {
                        case DevType.BranchY:
                            BranchY Branch = (BranchY)IDU.m_UpstreamDev;
                            if (Branch.m_Pipe1.m_NextDev == IDU)
                            {
                                Branch.m_Pipe1.m_NextDev = NewXDev;
                            }
                            else
                            {
                                Branch.m_Pipe2.m_NextDev = NewXDev;
                            }
                            NewXDev.m_UpstreamDev = Branch;
                            break;

                        case DevType.ModeCvert1:
                            ModeCvert1 ModeCvert1 = IDU.m_UpstreamDev as ModeCvert1;
                            ModeCvert1.m_Pipe1.m_NextDev = NewXDev;
                            NewXDev.m_UpstreamDev = ModeCvert1;
                            break;

                        case DevType.ModeCvert2:
                            ModeCvert2 ModeCvert2 = IDU.m_UpstreamDev as ModeCvert2;
                            if (ModeCvert2.m_Pipe1.m_NextDev == IDU)
                            {
                                ModeCvert2.m_Pipe1.m_NextDev = NewXDev;
                            }
                            else
                            {
                                ModeCvert2.m_Pipe2.m_NextDev = NewXDev;
                            }
                            NewXDev.m_UpstreamDev = ModeCvert2;
                            break;

                        case DevType.ModeCvert4:
                            ModeCvert4 ModeCvert4 = IDU.m_UpstreamDev as ModeCvert4;
                            // Only the first outlet's placeholder inherits the IDU's reference
                            // position. The placeholders on other outlets are left for
                            // SetPosition_Idr to place.
                            if (ModeCvert4.m_Pipe1.m_NextDev == IDU)
                            {
                                NewXDev.m_ReferPoisiton = IDU.m_ReferPoisiton; //保证左对齐
                                ModeCvert4.m_Pipe1.m_NextDev = NewXDev;
                            }
                            else if (ModeCvert4.m_Pipe2.m_NextDev == IDU)
                            {
                                ModeCvert4.m_Pipe2.m_NextDev = NewXDev;
                            }
                            else if (ModeCvert4.m_Pipe3.m_NextDev == IDU)
                            {
                                ModeCvert4.m_Pipe3.m_NextDev = NewXDev;
                            }
                            else
                            {
                                ModeCvert4.m_Pipe4.m_NextDev = NewXDev;
                            }
                            NewXDev.m_UpstreamDev = ModeCvert4;
                            break;

                        case DevType.ModeCvert8:
                            ModeCvert8 ModeCvert8 = IDU.m_UpstreamDev as ModeCvert8;
                            if (ModeCvert8.m_Pipe1.m_NextDev == IDU)
                            {
                                NewXDev.m_ReferPoisiton = IDU.m_ReferPoisiton;//保证左对齐
                                ModeCvert8.m_Pipe1.m_NextDev = NewXDev;
                            }
                            else if (ModeCvert8.m_Pipe2.m_NextDev == IDU)
                            {
                                ModeCvert8.m_Pipe2.m_NextDev = NewXDev;
                            }
                            else if (ModeCvert8.m_Pipe3.m_NextDev == IDU)
                            {
                                ModeCvert8.m_Pipe3.m_NextDev = NewXDev;
                            }
                            else if (ModeCvert8.m_Pipe4.m_NextDev == IDU)
                            {
                                ModeCvert8.m_Pipe4.m_NextDev = NewXDev;
                            }
                            else if (ModeCvert8.m_Pipe5.m_NextDev == IDU)
                            {
                                ModeCvert8.m_Pipe5.m_NextDev = NewXDev;
                            }
                            else if (ModeCvert8.m_Pipe6.m_NextDev == IDU)
                            {
                                ModeCvert8.m_Pipe6.m_NextDev = NewXDev;
                            }
                            else if (ModeCvert8.m_Pipe7.m_NextDev == IDU)
                            {
                                ModeCvert8.m_Pipe7.m_NextDev = NewXDev;
                            }
                            else
                            {
                                ModeCvert8.m_Pipe8.m_NextDev = NewXDev;
                            }
                            NewXDev.m_UpstreamDev = ModeCvert8;
                            break;
                    }
                }
                else
                {
                    // An oversized unit is expected to hang on a BranchCombined that joins two
                    // neighbouring outlets of the converter.
                    if (IDU.m_UpstreamDev is BranchCombined)
                    {
                        BranchCombined BK = IDU.m_UpstreamDev as BranchCombined;
                        if (BK.m_UpstreamDev is BaseModeCvert)
                        {
                            // Two placeholders replace the combined branch, one for each of the
                            // two outlets it occupied.
                            XDev x1 = new XDev();
                            XDev x2 = new XDev();
                            switch (BK.m_UpstreamDev.m_DevType)
                            {
                                case DevType.ModeCvert2:
                                    // A ModeCvert2 has only one pair, so both outlets are freed
                                    // without checking which pipe held the branch.
                                    ModeCvert2 MC2 = BK.m_UpstreamDev as ModeCvert2;
                                    MC2.m_Pipe1.m_NextDev = x1;
                                    MC2.m_Pipe2.m_NextDev = x2;
                                    x1.m_UpstreamDev = MC2;
                                    x2.m_UpstreamDev = MC2;
                                    break;

                                case DevType.ModeCvert4:
                                    ModeCvert4 MC4 = BK.m_UpstreamDev as ModeCvert4;
                                    // Outlets are paired odd/even. A combined branch that is not
                                    // on pipe 1 is taken to sit on pipe 3.
                                    if (MC4.m_Pipe1.m_NextDev == BK)
                                    {
                                        x1.m_ReferPoisiton = BK.m_ReferPoisiton;
                                        MC4.m_Pipe1.m_NextDev = x1;
                                        MC4.m_Pipe2.m_NextDev = x2;
                                    }
                                    else
                                    {
                                        MC4.m_Pipe3.m_NextDev = x1;
                                        MC4.m_Pipe4.m_NextDev = x2;
                                    }
                                    x1.m_UpstreamDev = MC4;
                                    x2.m_UpstreamDev = MC4;
                                    break;

                                case DevType.ModeCvert8:
                                    ModeCvert8 MC8 = BK.m_UpstreamDev as ModeCvert8;
                                    // The pairs are (1,2), (3,4), (5,6) and (7,8). The last pair
                                    // is assumed when none of the earlier odd pipes holds the
                                    // branch. x1 keeps the branch's position only for the first
                                    // pair.
                                    if (MC8.m_Pipe1.m_NextDev == BK)
                                    {
                                        x1.m_ReferPoisiton = BK.m_ReferPoisiton;
                                        MC8.m_Pipe1.m_NextDev = x1;
                                        MC8.m_Pipe2.m_NextDev = x2;
                                    }
                                    else if (MC8.m_Pipe3.m_NextDev == BK)
                                    {
                                        MC8.m_Pipe3.m_NextDev = x1;
                                        MC8.m_Pipe4.m_NextDev = x2;
                                    }
                                    else if (MC8.m_Pipe5.m_NextDev == BK)
                                    {
                                        MC8.m_Pipe5.m_NextDev = x1;
                                        MC8.m_Pipe6.m_NextDev = x2;
                                    }
                                    else
                                    {
                                        MC8.m_Pipe7.m_NextDev = x1;
                                        MC8.m_Pipe8.m_NextDev = x2;
                                    }
                                    x1.m_UpstreamDev = MC8;
                                    x2.m_UpstreamDev = MC8;
                                    break;
                            }

                            // x1 becomes the node used for relayout. The combined branch is
                            // dropped from m_obBranch because no outlet points at it any more.
                            NewXDev = x1;
                            m_obBranch.Remove(BK);
                        }
                        else
                        {
                            // The unit exceeds the limit, but its combined branch does not hang on
                            // a mode converter. The links are left as they are and only the error
                            // is logged.
                            VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, "容量超过14.2kW的内机没有合并分支");
                        }
                    }
                    else
                    {
                        // Without a combined branch, only a ModeCvert1 outlet is freed. The error
                        // below is logged in every case on this path, whether or not an outlet was
                        // freed.
                        if (IDU.m_UpstreamDev is BaseModeCvert)
                        {
                            switch (IDU.m_UpstreamDev.m_DevType)
                            {
                                case DevType.ModeCvert1:
                                    ModeCvert1 ModeCvert1 = IDU.m_UpstreamDev as ModeCvert1;
                                    ModeCvert1.m_Pipe1.m_NextDev = NewXDev;
                                    NewXDev.m_UpstreamDev = ModeCvert1;
                                    break;
                            }
                        }

                        VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, "容量超过14.2kW的内机没有合并分支");
                    }
                }
                // Clearing the upstream link finishes the unlink; the outlet already points at a
                // placeholder. NaN coordinates mark the unit as unplaced.
                IDU.m_ReferPoisiton = new Point(double.NaN, double.NaN);
                IDU.m_UpstreamDev = null;

                // The tree is laid out again from the root reached through the placeholder, so the
                // freed outlet and its neighbours get fresh positions.
                BaseConnDev Root = PipingHelper.GetRoot(NewXDev);
                PipingHelper.SetPosition_Idr(Root, Root.m_ReferPoisiton, true);
            }
        }
        #endregion
    }
}
