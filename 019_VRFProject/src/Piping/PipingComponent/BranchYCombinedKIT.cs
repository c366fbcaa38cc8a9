/*
 * Combining-joint branch. It is a BaseBranch that carries a combining KIT unit, a Y branch created
 * at construction, two main copper pipes with their symmetry counterparts, and two connection
 * pipes used when combining through a three-way joint. It also holds two BranchPipe bundles
 * exposed as m_Branch_W and m_Branch_Z, a symmetry width and an upstream-connection flag. Several
 * pipe getters recreate their pipe when the field is null, and Copy clones every member through
 * the shared source-GUID map.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.Piping;
using VRFModel.Piping.PipeDevice;

using VRFSelectionCanvas.Enum;

using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFProject.Piping.PipingComponent
{
    /// <summary>
    /// 合并接头组件
    /// </summary>
    [Serializable]
    public class BranchYCombinedKIT : BaseBranch
    {
        private bool _IsConnectUpstream;

        /// <summary>
        /// Null until assigned; Copy keeps null as null.
        /// </summary>
        private P_IDU _CombinedKIT;//合并KIT
        private double _BranchSymmetryWidth;

        private BranchY _branch;

        private CuPipe _Pipe1 = new CuPipe();
        private CuPipe _Pipe2 = new CuPipe();


        private CuPipe _Pipe1Symmetry = new CuPipe();
        private CuPipe _Pipe2Symmetry = new CuPipe();

        //过渡三通合并配置使用的连接管，两管合并该管不存在
        private CuPipe _PipeLiquidToAHU = new CuPipe();
        private CuPipe _PipeGaseLowToAHU = new CuPipe();


        private BranchPipe _Branch1 = new BranchPipe();
        private BranchPipe _Branch2 = new BranchPipe();

        public BranchYCombinedKIT()
            : base()
        {
            this.m_DevType = DevType.BranchYCombinedKIT;
            // The Y branch is created here, and Copy dereferences it directly.
            m_branch = new BranchY();
        }




        public override void InitCanvasBranchPipe(PointPosition position = PointPosition.Left)
        {
        }

        public override void ReplaceCanvasBranchPipe(PointPosition position, BasePipe basePipe = null)
        {
        }

        public override BasePipe GetBranchPipe(PointPosition position)
        {
            return null;
        }

        public bool m_IsConnectUpstream
        {
            get { return _IsConnectUpstream; }
            set
            {
                UpdateProper<bool>(ref _IsConnectUpstream, value, "m_IsConnectUpstream");
            }
        }

        public double BranchSymmetryWidth
        {
            get { return this._BranchSymmetryWidth; }
            set
            {
                UpdateProper<double>(ref this._BranchSymmetryWidth, value, "BranchSymmetryWidth");
            }
        }

        #region 7.21增加三通合并配置方式数据结构
        public CuPipe m_PipeGaseLowToAHU
        {
            // Recreated when null, so this getter never returns null.
            get
            {
                if (_PipeGaseLowToAHU == null)
                {
                    _PipeGaseLowToAHU = new CuPipe();
                }
                return _PipeGaseLowToAHU;
            }
            set
            {
                UpdateProper<CuPipe>(ref _PipeGaseLowToAHU, value, "m_PipeGaseLowToAHU");
                // Marks the pipe just stored as a three-pipe member, so any pipe assigned here is
                // flagged even if it was built elsewhere.
                _PipeGaseLowToAHU.m_IsThreePipe = true;
            }
        }
        public CuPipe m_PipeLiquidToAHU
        {
            get
            {
                if (_PipeLiquidToAHU == null)
                {
                    _PipeLiquidToAHU = new CuPipe();
                }
                return _PipeLiquidToAHU;
            }
            set
            {
                UpdateProper<CuPipe>(ref _PipeLiquidToAHU, value, "m_PipeLiquidToAHU");
                _PipeLiquidToAHU.m_IsThreePipe = true;
            }
        }
        #endregion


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
            // Assigned directly, bypassing UpdateProper, unlike the neighbouring setters.
            set { this._Pipe1Symmetry = value; }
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
            set { this._Pipe2Symmetry = value; }
        }
        public CuPipe m_Pipe1
        {
            get { return _Pipe1; }
            set
            {
                UpdateProper<CuPipe>(ref _Pipe1, value, "m_Pipe1");
            }
        }

        public CuPipe m_Pipe2
        {
            get { return _Pipe2; }
            set
            {
                UpdateProper<CuPipe>(ref _Pipe2, value, "m_Pipe2");
            }

        }

        //分支信息
        public BranchY m_branch
        {
            get { return _branch; }
            set
            {
                UpdateProper<BranchY>(ref _branch, value, "m_branch");
            }
        }


        //合并KIT相关配置
        public P_IDU m_CombinedKIT
        {
            get { return _CombinedKIT; }
            set
            {
                UpdateProper<P_IDU>(ref _CombinedKIT, value, "m_CombinedKIT");
            }
        }

        /// <summary>
        /// Backed by _Branch1, just as m_Branch_Z reads _Branch2.
        /// </summary>
        public BranchPipe m_Branch_W
        {
            get { return _Branch1; }
            set
            {
                UpdateProper<BranchPipe>(ref _Branch1, value, "m_Branch_W");
            }
        }
        public BranchPipe m_Branch_Z
        {
            get { return _Branch2; }
            set
            {
                UpdateProper<BranchPipe>(ref _Branch2, value, "m_Branch_Z");
            }
        }
        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            return null;
        }

        public override BaseConnDev Copy(ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            BranchYCombinedKIT returnModel = new BranchYCombinedKIT();

            // The source GUID is mapped to the new object before upstream links are followed, so a
            // cycle back to this device returns the copy under construction.
            if (!ListOfGuid.ContainsKey(this.m_GuidSelf))
            {
                returnModel.m_GuidSelf = Guid.NewGuid();
                ListOfGuid.Add(m_GuidSelf, returnModel);

                returnModel.m_DevType = this.m_DevType;
                returnModel.m_ReferPoisiton = this.m_ReferPoisiton;
                if (this.m_UpstreamDev != null)
                {
                    if (!ListOfGuid.ContainsKey(this.m_UpstreamDev.m_GuidSelf))
                    {
                        returnModel.m_UpstreamDev = this.m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        returnModel.m_UpstreamDev = ListOfGuid[this.m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    returnModel.m_UpstreamDev = null;
                }
                returnModel.m_DevName = this.m_DevName;//描述
                returnModel.m_Describe = this.m_Describe;

            }
            else
            {
                // On a second visit the copy made earlier is returned and every member copy below
                // is skipped.
                return ListOfGuid[this.m_GuidSelf] as BranchYCombinedKIT;
            }


            // Pipes and the branch go through the map, so any that are shared with other devices
            // resolve to a single copy.
            returnModel._Pipe1 = (CuPipe)this._Pipe1.Copy(ref ListOfGuid);
            returnModel._Pipe2 = (CuPipe)this._Pipe2.Copy(ref ListOfGuid);
            // Null stays null; otherwise the KIT unit is copied and cast to P_CombineKIT.
            returnModel._CombinedKIT = this._CombinedKIT == null ? null : (P_CombineKIT)this._CombinedKIT.Copy(ref ListOfGuid);
            returnModel._branch = (BranchY)this._branch.Copy(ref ListOfGuid);
            returnModel._Branch1 = this._Branch1.Copy(ref ListOfGuid);
            returnModel._Branch2 = this._Branch2.Copy(ref ListOfGuid);
            // These are read from the fields, not the getters, so a null field stays null in the
            // copy instead of being recreated.
            returnModel._Pipe1Symmetry = this._Pipe1Symmetry == null ? null : (CuPipe)this._Pipe1Symmetry.Copy(ref ListOfGuid);
            returnModel._Pipe2Symmetry = this._Pipe2Symmetry == null ? null : (CuPipe)this._Pipe2Symmetry.Copy(ref ListOfGuid);
            returnModel._PipeLiquidToAHU = this._PipeLiquidToAHU == null ? null : (CuPipe)this._PipeLiquidToAHU.Copy(ref ListOfGuid);
            returnModel._PipeGaseLowToAHU = this._PipeGaseLowToAHU == null ? null : (CuPipe)this._PipeGaseLowToAHU.Copy(ref ListOfGuid);
            // Value fields are copied directly.
            returnModel._BranchSymmetryWidth = this._BranchSymmetryWidth;
            returnModel._IsConnectUpstream = this._IsConnectUpstream;



            return returnModel;
        }
    }
}
