/*
 * Renders a water pipe from a point list and start offset chosen by its owner, with a VmPipe data
 * context holding those points and the model pipe. Changes to length, elbows or diameter rebuild
 * both label texts through the constructing thread's dispatcher, and error-flag changes are copied
 * across.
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

namespace VRFSelector.View.PipingCompoent
{
    [Serializable]
    public class VP_WaterPipe : VP_BasePipeEle
    {

        System.Windows.Threading.Dispatcher CurrDispatcher;
        public VP_WaterPipe(VRFProject.Piping.PipingComponent.WaterPipe Pipe, PointCollection Points,Point offset)
            : base(Pipe)
        {
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_Offset = offset;
            // Labels are filled before subscribing, so they show current values at once; the
            // dispatcher must already be captured.
            InitPipeMark();
            Pipe.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Pipe_PropertyChanged);
            // Seeds the error flag, since the handler only reacts to later changes.
            m_IsShowError = Pipe.m_IsShowError;
            this.DataContext = new VmPipe() 
            { m_Points = Points 
            , m_BasePipe = Pipe
            };
        }

        void Pipe_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_douLength":
                case "m_iElbows":
                case "m_strDiameter":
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

        /// <summary>
        /// 改变水管的标签
        /// </summary>
        public override void InitPipeMark()
        {
            var pipe = m_Pipe as VRFProject.Piping.PipingComponent.WaterPipe;
            // A null or empty diameter is shown as "0". Example: length 12, 3 elbows and symbol
            // "m" give "12 m  (3)".
            string strDiameter = "0";
            if (!string.IsNullOrEmpty(pipe.m_strDiameter))
            { strDiameter = pipe.m_strDiameter; }

            string strLength = string.Format("{0} {1}  ({2})", pipe.m_douLength.UIValue, VRFCommon.Units.UnitsSymbol.LengthSymbol, pipe.m_iElbows);

            // Both texts are set in one dispatcher call on the owning thread.
            CurrDispatcher.Invoke(() =>
            {
                m_PipingDiameter.Text = strDiameter; 
                m_PipingLengthAndElbow.Text = strLength;
            });
        }
    }
}
