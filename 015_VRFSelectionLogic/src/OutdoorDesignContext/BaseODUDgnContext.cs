/*
 * Holds the design inputs for selecting an outdoor unit: pipe limits, altitude, cooling, heating
 * and water conditions, the summed indoor requirements and capacity, a capacity-ratio range, load
 * ratios, the power supply, the function type and flags. Each public property keeps its own
 * private field and passes the field, the new value and the property name to UpdateProper from
 * BaseModel. Copy builds a second instance through the public setters and duplicates each
 * reference-typed value with its own Copy. Reading the power supply rewrites its voltage text in
 * place, so reads, including the one Copy makes, can change the stored object.
 */
using System;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;

namespace VRFSelectionLogic.OutdoorDesignContext
{
    [Serializable]
    public class BaseODUDgnContext : BaseModel
    {
        private string _strSeriesFlag;

        /// <summary>
        /// Only the altitude field below starts with an instance. Every other reference-typed value
        /// stays null until it is assigned through its property.
        /// </summary>
        private Length _douMaxLength;

        private Length _douMaxFail;

        /// <summary>
        /// Because this is the only unit field that starts filled, Clear and Copy cannot rely on
        /// the others being present.
        /// </summary>
        private Length _douAltitude = new Length();

        private dgnCondition_C _dgnCondition_C;

        private dgnCondition_H _dgnCondition_H;

        private dgnCondition_W _dgnCondition_W;

        private Energy _SysIDUReq_C;

        private Energy _SysIDUReq_H;

        private Energy _SysIDUReq_S;

        private WindVol _douWindLoad;

        private Energy _SysIDUCapa;

        private CapaRange _SysCapaRatioRange;

        private double _ParticalLoadRatio;

        private double _douDgnCapaRatio;

        private ElectricSource _ElectricSource;

        private FuncType _FuncType;

        private bool _IsManualSelected;

        private bool _IsCanvas = false;

        private bool _Is_Access_XRZ = false;

        public string m_strSeriesFlag { get { return _strSeriesFlag; } set { UpdateProper<string>(ref _strSeriesFlag, value, "m_strSeriesFlag"); } }

        public Length m_douMaxLength { get { return _douMaxLength; } set { UpdateProper<Length>(ref _douMaxLength, value, "m_douMaxLength"); } }

        public Length m_douMaxFail { get { return _douMaxFail; } set { UpdateProper<Length>(ref _douMaxFail, value, "m_douMaxFail"); } }

        public Length m_douAltitude { get { return _douAltitude; } set { UpdateProper<Length>(ref _douAltitude, value, "m_douAltitude"); } }

        public dgnCondition_C m_dgnCondition_C { get { return _dgnCondition_C; } set { UpdateProper<dgnCondition_C>(ref _dgnCondition_C, value, "m_dgnCondition_C"); } }

        public dgnCondition_H m_dgnCondition_H { get { return _dgnCondition_H; } set { UpdateProper<dgnCondition_H>(ref _dgnCondition_H, value, "m_dgnCondition_H"); } }

        public dgnCondition_W m_dgnCondition_W { get { return _dgnCondition_W; } set { UpdateProper<dgnCondition_W>(ref _dgnCondition_W, value, "m_dgnCondition_W"); } }

        public Energy m_SysIDUReq_C { get { return _SysIDUReq_C; } set { UpdateProper<Energy>(ref _SysIDUReq_C, value, "m_SysIDUReq_C"); } }

        public Energy m_SysIDUReq_H { get { return _SysIDUReq_H; } set { UpdateProper<Energy>(ref _SysIDUReq_H, value, "m_SysIDUReq_H"); } }

        public Energy m_SysIDUReq_S { get { return _SysIDUReq_S; } set { UpdateProper<Energy>(ref _SysIDUReq_S, value, "m_SysIDUReq_S"); } }

        public WindVol m_douWindLoad { get { return _douWindLoad; } set { UpdateProper<WindVol>(ref _douWindLoad, value, "m_douWindLoad"); } }

        public Energy m_SysIDUCapa { get { return _SysIDUCapa; } set { UpdateProper(ref _SysIDUCapa, value, "m_SysIDUCapa"); } }

        public CapaRange m_SysCapaRatioRange { get { return _SysCapaRatioRange; } set { UpdateProper<CapaRange>(ref _SysCapaRatioRange, value, "m_SysCapaRatioRange"); } }

