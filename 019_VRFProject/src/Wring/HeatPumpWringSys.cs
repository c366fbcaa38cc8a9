/*
 * Builds the wiring order of a heat-pump system's indoor units from its indoor piping network.
 * Init walks the piping depth-first from the first indoor branch, wraps each reached indoor unit
 * in a W_IDU and replaces m_WIDU with the result. The constructor runs it once and Reset runs it
 * again, discarding any order set through ChangeIDUOrder. The piping system given to the
 * constructor is kept and read again on every rebuild.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using VRFModel.OutdoorUnit;
using VRFProject.IndoorUnit;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingComponent;
using VRFModel.BMS;
using VRFProject.Piping.Enum;
using VRFProject.Wring.WringDevice;
using System.Xml.Serialization;
using VRFModel.Common;
using VRFModel.Enum;
using VRFProject.Piping.PipingSys;
using System.Collections.ObjectModel;
using VRFProject.BMS;
/*
 *  热泵系统布线
 * 
 */
namespace VRFProject.Wring
{
    [Serializable]
    public class HeatPumpWringSys : BaseWringSys
    {
        private HP_IndoorPipingSys _IndoorPipingSys;
        public HeatPumpWringSys(BaseODUInfo ODU, HP_IndoorPipingSys m_IndoorPipingSys)
            : base(ODU)
        {
            m_WringSysType = WringSysType.HeatPump;
            _IndoorPipingSys = m_IndoorPipingSys;
            Init();
        }

        /// <summary>
        /// 室内机管理器
        /// </summary>
        private ObservableCollection<W_IDU> _IDU = new ObservableCollection<W_IDU>();
        private ObservableCollection<W_IDU> _obWIDU;
        /// <summary>
        /// Assigned as a whole collection through UpdateProper inherited from BaseModel;
        /// ChangeIDUOrder then reorders it in place.
        /// </summary>
        public ObservableCollection<W_IDU> m_WIDU
        {
            get
            {
                return _obWIDU;
            }
            set
            {
                UpdateProper(ref _obWIDU, value);
            }
        }

        public void Reset()
        {
            Init();
        }
        public void ChangeIDUOrder(List<Guid> obWIDU)
        {
            for (int i = 0; i < obWIDU.Count(); i++)
            {
                // Each guid must name a unit in m_WIDU, since a miss gives index -1 and Move
                // throws. Moving to slot i in turn leaves [A,B,C] with order [C,A] as [C,A,B].
                m_WIDU.Move(m_WIDU.IndexOf(m_WIDU.FirstOrDefault(item => item.m_IDU.m_GuidSelf == obWIDU[i])), i);
            }
        }
        private void Init()
        {
            var WIDUs = GetAllIDUInOrder(_IndoorPipingSys);
            var _WIDU = new ObservableCollection<W_IDU>();

            foreach (var item in WIDUs)
            {
                var iIDU = new W_IDU(item);
                _WIDU.Add(iIDU);
            }
            this.m_WIDU = _WIDU;
        }

        #region 室内机连接顺序计算
        private static List<SystemIDU> GetAllIDUInOrder(HP_IndoorPipingSys PipingSys)
        {
            List<SystemIDU> ltIDU = new List<SystemIDU>();
            BaseBranch FirstNode = PipingSys.GetIndoorFirstBranch();
            // Without a first indoor branch only m_SysIDU[0] is taken, or nothing when m_SysIDU is
            // empty.
            if (FirstNode == null)
            {
                if (PipingSys.m_SysIDU.Count == 0)
                {
                    return ltIDU;
                }

                ltIDU.Add(PipingSys.m_SysIDU[0]);
            }
            else
            {
                GetAllIDUInOrder(FirstNode, ltIDU);
            }
            return ltIDU;
        }
        private static List<SystemIDU> GetAllIDUInOrder(BaseConnDev Dev, List<SystemIDU> ltIDU)
        {
            // Depth-first: each outlet subtree is finished before the next, so a BranchY whose
            // pipe 1 leads to unit A and whose pipe 2 leads to a second BranchY over B and C
            // yields A, B, C. Device types not listed add nothing and end the descent there.
            switch (Dev.m_DevType)
            {
                case DevType.IDU:
                case DevType.CombineKIT:
                case DevType.AHUKIT:
                    // Combined and air-handler kits are read as P_IDU and collected like plain
                    // indoor units.
                    P_IDU IDU = Dev as P_IDU;
                    ltIDU.Add(IDU.m_IDU);
                    break;
                case DevType.BranchYCombinedKIT:
                    BranchYCombinedKIT BranchYCombined = Dev as BranchYCombinedKIT;
                    GetAllIDUInOrder(BranchYCombined.m_CombinedKIT, ltIDU);
                    break;
                case DevType.BranchY:
                    BranchY branchY = Dev as BranchY;
                    GetAllIDUInOrder(branchY.m_Pipe1.m_NextDev, ltIDU);
                    GetAllIDUInOrder(branchY.m_Pipe2.m_NextDev, ltIDU);
                    break;
                case DevType.BranchT4:
                    BranchT4 branch4 = Dev as BranchT4;
                    GetAllIDUInOrder(branch4.m_Pipe1.m_NextDev, ltIDU);
                    GetAllIDUInOrder(branch4.m_Pipe2.m_NextDev, ltIDU);
                    GetAllIDUInOrder(branch4.m_Pipe3.m_NextDev, ltIDU);
                    GetAllIDUInOrder(branch4.m_Pipe4.m_NextDev, ltIDU);
                    break;
                case DevType.BranchT8:
                    BranchT8 branch8 = Dev as BranchT8;
                    GetAllIDUInOrder(branch8.m_Pipe1.m_NextDev, ltIDU);
                    GetAllIDUInOrder(branch8.m_Pipe2.m_NextDev, ltIDU);
                    GetAllIDUInOrder(branch8.m_Pipe3.m_NextDev, ltIDU);
                    GetAllIDUInOrder(branch8.m_Pipe4.m_NextDev, ltIDU);
                    GetAllIDUInOrder(branch8.m_Pipe5.m_NextDev, ltIDU);
                    GetAllIDUInOrder(branch8.m_Pipe6.m_NextDev, ltIDU);
                    GetAllIDUInOrder(branch8.m_Pipe7.m_NextDev, ltIDU);
                    GetAllIDUInOrder(branch8.m_Pipe8.m_NextDev, ltIDU);
                    break;
            }
            // Returns the same list it was given, which every recursive call appends to.
            return ltIDU;
        }
        #endregion

    }
    


}
