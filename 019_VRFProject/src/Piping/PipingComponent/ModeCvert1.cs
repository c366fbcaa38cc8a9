/*
 * Models a one-outlet mode converter in the piping graph: m_Pipe1 leads through m_NextDev to its
 * downstream device, and that device points back through m_UpstreamDev. Canvas code first attaches
 * a placeholder XDev with InitCanvasBranchPipe, may later reset the outlet or bring in a drawn
 * pipe with ReplaceCanvasBranchPipe, and finds the outlet with GetBranchPipe or GetPipeOfThisDev.
 * Copy duplicates the converter's settings, its base next pipe and m_Pipe1, sharing a Guid
 * dictionary with the other devices' Copy methods.
 */
using System;
using VRFSelectionCanvas.Enum;
using VRFProject.Piping.PipingComponent.Device;
using VRFModel.Common;
using VRFProject.Piping.Enum;

namespace VRFProject.Piping.PipingComponent
{
    [Serializable]
    public class ModeCvert1 : BaseModeCvert//换向器有两种类型
    {
        public ModeCvert1() { m_DevType = VRFProject.Piping.Enum.DevType.ModeCvert1; }
        /// <summary>
        /// Takes the converter type, above-ODU flag and m_douFailToODU from baseCvert, the last by
        /// assignment rather than through Copy() as the Copy method does; the device type is always
        /// ModeCvert1.
        /// </summary>
        public ModeCvert1(BaseModeCvert baseCvert) 
        { 
            m_DevType = VRFProject.Piping.Enum.DevType.ModeCvert1;
            m_ModeCvertType = baseCvert.m_ModeCvertType;
            m_IsAboveOdu = baseCvert.m_IsAboveOdu;
            m_douFailToODU = baseCvert.m_douFailToODU;
        }

        private CuPipe _Pipe1 = new CuPipe();

        public CuPipe m_Pipe1
        {
            get { return _Pipe1; }
            set { this.UpdateProper(ref _Pipe1, value); }
        }
        #region at the stage of generating by canvas
        //---------------------------------------- (at the stage of generating by canvas) --------------------------------------//
        public override void ClearReleasedRefrigerant()
        {
            m_Pipe1.ClearReleasedRefrigerant();
        }

        /// <summary>
        /// None and Branch1 do the same thing, because there is only one outgoing pipe.
        /// </summary>
        public override void InitCanvasBranchPipe(PointPosition position = PointPosition.None)
        {
            XDev tempDev = new XDev();
            tempDev.m_UpstreamDev = this;

            // Positions other than None and Branch1 attach nothing, and the created XDev is
            // dropped.
            switch (position)
            {
                case PointPosition.None:
                    {
                        m_Pipe1.m_NextDev = tempDev;
                        break;
                    }
                case PointPosition.Branch1:
                    {
                        m_Pipe1.m_NextDev = tempDev;
                        break;
                    }
            }
        }

        /// <summary>
        /// Without a pipe, None and Branch1 both detach the old downstream device (upstream null,
        /// position NaN) and put a new empty pipe with a new XDev in its place; this needs
        /// m_Pipe1.m_NextDev to be set. With a pipe only Branch1 acts: the device basePipe led to
        /// gets this as upstream, basePipe is redirected to the current downstream device and
        /// becomes m_Pipe1.
        /// </summary>
        public override void ReplaceCanvasBranchPipe(PointPosition position, BasePipe basePipe = null)
        {
            if (basePipe == null)
            {
                switch (position)
                {
                    case PointPosition.None:
                    case PointPosition.Branch1:

                        {
                            m_Pipe1.m_NextDev.m_UpstreamDev = null;
                            m_Pipe1.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                            m_Pipe1 = new CuPipe();
                            m_Pipe1.m_NextDev = new XDev();
                            m_Pipe1.m_NextDev.m_UpstreamDev = this;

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
                            basePipe.m_NextDev.m_UpstreamDev = this;
                            basePipe.m_NextDev = m_Pipe1.m_NextDev;

                            m_Pipe1 = basePipe as CuPipe;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Only Branch1 maps to the single outlet; None returns null here even though
        /// InitCanvasBranchPipe treats it like Branch1.
        /// </summary>
        public override BasePipe GetBranchPipe(PointPosition position)
        {
            switch (position)
            {
                case PointPosition.Branch1:
                    {
                        return m_Pipe1;
                    }
            }

            return null;
        }

        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            if (m_Pipe1.m_NextDev == connDev)
            {
                return m_Pipe1;
            }
            else
                return null;
        }

        public override BaseConnDev Copy(ref System.Collections.Generic.Dictionary<Guid, BaseModel> ListOfGuid)
        {
            ModeCvert1 copyModeCvert = new ModeCvert1();
            // Registering the copy under the original Guid before copying the upstream device and
            // pipes lets any path back to this converter reuse the copy rather than recurse; a
            // converter already in the dictionary returns its earlier copy.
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
                return ListOfGuid[this.m_GuidSelf] as ModeCvert1;
            }

            // Both the base class's m_Pipe_Next and this class's m_Pipe1 are copied, each through
            // the dictionary.
            copyModeCvert.m_Pipe_Next = (CuPipe)this.m_Pipe_Next.Copy(ref ListOfGuid);

            copyModeCvert.m_ModeCvertType = this.m_ModeCvertType;
            copyModeCvert.m_douFailToODU = this.m_douFailToODU.Copy();
            copyModeCvert.m_IsAboveOdu = this.m_IsAboveOdu;
            copyModeCvert.Is_Diff_ModeCvertType = this.Is_Diff_ModeCvertType;

            copyModeCvert.m_ModeConverter = this.m_ModeConverter.Copy();

            copyModeCvert._Pipe1 = (CuPipe)this._Pipe1.Copy(ref ListOfGuid);

            return copyModeCvert;
        }
        #endregion
    }
}
