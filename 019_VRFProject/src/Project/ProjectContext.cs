/*
 * Holds a project's design settings as properties whose setters all pass through the inherited
 * UpdateProper along with the property's own name. Setting the area also rewrites dependent
 * values: the outdoor-unit calculation type inside the calculation setting and, for two areas, the
 * releasable refrigerant type. Because of that coupling, assigning m_CalcSetting after m_Area
 * replaces the object that got the area-derived type, so when both change the area should be set
 * last.
 */
using System;
using VRFModel.Common;
using VRFModel;
using VRFModel.Enum;
using VRFCommon;

namespace VRFProject.Project
{
    /// <summary>
    /// 설계 Context
    /// </summary>
    [Serializable]
    public class ProjectContext : BaseModel
    {
        private ProjectInfo _ProjectInfo;
        private string _strVRFVersion;
        private Area _Area;
        private FrequenceType _Freq;
        private ReleasableRefrigerantType _ReleasableRefrigerantType;
        /// <summary>
        /// Created up front so the m_Area setter can write into it on a new context before any
        /// m_CalcSetting assignment.
        /// </summary>
        private CalcSetting _CalcSetting = new CalcSetting();
        private SelectorType _SelectorType;
        private SelectionDesignMode _SelectionDesignMode;
        private bool _isEdit = false;
        private string _indoorPowerSelect;

        public ProjectInfo m_ProjectInfo
        {
            get { return this._ProjectInfo; }
            set { this.UpdateProper(ref this._ProjectInfo, value, "m_ProjectInfo"); }
        }

        public string m_strVRFVersion
        {
            get { return this._strVRFVersion; }
            set { this.UpdateProper(ref this._strVRFVersion, value, "m_strVRFVersion"); }
        }

        public ReleasableRefrigerantType m_ReleasableRefrigerantType
        {
            get { return this._ReleasableRefrigerantType; }
            set { this.UpdateProper(ref this._ReleasableRefrigerantType, value, "m_ReleasableRefrigerantType"); }
        }

        /// <summary>
        /// 지역
        /// </summary>
        public Area m_Area
        {
            get { return this._Area; }
            set
            {
                // The stored value is updated first, so both switches below read the new area
                // through the getter.
                this.UpdateProper(ref this._Area, value, "m_Area");
                // Reads m_CalcSetting.m_OdrModifyFactorOption, so both must be non-null whenever
                // m_Area is assigned. Europe selects NoCrPipeAdjustment, and every other area,
                // including ones not named here, selects CrPipeAdjustment.
                switch (m_Area)
                {
                    case Area.Europe:
                        m_CalcSetting.m_OdrModifyFactorOption.m_ODUCalcType = ODUSwitchOption.NoCrPipeAdjustment;
                        break;
                    default:
                        m_CalcSetting.m_OdrModifyFactorOption.m_ODUCalcType = ODUSwitchOption.CrPipeAdjustment;
                        break;
                }
                // Only Europe and North_American change the refrigerant type, through its own
                // setter. The other listed cases and any unlisted area keep the previous value, so
                // switching from Europe to Asia leaves the Europe refrigerant type in place.
                switch (m_Area)
                {
                    case Area.Europe:
                        this.m_ReleasableRefrigerantType = ReleasableRefrigerantType.Europe;
                        break;
                    case Area.North_American:
                        this.m_ReleasableRefrigerantType = ReleasableRefrigerantType.North_American;
                        break;
                    case Area.Latin_American:
                        break;
                    case Area.Africa:
                        break;
                    case Area.Asia:
                        break;
                    case Area.Middle_East:
                        break;
                    case Area.Australia:
                        break;
                    case Area.Taiwan:
                        break;
                }
            }
        }
        /// <summary>
        /// 주파수
        /// </summary>
        public FrequenceType m_Freq
        {
            get { return this._Freq; }
            set { this.UpdateProper(ref this._Freq, value, "m_Freq"); }
        }

        /// <summary>
        /// 설계 셋팅 옵션
        /// </summary>
        public CalcSetting m_CalcSetting
        {
            get { return this._CalcSetting; }
            // Replacing the setting object drops the ODU calculation type that m_Area wrote into
            // the old one, and this setter does not apply it again.
            set { this.UpdateProper(ref this._CalcSetting, value, "m_CalcSetting"); }
        }

        /// <summary>
        /// 경제성/최적화 선정 여부
        /// </summary>
        public SelectorType m_SelectorType
        {
            get { return this._SelectorType; }
            set { this.UpdateProper(ref this._SelectorType, value, "m_SelectorType"); }
        }

        /// <summary>
        /// 설계 선정 방식
        /// </summary>
        public SelectionDesignMode m_SelectionDesignMode
        {
            get { return this._SelectionDesignMode; }
            set { this.UpdateProper(ref this._SelectionDesignMode, value, "m_SelectionDesignMode"); }
        }

        /// <summary>
        /// 사용자가 CCB위치를 수정했는지 유무
        /// </summary> 
        public bool m_isEdit
        {
            get { return this._isEdit; }
            set { this.UpdateProper(ref this._isEdit, value, "m_isEdit"); }
        }
    }
}
