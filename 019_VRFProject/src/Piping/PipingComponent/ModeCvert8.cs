/*
 * Models a mode-switching device with eight outgoing branches, built the same way as the
 * four-branch switcher but with four more branch pipes. Each branch is a CuPipe whose m_NextDev is
 * the downstream device, and that device's m_UpstreamDev refers back to this switcher, so the
 * graph can be walked in both directions. InitCanvasBranchPipe creates XDev placeholders.
 * ReplaceCanvasBranchPipe resets a branch or moves its device onto a supplied pipe. GetBranchPipe
 * and GetPipeOfThisDev look a branch up by position or by downstream device. Copy deep-clones the
 * switcher, its upstream chain and all eight branches, using a Guid-keyed dictionary shared across
 * the whole copy so each model is duplicated only once.
 */
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFProject.Piping.PipingComponent
{
    /// <summary>
    /// 模式切换器 8分支
    /// </summary>
    [System.Serializable]
    public class ModeCvert8 : BaseModeCvert
    {
        /// <summary>
        /// All eight branches begin as separate new CuPipe objects. They have no downstream device
        /// from this class until a canvas initialisation or replacement call sets one.
        /// </summary>
        private CuPipe _Pipe1 = new CuPipe();
        private CuPipe _Pipe2 = new CuPipe();
        private CuPipe _Pipe3 = new CuPipe();
        private CuPipe _Pipe4 = new CuPipe();
        private CuPipe _Pipe5 = new CuPipe();
        private CuPipe _Pipe6 = new CuPipe();
        private CuPipe _Pipe7 = new CuPipe();
        private CuPipe _Pipe8 = new CuPipe();

        public ModeCvert8()
        {
            // Only m_DevType is set, to the eight-branch value. The branch pipes come from the
            // field initialisers and all other fields keep their defaults until Copy or the caller
            // fills them.
            m_DevType = DevType.ModeCvert8;
        }

        /// <summary>
        /// 根据 BaseCvert 创建一个 ModeCvert8
        /// </summary>
        /// <param name="baseCvert"></param>
        public ModeCvert8(BaseModeCvert baseCvert)
        {
            // Upgrades another mode switcher, such as a four-branch one, to eight branches. It
            // keeps the source's m_ModeCvertType, m_IsAboveOdu and the same m_douFailToODU value,
            // without calling Copy on it. Branch pipes and their devices are not taken from the
            // source, so the new switcher needs InitCanvasBranchPipe before its branches lead
            // anywhere.
            m_DevType = DevType.ModeCvert8;
            m_ModeCvertType = baseCvert.m_ModeCvertType;
            m_IsAboveOdu = baseCvert.m_IsAboveOdu;
            m_douFailToODU = baseCvert.m_douFailToODU;
        }

        /// <summary>
        /// 制冷模式下，入口管
        /// </summary>
        public CuPipe m_Pipe1 { get => _Pipe1; set => UpdateProper(ref _Pipe1, value); }

        /// <summary>
        /// 制冷模式下，入口管
        /// </summary>
        public CuPipe m_Pipe2 { get => _Pipe2; set => UpdateProper(ref _Pipe2, value); }

        /// <summary>
        /// 制冷模式下，入口管
        /// </summary>
        public CuPipe m_Pipe3 { get => _Pipe3; set => UpdateProper(ref _Pipe3, value); }

        /// <summary>
        /// 制冷模式下，入口管
        /// </summary>
        public CuPipe m_Pipe4 { get => _Pipe4; set => UpdateProper(ref _Pipe4, value); }

        /// <summary>
        /// 制冷模式下，入口管
        /// </summary>
        public CuPipe m_Pipe5 { get => _Pipe5; set => UpdateProper(ref _Pipe5, value); }

        /// <summary>
        /// 制冷模式下，入口管
        /// </summary>
        public CuPipe m_Pipe6 { get => _Pipe6; set => UpdateProper(ref _Pipe6, value); }

        /// <summary>
        /// 制冷模式下，入口管
        /// </summary>
        public CuPipe m_Pipe7 { get => _Pipe7; set => UpdateProper(ref _Pipe7, value); }

        /// <summary>
        /// 制冷模式下，入口管
        /// </summary>
        public CuPipe m_Pipe8 { get => _Pipe8; set => UpdateProper(ref _Pipe8, value); }

        /// <summary>
        /// 清空冷媒释放量
        /// </summary>
        public override void ClearReleasedRefrigerant()
        {
            // Clears the released-refrigerant amount on the eight branch pipes only. The
            // m_Pipe_Next pipe is not touched here.
            m_Pipe1.ClearReleasedRefrigerant();
            m_Pipe2.ClearReleasedRefrigerant();
            m_Pipe3.ClearReleasedRefrigerant();
            m_Pipe4.ClearReleasedRefrigerant();
            m_Pipe5.ClearReleasedRefrigerant();
            m_Pipe6.ClearReleasedRefrigerant();
            m_Pipe7.ClearReleasedRefrigerant();
            m_Pipe8.ClearReleasedRefrigerant();
        }

        /// <summary>
        /// 初始化Canvas分支管
        /// </summary>
        public override void InitCanvasBranchPipe(VRFSelectionCanvas.Enum.PointPosition position = VRFSelectionCanvas.Enum.PointPosition.None)
        {
            // One XDev is built and linked back to this switcher before the switch. A
            // single-branch case uses it as is, and the default case uses it for branch 1.
            var dev = new XDev();
            dev.m_UpstreamDev = this;
            switch (position)
            {
                case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                    m_Pipe1.m_NextDev = dev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch2:
                    m_Pipe2.m_NextDev = dev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch3:
                    m_Pipe3.m_NextDev = dev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch4:
                    m_Pipe4.m_NextDev = dev;
                    break;
                // Branch5 to Branch8 exist only on this eight-branch device. On ModeCvert4 the
                // same positions fall into its default case and fill every branch.
                case VRFSelectionCanvas.Enum.PointPosition.Branch5:
                    m_Pipe5.m_NextDev = dev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch6:
                    m_Pipe6.m_NextDev = dev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch7:
                    m_Pipe7.m_NextDev = dev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch8:
                    m_Pipe8.m_NextDev = dev;
                    break;
                // None, or any position not listed above, fills all eight branches. The variable
                // is reassigned to a new XDev before each branch, so each of the eight branches
                // ends with its own placeholder rather than eight references to one object.
                default:
                    m_Pipe1.m_NextDev = dev;
                    dev = new XDev();
                    dev.m_UpstreamDev = this;
                    m_Pipe2.m_NextDev = dev;
                    dev = new XDev();
                    dev.m_UpstreamDev = this;
                    m_Pipe3.m_NextDev = dev;
                    dev = new XDev();
                    dev.m_UpstreamDev = this;
                    m_Pipe4.m_NextDev = dev;
                    dev = new XDev();
                    dev.m_UpstreamDev = this;
                    m_Pipe5.m_NextDev = dev;
                    dev = new XDev();
                    dev.m_UpstreamDev = this;
                    m_Pipe6.m_NextDev = dev;
                    dev = new XDev();
                    dev.m_UpstreamDev = this;
                    m_Pipe7.m_NextDev = dev;
                    dev = new XDev();
                    dev.m_UpstreamDev = this;
                    m_Pipe8.m_NextDev = dev;
                    break;
            }
        }

        /// <summary>
        /// 重新Canvas分支管
        /// </summary>
        public override void ReplaceCanvasBranchPipe(VRFSelectionCanvas.Enum.PointPosition position, BasePipe basePipe = null)
        {
            // Without a pipe, the affected branches are reset. Each old downstream device loses
            // its upstream link and gets a NaN reference position, and the branch gets a new
            // CuPipe leading to a new XDev that points back here. Every branch being reset must
            // already have a non-null m_NextDev.
            if (basePipe == null)
            {
                switch (position)
                {
                    // None resets all eight branches in order from 1 to 8.
                    case VRFSelectionCanvas.Enum.PointPosition.None:
                        // The old device is unhooked first, while m_Pipe1 still refers to it. Once
                        // the new CuPipe is assigned, there is no path from here to the old
                        // device.
                        m_Pipe1.m_NextDev.m_UpstreamDev = default;
                        m_Pipe1.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe1 = new CuPipe();
                        m_Pipe1.m_NextDev = new XDev();
                        m_Pipe1.m_NextDev.m_UpstreamDev = this;

                        m_Pipe2.m_NextDev.m_UpstreamDev = default;
                        m_Pipe2.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe2 = new CuPipe();
                        m_Pipe2.m_NextDev = new XDev();
                        m_Pipe2.m_NextDev.m_UpstreamDev = this;

                        m_Pipe3.m_NextDev.m_UpstreamDev = default;
                        m_Pipe3.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe3 = new CuPipe();
                        m_Pipe3.m_NextDev = new XDev();
                        m_Pipe3.m_NextDev.m_UpstreamDev = this;

                        m_Pipe4.m_NextDev.m_UpstreamDev = default;
                        m_Pipe4.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe4 = new CuPipe();
                        m_Pipe4.m_NextDev = new XDev();
                        m_Pipe4.m_NextDev.m_UpstreamDev = this;

                        // The second half of the None reset handles branches 5 to 8 exactly like
                        // branches 1 to 4. Afterwards all eight branches hold new pipes and new
                        // placeholders.
                        m_Pipe5.m_NextDev.m_UpstreamDev = default;
                        m_Pipe5.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe5 = new CuPipe();
                        m_Pipe5.m_NextDev = new XDev();
                        m_Pipe5.m_NextDev.m_UpstreamDev = this;

                        m_Pipe6.m_NextDev.m_UpstreamDev = default;
                        m_Pipe6.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe6 = new CuPipe();
                        m_Pipe6.m_NextDev = new XDev();
                        m_Pipe6.m_NextDev.m_UpstreamDev = this;

                        m_Pipe7.m_NextDev.m_UpstreamDev = default;
                        m_Pipe7.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe7 = new CuPipe();
                        m_Pipe7.m_NextDev = new XDev();
                        m_Pipe7.m_NextDev.m_UpstreamDev = this;

                        m_Pipe8.m_NextDev.m_UpstreamDev = default;
                        m_Pipe8.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe8 = new CuPipe();
                        m_Pipe8.m_NextDev = new XDev();
                        m_Pipe8.m_NextDev.m_UpstreamDev = this;
                        break;

                    // A single-branch reset touches only that branch. For example, Branch3
                    // replaces only m_Pipe3 and its device, and the other seven branches keep
                    // their pipes and devices.
                    case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                        m_Pipe1.m_NextDev.m_UpstreamDev = default;
                        m_Pipe1.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe1 = new CuPipe();
                        m_Pipe1.m_NextDev = new XDev();
                        m_Pipe1.m_NextDev.m_UpstreamDev = this;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch2:
                        m_Pipe2.m_NextDev.m_UpstreamDev = default;
                        m_Pipe2.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe2 = new CuPipe();
                        m_Pipe2.m_NextDev = new XDev();
                        m_Pipe2.m_NextDev.m_UpstreamDev = this;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch3:
                        m_Pipe3.m_NextDev.m_UpstreamDev = default;
                        m_Pipe3.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe3 = new CuPipe();
                        m_Pipe3.m_NextDev = new XDev();
                        m_Pipe3.m_NextDev.m_UpstreamDev = this;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch4:
                        m_Pipe4.m_NextDev.m_UpstreamDev = default;
                        m_Pipe4.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe4 = new CuPipe();
                        m_Pipe4.m_NextDev = new XDev();
                        m_Pipe4.m_NextDev.m_UpstreamDev = this;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch5:
                        m_Pipe5.m_NextDev.m_UpstreamDev = default;
                        m_Pipe5.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe5 = new CuPipe();
                        m_Pipe5.m_NextDev = new XDev();
                        m_Pipe5.m_NextDev.m_UpstreamDev = this;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch6:
                        m_Pipe6.m_NextDev.m_UpstreamDev = default;
                        m_Pipe6.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe6 = new CuPipe();
                        m_Pipe6.m_NextDev = new XDev();
                        m_Pipe6.m_NextDev.m_UpstreamDev = this;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch7:
                        m_Pipe7.m_NextDev.m_UpstreamDev = default;
                        m_Pipe7.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe7 = new CuPipe();
                        m_Pipe7.m_NextDev = new XDev();
                        m_Pipe7.m_NextDev.m_UpstreamDev = this;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch8:
                        m_Pipe8.m_NextDev.m_UpstreamDev = default;
                        m_Pipe8.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe8 = new CuPipe();
                        m_Pipe8.m_NextDev = new XDev();
                        m_Pipe8.m_NextDev.m_UpstreamDev = this;
                        break;
                }
            }
            else
            {
                // With a pipe supplied, only Branch1 to Branch8 are handled. None does nothing in
                // this path, unlike the reset path, where None resets every branch.
                switch (position)
                {
                    case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                        // For Branch1, suppose basePipe currently leads to device A and m_Pipe1
                        // leads to device B. Afterwards A's upstream is this switcher, basePipe
                        // leads to B, and m_Pipe1 is basePipe. The replaced pipe object still
                        // points at B but is no longer held here. basePipe.m_NextDev must be
                        // non-null on entry.
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe1.m_NextDev;
                        // The as cast leaves the branch null if basePipe is not a CuPipe, so the
                        // argument must be a CuPipe.
                        m_Pipe1 = basePipe as CuPipe;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch2:
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe2.m_NextDev;
                        m_Pipe2 = basePipe as CuPipe;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch3:
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe3.m_NextDev;
                        m_Pipe3 = basePipe as CuPipe;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch4:
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe4.m_NextDev;
                        m_Pipe4 = basePipe as CuPipe;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch5:
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe5.m_NextDev;
                        m_Pipe5 = basePipe as CuPipe;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch6:
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe6.m_NextDev;
                        m_Pipe6 = basePipe as CuPipe;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch7:
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe7.m_NextDev;
                        m_Pipe7 = basePipe as CuPipe;
                        break;

                    case VRFSelectionCanvas.Enum.PointPosition.Branch8:
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe8.m_NextDev;
                        m_Pipe8 = basePipe as CuPipe;
                        break;
                }
            }
        }

        /// <summary>
        /// 获取分歧管
        /// </summary>
        public override BasePipe GetBranchPipe(VRFSelectionCanvas.Enum.PointPosition position)
        {
            // Returns the pipe for Branch1 to Branch8. None yields null, so the caller must handle
            // a null result.
            switch (position)
            {
                case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                    return m_Pipe1;
                case VRFSelectionCanvas.Enum.PointPosition.Branch2:
                    return m_Pipe2;
                case VRFSelectionCanvas.Enum.PointPosition.Branch3:
                    return m_Pipe3;
                case VRFSelectionCanvas.Enum.PointPosition.Branch4:
                    return m_Pipe4;
                case VRFSelectionCanvas.Enum.PointPosition.Branch5:
                    return m_Pipe5;
                case VRFSelectionCanvas.Enum.PointPosition.Branch6:
                    return m_Pipe6;
                case VRFSelectionCanvas.Enum.PointPosition.Branch7:
                    return m_Pipe7;
                case VRFSelectionCanvas.Enum.PointPosition.Branch8:
                    return m_Pipe8;
                default:
                    return null;
            }
        }

        /// <summary>
        /// 检索下游机器连接的下游管
        /// </summary>
        /// <param name="connDev"></param>
        /// <returns>下游管</returns>
        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            // Compares connDev with each branch's m_NextDev in order 1 to 8 and stops at the first
            // match.
            if (m_Pipe1.m_NextDev == connDev)
            {
                return m_Pipe1;
            }
            else if (m_Pipe2.m_NextDev == connDev)
            {
                return m_Pipe2;
            }
            else if (m_Pipe3.m_NextDev == connDev)
            {
                return m_Pipe3;
            }
            else if (m_Pipe4.m_NextDev == connDev)
            {
                return m_Pipe4;
            }
            else if (m_Pipe5.m_NextDev == connDev)
            {
                return m_Pipe5;
            }
            else if (m_Pipe6.m_NextDev == connDev)
            {
                return m_Pipe6;
            }
            else if (m_Pipe7.m_NextDev == connDev)
            {
                return m_Pipe7;
            }
            else if (m_Pipe8.m_NextDev == connDev)
            {
                return m_Pipe8;
            }

            // Reached when connDev is on none of the eight branches. A device connected only
            // through m_Pipe_Next is not searched here and also gives null.
            return default;
        }

        /// <summary>
        /// 深度拷贝
        /// </summary>
        /// <param name="ListOfGuid">已被拷贝的模型集合</param>
        /// <returns>基于 BaseConnDev 的深拷贝</returns>
        public override BaseConnDev Copy(ref System.Collections.Generic.Dictionary<System.Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            // newModel is only used when this switcher has not yet been copied during the current
            // pass. Otherwise it is dropped in favour of the earlier copy.
            var newModel = new ModeCvert8();
            if (!ListOfGuid.ContainsKey(m_GuidSelf))
            {
                newModel.m_GuidSelf = System.Guid.NewGuid();
                // The source Guid is added before the upstream device and pipes are copied. Any
                // cycle that returns here, for example through an upstream device that copies its
                // own downstream pipes, then finds this entry. The copy carries a fresh Guid,
                // distinct from the key it is stored under.
                ListOfGuid.Add(m_GuidSelf, newModel);
                newModel.m_DevType = m_DevType;
                newModel.m_ReferPoisiton = m_ReferPoisiton;
                if (m_UpstreamDev != null)
                {
                    // The upstream device is copied only if it is not already in the dictionary.
                    // Otherwise the existing copy is linked, so two switchers that share an
                    // upstream device still share one copied upstream device.
                    if (!ListOfGuid.ContainsKey(m_UpstreamDev.m_GuidSelf))
                    {
                        newModel.m_UpstreamDev = m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        newModel.m_UpstreamDev = ListOfGuid[m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    newModel.m_UpstreamDev = default;
                }
                newModel.m_DevName = m_DevName;
                newModel.m_Describe = m_Describe;
            }
            else
            {
                // The existing entry is returned as the result, and nothing else on it is changed
                // by this call.
                return ListOfGuid[m_GuidSelf] as ModeCvert8;
            }
            // Copying continues with the inherited pipe, the mode data and the m_ModeConverter
            // value.
            newModel.m_Pipe_Next = m_Pipe_Next.Copy(ref ListOfGuid) as CuPipe;
            newModel.m_ModeCvertType = m_ModeCvertType;
            newModel.m_douFailToODU = m_douFailToODU.Copy();
            newModel.m_IsAboveOdu = m_IsAboveOdu;
            newModel.Is_Diff_ModeCvertType = Is_Diff_ModeCvertType;
            newModel.m_ModeConverter = m_ModeConverter.Copy();
            // The eight branch pipes are cloned through the shared dictionary and written straight
            // into the backing fields, which bypasses UpdateProper in the property setters.
            newModel._Pipe1 = _Pipe1.Copy(ref ListOfGuid) as CuPipe;
            newModel._Pipe2 = _Pipe2.Copy(ref ListOfGuid) as CuPipe;
            newModel._Pipe3 = _Pipe3.Copy(ref ListOfGuid) as CuPipe;
            newModel._Pipe4 = _Pipe4.Copy(ref ListOfGuid) as CuPipe;
            newModel._Pipe5 = _Pipe5.Copy(ref ListOfGuid) as CuPipe;
            newModel._Pipe6 = _Pipe6.Copy(ref ListOfGuid) as CuPipe;
            newModel._Pipe7 = _Pipe7.Copy(ref ListOfGuid) as CuPipe;
            newModel._Pipe8 = _Pipe8.Copy(ref ListOfGuid) as CuPipe;
            return newModel;
        }
    }
}
