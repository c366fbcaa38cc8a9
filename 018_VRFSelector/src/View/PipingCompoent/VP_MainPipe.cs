/*
 * Renders a main pipe as a polyline view. The constructor captures the current thread's dispatcher
 * and stores the model pipe. Init then computes route points relative to the upstream device's
 * entrance and places the element there, shaping the route by whether the upstream device is a
 * BranchY and whether the next device is a series mode converter. InitPipeMark builds one label
 * text from the diameters, length and elbow count, and the model's PropertyChanged handler reruns
 * it.
 */
using System;
using System.Windows;
using System.Windows.Media;
using VRFSelector.View.PipingCompoent;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;
using VRFSelector.ViewModel.Model.PipingModel;
using VRFProject;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingComponent;
using PipingComponent = VRFProject.Piping.PipingComponent;
using VRFCommon.Units;

namespace VRFSelector.View.PipingCompoent
{
    [Serializable]
    public class VP_MainPipe : VP_BasePipeEle
    {
        /// <summary>
        /// Dispatcher of the constructing thread. It is captured before Init because Init calls
        /// InitPipeMark, which writes label text through it.
        /// </summary>
        System.Windows.Threading.Dispatcher CurrDispatcher;

        public VP_MainPipe(VRFProject.Piping.PipingComponent.Device.P_MainPipe MainPipe)
            : base(MainPipe.m_Pipe)
        {
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_PMainPipe = MainPipe;
            Init();

            MainPipe.m_Pipe.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_Pipe_PropertyChanged);
            // Seeds the error flag once, since the handler only reacts to later m_IsShowError
            // changes.
            m_IsShowError = m_Pipe.m_IsShowError;
        }

