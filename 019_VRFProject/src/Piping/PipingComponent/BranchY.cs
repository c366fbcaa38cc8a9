/*
 * Models a Y-shaped branch joint in the piping graph with two outgoing copper pipes, m_Pipe1 and
 * m_Pipe2, each leading through m_NextDev to a downstream device, plus two symmetry pipes and two
 * BranchPipe parts. On the canvas, InitCanvasBranchPipe attaches a placeholder XDev to one or both
 * outlets, ReplaceCanvasBranchPipe and ReplaceBranchPipeData later reset an outlet or bring in a
 * drawn pipe, and GetBranchPipe or GetPipeOfThisDev find an outlet by position or by downstream
 * device. Each downstream XDev points back to this branch through m_UpstreamDev, and each reset
 * sets that two-way link again. Copy walks the graph through a Guid dictionary shared with the
 * other devices' Copy methods.
 */
using System;
using System.Collections.Generic;
using VRFProject.Piping.PipingComponent.Device;
using VRFCommon.Units;
using Enumerable = System.Linq.Enumerable;
using VRFModel.Common;

namespace VRFProject.Piping.PipingComponent
{
    [Serializable]
    public class BranchY : BaseBranch
    {
        #region Constructor
        public BranchY() { m_DevType = VRFProject.Piping.Enum.DevType.BranchY; }
        public BranchY(VRFProject.Piping.Enum.DevType BranchType) { m_DevType = BranchType; }
        #endregion

        private bool _IsConnectCombinedKIT;     
        public bool m_IsConnectCombinedKIT
        {
            get { return _IsConnectCombinedKIT; }
            set { this.UpdateProper(ref _IsConnectCombinedKIT, value, "m_IsConnectCombinedKIT"); }
        }

        private double _BranchSymmetryWidth;
        public double BranchSymmetryWidth
        {
            get { return _BranchSymmetryWidth; }
            set { this.UpdateProper(ref _BranchSymmetryWidth, value); }
        }

        private CuPipe _Pipe1 = new CuPipe();
        private CuPipe _Pipe2 = new CuPipe();
        private CuPipe _Pipe1Symmetry = new CuPipe();
        private CuPipe _Pipe2Symmetry = new CuPipe();

        private BranchPipe _Branch1 = new BranchPipe();
        private BranchPipe _Branch2 = new BranchPipe();

        /// <summary>
        /// m_Branch_W and m_Branch_Z expose the _Branch1 and _Branch2 fields; Copy copies them
        /// under those field names.
        /// </summary>
        public BranchPipe m_Branch_W
        {
            get { return _Branch1; }
            set { this.UpdateProper(ref _Branch1, value); }
        }

        public BranchPipe m_Branch_Z
        {
            get { return _Branch2; }
            set { this.UpdateProper(ref _Branch2, value); }
        }

        /// <summary>
        /// Unlike the other pipe properties, the symmetry pipes replace a null field with an empty
        /// CuPipe on read and store on write without UpdateProper; Copy reads them through these
        /// getters, so it never calls Copy on null.
        /// </summary>
        public CuPipe m_Pipe1Symmetry
        {
            get
            {
                if (_Pipe1Symmetry == null)
                {
                    _Pipe1Symmetry = new CuPipe();
                }
                return _Pipe1Symmetry;
            }
            set
            {
                _Pipe1Symmetry = value;
            }
        }

