/*
 * Models a two-outlet mode converter in the piping graph: m_Pipe1 and m_Pipe2 each lead through
 * m_NextDev to a downstream device that points back through m_UpstreamDev. Canvas code attaches
 * placeholder XDevs with InitCanvasBranchPipe, resets outlets or brings in drawn pipes with
 * ReplaceCanvasBranchPipe, and looks outlets up with GetBranchPipe or GetPipeOfThisDev.
 * ClearReleasedRefrigerant resets the results on both pipes. Copy duplicates settings, the base
 * next pipe and both outlets through a Guid dictionary shared with the other devices' Copy
 * methods, so each connected device is copied once.
 */
using System;
using VRFSelectionCanvas.Enum;
using VRFProject.Piping.PipingComponent.Device;
using VRFModel.Common;
using VRFProject.Piping.Enum;

namespace VRFProject.Piping.PipingComponent
{
    [Serializable]
    public class ModeCvert2 : BaseModeCvert//换向器有两种类型
    {
        public ModeCvert2() { m_DevType = VRFProject.Piping.Enum.DevType.ModeCvert2; }
        /// <summary>
        /// Copies the converter type, above-ODU flag and m_douFailToODU (by assignment) from
        /// baseCvert; the device type is always ModeCvert2 whatever baseCvert was.
        /// </summary>
        public ModeCvert2(BaseModeCvert baseCvert) 
        { 
            m_DevType = VRFProject.Piping.Enum.DevType.ModeCvert2; 
            m_ModeCvertType = baseCvert.m_ModeCvertType;
            m_IsAboveOdu = baseCvert.m_IsAboveOdu;
            m_douFailToODU = baseCvert.m_douFailToODU;
        }

        private CuPipe _Pipe1 = new CuPipe();
        private CuPipe _Pipe2 = new CuPipe();

        public CuPipe m_Pipe1
        {
            get { return _Pipe1; }
            set { this.UpdateProper(ref _Pipe1, value); }
        }

        public CuPipe m_Pipe2
        {
            get { return _Pipe2; }
            set { this.UpdateProper(ref _Pipe2, value); }
        }

        #region at the stage of generating by canvas
        //---------------------------------------- (at the stage of generating by canvas) --------------------------------------//
        public override void InitCanvasBranchPipe(PointPosition position = PointPosition.None)
        {
            // The XDev is linked back to this converter before any outlet takes it, so both
            // directions of the link are set together.
            XDev tempDev = new XDev();
            tempDev.m_UpstreamDev = this;

            switch (position)
            {
                case PointPosition.Branch1:
                    {
                        m_Pipe1.m_NextDev = tempDev;
                        break;
                    }
                case PointPosition.Branch2:
                    {
                        m_Pipe2.m_NextDev = tempDev;
                        break;
                    }
                // Any position other than Branch1 or Branch2, None included, gives each
                // pipe its own new XDev.
                default:
                    {
                        m_Pipe1.m_NextDev = tempDev;

                        // A fresh XDev for the second outlet keeps the two outlets from sharing
                        // one device, which GetPipeOfThisDev could then only resolve to m_Pipe1.
                        tempDev = new XDev();
                        tempDev.m_UpstreamDev = this;
                        m_Pipe2.m_NextDev = tempDev;        //为分歧管接入另一个XDev

                        break;
                    }
            }
        }

        public override void ClearReleasedRefrigerant()
        {
            m_Pipe1.ClearReleasedRefrigerant();
            m_Pipe2.ClearReleasedRefrigerant();
        }

