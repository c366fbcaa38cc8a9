/*
 * Models a four-outlet branch device: four copper pipes, one per outlet, each leading to a next
 * device, plus four branch-pipe records. InitCanvasBranchPipe hangs XDev placeholders on the
 * outlets. ReplaceCanvasBranchPipe resets or swaps an outlet's pipe while keeping upstream links
 * pointed at this branch. GetBranchPipe and GetPipeOfThisDev find a pipe by outlet or by the
 * device it leads to. Copy clones the device, its upstream device and all eight pipe objects
 * through a GUID dictionary shared across one copy pass.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using VRFModel.Common;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelectionCanvas.Enum;

namespace VRFProject.Piping.PipingComponent
{
    /// <summary>
    /// 4个分支头的分歧管设备类
    /// </summary>
    [Serializable]
    public class BranchT4 : BaseBranch
    {
        /// <summary>
        /// 四个管路集合
        /// </summary>
        private CuPipe _Pipe1 = new CuPipe();
        /// <summary>
        /// Each outlet pipe starts as a fresh CuPipe; this class gives it no next device until
        /// InitCanvasBranchPipe or ReplaceCanvasBranchPipe runs. Copy calls Copy on all four, so
        /// they must stay non-null.
        /// </summary>
        private CuPipe _Pipe2 = new CuPipe();
        private CuPipe _Pipe3 = new CuPipe();
        private CuPipe _Pipe4 = new CuPipe();

        /// <summary>
        /// The branch records are not used by the canvas methods below; only Copy reads them, and
        /// it clones them alongside the pipes.
        /// </summary>
        private BranchPipe _Branch1 = new BranchPipe();
        private BranchPipe _Branch2 = new BranchPipe();
        private BranchPipe _Branch3 = new BranchPipe();
        private BranchPipe _Branch4 = new BranchPipe();

        public BranchT4()
        {
            m_DevType = DevType.BranchT4;
        }

        public CuPipe m_Pipe1
        {
            get { return _Pipe1; }
            set { UpdateProper(ref _Pipe1, value); }
        }

        public CuPipe m_Pipe2
        {
            get { return _Pipe2; }
            set { UpdateProper(ref _Pipe2, value); }
        }

        public CuPipe m_Pipe3
        {
            get { return _Pipe3; }
            set { UpdateProper(ref _Pipe3, value); }
        }

        public CuPipe m_Pipe4
        {
            get { return _Pipe4; }
            set { UpdateProper(ref _Pipe4, value); }
        }

        public BranchPipe m_Branch1
        {
            get { return _Branch1; }
            set { UpdateProper(ref _Branch1, value); }
        }

        public BranchPipe m_Branch2
        {
            get { return _Branch2; }
            set { UpdateProper(ref _Branch2, value); }
        }

        public BranchPipe m_Branch3
        {
            get { return _Branch3; }
            set { UpdateProper(ref _Branch3, value); }
        }

        public BranchPipe m_Branch4
        {
            get { return _Branch4; }
            set { UpdateProper(ref _Branch4, value); }
        }

        /// <summary>
        /// 初始化分歧管连接点
        /// </summary>
        /// <param name="position"></param>
        public override void InitCanvasBranchPipe(PointPosition position = PointPosition.None)
        {
            // Each placeholder XDev takes this branch as its upstream device, so walking up from
            // an outlet reaches the branch. For a position value not handled below, no outlet
            // changes and this XDev is discarded.
            XDev xDev = new XDev();
            xDev.m_UpstreamDev = this;
            switch (position)
            {
                case PointPosition.Branch1:
                    m_Pipe1.m_NextDev = xDev;
                    break;
                case PointPosition.Branch2:
                    m_Pipe2.m_NextDev = xDev;
                    break;
                case PointPosition.Branch3:
                    m_Pipe3.m_NextDev = xDev;
                    break;
                case PointPosition.Branch4:
                    m_Pipe4.m_NextDev = xDev;
                    break;
                // None fills every outlet, making a new XDev for each so the four outlets never
                // share a placeholder.
                case PointPosition.None:
                    m_Pipe1.m_NextDev = xDev;
                    xDev = new XDev();
                    xDev.m_UpstreamDev = this;
                    m_Pipe2.m_NextDev = xDev;
                    xDev = new XDev();
                    xDev.m_UpstreamDev = this;
                    m_Pipe3.m_NextDev = xDev;
                    xDev = new XDev();
                    xDev.m_UpstreamDev = this;
                    m_Pipe4.m_NextDev = xDev;
                    break;
            }
        }

        /// <summary>
        /// 替换分歧管连接点
        /// </summary>
        /// <param name="position"></param>
        /// <param name="basePipe"></param>
        public override void ReplaceCanvasBranchPipe(PointPosition position, BasePipe basePipe = null)
        {
            // With no replacement pipe, the selected outlet is reset to an empty CuPipe that ends
            // in a new placeholder; None resets all four outlets.
            if (basePipe == null)
            {
                switch (position)
                {
                    case PointPosition.None:
                        // The old next device is detached: its upstream link is cleared and both
                        // coordinates of its reference position become NaN. This step reads
                        // m_NextDev, so an outlet must already have a next device or it throws
                        // here.
                        m_Pipe1.m_NextDev.m_UpstreamDev = null;
                        m_Pipe1.m_NextDev.m_ReferPoisiton = new Point { X = Double.NaN, Y = Double.NaN };
                        // Assignment goes through the property setter, so UpdateProper runs, and
                        // the new placeholder points back at this branch. For example, Branch3
                        // resets only the third outlet, while None repeats these steps for outlets
                        // 1 to 4 in order.
                        m_Pipe1 = new CuPipe();
                        m_Pipe1.m_NextDev = new XDev();
                        m_Pipe1.m_NextDev.m_UpstreamDev = this;
                        m_Pipe2.m_NextDev.m_UpstreamDev = null;
                        m_Pipe2.m_NextDev.m_ReferPoisiton = new Point { X = Double.NaN, Y = Double.NaN };
                        m_Pipe2 = new CuPipe();
                        m_Pipe2.m_NextDev = new XDev();
                        m_Pipe2.m_NextDev.m_UpstreamDev = this;
                        m_Pipe3.m_NextDev.m_UpstreamDev = null;
                        m_Pipe3.m_NextDev.m_ReferPoisiton = new Point { X = Double.NaN, Y = Double.NaN };
                        m_Pipe3 = new CuPipe();
                        m_Pipe3.m_NextDev = new XDev();
                        m_Pipe3.m_NextDev.m_UpstreamDev = this;
                        m_Pipe4.m_NextDev.m_UpstreamDev = null;
                        m_Pipe4.m_NextDev.m_ReferPoisiton = new Point { X = Double.NaN, Y = Double.NaN };
                        m_Pipe4 = new CuPipe();
                        m_Pipe4.m_NextDev = new XDev();
                        m_Pipe4.m_NextDev.m_UpstreamDev = this;
                        break;
                    case PointPosition.Branch1:
                        m_Pipe1.m_NextDev.m_UpstreamDev = null;
                        m_Pipe1.m_NextDev.m_ReferPoisiton = new Point { X = Double.NaN, Y = Double.NaN };
                        m_Pipe1 = new CuPipe();
                        m_Pipe1.m_NextDev = new XDev();
                        m_Pipe1.m_NextDev.m_UpstreamDev = this;
                        break;
                    case PointPosition.Branch2:
                        m_Pipe2.m_NextDev.m_UpstreamDev = null;
                        m_Pipe2.m_NextDev.m_ReferPoisiton = new Point { X = Double.NaN, Y = Double.NaN };
                        m_Pipe2 = new CuPipe();
                        m_Pipe2.m_NextDev = new XDev();
                        m_Pipe2.m_NextDev.m_UpstreamDev = this;
                        break;
                    case PointPosition.Branch3:
                        m_Pipe3.m_NextDev.m_UpstreamDev = null;
                        m_Pipe3.m_NextDev.m_ReferPoisiton = new Point { X = Double.NaN, Y = Double.NaN };
                        m_Pipe3 = new CuPipe();
                        m_Pipe3.m_NextDev = new XDev();
                        m_Pipe3.m_NextDev.m_UpstreamDev = this;
                        break;
                    case PointPosition.Branch4:
                        m_Pipe4.m_NextDev.m_UpstreamDev = null;
                        m_Pipe4.m_NextDev.m_ReferPoisiton = new Point { X = Double.NaN, Y = Double.NaN };
                        m_Pipe4 = new CuPipe();
                        m_Pipe4.m_NextDev = new XDev();
                        m_Pipe4.m_NextDev.m_UpstreamDev = this;
                        break;
                }
            }
            else
            {
                // With a replacement pipe, the device that pipe currently leads to takes this
                // branch as its upstream. The pipe is then re-pointed to the outlet's existing
                // next device and installed in that outlet. The outlet keeps its next device and
                // only the pipe changes; None is ignored on this path.
                switch (position)
                {
                    case PointPosition.Branch1:
                        // This must run before the next line overwrites basePipe.m_NextDev;
                        // otherwise the upstream link would be set on the outlet's own next device
                        // instead of the pipe's original one.
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe1.m_NextDev;
                        // The as cast yields null when basePipe is not a CuPipe, which leaves the
                        // outlet holding a null pipe.
                        m_Pipe1 = basePipe as CuPipe;
                        break;
                    case PointPosition.Branch2:
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe2.m_NextDev;
                        m_Pipe2 = basePipe as CuPipe;
                        break;
                    case PointPosition.Branch3:
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe3.m_NextDev;
                        m_Pipe3 = basePipe as CuPipe;
                        break;
                    case PointPosition.Branch4:
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe4.m_NextDev;
                        m_Pipe4 = basePipe as CuPipe;
                        break;
                }
            }
        }

        /// <summary>
        /// 获取连接某一个位置点的管路
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public override BasePipe GetBranchPipe(PointPosition position)
        {
            // Maps Branch1 to Branch4 onto the four outlet pipes; None and any other value give
            // null.
            switch (position)
            {
                case PointPosition.Branch1:
                    return m_Pipe1;
                case PointPosition.Branch2:
                    return m_Pipe2;
                case PointPosition.Branch3:
                    return m_Pipe3;
                case PointPosition.Branch4:
                    return m_Pipe4;
                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取连接此设备的管路
        /// </summary>
        /// <param name="connDev"></param>
        /// <returns></returns>
        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            // Outlets are checked in order 1 to 4 using ==. If two pipes lead to the same device,
            // the lower-numbered outlet wins. A device on no outlet gives null.
            if (m_Pipe1.m_NextDev == connDev)
            {
                return m_Pipe1;
            }
            if (m_Pipe2.m_NextDev == connDev)
            {
                return m_Pipe2;
            }
            if (m_Pipe3.m_NextDev == connDev)
            {
                return m_Pipe3;
            }
            if (m_Pipe4.m_NextDev == connDev)
            {
                return m_Pipe4;
            }
            return null;
        }


        public override BaseConnDev Copy(ref Dictionary<System.Guid, BaseModel> ListOfGuid)
        {
            BranchT4 branch = new BranchT4();
            // The source GUID is registered against the new copy before any recursion, so reaching
            // this device again in the same pass returns this copy instead of cloning it again.
            if (!ListOfGuid.ContainsKey(m_GuidSelf))
            {
                // The copy gets a fresh GUID, so it never shares an identity with the source.
                branch.m_GuidSelf = Guid.NewGuid();
                ListOfGuid.Add(m_GuidSelf, branch);
                branch.m_DevType = m_DevType;
                branch.m_ReferPoisiton = m_ReferPoisiton;
                if (m_UpstreamDev != null)
                {
                    // An upstream device not yet copied in this pass is cloned recursively; one
                    // already copied is reused from the dictionary.
                    if (!ListOfGuid.ContainsKey(m_UpstreamDev.m_GuidSelf))
                    {
                        branch.m_UpstreamDev = m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        branch.m_UpstreamDev = ListOfGuid[m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    branch.m_UpstreamDev = null;
                }

                branch.m_DevName = m_DevName;
                branch.m_Describe = m_Describe;
            }
            else
            {
                // This device was already copied in the pass, so the existing copy is returned and
                // no pipes are copied again.
                return ListOfGuid[m_GuidSelf] as BranchT4;
            }


            // The cast to CuPipe throws if a pipe's Copy returns another type. The copy's fields
            // are set directly, so UpdateProper does not run for them.
            branch._Pipe1 = (CuPipe)_Pipe1.Copy(ref ListOfGuid);
            branch._Pipe2 = (CuPipe)_Pipe2.Copy(ref ListOfGuid);
            branch._Pipe3 = (CuPipe)_Pipe3.Copy(ref ListOfGuid);
            branch._Pipe4 = (CuPipe)_Pipe4.Copy(ref ListOfGuid);
            
            // The branch records are cloned last, using the same dictionary as the pipes.
            branch._Branch1 = _Branch1.Copy(ref ListOfGuid);
            branch._Branch2 = _Branch2.Copy(ref ListOfGuid);
            branch._Branch3 = _Branch3.Copy(ref ListOfGuid);
            branch._Branch4 = _Branch4.Copy(ref ListOfGuid);
            return branch;
        }
    }
}
