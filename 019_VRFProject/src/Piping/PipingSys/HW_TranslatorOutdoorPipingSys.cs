/*
 * Outdoor piping system for a hot-water translator. It wires the first outdoor unit, the main
 * pipe, a translator unit and a water tank into one chain, with a placeholder where the indoor
 * side attaches. InitWaterSys builds that chain from the bound hot-water system and lays it out,
 * and ConnectIdrToTranslator swaps the placeholder for a real device. The calculation methods
 * return lengths and falls along the chain and record the pipes or devices they use. Copy rebuilds
 * the system from a GUID map that must already hold copies of its devices.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using VRFCommon.Units;

using VRFModel.Common;
using VRFModel.OutdoorUnit;
using VRFModel.Piping;
using VRFModel.HotWater;

using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.Helper;

namespace VRFProject.Piping.PipingSys
{
    [Serializable]
    public class HW_TranslatorOutdoorPipingSys : BaseOutdoorPipingSys
    {
        /// <summary>
        /// InitWaterSys reads this, so Reset needs an instance built by the binding constructor or
        /// filled by Copy; the parameterless constructor leaves it null.
        /// </summary>
        private HotWaterSystem _HWSys;

        private P_WaterTank _WaterTank;
        private P_Translator _Translator;
        public HW_TranslatorOutdoorPipingSys(VRFModel.OutdoorUnit.BaseODUInfo _BasicUnits, VRFModel.HotWater.HotWaterSystem HWSys)
            : base(_BasicUnits)
        {
            // Bound before InitWaterSys reads the first tank and generator from it; InitWaterSys
            // also dereferences m_MainPipe and m_obODU[0], which must exist once the base
            // constructor has run.
            this._HWSys = HWSys;
            //和热水系统绑定
            InitWaterSys();
        }

        public HW_TranslatorOutdoorPipingSys()
            : base()
        {
            
        }

        public P_WaterTank m_WaterTank
        {
            get { return _WaterTank; }
            set
            {
                UpdateProper<P_WaterTank>(ref _WaterTank, value, "m_WaterTank");
            }
        }
        public P_Translator m_Translator
        {
            get { return _Translator; }
            set
            {
                UpdateProper<P_Translator>(ref _Translator, value, "m_Translator");
            }
        }
        /// <summary>
        /// Rebuilds the tank, translator and links from _HWSys, replacing any earlier ones and
        /// reattaching a fresh indoor placeholder.
        /// </summary>
        public override void Reset()
        {
            //开始创建 2个设备 过渡器 水箱。       
            InitWaterSys();
        }
        #region 热水设备初始化
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitWaterSys()
        {
            //水箱 模块
            P_WaterTank m_TempWater = new P_WaterTank();
            // Only the first water tank and the first generator are used; an empty list throws
            // here.
            m_TempWater.m_WaterTank = _HWSys.m_obWaterTanks[0];
            _WaterTank = m_TempWater;

            //热水水机组
            P_Translator m_TempTranslator = new P_Translator();
            m_TempTranslator.m_Translator = _HWSys.m_obGenerator[0];
            _Translator = m_TempTranslator;


            //室外机大管到热水模块
            m_MainPipe.m_Pipe.m_NextDev = _Translator;
            // Links are set in both directions: each pipe's m_NextDev and each device's
            // m_UpstreamDev.
            _Translator.m_UpstreamDev = m_MainPipe;

            // The ODU and the main pipe point at each other as upstream; the ODU gets no
            // downstream link.
            m_MainPipe.m_UpstreamDev = m_obODU[0]; //ODU为终端设备，未给其赋予下游设备

            m_obODU[0].m_UpstreamDev = m_MainPipe;

            //热水过渡器到水箱
            _Translator.m_ToWaterTank.m_NextDev = m_WaterTank;
            m_WaterTank.m_UpstreamDev = _Translator;


            //过渡器到IDU
            XDev p = new XDev();
            // A placeholder XDev holds the indoor end until ConnectIdrToTranslator replaces it.
            _Translator.m_ToIndoor.m_NextDev = p;
            p.m_UpstreamDev = _Translator;

            // Layout runs last, after every link exists.
            SetIdrPipingSysPosition(m_MainPipe);
        }

        /// <summary>
        /// 热水过渡器到IDU
        /// </summary>
        /// <param name="ReplacedDev"></param>
        public void ConnectIdrToTranslator(BaseConnDev ReplacedDev)
        {
            // ReplacedDev becomes the translator's indoor device and points back to it as
            // upstream; the layout is then recomputed.
            _Translator.m_ToIndoor.m_NextDev = ReplacedDev;
            ReplacedDev.m_UpstreamDev = _Translator;

            SetIdrPipingSysPosition(m_MainPipe);
        }

        #region 位置设置
        public void SetIdrPipingSysPosition(P_MainPipe MainPipe)
        {
            // The layout point is (start, end): start is 2 when the main pipe has a first block
            // valve and 1 otherwise, and end is 3 when its upstream is a BranchY and 2 otherwise.
            // For example, a valve with a non-branch upstream gives (2, 2).
            double start = 0, end = 0;
            if (MainPipe.m_UpstreamDev is BranchY)
            {
                end = 3;
            }
            else
            {
                end = 2;
            }

            if (MainPipe.m_BlockValve1 != null)
            {
                start = 2;
            }
            else
            {
                start = 1;
            }

            MainPipe.m_IdrPoint = new System.Windows.Point(start, end);

            PipingHelper.SetPosition_Idr(MainPipe, MainPipe.m_IdrPoint, false);
        }
        #endregion
        #region 计算

        /// <summary>
        /// 计算液管长度
        /// </summary>
        public double GetLengthODU_Translator(List<BasePipe> PathPipes = null)
        {
            // A null list is replaced by a local one, so the pipe is recorded only when the caller
            // passes its own list.
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }
            PathPipes.Add(m_MainPipe.m_Pipe);

            return m_MainPipe.m_Pipe.m_douLength.CalcValue;
        }
        /// <summary>
        /// 液管坠差
        /// </summary>
        /// <returns></returns>
        public double GetFallODU_Translator(List<BaseConnDev> ltDevs = null)
        {
            if (ltDevs == null)
            {
                ltDevs = new List<BaseConnDev>();
            }
            ltDevs.Add(m_Translator);

            // Absolute value, so a translator above or below the outdoor unit gives the same
            // positive fall.
            return Math.Abs(m_Translator.m_Translator.m_FallToODU.CalcValue);

        }
        public double GetFallTranslator_WaterTank(List<BaseConnDev> ltDevs = null)
        {
            if (ltDevs == null)
            {
                ltDevs = new List<BaseConnDev>();
            }

            ltDevs.Add(m_Translator);
            ltDevs.Add(m_WaterTank);
            // Absolute difference of the two falls, each measured to the outdoor unit; for
            // example, falls of 3 and -2 give 5.
            return Math.Abs(m_Translator.m_Translator.m_FallToODU.CalcValue - m_WaterTank.m_WaterTank.m_FallToODU.CalcValue);

        }
        public double GetLengthTranslator_WaterTank(List<BasePipe> PathPipes = null)
        {
            if (PathPipes == null)
            {
                PathPipes = new List<BasePipe>();
            }
            PathPipes.Add(m_Translator.m_ToWaterTank);
            return m_Translator.m_ToWaterTank.m_douLength.CalcValue;
        }
        #endregion
        #endregion


        /// <summary>
        /// Returns the main pipe, the translator-to-indoor pipe and the translator-to-tank pipe, in
        /// that order.
        /// </summary>
        public List<CuPipe> GetAllPipes()
        {
            List<CuPipe> pipes = new List<CuPipe>();

            pipes.Add(m_MainPipe.m_Pipe);
            pipes.Add(m_Translator.m_ToIndoor);
            pipes.Add(m_Translator.m_ToWaterTank);
            return pipes;
        }

        //获取分支到室内机的长度
        internal Length GetLengthBetweenBranchAndIndoor(int LengFlag, ref List<BasePipe> PathPipes)
        {
            try
            {
                // Only the first branch is used, and its m_Pipe2 is added to PathPipes in both
                // cases, so PathPipes must not be null.
                double length = 0;
                //目前只布到第一个分支上
                BranchY brach = m_obBranch[0];

                Length tempLength;

                //直接展开的分支情况
                if (LengFlag == 0)
                {
                    // For LengFlag 0 the result is the plain pipe length, with no elbow allowance.
                    tempLength = brach.m_Pipe2.m_douLength;
                    length = tempLength.CalcValue;
                }
                else
                {
                    //分支上连接了一个模块
                    //对于连接的模块 加上和连接管数量一致的当量长度
                    {
                        // For any other LengFlag the result is a fixed 0.5 for the connected
                        // module, plus the pipe length, plus 0.5 per elbow; length 10 with 2
                        // elbows gives 0.5 + 10 + 1 = 11.5.
                        length = length + 0.5;//加上模块的当量长度
                    }

                    tempLength = brach.m_Pipe2.m_douLength;
                    length = length + tempLength.CalcValue + brach.m_Pipe2.m_iElbows * 0.5;
                }

                PathPipes.Add(brach.m_Pipe2);

                // Only CalcValue is set on the returned Length.
                return new Length()
                {
                    CalcValue = length,

                };
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        public override BaseOutdoorPipingSys Copy(ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            HW_TranslatorOutdoorPipingSys sys = new HW_TranslatorOutdoorPipingSys();

            // The ODU info, outdoor units, branches, tank and translator are looked up rather than
            // copied, so the map must already contain their copies, and a missing GUID throws
            // KeyNotFoundException. Only the main pipe is copied here.
            sys.m_SysODU = ListOfGuid[m_SysODU.m_GuidSelf] as BaseODUInfo;
            sys.m_MainPipe = (P_MainPipe)m_MainPipe.Copy(ref ListOfGuid);
            foreach (var item in m_obODU)
            {
                sys.m_obODU.Add(ListOfGuid[item.m_GuidSelf] as P_ODU);
            }
            foreach (var item in m_obBranch)
            {
                sys.m_obBranch.Add(ListOfGuid[item.m_GuidSelf] as BranchY);
            }
            // The hot-water system is found by scanning the map's values: if several match, the
            // last one enumerated wins, and if none matches, _HWSys stays null.
            foreach (var item in ListOfGuid.Values)
            {
                if (item is HotWaterSystem)
                {
                    sys._HWSys = item as HotWaterSystem;
                }
            }

            sys._WaterTank = ListOfGuid[_WaterTank.m_GuidSelf] as P_WaterTank;
            sys._Translator = ListOfGuid[_Translator.m_GuidSelf] as P_Translator;

            sys.m_PipingSysType = m_PipingSysType;
            return sys;

        }
    }
}
