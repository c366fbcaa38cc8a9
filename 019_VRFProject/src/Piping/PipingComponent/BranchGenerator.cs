/*
 * Models a branch device with three copper pipes (named for an outdoor unit and two generators),
 * three branch-pipe records, two model strings and a diameter type, each exposed through a
 * property whose setter calls UpdateProper. Copy duplicates the device, its upstream device and
 * all six pipe objects using a GUID dictionary shared across one copy pass, so a device reached
 * twice in that pass is cloned once.
 */
using System;
using System.Collections.Generic;
using VRFModel.Common;
using VRFModel.Enum;
using VRFProject.Piping.Enum;

namespace VRFProject.Piping.PipingComponent
{
    
    [Serializable]
    public class BranchGenerator : BaseConnDev
    {
        private string _strModel;
        private string _strModelCustomer;
        private BranchDiameterType _branchType;
        /// <summary>
        /// The pipe and branch fields start as fresh instances, and Copy calls Copy on each of
        /// them, so they must stay non-null for Copy to succeed.
        /// </summary>
        private CuPipe _ToOutdoorUnit = new CuPipe();
        private CuPipe _ToGenerator1 = new CuPipe();
        private CuPipe _ToGenerator2 = new CuPipe();
        private BranchPipe _branchTotal = new BranchPipe();
        private BranchPipe _Branch1 = new BranchPipe();
        private BranchPipe _Branch2 = new BranchPipe();

        public BranchGenerator()
        {
            // Sets the device type at construction; Copy later overwrites it with the source's
            // value.
            m_DevType = DevType.GeneratorBranch;
        }

        
        public CuPipe  m_ToOutdoorUnit
        {
            get { return _ToOutdoorUnit; }
            set { UpdateProper(ref _ToOutdoorUnit, value); }
        }

        public CuPipe m_ToGenerator1
        {
            get { return _ToGenerator1; }
            set { UpdateProper(ref _ToGenerator1, value); }
        }

        public CuPipe m_ToGenerator2
        {
            get { return _ToGenerator2; }
            set { UpdateProper(ref _ToGenerator2, value); }
        }

        public string m_strModel
        {
            get { return _strModel; }
            set { UpdateProper(ref _strModel, value);}
        }
        public string m_strModelCustomer
        {
            get { return _strModelCustomer; }
            set { UpdateProper(ref _strModelCustomer,value );}
        }

        public BranchDiameterType m_branchType
        {
            get { return _branchType; }
            set { UpdateProper(ref _branchType, value); }
        }

        public BranchPipe m_branchTotal
        {
            get { return _branchTotal; }
            set { UpdateProper(ref _branchTotal, value); }
        }

        /// <summary>
        /// The W and Z properties expose the _Branch1 and _Branch2 fields respectively.
        /// </summary>
        public BranchPipe m_Branch_W
        {
            get { return _Branch1; }
            set { UpdateProper(ref _Branch1, value); }
        }

        public BranchPipe m_Branch_Z
        {
            get { return _Branch2; }
            set { UpdateProper(ref _Branch2, value); }
        }


        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            // Returns null for every argument, so this class reports no pipe linking it to any
            // other device.
            return null;
        }

        public override BaseConnDev Copy(ref Dictionary<System.Guid, BaseModel> ListOfGuid)
        {
            BranchGenerator branch = new BranchGenerator();

            // The dictionary maps a source device's GUID to its copy. The copy is registered
            // before any recursion, so a nested Copy in the same pass that reaches this GUID gets
            // this copy instead of cloning the device again.
            if (!ListOfGuid.ContainsKey(m_GuidSelf))
            {
                // The copy gets a fresh GUID, so the source and its copy never share an identity.
                branch.m_GuidSelf = System.Guid.NewGuid();
                ListOfGuid.Add(m_GuidSelf, branch);

                branch.m_DevType = m_DevType;
                branch.m_ReferPoisiton = m_ReferPoisiton;
                if (m_UpstreamDev != null)
                {
                    // An upstream device not yet copied in this pass is cloned recursively; one
                    // already copied is looked up, so both downstream copies share one upstream
                    // copy.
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
                // none of the pipe fields below are copied again.
                return ListOfGuid[m_GuidSelf] as BranchGenerator;
            }


            // The copy's fields are assigned directly rather than through the properties, so
            // UpdateProper does not run for them.
            branch._ToOutdoorUnit =(CuPipe)_ToOutdoorUnit.Copy(ref ListOfGuid);
            branch._ToGenerator1 = (CuPipe)_ToGenerator1.Copy(ref ListOfGuid);
            branch._ToGenerator2 = (CuPipe)_ToGenerator2.Copy(ref ListOfGuid);
            branch._strModel = _strModel;
            branch._strModelCustomer = _strModelCustomer;
            branch._branchType = _branchType;
            branch._branchTotal = _branchTotal.Copy(ref ListOfGuid);
            branch._Branch1 = _Branch1.Copy(ref ListOfGuid);
            branch._Branch2 = _Branch2.Copy(ref ListOfGuid);
            return branch;
        }
    }
}
