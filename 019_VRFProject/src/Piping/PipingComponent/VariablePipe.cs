/*
 * Holds the data for one variable pipe: its models, its type, its branch-side and pipe-side
 * dimensions, and its outside and inside diameters. m_Position is not set independently in
 * practice; the branch-name and pipe-name setters rebuild it from those two names. Copy produces
 * an independent instance with a new guid and copied dimension objects.
 */
using System;
using VRFCommon.Units;
using VRFModel.Common;

namespace VRFProject.Piping.PipingComponent
{
    [Serializable]
    public class VariablePipe : BaseModel
    {
        /// <summary>
        /// Every instance, including each one made by Copy, gets a new guid.
        /// </summary>
        private Guid _GuidSelf = Guid.NewGuid();
        public Guid m_GuidSelf
        {
            get { return _GuidSelf; }
            set
            {
                UpdateProper<Guid>(ref _GuidSelf, value, "m_GuidSelf");
            }
        }

        private string _strModel;
        public string m_strModel
        {
            get { return _strModel; }
            set
            {
                UpdateProper<string>(ref _strModel, value, "m_strModel");
            }
        }

        private string _strModelCustomer;
        public string m_strModelCustomer
        {
            get { return _strModelCustomer; }
            set
            {
                UpdateProper<string>(ref _strModelCustomer, value, "m_strModelCustomer");
            }
        }

        #region 变通管属性

        /// <summary>
        /// 变通管类型
        /// </summary>
        private VariablePipeEnum _REType;
        public VariablePipeEnum m_REType
        {
            get { return _REType; }
            set
            {
                UpdateProper<VariablePipeEnum>(ref _REType, value, "m_REType");
            }
        }

        /// <summary>
        /// 与分流管相连接的尺寸
        /// </summary>
        private PipeDimension _BranchSide;
        public PipeDimension BranchSide
        {
            get { return _BranchSide; }
            set
            {
                UpdateProper<PipeDimension>(ref _BranchSide, value, "BranchSide");
            }
        }

        /// <summary>
        /// 与配管相连接的尺寸
        /// </summary>
        private PipeDimension _PipeSide;
        public PipeDimension PipeSide
        {
            get { return _PipeSide; }
            set
            {
                UpdateProper<PipeDimension>(ref _PipeSide, value, "PipeSide");
            }
        }

        /// <summary>
        /// 与管相连接的外尺寸
        /// </summary>
        public VarPipeDimension OutsideDiameter { get; set; }

        /// <summary>
        /// 与管相连接的内尺寸
        /// </summary>
        public VarPipeDimension InsideDiameter { get; set; }

        #endregion

        private string _strDevName;
        public string m_DevName
        {
            get { return this._strDevName; }
            set
            {
                UpdateProper<string>(ref _strDevName, value, "m_DevName");
            }
        }

        private string _describe;
        public string m_Describe
        {
            get { return this._describe; }
            set
            {
                UpdateProper<string>(ref _describe, value, "m_Describe");
            }
        }

        private string _position;
        public string m_Position
        {
            get { return _position; }
            set
            {
                UpdateProper<string>(ref _position, value, "m_Position");
            }
        }


        private string branchName;
        public string m_BranchName
        {
            get { return branchName; }
            set
            {
                UpdateProper<string>(ref branchName, value, "m_BranchName");
                // The position is rebuilt by writing the backing field directly, so no change
                // notification is raised for m_Position. A null part concatenates as empty: a
                // branch name of "B1" with no pipe name yields "B1 ---- ".
                _position = branchName + " ---- " + pipeName;
            }
        }

        private string pipeName;
        public string m_PipeName
        {
            get { return pipeName; }
            set
            {
                UpdateProper<string>(ref pipeName, value, "m_PipeName");
                // Setting either name keeps the position current, whichever name is set first.
                _position = branchName + " ---- " + pipeName;
            }
        }

        /// <summary>
        /// Strings are shared by reference. Each dimension object goes through its own Copy, so
        /// BranchSide, PipeSide, OutsideDiameter and InsideDiameter must all be non-null or this
        /// throws NullReferenceException.
        /// </summary>
        public VariablePipe Copy()
        {
            VariablePipe Pipe = new VariablePipe();
            // The guid goes through its setter, while every other value is written to its backing
            // field.
            Pipe.m_GuidSelf = Guid.NewGuid();
            Pipe._strModel = this._strModel;
            Pipe._strModelCustomer = this._strModelCustomer;
            Pipe._REType = this._REType;
            Pipe._BranchSide = this._BranchSide.Copy();
            Pipe._PipeSide = this._PipeSide.Copy();
            Pipe._strDevName = this._strDevName;
            Pipe._describe = this._describe;
            Pipe._position = this._position;
            Pipe.branchName = this.branchName;
            Pipe.pipeName = this.pipeName;
            Pipe.OutsideDiameter = this.OutsideDiameter.Copy();
            Pipe.InsideDiameter = this.InsideDiameter.Copy();
            return Pipe;
        }
    }
}
