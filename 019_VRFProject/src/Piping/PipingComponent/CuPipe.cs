/*
 * Models a copper pipe segment that carries liquid, low-pressure gas and high-pressure gas
 * dimensions, a released-refrigerant weight and a result flag, and leads to the device in
 * m_NextDev. Devices call ClearReleasedRefrigerant to reset the calculated result, and Copy or
 * SymmetryCopy to duplicate a pipe.
 */
using System;
using System.Collections.Generic;
using VRFCommon.Units;
using VRFModel.Common;

namespace VRFProject.Piping.PipingComponent
{
    [Serializable]
    public class CuPipe : BasePipe
    {
        private Weight _ReleasedRefrigerant = new Weight();
        public Weight m_ReleasedRefrigerant
        {
            get { return _ReleasedRefrigerant; }
            set { this.UpdateProper(ref _ReleasedRefrigerant, value); }
        }

        public bool CalcResultFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 是否是三管配管
        /// </summary>
        private bool _IsThreePipe;
        public bool m_IsThreePipe
        {
            get { return _IsThreePipe; }
            set { this.UpdateProper(ref _IsThreePipe, value, "m_IsThreePipe"); }
        }

        /// <summary>
        /// 液管尺寸
        /// </summary>
        private PipeDimension _douLiquid;
        public PipeDimension m_douLiquid
        {
            get { return _douLiquid; }
            set { this.UpdateProper(ref _douLiquid, value, "m_douLiquid"); }
        }

        /// <summary>
        /// 低压气管尺寸
        /// </summary>
        private PipeDimension _douGaseLow;
        public PipeDimension m_douGaseLow
        {
            get { return _douGaseLow; }
            set { this.UpdateProper(ref _douGaseLow, value, "m_douGaseLow"); }
        }

        /// <summary>
        /// 高压气管尺寸
        /// </summary>
        private PipeDimension _douGaseHigh;
        public PipeDimension m_douGaseHigh
        {
            get { return _douGaseHigh; }
            set { this.UpdateProper(ref _douGaseHigh, value, "m_douGaseHigh"); }
        }

        /// <summary>
        /// Clears the flag together with the weight, so the pipe reads as not yet calculated; a new
        /// Weight replaces the old object rather than changing it.
        /// </summary>
        public void ClearReleasedRefrigerant()
        {
            CalcResultFlag = false;
            m_ReleasedRefrigerant = new Weight();
        }

        /// <summary>
        /// Dimensions and the downstream device come from this pipe, and length, elbows, name and
        /// error flag come from cuPipe; m_NextDev is the same device object, not a copy, so the
        /// result leads where this pipe leads.
        /// </summary>
        public CuPipe SymmetryCopy(CuPipe cuPipe)
        {
            CuPipe temp = new CuPipe();

            temp._douLiquid = this._douLiquid;
            temp._douGaseLow = this._douGaseLow;
            temp._douGaseHigh = this._douGaseHigh;

            temp.m_NextDev = this.m_NextDev;
            temp.m_douLength = cuPipe.m_douLength.Copy();//如果是返回的Object类型，是需要调用ICloneable中的Copy函数
            temp.m_iElbows = cuPipe.m_iElbows;
            temp.m_DevName = cuPipe.m_DevName;

            temp.m_IsShowError = cuPipe.m_IsShowError;

            return temp;
        }

        /// <summary>
        /// Released refrigerant, CalcResultFlag and m_IsThreePipe are not carried over and keep
        /// their defaults in the new pipe.
        /// </summary>
        public override BasePipe Copy(ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            CuPipe temp = new CuPipe();

            temp._douLiquid = this._douLiquid;
            temp._douGaseLow = this._douGaseLow;
            temp._douGaseHigh = this._douGaseHigh;

            // The downstream device is copied through the shared Guid dictionary, so a device
            // already copied is reused; a pipe with no downstream device keeps null.
            if(this.m_NextDev!=null)
                temp.m_NextDev = this.m_NextDev.Copy(ref ListOfGuid);

            temp.m_douLength = this.m_douLength.Copy();
            temp.m_iElbows = this.m_iElbows;
            temp.m_DevName = this.m_DevName;

            temp.m_IsShowError = this.m_IsShowError;

            return temp;
        }
    }
}
