/*
 * Models an AHU kit indoor unit as a node in the piping graph. The constructor takes its AHU data
 * from the indoor unit's info when that info is an AHUKIT. It holds two copper pipes, and
 * assigning either one through its setter marks it three-pipe. Copy clones the node into a shared
 * original-to-copy map, so an upstream device reached from several nodes is copied only once.
 */
using System;
using System.Collections.Generic;
using VRFCommon.Units;
using VRFModel.IndoorUnit;

namespace VRFProject.Piping.PipingComponent.Device
{
    [Serializable]
    public class P_AHUKIT : P_IDU
    {
        public P_AHUKIT() { }

        public P_AHUKIT(VRFProject.IndoorUnit.SystemIDU idu)
            : base(idu)
        {
            this.m_DevType = Enum.DevType.AHUKIT;
            // When the info is not an AHUKIT, m_AHU keeps the fresh AHU from its field
            // initializer.
            AHUKIT ahukit = idu.m_IDUInfo as AHUKIT;
            if (ahukit != null)
            {
                this.m_AHU = ahukit.m_AHU;
            }
        }

        private VRFModel.IndoorUnit.AHU _AHU = new AHU();
        public AHU m_AHU
        {
            get
            {
                // Lazily replaces a null field, for example after an explicit null assignment, so
                // readers never get null.
                if (_AHU == null)
                {
                    _AHU = new AHU();
                }
                return _AHU;
            }
            set
            {
                UpdateProper<AHU>(ref _AHU, value, "m_AHU");
            }
        }

        private CuPipe _PipeGaseLowToAHU = new CuPipe();
        public CuPipe m_PipeGaseLowToAHU
        {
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
                // The flag is set on whatever pipe the field now holds, so every pipe assigned
                // here ends up marked three-pipe.
                _PipeGaseLowToAHU.m_IsThreePipe = true;
            }
        }

        /// <summary>
        /// 连接到AHU的液管
        /// </summary>
        private CuPipe _PipeLiquidToAHU = new CuPipe();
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

        public override BaseConnDev Copy(ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            P_AHUKIT P_AHUKIT = new P_AHUKIT();
            // The map is keyed by the original's guid. The new object is registered before the
            // upstream device is copied, so a chain that leads back here resolves to this copy
            // instead of recursing again.
            if (!ListOfGuid.ContainsKey(this.m_GuidSelf))
            {
                P_AHUKIT.m_GuidSelf = Guid.NewGuid();
                ListOfGuid.Add(this.m_GuidSelf, P_AHUKIT);
                P_AHUKIT.m_DevType = this.m_DevType;
                P_AHUKIT.m_ReferPoisiton = this.m_ReferPoisiton;
                if (this.m_UpstreamDev != null)
                {
                    if (!ListOfGuid.ContainsKey(this.m_UpstreamDev.m_GuidSelf))
                    {
                        P_AHUKIT.m_UpstreamDev = this.m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        P_AHUKIT.m_UpstreamDev = ListOfGuid[this.m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    P_AHUKIT.m_UpstreamDev = null;
                }
                P_AHUKIT.m_DevName = this.m_DevName;
                P_AHUKIT.m_Describe = this.m_Describe;
            }
            else
            {
                // This device was already copied during this pass, so the existing copy is
                // returned.
                return ListOfGuid[this.m_GuidSelf] as P_IDU;
            }

            P_AHUKIT.m_IsShowError = this.m_IsShowError;
            // The IDU must already be in ListOfGuid; the dictionary indexer throws
            // KeyNotFoundException otherwise.
            if (m_IDU != null) P_AHUKIT.m_IDU = ListOfGuid[m_IDU.m_GuidSelf] as VRFProject.IndoorUnit.SystemIDU;

            return P_AHUKIT;
        }

    }
}
