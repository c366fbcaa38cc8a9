/*
 * Models an eight-outlet branch device on a piping canvas: each outlet is a CuPipe slot whose
 * m_NextDev is the device downstream of that outlet, with eight BranchPipe values held alongside.
 * InitCanvasBranchPipe hangs fresh XDev placeholders, with this branch as their upstream, on one
 * outlet or on all eight. ReplaceCanvasBranchPipe either resets outlets to a new pipe and
 * placeholder, detaching the old downstream device, or swaps in a supplied pipe while keeping the
 * existing downstream device. GetBranchPipe and GetPipeOfThisDev find an outlet by canvas position
 * or by downstream device. Copy deep-copies the branch through a shared GUID dictionary, so a
 * device reached more than once is copied only once.
 */
using System;
using System.Collections.Generic;
using VRFModel.Common;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelectionCanvas.Model;

namespace VRFProject.Piping.PipingComponent
{
    /// <summary>
    /// The sixteen pipe slots are plain instance fields of this serializable class, so they belong
    /// to its serialized state; the class overrides the BaseBranch members that work with outlets
    /// by canvas position.
    /// </summary>
    [Serializable]
    public class BranchT8 : BaseBranch
    {
        public BranchT8() 
        {
            // Tags the instance with its device type; Copy later overwrites this with the source's
            // m_DevType.
            m_DevType = DevType.BranchT8;
        }

        /// <summary>
        /// Outlet 1 pipe. Each of the eight CuPipe slots starts as a new, non-null pipe, and the
        /// replace and lookup methods read m_NextDev on these slots without null checks, so a slot
        /// is expected to stay non-null.
        /// </summary>
        private CuPipe _Pipe1 = new CuPipe();
        public CuPipe m_Pipe1
        {
            get { return _Pipe1; }
            set
            {
                // Every pipe and branch setter goes through UpdateProper with the property name;
                // Copy writes the backing fields directly and so bypasses this path for the copy's
                // slots.
                UpdateProper(ref _Pipe1, value, nameof(m_Pipe1));
            }
        }


        private CuPipe _Pipe2 = new CuPipe();
        public CuPipe m_Pipe2
        {
            get { return _Pipe2; }
            set
            {
                UpdateProper(ref _Pipe2, value, nameof(m_Pipe2));
            }
        }

        private CuPipe _Pipe3 = new CuPipe();
        public CuPipe m_Pipe3
        {
            get { return _Pipe3; }
            set
            {
                UpdateProper(ref _Pipe3, value, nameof(m_Pipe3));
            }
        }

        private CuPipe _Pipe4 = new CuPipe();
        public CuPipe m_Pipe4
        {
            get { return _Pipe4; }
            set
            {
                UpdateProper(ref _Pipe4, value, nameof(m_Pipe4));
            }
        }

        private CuPipe _Pipe5 = new CuPipe();
        public CuPipe m_Pipe5
        {
            get { return _Pipe5; }
            set
            {
                UpdateProper(ref _Pipe5, value, nameof(m_Pipe5));
            }
        }

        private CuPipe _Pipe6 = new CuPipe();
        public CuPipe m_Pipe6
        {
            get { return _Pipe6; }
            set
            {
                UpdateProper(ref _Pipe6, value, nameof(m_Pipe6));
            }
        }

        private CuPipe _Pipe7 = new CuPipe();
        public CuPipe m_Pipe7
        {
            get { return _Pipe7; }
            set
            {
                UpdateProper(ref _Pipe7, value, nameof(m_Pipe7));
            }
        }

        private CuPipe _Pipe8 = new CuPipe();
        public CuPipe m_Pipe8
        {
            get { return _Pipe8; }
            set
            {
                UpdateProper(ref _Pipe8, value, nameof(m_Pipe8));
            }
        }

        /// <summary>
        /// Eight BranchPipe values, one per outlet, each starting non-null. In this class only Copy
        /// touches them; the init, replace and lookup methods work on the CuPipe slots alone.
        /// </summary>
        private BranchPipe _Branch1 = new BranchPipe();
        public BranchPipe m_Branch1
        {
            get { return _Branch1; }
            set
            {
                UpdateProper(ref _Branch1, value, nameof(m_Branch1));
            }
        }