        public double m_ParticalLoadRatio { get { return _ParticalLoadRatio; } set { UpdateProper<double>(ref _ParticalLoadRatio, value, "m_ParticalLoadRatio"); } }

        public double m_douDgnCapaRatio { get { return _douDgnCapaRatio; } set { UpdateProper(ref _douDgnCapaRatio, value, "m_douDgnCapaRatio"); } }

        /// <summary>
        /// The getter requires both the stored power supply and its Voltage to be set, since it
        /// reads Voltage before returning anything.
        /// </summary>
        public ElectricSource m_ElectricSource
        {
            get
            {
                if (_ElectricSource.Voltage.Contains("/"))
                {
                    // Every "/" in the stored voltage text is replaced with "~", for example "A/B"
                    // becomes "A~B". The change is written back to the held object without going
                    // through UpdateProper, and later reads find no "/" and return it unchanged.
                    _ElectricSource.Voltage = _ElectricSource.Voltage.Replace("/", "~");
                    return _ElectricSource;
                }
                else
                {
                    return _ElectricSource;
                }
            }
            set
            {
                UpdateProper<ElectricSource>(ref _ElectricSource, value, "m_ElectricSource");
            }
        }

        public FuncType m_FuncType { get { return _FuncType; } set { UpdateProper<FuncType>(ref _FuncType, value, "m_FuncType"); } }

        public bool m_IsManualSelected { get { return _IsManualSelected; } set { UpdateProper<bool>(ref _IsManualSelected, value, "m_IsManualSelected"); } }

        public bool m_IsCanvas { get { return _IsCanvas; } set { UpdateProper<bool>(ref _IsCanvas, value, "m_IsCanvas"); } }

        public bool m_Is_Access_XRZ { get { return _Is_Access_XRZ; } set { UpdateProper<bool>(ref _Is_Access_XRZ, value, "m_Is_Access_XRZ"); } }

        /// <summary>
        /// Clear resets only the maximum length, setting it to a new Length whose UIValue is 0
        /// through the property. All other values are untouched.
        /// </summary>
        public void Clear()
        {
            m_douMaxLength = new Length() { UIValue = 0 };
        }

        /// <summary>
        /// Unlike the indoor context, this Copy is not virtual. Every reference-typed value it
        /// duplicates, such as the lengths, the conditions, the requirement energies, the air
        /// volume, the capacity, the ratio range and the power supply, must be non-null first, or
        /// the matching Copy call throws.
        /// </summary>
        public BaseODUDgnContext Copy()
        {
            BaseODUDgnContext _Result = new BaseODUDgnContext();

            _Result.m_strSeriesFlag = this.m_strSeriesFlag;

            _Result.m_douMaxLength = this.m_douMaxLength.Copy();

            _Result.m_douMaxFail = this.m_douMaxFail.Copy();

            _Result.m_douAltitude = this.m_douAltitude.Copy();

            _Result.m_dgnCondition_C = this.m_dgnCondition_C.Copy();

            _Result.m_dgnCondition_H = this.m_dgnCondition_H.Copy();

            _Result.m_dgnCondition_W = this.m_dgnCondition_W.Copy();

            _Result.m_SysIDUReq_C = this.m_SysIDUReq_C.Copy();

            _Result.m_SysIDUReq_H = this.m_SysIDUReq_H.Copy();

            _Result.m_SysIDUReq_S = this.m_SysIDUReq_S.Copy();

            _Result.m_douWindLoad = this.m_douWindLoad.Copy();

            _Result.m_SysIDUCapa = this.m_SysIDUCapa.Copy();

            _Result.m_SysCapaRatioRange = this.m_SysCapaRatioRange.Copy();

            // The two ratios are doubles and are copied by value.
            _Result.m_ParticalLoadRatio = this.m_ParticalLoadRatio;

            _Result.m_douDgnCapaRatio = this.m_douDgnCapaRatio;

            // The copy is taken through the getter, so the source's voltage text is normalised to
            // "~" before the copy is made. The copy therefore carries the normalised text as well.
            _Result.m_ElectricSource = this.m_ElectricSource.Copy();

            _Result.m_FuncType = this.m_FuncType;

            _Result.m_Is_Access_XRZ = this.m_Is_Access_XRZ;
            _Result.m_IsManualSelected = this.m_IsManualSelected;
            _Result.m_IsCanvas = this.m_IsCanvas;
            return _Result;
        }

    }
}