        public CuPipe m_Pipe2Symmetry
        {
            get
            {
                if (_Pipe2Symmetry == null)
                {
                    _Pipe2Symmetry = new CuPipe();
                }
                return _Pipe2Symmetry;
            }
            set
            {
                _Pipe2Symmetry = value;
            }
        }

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
        public override void InitCanvasBranchPipe(VRFSelectionCanvas.Enum.PointPosition position = VRFSelectionCanvas.Enum.PointPosition.None)
        {
            // The placeholder XDev is linked back to this branch before it is attached, so the
            // branch and its downstream end refer to each other.
            XDev tempDev = new XDev();
            tempDev.m_UpstreamDev = this;         //初始化接管件后面紧跟的XDev,并将分歧管接入XDev

            // Branch1 or Branch2 fills one outlet and None fills both, each with its own XDev; any
            // other position attaches nothing and the created XDev is dropped.
            switch (position)
            {
                case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                    {
                        m_Pipe1.m_NextDev = tempDev;
                        break;
                    }
                case VRFSelectionCanvas.Enum.PointPosition.Branch2:
                    {
                        m_Pipe2.m_NextDev = tempDev;
                        break;
                    }
                case VRFSelectionCanvas.Enum.PointPosition.None:
                    {
                        m_Pipe1.m_NextDev = tempDev;

                        // A second XDev is needed because if both outlets shared one device,
                        // GetPipeOfThisDev would always answer m_Pipe1 for it.
                        tempDev = new XDev();
                        tempDev.m_UpstreamDev = this;       
                        m_Pipe2.m_NextDev = tempDev;        //为分歧管接入另一个XDev

                        break;
                    }
            }
        }