        private BranchPipe _Branch2 = new BranchPipe();
        public BranchPipe m_Branch2
        {
            get { return _Branch2; }
            set
            {
                UpdateProper(ref _Branch2, value, nameof(m_Branch2));
            }
        }

        private BranchPipe _Branch3 = new BranchPipe();
        public BranchPipe m_Branch3
        {
            get { return _Branch3; }
            set
            {
                UpdateProper(ref _Branch3, value, nameof(m_Branch3));
            }
        }

        private BranchPipe _Branch4 = new BranchPipe();
        public BranchPipe m_Branch4
        {
            get { return _Branch4; }
            set
            {
                UpdateProper(ref _Branch4, value, nameof(m_Branch4));
            }
        }

        private BranchPipe _Branch5 = new BranchPipe();
        public BranchPipe m_Branch5
        {
            get { return _Branch5; }
            set
            {
                UpdateProper(ref _Branch5, value, nameof(m_Branch5));
            }
        }

        private BranchPipe _Branch6 = new BranchPipe();
        public BranchPipe m_Branch6
        {
            get { return _Branch6; }
            set
            {
                UpdateProper(ref _Branch6, value, nameof(m_Branch6));
            }
        }

        private BranchPipe _Branch7 = new BranchPipe();
        public BranchPipe m_Branch7
        {
            get { return _Branch7; }
            set
            {
                UpdateProper(ref _Branch7, value, nameof(m_Branch7));
            }
        }

        private BranchPipe _Branch8 = new BranchPipe();
        public BranchPipe m_Branch8
        {
            get { return _Branch8; }
            set
            {
                UpdateProper(ref _Branch8, value, nameof(m_Branch8));
            }
        }

        /// <summary>
        /// 初始化画布模块管， 新建的时候才会调用
        /// </summary>
        /// <param name="position"></param>
        public override void InitCanvasBranchPipe(VRFSelectionCanvas.Enum.PointPosition position = VRFSelectionCanvas.Enum.PointPosition.None)
        {
            // Placeholder downstream device whose upstream is this branch; it serves the
            // single-outlet cases and is the first placeholder in the None case.
            XDev xDev = new XDev();
            xDev.m_UpstreamDev = this;

            // Example: position Branch3 puts the placeholder on m_Pipe3 only, and the other seven
            // outlets keep their current m_NextDev. A position not listed here builds the
            // placeholder but attaches it nowhere.
            switch (position)
            {
                case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                    m_Pipe1.m_NextDev = xDev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch2:
                    m_Pipe2.m_NextDev = xDev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch3:
                    m_Pipe3.m_NextDev = xDev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch4:
                    m_Pipe4.m_NextDev = xDev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch5:
                    m_Pipe5.m_NextDev = xDev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch6:
                    m_Pipe6.m_NextDev = xDev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch7:
                    m_Pipe7.m_NextDev = xDev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.Branch8:
                    m_Pipe8.m_NextDev = xDev;
                    break;
                case VRFSelectionCanvas.Enum.PointPosition.None:
                    
                    m_Pipe1.m_NextDev = xDev;
                    // Each outlet needs its own XDev, so a new one is built and its upstream set
                    // before every assignment; reusing one object would leave all eight outlets
                    // pointing at the same downstream device.
                    xDev= new XDev();
                    xDev.m_UpstreamDev =this;
                    m_Pipe2.m_NextDev = xDev;
                    xDev = new XDev();
                    xDev.m_UpstreamDev = this;
                    m_Pipe3.m_NextDev = xDev;
                    xDev = new XDev();
                    xDev.m_UpstreamDev = this;
                    m_Pipe4.m_NextDev = xDev;
                    xDev = new XDev();
                    xDev.m_UpstreamDev = this;
                    m_Pipe5.m_NextDev = xDev;
                    xDev = new XDev();
                    xDev.m_UpstreamDev = this;
                    m_Pipe6.m_NextDev = xDev;
                    xDev = new XDev();
                    xDev.m_UpstreamDev = this;
                    m_Pipe7.m_NextDev = xDev;
                    xDev = new XDev();
                    xDev.m_UpstreamDev = this;
                    m_Pipe8.m_NextDev = xDev;
                    break;

            }
        }