        /// <summary>
        /// Names are matched as literal strings. A change to any diameter, the length or the elbow
        /// count rebuilds the whole label, and other names are ignored.
        /// </summary>
        void m_Pipe_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_douGaseHigh":
                case "m_douGaseLow":
                case "m_douLiquid":
                case "m_douLength":
                case "m_iElbows":
                    {
                        InitPipeMark();
                        break;
                    }
                case "m_IsShowError":
                    {
                        m_IsShowError = m_Pipe.m_IsShowError;
                        break;
                    }
            }
        }

      
        public VRFProject.Piping.PipingComponent.Device.P_MainPipe m_PMainPipe { get; protected set; }
        #region 初始化
        /// <summary>
        /// Points are relative to startPt, the upstream entrance, so (0,0) is the pipe origin once
        /// SetPosition(startPt) runs.
        /// </summary>
        private void Init()
        {
            var startPt = PipingCompoentFactory.GetEleEntrancePoisition(m_PMainPipe.m_UpstreamDev.m_GuidSelf);
            var stopPt = PipingCompoentFactory.GetEleEntrancePoisition(m_PMainPipe.m_Pipe.m_NextDev.m_GuidSelf);
            PointCollection pointCol = new PointCollection();
            InitPipeMark();
            // From a BranchY the line runs horizontally to 120 left of the target column, drops to
            // the target row, then turns into the target. Example: start (100,50) and stop
            // (400,250) give (0,0), (180,0), (180,200), (300,200).
            if (m_PMainPipe.m_UpstreamDev is VRFProject.Piping.PipingComponent.BranchY)
            {
                pointCol.Add(new Point(0, 0));
                pointCol.Add(new Point(-120 + stopPt.X - startPt.X, 0));
                pointCol.Add(new Point(-120 + stopPt.X - startPt.X, stopPt.Y - startPt.Y));
                pointCol.Add(new Point(stopPt.X - startPt.X, stopPt.Y - startPt.Y));
                m_PipingDiameterOffset = new Point(-120, -18);
                m_PipingLengthAndElbowOffset = new Point(-90, 0);
            }
            else
            {
                // Otherwise the line drops straight to the target row and then runs across. Both
                // labels sit on that horizontal leg, with the diameter 18 above it.
                pointCol.Add(new Point(0, 0));
                pointCol.Add(new Point(0, stopPt.Y - startPt.Y));
                pointCol.Add(new Point(stopPt.X - startPt.X, stopPt.Y - startPt.Y));
                m_PipingDiameterOffset = new Point(2, stopPt.Y - startPt.Y - 18);
                m_PipingLengthAndElbowOffset = new Point(10, stopPt.Y - startPt.Y);
            }

            // Only a next device that is a series mode converter extends the line past stopPt
            // toward its own entrance; in every other case the route ends at stopPt.
            if (m_PMainPipe.m_Pipe.m_NextDev is BaseModeCvert)
            {
                var ModeCvert = m_PMainPipe.m_Pipe.m_NextDev as BaseModeCvert;
                if (ModeCvert.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Series)
                {
                    //制冷时,无特殊情况
                    var EntrancePt = PipingCompoentFactory.GetEleEntrancePoisition(ModeCvert.m_GuidSelf);

                    switch (ModeCvert.m_DevType)
                    {
                        // Steps from the stop column to 55 above the converter entrance, across to
                        // 20 right of it, then 5 down. Example: start (100,50), stop (400,250) and
                        // entrance (500,300) give (300,195), (420,195), (420,200).
                        case VRFProject.Piping.Enum.DevType.ModeCvert2:
                            {
                                //先固定不变.取出模块和模块压缩机的连接管,将它应用于Y型分支管上,
                                pointCol.Add(new Point(stopPt.X - startPt.X, EntrancePt.Y - startPt.Y - 55));
                                pointCol.Add(new Point(EntrancePt.X - startPt.X + 20, EntrancePt.Y - startPt.Y - 55));
                                pointCol.Add(new Point(EntrancePt.X - startPt.X + 20, EntrancePt.Y - startPt.Y - 50));
                            }
                            break;
                        // These types go straight to 20 right of the entrance and then 15 below
                        // it, with no intermediate row.
                        case VRFProject.Piping.Enum.DevType.ModeCvert4:
                        case VRFProject.Piping.Enum.DevType.ModeCvert8:
                            {
                                pointCol.Add(new Point(EntrancePt.X - startPt.X + 20, EntrancePt.Y - startPt.Y));
                                pointCol.Add(new Point(EntrancePt.X - startPt.X + 20, EntrancePt.Y - startPt.Y + 15));
                            }
                            break;
                        case VRFProject.Piping.Enum.DevType.ModeCvert1:
                        // ModeCvert1 and any other type follow the ModeCvert2 pattern, with the
                        // row 20 instead of 55 above the entrance.
                        default:
                            {
                                //先固定不变.取出模块和模块压缩机的连接管,将它应用于Y型分支管上,
                                pointCol.Add(new Point(stopPt.X - startPt.X, EntrancePt.Y - startPt.Y - 20));
                                pointCol.Add(new Point(EntrancePt.X - startPt.X + 20, EntrancePt.Y - startPt.Y - 20));
                                pointCol.Add(new Point(EntrancePt.X - startPt.X + 20, EntrancePt.Y - startPt.Y - 15));
                            }
                            break;
                    }


                }
            }

            // The points are already relative to startPt, so the offset is zeroed before the
            // element is placed at startPt.
            m_Offset = new Point(0, 0);
            SetPosition(startPt);
            // Replaces the element's data context with a VmPipe holding the route points, the
            // model pipe and the first block valve.
            this.DataContext = new VmPipe() { m_Points = pointCol, 
           m_BasePipe = m_Pipe, m_BlockValve = m_PMainPipe.m_BlockValve1};
        }
        #endregion

        /// <summary>
        /// 改变管道的标签
        /// </summary>
        public override void InitPipeMark()
        {
            var pipe = m_Pipe as VRFProject.Piping.PipingComponent.CuPipe;
            string strDiameter = string.Empty;

            //管路尺寸标识单位
            if (UnitsSetting.PipeDimensionUnit == VRFCommon.Units.Enum.PipeDimensionUnit.Fraction)
            {
                // If high gas is "0", the label is liquid alone or low gas then liquid. Otherwise
                // it is high gas alone when both others are "0", else all three even if one of
                // them is "0". Fraction units join the parts with '/', other units with ';'.
                if (pipe.m_douGaseHigh.Value == "0")
                {
                    if (pipe.m_douGaseLow.Value == "0")
                    {
                        strDiameter = string.Format("{0}", pipe.m_douLiquid.Value);
                    }
                    else
                    {
                        strDiameter = string.Format("{0}/{1}", pipe.m_douGaseLow.Value, pipe.m_douLiquid.Value);
                    }
                }
                else
                {
                    if (pipe.m_douGaseLow.Value == "0" && pipe.m_douLiquid.Value == "0")
                    {
                        strDiameter = string.Format("{0}", pipe.m_douGaseHigh.Value);
                    }
                    else
                    {
                        strDiameter = string.Format("{0}/{1}/{2}", pipe.m_douGaseHigh.Value, pipe.m_douGaseLow.Value, pipe.m_douLiquid.Value);
                    }
                }
            }
            else
            {
                if (pipe.m_douGaseHigh.Value == "0")
                {
                    if (pipe.m_douGaseLow.Value == "0")
                    {
                        strDiameter = string.Format("{0}", pipe.m_douLiquid.Value);
                    }
                    else
                    {
                        strDiameter = string.Format("{0};{1}", pipe.m_douGaseLow.Value, pipe.m_douLiquid.Value);
                    }
                }
                else
                {
                    if (pipe.m_douGaseLow.Value == "0" && pipe.m_douLiquid.Value == "0")
                    {
                        strDiameter = string.Format("{0}", pipe.m_douGaseHigh.Value);
                    }
                    else
                    {
                        strDiameter = string.Format("{0};{1};{2}", pipe.m_douGaseHigh.Value, pipe.m_douGaseLow.Value, pipe.m_douLiquid.Value);
                    }
                }
            }


            // Example: non-fraction units, high "0", low "15.88", liquid "9.52", length 30 and 4
            // elbows give "15.88;9.52|30(4)" in the single diameter text block.
            string strLength = string.Format("{0}({1})", pipe.m_douLength.UIValue, pipe.m_iElbows);
            strDiameter = string.Format("{0}{1}{2}", strDiameter, '|', strLength);


            // Invoke runs the assignment on the captured dispatcher's thread and waits, so updates
            // raised on another thread still reach the label.
            CurrDispatcher.Invoke(() =>
            {
                m_PipingDiameter.Text = strDiameter;
            });
        }
    }
}