        /// <summary>
        /// None resets both pipes. When a pipe is given, only Branch1 and Branch2 have any
        /// effect.
        /// </summary>
        public override void ReplaceCanvasBranchPipe(PointPosition position, BasePipe basePipe = null)
        {
            if (basePipe == null)
            {
                switch (position)
                {
                    case PointPosition.None:
                        {
                            // Requires an existing downstream device on each outlet. The old
                            // device is detached by clearing its upstream and setting its position
                            // to NaN, then a new empty pipe with a new XDev linked to this
                            // replaces the outlet.
                            m_Pipe1.m_NextDev.m_UpstreamDev = null;
                            m_Pipe1.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                            m_Pipe1 = new CuPipe();
                            m_Pipe1.m_NextDev = new XDev();
                            m_Pipe1.m_NextDev.m_UpstreamDev = this;

                            m_Pipe2.m_NextDev.m_UpstreamDev = null;
                            m_Pipe2.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                            m_Pipe2 = new CuPipe();
                            m_Pipe2.m_NextDev = new XDev();
                            m_Pipe2.m_NextDev.m_UpstreamDev = this;
                            break;
                        }
                    case PointPosition.Branch1:
                        {
                            m_Pipe1.m_NextDev.m_UpstreamDev = null;
                            m_Pipe1.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                            m_Pipe1 = new CuPipe();
                            m_Pipe1.m_NextDev = new XDev();
                            m_Pipe1.m_NextDev.m_UpstreamDev = this;
                            break;
                        }
                    case PointPosition.Branch2:
                        {
                            m_Pipe2.m_NextDev.m_UpstreamDev = null;
                            m_Pipe2.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                            m_Pipe2 = new CuPipe();
                            m_Pipe2.m_NextDev = new XDev();
                            m_Pipe2.m_NextDev.m_UpstreamDev = this;
                            break;
                        }
                }
            }
            else
            {
                switch (position)
                {
                    case PointPosition.Branch1:
                        {
                            // basePipe must already lead to a device; that device is pointed at
                            // this converter, then basePipe is redirected to the current outlet's
                            // downstream device, which it keeps. The as cast stores null if
                            // basePipe is not a CuPipe.
                            basePipe.m_NextDev.m_UpstreamDev = this;
                            basePipe.m_NextDev = m_Pipe1.m_NextDev;

                            m_Pipe1 = basePipe as CuPipe;
                            break;
                        }
                    case PointPosition.Branch2:
                        {
                            basePipe.m_NextDev.m_UpstreamDev = this;
                            basePipe.m_NextDev = m_Pipe2.m_NextDev;

                            m_Pipe2 = basePipe as CuPipe;
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// Branch1 and Branch2 map to the outlets; None and other positions give null.
        /// </summary>
        public override BasePipe GetBranchPipe(PointPosition position)
        {
            switch (position)
            {
                case PointPosition.Branch1:
                    {
                        return m_Pipe1;
                    }
                case PointPosition.Branch2:
                    {
                        return m_Pipe2;
                    }
            }

            return null;
        }

        /// <summary>
        /// m_Pipe1 is checked first, so if both outlets lead to the same device m_Pipe1 is
        /// returned; null when neither leads to connDev.
        /// </summary>
        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            if (m_Pipe1.m_NextDev == connDev)
            {
                return m_Pipe1;
            }
            else if (m_Pipe2.m_NextDev == connDev)
            {
                return m_Pipe2;
            }
            else
                return null;
        }

        public override BaseConnDev Copy(ref System.Collections.Generic.Dictionary<Guid, BaseModel> ListOfGuid)
        {
            ModeCvert2 copyModeCvert = new ModeCvert2();
            // The copy is entered under the original Guid before the upstream device and pipes are
            // copied, because each outlet's downstream device has this converter as upstream and
            // must find this copy instead of starting another; a converter already in the
            // dictionary returns its earlier copy.
            if (!ListOfGuid.ContainsKey(this.m_GuidSelf))
            {
                copyModeCvert.m_GuidSelf = Guid.NewGuid();
                ListOfGuid.Add(m_GuidSelf, copyModeCvert);

                copyModeCvert.m_DevType = m_DevType;

                copyModeCvert.m_ReferPoisiton = this.m_ReferPoisiton;

                if (this.m_UpstreamDev != null)
                {
                    if (!ListOfGuid.ContainsKey(this.m_UpstreamDev.m_GuidSelf))
                    {
                        copyModeCvert.m_UpstreamDev = this.m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        copyModeCvert.m_UpstreamDev = ListOfGuid[this.m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    copyModeCvert.m_UpstreamDev = null;
                }

                copyModeCvert.m_DevName = this.m_DevName;
                copyModeCvert.m_Describe = this.m_Describe;
            }
            else
            {
                return ListOfGuid[this.m_GuidSelf] as ModeCvert2;
            }

            // The base class's m_Pipe_Next is copied as well as both outlets, all through the same
            // dictionary.
            copyModeCvert.m_Pipe_Next = (CuPipe)this.m_Pipe_Next.Copy(ref ListOfGuid);

            copyModeCvert.m_ModeCvertType = this.m_ModeCvertType;
            copyModeCvert.m_douFailToODU = this.m_douFailToODU.Copy();
            copyModeCvert.m_IsAboveOdu = this.m_IsAboveOdu;
            copyModeCvert.Is_Diff_ModeCvertType = this.Is_Diff_ModeCvertType;

            // m_ModeConverter and m_douFailToODU are copied with their own Copy(), without the
            // dictionary.
            copyModeCvert.m_ModeConverter = this.m_ModeConverter.Copy();

            copyModeCvert._Pipe1 = (CuPipe)this._Pipe1.Copy(ref ListOfGuid);
            copyModeCvert._Pipe2 = (CuPipe)this._Pipe2.Copy(ref ListOfGuid);

            return copyModeCvert;
        }
        #endregion
    }
}