        /// <summary>
        /// 更换设备，用于整体替换，将下游设备重置，画布上下设备重置
        /// </summary>
        /// <param name="position"></param>
        public override void ReplaceCanvasBranchPipe(VRFSelectionCanvas.Enum.PointPosition position, BasePipe basePipe = null)
        {
            // With no pipe supplied, the chosen outlet is reset: the old downstream device is
            // detached, and a fresh pipe with a fresh placeholder takes the slot. With a pipe
            // supplied, only the pipe is swapped and the outlet's downstream device stays in
            // place.
            if(null== basePipe)
            {
                switch (position)
                {
                   
                    // None resets all eight outlets in order 1 to 8, using the same four steps per
                    // outlet as the single-position cases below.
                    case VRFSelectionCanvas.Enum.PointPosition.None:
                        // The old downstream device is unlinked before the slot is replaced,
                        // because afterwards the old pipe and its device can no longer be reached
                        // from this branch. This reads m_NextDev without a check, so the outlet
                        // must already have a downstream device, as InitCanvasBranchPipe sets up.
                        m_Pipe1.m_NextDev.m_UpstreamDev = null;
                        // The detached device also has its reference position reset to NaN, NaN.
                        m_Pipe1.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        // Assigned through the property, so the new pipe passes through
                        // UpdateProper.
                        m_Pipe1 = new CuPipe();
                        // The new placeholder is linked in both directions: the pipe points down
                        // to it, and it points up to this branch.
                        m_Pipe1.m_NextDev = new XDev();
                        m_Pipe1.m_NextDev.m_UpstreamDev = this;


                        m_Pipe2.m_NextDev.m_UpstreamDev = null;
                        m_Pipe2.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe2 = new CuPipe();
                        m_Pipe2.m_NextDev = new XDev();
                        m_Pipe2.m_NextDev.m_UpstreamDev = this;


                        m_Pipe3.m_NextDev.m_UpstreamDev = null;
                        m_Pipe3.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe3 = new CuPipe();
                        m_Pipe3.m_NextDev = new XDev();
                        m_Pipe3.m_NextDev.m_UpstreamDev = this;


                        m_Pipe4.m_NextDev.m_UpstreamDev = null;
                        m_Pipe4.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe4 = new CuPipe();
                        m_Pipe4.m_NextDev = new XDev();
                        m_Pipe4.m_NextDev.m_UpstreamDev = this;


                        m_Pipe5.m_NextDev.m_UpstreamDev = null;
                        m_Pipe5.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe5 = new CuPipe();
                        m_Pipe5.m_NextDev = new XDev();
                        m_Pipe5.m_NextDev.m_UpstreamDev = this;


                        m_Pipe6.m_NextDev.m_UpstreamDev = null;
                        m_Pipe6.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe6 = new CuPipe();
                        m_Pipe6.m_NextDev = new XDev();
                        m_Pipe6.m_NextDev.m_UpstreamDev = this;


                        m_Pipe7.m_NextDev.m_UpstreamDev = null;
                        m_Pipe7.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe7 = new CuPipe();
                        m_Pipe7.m_NextDev = new XDev();
                        m_Pipe7.m_NextDev.m_UpstreamDev = this;


                        m_Pipe8.m_NextDev.m_UpstreamDev = null;
                        m_Pipe8.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe8 = new CuPipe();
                        m_Pipe8.m_NextDev = new XDev();
                        m_Pipe8.m_NextDev.m_UpstreamDev = this;
                        break;
                    // Each single-outlet case repeats the same reset for that slot only, leaving
                    // the other outlets untouched.
                    case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                        m_Pipe1.m_NextDev.m_UpstreamDev = null;
                        m_Pipe1.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe1 = new CuPipe();
                        m_Pipe1.m_NextDev = new XDev();
                        m_Pipe1.m_NextDev.m_UpstreamDev = this;
                        break;
                    case VRFSelectionCanvas.Enum.PointPosition.Branch2:
                        m_Pipe2.m_NextDev.m_UpstreamDev = null;
                        m_Pipe2.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe2 = new CuPipe();
                        m_Pipe2.m_NextDev = new XDev();
                        m_Pipe2.m_NextDev.m_UpstreamDev = this;
                        break;
                    case VRFSelectionCanvas.Enum.PointPosition.Branch3:
                        m_Pipe3.m_NextDev.m_UpstreamDev = null;
                        m_Pipe3.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe3 = new CuPipe();
                        m_Pipe3.m_NextDev = new XDev();
                        m_Pipe3.m_NextDev.m_UpstreamDev = this;
                        break;
                    case VRFSelectionCanvas.Enum.PointPosition.Branch4:
                        m_Pipe4.m_NextDev.m_UpstreamDev = null;
                        m_Pipe4.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe4 = new CuPipe();
                        m_Pipe4.m_NextDev = new XDev();
                        m_Pipe4.m_NextDev.m_UpstreamDev = this;
                        break;
                    case VRFSelectionCanvas.Enum.PointPosition.Branch5:
                        m_Pipe5.m_NextDev.m_UpstreamDev = null;
                        m_Pipe5.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe5 = new CuPipe();
                        m_Pipe5.m_NextDev = new XDev();
                        m_Pipe5.m_NextDev.m_UpstreamDev = this;
                        break;
                    case VRFSelectionCanvas.Enum.PointPosition.Branch6:
                        m_Pipe6.m_NextDev.m_UpstreamDev = null;
                        m_Pipe6.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe6 = new CuPipe();
                        m_Pipe6.m_NextDev = new XDev();
                        m_Pipe6.m_NextDev.m_UpstreamDev = this;
                        break;
                    case VRFSelectionCanvas.Enum.PointPosition.Branch7:
                        m_Pipe7.m_NextDev.m_UpstreamDev = null;
                        m_Pipe7.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe7 = new CuPipe();
                        m_Pipe7.m_NextDev = new XDev();
                        m_Pipe7.m_NextDev.m_UpstreamDev = this;
                        break;
                    case VRFSelectionCanvas.Enum.PointPosition.Branch8:
                        m_Pipe8.m_NextDev.m_UpstreamDev = null;
                        m_Pipe8.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                        m_Pipe8 = new CuPipe();
                        m_Pipe8.m_NextDev = new XDev();
                        m_Pipe8.m_NextDev.m_UpstreamDev = this;
                        break;

                }
            }
            else
            {

                // Swap path: positions other than Branch1 to Branch8, None included, change
                // nothing here.
                switch (position)
                {
                    case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                        // Order matters: the device basePipe currently points to is first given
                        // this branch as upstream, and then basePipe is redirected to the outlet's
                        // existing downstream device, so whatever already hangs below this outlet
                        // is kept under the new pipe. basePipe.m_NextDev is dereferenced, so the
                        // supplied pipe must carry a downstream device.
                        basePipe.m_NextDev.m_UpstreamDev = this;
                        basePipe.m_NextDev = m_Pipe1.m_NextDev;
                        // The slot is filled through an as cast, so basePipe is expected to be a
                        // CuPipe.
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
        /// 根据位置返回当前模块中该位置对应的管线
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public override BasePipe GetBranchPipe(VRFSelectionCanvas.Enum.PointPosition position)
        {
            // Maps a canvas point to its outlet slot and returns the live slot object itself, so
            // changes through the result affect this branch.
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
                // None and any other non-branch position yield null, so callers must check the
                // result.
                default:
                    return null;

            }
        }
        /// <summary>
        /// 传入一个下游设备，返回当前模块中该设备链接的管线
        /// </summary>
        /// <param name="connDev"></param>
        /// <returns></returns>
        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            // Scans outlets 1 to 8 and returns the first whose m_NextDev equals connDev under ==,
            // so if two outlets pointed to the same device, the lower-numbered outlet wins.
            // Returns null when nothing matches. A null connDev would match the first outlet whose
            // m_NextDev is null.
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
            else

                return null;
        }

        /// <summary>
        /// 传入一个字典ListOfGuid，复制一个模块
        /// </summary>
        /// <param name="ListOfGuid"></param>
        /// <returns></returns>
        public override BaseConnDev Copy(ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            // The local variable shares the class name and holds the copy under construction. Its
            // constructor already fills all sixteen slots with default pipes, which the copied
            // ones replace below.
            BranchT8 BranchT8 = new BranchT8();
            // ListOfGuid maps source GUIDs to their copies, so it both memoizes copies and stops
            // endless recursion through cycles in the device graph.
            if (!ListOfGuid.ContainsKey(m_GuidSelf))
            {
                // The copy gets its own new GUID, while the dictionary key remains the source's
                // GUID.
                BranchT8.m_GuidSelf = System.Guid.NewGuid();
                // Registered before any neighbor is copied, so a nested Copy that reaches this
                // branch again, through the upstream device or a pipe, finds the key and returns
                // this same copy instead of recursing. Example: with an empty dictionary and
                // source GUID g, after this line the dictionary maps g to the new copy, and a
                // nested call on the source returns that copy at the early return below.
                ListOfGuid.Add(m_GuidSelf, BranchT8);
                BranchT8.m_DevType = m_DevType;
                // System.Windows.Point is a struct, so this assignment gives the copy its own
                // position value.
                BranchT8.m_ReferPoisiton = m_ReferPoisiton;
                // The upstream device is copied recursively the first time it is seen, or taken
                // from the dictionary if it was already copied, so a device shared in the source
                // stays shared in the copy.
                if (null != m_UpstreamDev)
                {
                    if (!ListOfGuid.ContainsKey(m_UpstreamDev.m_GuidSelf))
                    {
                        BranchT8.m_UpstreamDev = m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        BranchT8.m_UpstreamDev = ListOfGuid[m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    BranchT8.m_UpstreamDev = null;
                }

                // Name and description are copied by assignment.
                BranchT8.m_DevName = m_DevName;
                BranchT8.m_Describe = m_Describe;
            }
            else
            {
                // The source was already copied, so the existing copy is returned and nothing
                // below runs; each source branch's slots are therefore copied only once.
                return ListOfGuid[m_GuidSelf] as BranchT8;
            }
            {
                // This block runs only after a fresh copy has been registered. Each pipe is copied
                // with the same dictionary, so any device reached through a pipe that was already
                // copied resolves to its existing copy. The backing fields are set directly, which
                // skips UpdateProper.
                BranchT8._Pipe1 = _Pipe1.Copy(ref ListOfGuid) as CuPipe;
                BranchT8._Pipe2 = _Pipe2.Copy(ref ListOfGuid) as CuPipe;
                BranchT8._Pipe3 = _Pipe3.Copy(ref ListOfGuid) as CuPipe;
                BranchT8._Pipe4 = _Pipe4.Copy(ref ListOfGuid) as CuPipe;
                BranchT8._Pipe5 = _Pipe5.Copy(ref ListOfGuid) as CuPipe;
                BranchT8._Pipe6 = _Pipe6.Copy(ref ListOfGuid) as CuPipe;
                BranchT8._Pipe7 = _Pipe7.Copy(ref ListOfGuid) as CuPipe;
                BranchT8._Pipe8 = _Pipe8.Copy(ref ListOfGuid) as CuPipe;


                // Branch pipes are copied the same way, and their Copy result is stored without a
                // cast.
                BranchT8._Branch1 = _Branch1.Copy(ref ListOfGuid);
                BranchT8._Branch2 = _Branch2.Copy(ref ListOfGuid);
                BranchT8._Branch3 = _Branch3.Copy(ref ListOfGuid);
                BranchT8._Branch4 = _Branch4.Copy(ref ListOfGuid);
                BranchT8._Branch5 = _Branch5.Copy(ref ListOfGuid);
                BranchT8._Branch6 = _Branch6.Copy(ref ListOfGuid);
                BranchT8._Branch7 = _Branch7.Copy(ref ListOfGuid);
                BranchT8._Branch8 = _Branch8.Copy(ref ListOfGuid);
            }
            // Returns the newly built copy; the early-return path above hands back the copy that
            // was registered earlier.
            return BranchT8;
        }
    }
}
