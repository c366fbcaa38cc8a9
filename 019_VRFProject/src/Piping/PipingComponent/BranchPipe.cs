/*
 * Bundles one copper pipe and three variable pipes that make up a branch's pipework. The
 * constructor creates all four, so a new BranchPipe has no null members until a setter assigns
 * one.
 */
using VRFModel.Common;
using VRFModel.Piping.PipeDevice;

namespace VRFProject.Piping.PipingComponent
{

    [System.Serializable]
    public class BranchPipe : BaseModel
    {
        private CuPipe _Pipe = null;
        private VariablePipe _varPipe_L = null;
        private VariablePipe _varPipe_GL = null;
        private VariablePipe _varPipe_GH = null;
        public BranchPipe()
        {
            this._Pipe = new CuPipe();
            this._varPipe_L = new VariablePipe();
            this._varPipe_GL = new VariablePipe();
            this._varPipe_GH = new VariablePipe();
        }
        public CuPipe m_Pipe 
        { 
            get { return this._Pipe; } 
            set
            {
                UpdateProper<CuPipe>(ref this._Pipe, value, "m_Pipe");
            }
        }
        public VariablePipe m_varPipe_L 
        { 
            get { return this._varPipe_L; } 
            set
            {
                UpdateProper<VariablePipe>(ref this._varPipe_L, value, "m_varPipe_L");
            }
        }
        public VariablePipe m_varPipe_GL 
        { 
            get { return this._varPipe_GL; } 
            set
            {
                UpdateProper<VariablePipe>(ref this._varPipe_GL, value, "m_varPipe_GL");
            }
        }
        public VariablePipe m_varPipe_GH 
        { 
            get { return this._varPipe_GH; } 
            set
            {
                UpdateProper<VariablePipe>(ref this._varPipe_GH, value, "m_varPipe_GH");
            }
        }

        /// <summary>
        /// The copper pipe goes through the shared GUID map, so it resolves to one copy per source,
        /// while each VariablePipe is cloned with its own parameterless Copy outside the map. The
        /// four pipes built by the constructor are replaced straight away.
        /// </summary>
        public BranchPipe Copy(ref System.Collections.Generic.Dictionary<System.Guid, BaseModel> ListOfGuid)
        {
            BranchPipe returnModel = new BranchPipe();
            returnModel._Pipe = (CuPipe)this._Pipe.Copy(ref ListOfGuid);
            returnModel._varPipe_GH = this._varPipe_GH.Copy();
            returnModel._varPipe_GL = this._varPipe_GL.Copy();
            returnModel._varPipe_L = this._varPipe_L.Copy();
            return returnModel;
        }
    }

}
