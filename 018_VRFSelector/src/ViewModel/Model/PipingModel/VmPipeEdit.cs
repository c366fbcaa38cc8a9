/*
 * Edits one pipe element on the piping canvas and writes each edited value straight back into the
 * pipe model behind it. The constructor copies name, length and elbow count into backing fields
 * without going through the setters. InitPipeData then builds the stop-valve choice list, but only
 * for a main pipe. The name, length, elbow, SSV-use and SSV-length setters push into the model at
 * once. The chosen valve itself reaches the model only when SetMainPipeBlockValve is called.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.Enum;
using VRFModel.Piping.PipeDevice;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent;
using VRFSelector.View.PipingCompoent;
using VRFSelector.View.ViewCommon;


namespace VRFSelector.ViewModel.Model.PipingModel
{
    [Serializable()]
    public class VmPipeEdit : BaseViewModel
    {
        private VP_BasePipeEle _VP_Pipe;

        /// <summary>
        /// 用于判断当前管道是否可以使用SSV
        /// </summary>
        private ODUType currSysODUType;

        /// <summary>
        /// Setting this also copies the flag into the main-pipe model; for any other pipe kind only
        /// the view-model value changes. The backing field starts true.
        /// </summary>
        public bool m_IsUseSSV
        {
            get { return _IsUseSSV; }
            set
            {
                UpdateProperty(ref _IsUseSSV, value);
                VP_MainPipe MainPipe = _VP_Pipe as VP_MainPipe;
                if (MainPipe != null)
                {
                    MainPipe.m_PMainPipe.m_IsUseSSV = _IsUseSSV;
                }
            }
        }
        public bool m_IsSelectSSV { get { return _IsSelectSSV; } set { UpdateProperty(ref _IsSelectSSV, value); } }

        #region 管道属性

        private string _Unit;
        public string m_Unit { get { return _Unit; } }

        private string _PipeName;
        public string m_PipeName
        {
            get { return _PipeName; }
            set
            {
                UpdateProperty(ref _PipeName, value);
                _VP_Pipe.m_Pipe.m_DevName = _PipeName;
            }
        }
        private double _douLength;
        public double m_douLength
        {
            get { return _douLength; }
            set
            {
                UpdateProperty(ref _douLength, value);
                // A new Length is built on each write and only its UIValue is set, so the model
                // receives the value in display units and its previous Length object is replaced
                // rather than modified.
                Length SsvLength = new Length();
                SsvLength.UIValue = _douLength;
                _VP_Pipe.m_Pipe.m_douLength = SsvLength;
            }
        }

        private double _douSSVLength;
        /// <summary>
        /// Caps the SSV pipe length at the pipe length, e.g. SSV 12 with pipe 10 becomes 10. The
        /// assignment runs through the m_douSSVLength setter, so the capped value also reaches the
        /// current valve's pipe.
        /// </summary>
        public void ClampSSVLength()
        {
            if (m_douSSVLength > m_douLength)
            {
                m_douSSVLength = m_douLength;
            }
        }
        public double m_douSSVLength
        {
            get { return _douSSVLength; }
            set
            {
                UpdateProperty(ref _douSSVLength, value);
                Length SsvLength = new Length();
                SsvLength.UIValue = _douSSVLength;
                // Only a main pipe that already carries a valve receives the length; otherwise the
                // value stays here until SetMainPipeBlockValve writes it to the chosen valve.
                if ((_VP_Pipe as VP_MainPipe) != null && (_VP_Pipe as VP_MainPipe).m_PMainPipe.m_BlockValve1 != null)
                {
                    (_VP_Pipe as VP_MainPipe).m_PMainPipe.m_BlockValve1.m_Pipe1.m_douLength = SsvLength;
                }

            }
        }

        private int _iCount;
        public int m_iCount
        {
            get { return _iCount; }
            set
            {
                UpdateProperty(ref _iCount, value);
                _VP_Pipe.m_Pipe.m_iElbows = _iCount;
            }
        }
        #endregion

        #region 单向阀属性
        private bool _IsSelectSSV;
        private bool _IsUseSSV = true;
        private BaseBlockValve blockValveSelected;
        public BaseBlockValve m_BlockValveSelected
        {
            get
            {
                return blockValveSelected;
            }
            set
            {
                // While IsVmChange is true, assigning null is ignored and the previous selection
                // is kept; at any other time null is stored like any other value.
                if (IsVmChange && value == null)
                {

                }
                else
                {
                    UpdateProperty(ref blockValveSelected, value);
                }


            }
        }
        private ObservableCollection<BaseBlockValve> blockValves = new ObservableCollection<BaseBlockValve>();
        public ObservableCollection<BaseBlockValve> m_BlockValves
        {
            get
            {
                return blockValves;
            }
            set
            {
                UpdateProperty(ref blockValves, value);
            }
        }
        public bool IsVmChange = false;

        #endregion

        /// <summary>
        /// 修改 管道属性
        /// </summary>
        /// <param name="CurrVmPiping"></param>
        /// <param name="VP_Pipe"></param>
        public VmPipeEdit(BaseVmPiping CurrVmPiping, VP_BasePipeEle VP_Pipe)
        {
            // Backing fields are set directly so that loading does not write the same values back
            // into the model through the setters.
            _VP_Pipe = VP_Pipe;
            currSysODUType = CurrVmPiping.GetSystemODUType();

            _PipeName = _VP_Pipe.m_Pipe.m_DevName;
            _douLength = _VP_Pipe.m_Pipe.m_douLength.UIValue;
            InitPipeData();

            _iCount = _VP_Pipe.m_Pipe.m_iElbows;
            _Unit = UnitsSymbol.LengthSymbol;
        }



        private void InitPipeData()
        {
            DBBlockValvePlanHelper BlockVlvHelper = DBBlockValvePlanHelper.GetInstance();

            // Valve choices exist only for a main pipe in a system whose outdoor type has no
            // built-in SSV; every other pipe ends with m_IsSelectSSV false.
            if ((_VP_Pipe as VP_MainPipe) != null && !this.currSysODUType.m_IsSSVBulitIn)
            {
                // Each plan of the system's SSV group is added at most once per ID, and only if it
                // is an outdoor valve, wrapped in a new BlockValve1.
                foreach (PipingBlockValve item in BlockVlvHelper.GetBlockValvePlan(this.currSysODUType.m_SSVGroup))
                {
                    //根据Group加阀
                    if (m_BlockValves.FirstOrDefault(ssv => ssv.m_BlockValve.m_ID == item.m_ID) == null && item.m_BlockValveType == BlockValveType.Outdoor)
                    {
                        BlockValve1 C = new BlockValve1(false);
                        C.m_BlockValve = item;
                        m_BlockValves.Add(C);
                    }
                }
                // If no plan qualified, the list stays empty and m_IsSelectSSV keeps its default
                // false. Otherwise the model's current valve, SSV-use flag and valve pipe length
                // are loaded through the setters, which write the same values straight back to the
                // model.
                if (m_BlockValves.Count != 0)
                {
                    m_BlockValveSelected = ((_VP_Pipe as VP_MainPipe).m_PMainPipe.m_BlockValve1);
                    m_IsUseSSV = (_VP_Pipe as VP_MainPipe).m_PMainPipe.m_IsUseSSV;
                    if ((_VP_Pipe as VP_MainPipe).m_PMainPipe.m_BlockValve1 != null)
                    {
                        m_douSSVLength = (_VP_Pipe as VP_MainPipe).m_PMainPipe.m_BlockValve1.m_Pipe1.m_douLength.UIValue;
                    }


                    // An entry with a null plan is put at the front as the no-valve choice;
                    // selecting it makes SetMainPipeBlockValve remove the model valve. It is
                    // inserted after the selection is read, so it is not the initial selection.
                    BlockValve1 C = new BlockValve1(false);
                    C.m_BlockValve = null;
                    m_BlockValves.Insert(0, C);
                    m_IsSelectSSV = true;
                }
            }
            else
            {
                this.m_IsSelectSSV = false;
            }
        }

        /// <summary>
        /// Highlights the element and scrolls its parent canvas so the element's top sits near
        /// mid-view. The offset is top minus half the canvas height, capped at the scrollable
        /// height. For example, top 900 and height 600 give 600, which is capped to 500 when 500 is
        /// scrollable. Without a DesignerCanvas parent only the highlight flag changes.
        /// </summary>
        public void SetHightLight(bool IsHightLight)
        {
            this._VP_Pipe.m_IsHightLight = IsHightLight;
            DesignerCanvas parent = _VP_Pipe.Parent as DesignerCanvas;
            double top = Canvas.GetTop(_VP_Pipe);
            if (parent != null)
            {
                double scrollViewOffSet = top - 0.5 * parent.ActualHeight;
                scrollViewOffSet = scrollViewOffSet < parent.ScrollView.ScrollableHeight ? scrollViewOffSet : parent.ScrollView.ScrollableHeight;
                parent.ScrollView.ScrollToVerticalOffset(scrollViewOffSet);
            }
        }


        /// <summary>
        /// Sets the error flag when the computed length is zero or negative and clears it
        /// otherwise, so it must be called again after a length change for the flag to follow.
        /// </summary>
        public void SetShowError()
        {
            if (_VP_Pipe.m_Pipe.m_douLength.CalcValue <= 0)
            {
                _VP_Pipe.m_Pipe.m_IsShowError = true;
            }
            else _VP_Pipe.m_Pipe.m_IsShowError = false;
        }
        /// <summary>
        /// 设置主管单向阀
        /// </summary>
        public void SetMainPipeBlockValve()
        {
            // Nothing happens for a non-main pipe or when no entry is selected. A selected plan
            // replaces the model valve only if there is none or its ID differs, so re-selecting
            // the same plan keeps the existing valve object. The SSV length is then written to
            // that valve's pipe.
            VP_MainPipe VP_MainPipe = _VP_Pipe as VP_MainPipe;
            if (VP_MainPipe != null && this.m_BlockValveSelected != null)
            {
                if (this.m_BlockValveSelected.m_BlockValve != null)
                {
                    if ((VP_MainPipe.m_PMainPipe.m_BlockValve1 == null) || (VP_MainPipe.m_PMainPipe.m_BlockValve1.m_BlockValve.m_ID != this.m_BlockValveSelected.m_BlockValve.m_ID))
                    {
                        VP_MainPipe.m_PMainPipe.m_BlockValve1 = (BlockValve1)this.m_BlockValveSelected;
                    }

                    Length SsvLength = new Length();
                    SsvLength.UIValue = m_douSSVLength;
                    VP_MainPipe.m_PMainPipe.m_BlockValve1.m_Pipe1.m_douLength = SsvLength;
                }
                else
                {
                    VP_MainPipe.m_PMainPipe.m_BlockValve1 = null;
                }
            }
        }
    }
}