        /// <summary>
        /// Without basePipe, resets the chosen outlet, or both for None, the same way
        /// ReplaceCanvasBranchPipe does; with basePipe, keeps the current pipe object and its
        /// downstream device and only loads basePipe.m_PipeData into it, and None then does
        /// nothing.
        /// </summary>
        public void ReplaceBranchPipeData(VRFSelectionCanvas.Enum.PointPosition position, BasePipe basePipe = null)
        {
            if (basePipe == null)
            {
                switch (position)
                {
                    case VRFSelectionCanvas.Enum.PointPosition.None:
                        {
                            // Requires the outlet to already have a downstream device, as
                            // InitCanvasBranchPipe leaves it. The old device is detached and its
                            // position set to NaN, then a new empty pipe with a new XDev linked
                            // back to this takes its place.
                            m_Pipe1.m_NextDev.m_UpstreamDev = null;
                            m_Pipe1.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN,double.NaN);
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
                    case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                        {
                            m_Pipe1.m_NextDev.m_UpstreamDev = null;
                            m_Pipe1.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                            m_Pipe1 = new CuPipe();
                            m_Pipe1.m_NextDev = new XDev();
                            m_Pipe1.m_NextDev.m_UpstreamDev = this;
                            break;
                        }
                    case VRFSelectionCanvas.Enum.PointPosition.Branch2:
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
                    case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                        {
                            m_Pipe1.InitPipeData(basePipe.m_PipeData);
                            break;
                        }
                    case VRFSelectionCanvas.Enum.PointPosition.Branch2:
                        {
                            m_Pipe2.InitPipeData(basePipe.m_PipeData); 
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Swaps only the two main outlets; each pipe keeps its own downstream device, and the
        /// symmetry pipes and BranchPipe parts stay where they are, so GetBranchPipe(Branch1) now
        /// returns the former m_Pipe2.
        /// </summary>
        public void ExchangeBranchPipe12()
        {
            var temp = m_Pipe1;

            m_Pipe1 = m_Pipe2;
            m_Pipe2 = temp;
        }

        /// <summary>
        /// Canvas form of outlet replacement: the null case matches ReplaceBranchPipeData, but a
        /// given basePipe replaces the outlet pipe object itself rather than copying data into it,
        /// and None with a pipe does nothing.
        /// </summary>
        public override void ReplaceCanvasBranchPipe(VRFSelectionCanvas.Enum.PointPosition position, BasePipe basePipe = null)
        {
            if (basePipe == null)
            {
                switch (position)
                {
                    case VRFSelectionCanvas.Enum.PointPosition.None:
                        {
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
                    case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                        {
                            m_Pipe1.m_NextDev.m_UpstreamDev = null;
                            m_Pipe1.m_NextDev.m_ReferPoisiton = new System.Windows.Point(double.NaN, double.NaN);
                            m_Pipe1 = new CuPipe();
                            m_Pipe1.m_NextDev = new XDev();
                            m_Pipe1.m_NextDev.m_UpstreamDev = this;
                            break;
                        }
                    case VRFSelectionCanvas.Enum.PointPosition.Branch2:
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
                    case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                        {
                            // basePipe must already lead to a device. That device is pointed back
                            // at this branch, then basePipe is redirected to the device the
                            // current outlet leads to, so the existing downstream device is kept;
                            // the as cast stores null if basePipe is not a CuPipe.
                            basePipe.m_NextDev.m_UpstreamDev = this;
                            basePipe.m_NextDev = m_Pipe1.m_NextDev;

                            m_Pipe1 = basePipe as CuPipe;
                            break;
                        }
                    case VRFSelectionCanvas.Enum.PointPosition.Branch2:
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
        /// Only Branch1 and Branch2 map to a pipe; None and any other position give null.
        /// </summary>
        public override BasePipe GetBranchPipe(VRFSelectionCanvas.Enum.PointPosition position)
        {
            switch (position)
            {
                case VRFSelectionCanvas.Enum.PointPosition.Branch1:
                    {
                        return m_Pipe1;
                    }
                case VRFSelectionCanvas.Enum.PointPosition.Branch2:
                    {
                        return m_Pipe2;
                    }
            }

            return null;
        }

        /// <summary>
        /// Compares each outlet's downstream device with connDev, m_Pipe1 first, so if both lead to
        /// the same device m_Pipe1 is returned; null when neither matches.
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

        public override BaseConnDev Copy(ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            BranchY copyBranch = new BranchY();
            // Adding this copy under the original Guid before recursing into the upstream device
            // and the pipes stops cycles: each outlet's downstream device has this branch as
            // upstream and finds the copy here instead of copying the branch again. A branch
            // already in the dictionary returns its earlier copy.
            if (!ListOfGuid.ContainsKey(this.m_GuidSelf))
            {
                copyBranch.m_GuidSelf = Guid.NewGuid();
                ListOfGuid.Add(m_GuidSelf, copyBranch);

                copyBranch.m_DevType = m_DevType;

                // System.Windows.Point is a struct, so the copy gets its own position value.
                copyBranch.m_ReferPoisiton = this.m_ReferPoisiton;

                if(this.m_UpstreamDev != null)
                {
                    if (!ListOfGuid.ContainsKey(this.m_UpstreamDev.m_GuidSelf))
                    {
                        copyBranch.m_UpstreamDev = this.m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        copyBranch.m_UpstreamDev = ListOfGuid[this.m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    copyBranch.m_UpstreamDev = null;
                }

                copyBranch.m_DevName = this.m_DevName;
                copyBranch.m_Describe = this.m_Describe;
            }
            else
            {
                return ListOfGuid[this.m_GuidSelf] as BranchY;
            }

            // The pipes are copied through the same dictionary, so a downstream device reached
            // from more than one pipe is copied once and shared by the copies.
            copyBranch._Pipe1 = (CuPipe)this.m_Pipe1.Copy(ref ListOfGuid);
            copyBranch._Pipe2 = (CuPipe)this.m_Pipe2.Copy(ref ListOfGuid);
            copyBranch._Pipe1Symmetry = (CuPipe)this.m_Pipe1Symmetry.Copy(ref ListOfGuid);
            copyBranch._Pipe2Symmetry = (CuPipe)this.m_Pipe2Symmetry.Copy(ref ListOfGuid);
            copyBranch._BranchSymmetryWidth = this._BranchSymmetryWidth;

            copyBranch._Branch1 = this._Branch1.Copy(ref ListOfGuid);
            copyBranch._Branch2 = this._Branch2.Copy(ref ListOfGuid);

            // Model strings and branch type are assigned as they are; m_branchTotal is copied
            // through the dictionary like the pipes.
            copyBranch.m_strModel = this.m_strModel;
            copyBranch.m_strModelCustomer = this.m_strModelCustomer;
            copyBranch.m_branchType = this.m_branchType;

            copyBranch.m_branchTotal = this.m_branchTotal.Copy(ref ListOfGuid);

            return copyBranch;
        }
        #endregion
    }
}
