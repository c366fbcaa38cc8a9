/*
 * Combined-type branch pipe: a BaseBranch whose only own member is one copper pipe towards the
 * indoor side, with its device type fixed to BranchYCombined at construction. GetPipeOfThisDev
 * resolves a neighbour to that pipe, and Copy clones the device through the shared source-GUID
 * map.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.Piping;
using VRFModel.Piping.PipeDevice;
using VRFProject.Piping.Enum;
using VRFSelectionCanvas.Enum;
using VRFCommon.Units;
using VRFSelectionCanvas.Model;
namespace VRFProject.Piping.PipingComponent
{
    #region BranchCombined 分支类型 组合型分支
    /// <summary>
    /// 组合型分支管
    /// </summary>
    [Serializable]
    public class BranchCombined : BaseBranch
    {
        /// <summary>
        /// Created with each instance; both GetPipeOfThisDev and Copy dereference it.
        /// </summary>
        private CuPipe _ToIDU = new CuPipe();

        #region Constructor
        public BranchCombined()
            : base()
        {
            this.m_DevType = DevType.BranchYCombined;
        }

        #endregion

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

        public CuPipe m_ToIDU
        {
            get { return this._ToIDU; }
            set { UpdateProper<CuPipe>(ref _ToIDU, value, "m_ToIDU"); }
        }

        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            // Only the device downstream of m_ToIDU yields a pipe; any other device, including the
            // upstream one, gives null.
            if (this.m_ToIDU.m_NextDev == connDev)
            {
                return this.m_ToIDU;
            }
            return null;
        }

        public override BaseConnDev Copy(ref System.Collections.Generic.Dictionary<System.Guid, BaseModel> ListOfGuid)
        {
            BranchCombined returnModel = new BranchCombined();

            // The source is registered under its own GUID before the upstream link is followed, so
            // a chain that leads back here returns the copy being built instead of recursing.
            if (!ListOfGuid.ContainsKey(this.m_GuidSelf))
            {
                // The copy gets a new identity, so the source and the copy never share a GUID.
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
                        // An upstream device that was already copied is reused, so shared
                        // neighbours stay shared in the clone.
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
                return ListOfGuid[this.m_GuidSelf] as BranchCombined;
            }

            // This runs only on the first visit, so a device reached a second time returns the
            // existing copy without copying its pipe again.
            returnModel._ToIDU = (CuPipe)this._ToIDU.Copy(ref ListOfGuid);


            return returnModel;
        }
    }
    #endregion
}
