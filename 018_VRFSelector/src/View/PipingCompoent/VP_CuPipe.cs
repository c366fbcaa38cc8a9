/*
 * Copper-pipe element on the piping canvas that shows a size label built from its CuPipe model.
 * The constructor records the creating thread's dispatcher and builds the label once. It then
 * listens for model property changes and rebuilds the label when the diameters, length or elbow
 * count change. The label is written through that dispatcher, so changes raised on other threads
 * still reach the TextBlock.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using VRFCommon.Units;
using VRFModel.Common;
using VRFProject.Piping.PipingComponent;
using VRFSelector.ViewModel.Model.PipingModel;

namespace VRFSelector.View.PipingCompoent
{
    /// <summary>
    /// 铜管
    /// </summary>
    [Serializable]
    public class VP_CuPipe : VP_BasePipeEle
    {
        #region Construction

        public VP_CuPipe(CuPipe Pipe, PointCollection Points,Point offset) : base(Pipe)
        {
            // Dispatcher.FromThread gives the dispatcher of the thread constructing the element;
            // it must be assigned before InitPipeMark on the next lines, which invokes through it.
            CurrDispatcher = Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_Offset = offset;
            this.InitPipeMark();

            //注册属性更新时的回调函数
            Pipe.PropertyChanged += new PropertyChangedEventHandler(Pipe_PropertyChanged);

            // Takes the initial error flag from the base pipe model; later changes arrive through
            // Pipe_PropertyChanged.
            m_IsShowError = m_Pipe.m_IsShowError;

            DataContext = new VmPipe
            {
                m_Points = Points,
                m_BasePipe = Pipe
            };
        }

        private Dispatcher CurrDispatcher;

        private void Pipe_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Every change that affects the label text rebuilds the whole label; other
                // properties are ignored.
                case "m_douGaseHigh":
                case "m_douGaseLow":
                case "m_douLiquid":
                case "m_douLength":
                case "m_iElbows":
                    this.InitPipeMark();
                    break;
                case "m_IsShowError":
                    m_IsShowError = m_Pipe.m_IsShowError;
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region 公开函数
        public override void InitPipeMark()
        {
            CuPipe pipe = this.m_Pipe as CuPipe;
            string strDiameter = string.Empty;
            // With high-gas "0", the label is liquid alone when low-gas is "0", low-gas alone when
            // liquid is "0", and otherwise low-gas and liquid. With a non-zero high-gas, it is
            // high-gas alone when both others are "0", and otherwise all three, zeros included.
            // Fraction units join parts with "/", and all other units use ";".
            if (UnitsSetting.PipeDimensionUnit == VRFCommon.Units.Enum.PipeDimensionUnit.Fraction)
            {
                // Zero is recognised only as the exact text "0".
                if (pipe.m_douGaseHigh.Value == "0")
                {
                    if (pipe.m_douGaseLow.Value == "0")
                    {
                        strDiameter = string.Format("{0}", pipe.m_douLiquid.Value);
                    }
                    else
                    {
                        if (pipe.m_douLiquid.Value == "0")
                        {
                            strDiameter = string.Format("{0}", pipe.m_douGaseLow.Value);
                        }
                        else
                        {
                            strDiameter = string.Format("{0}/{1}", pipe.m_douGaseLow.Value,pipe.m_douLiquid.Value);
                        }
                    }
                }
                else
                {
                    if (pipe.m_douGaseLow.Value == "0" && pipe.m_douLiquid.Value == "0")
                    {
                        strDiameter =string.Format("{0}", pipe.m_douGaseHigh.Value);
                    }
                    else
                    {
                        strDiameter = string.Format("{0}/{1}/{2}", pipe.m_douGaseHigh.Value, pipe.m_douGaseLow.Value,pipe.m_douLiquid.Value);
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
                        if (pipe.m_douLiquid.Value == "0")
                        {
                            strDiameter = string.Format("{0}", pipe.m_douGaseLow.Value);
                        }
                        else
                        {
                            // For example, high "0", low "15.88" and liquid "9.52" give
                            // "15.88;9.52".
                            strDiameter = string.Format("{0};{1}", pipe.m_douGaseLow.Value, pipe.m_douLiquid.Value);
                        }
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
            // The length in display units is followed by the elbow count in brackets and appended
            // after a "|": the example above with length 12 and 3 elbows becomes
            // "15.88;9.52|12(3)".
            string strLength = string.Format("{0}({1})", pipe.m_douLength.UIValue, pipe.m_iElbows);
            strDiameter = string.Format("{0}{1}{2}", strDiameter, "|", strLength);
            // Invoke is synchronous: a caller on another thread waits until the UI thread has
            // written the text.
            CurrDispatcher.Invoke(() =>
            {
                m_PipingDiameter.Text = strDiameter;
            });
        }
        #endregion
    }
}
