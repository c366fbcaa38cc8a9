/*
 * Abstract base for mode-converter devices. It holds a PipingModeConverter, the downstream copper
 * pipe, the converter type, a fall value to the outdoor unit and a drop-from-IDU value. Subclasses
 * supply refrigerant clearing and the positional canvas branch-pipe operations.
 */
using VRFModel.Piping.PipeDevice;
using VRFProject.Piping.Enum;
using System;
using VRFCommon.Units;
using VRFModel.Enum;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelectionCanvas.Enum;

namespace VRFProject.Piping.PipingComponent
{
    /// <summary>
    /// 模式转换/高差控制/高差单位
    /// </summary>
    [Serializable]
    public abstract class BaseModeCvert : BaseConnDev
    {
        /// <summary>
        /// Created with each instance, unlike the fall and drop values, which start at their type
        /// defaults.
        /// </summary>
        private PipingModeConverter _ModeConverter = new PipingModeConverter();
        private CuPipe _Pipe_Next = new CuPipe();
        private ModeCvertType _ModeCvertType;

        private Length _douFailToODU;
        private DropFromIdu _IsAboveOdu;
        public abstract void ClearReleasedRefrigerant();



        public abstract void InitCanvasBranchPipe(PointPosition position = PointPosition.Left);

        public abstract void ReplaceCanvasBranchPipe(PointPosition position, BasePipe basePipe = null);

        public abstract BasePipe GetBranchPipe(PointPosition position);
        #region Property
        public CuPipe m_Pipe_Next
        {
            // The getter recreates the pipe when the field is null, so callers always receive a
            // CuPipe, even after null was assigned.
            get
            {
                if (_Pipe_Next == null)
                {
                    _Pipe_Next = new CuPipe();
                }
                return _Pipe_Next;
            }
            set
            {
                UpdateProper<CuPipe>(ref _Pipe_Next, value, "m_Pipe_Next");
            }
        }

        public ModeCvertType m_ModeCvertType
        {
            get { return _ModeCvertType; }
            set
            {
                UpdateProper<ModeCvertType>(ref _ModeCvertType, value, "m_ModeCvertType");
            }
        }
        public Length m_douFailToODU 
        { 
            get { return _douFailToODU; } 
            set
            {
                UpdateProper<Length>(ref this._douFailToODU, value, "m_douFailToODU");
            }
        }
        public DropFromIdu m_IsAboveOdu 
        { 
            get { return _IsAboveOdu; } 
            set
            {
                UpdateProper<DropFromIdu>(ref this._IsAboveOdu, value, "m_IsAboveOdu");
            }
        }


        /// <summary>
        /// An auto-property that bypasses UpdateProper, unlike the other members here.
        /// </summary>
        public bool Is_Diff_ModeCvertType { get; set; }

        public PipingModeConverter m_ModeConverter
        {
            get { return _ModeConverter; }
            set
            {
                UpdateProper<PipingModeConverter>(ref _ModeConverter, value, "m_ModeConverter");
            }
        }
        #endregion

    }
}
