/*
 * Holds the free-text fields printed on the report cover. Every member is an unvalidated
 * auto-property, so an unset field reads as null, and any formatting is left to whoever fills or
 * prints it.
 */
using System;

namespace VRFSelector.ViewModel.Model.ReportModel
{
    [Serializable]
    public class CoverInfo
    {
        public string ProjectName
        {
            set;
            get;
        }

        public string Location
        {
            get;
            set;
        }

        public string Designer
        {
            get;
            set;
        }
        public string ContractNo
        {
            get;
            set;
        }

        public string From
        {
            get;
            set;
        }

        public string DesignTime
        {
            get;
            set;
        }

        public string Remark
        {
            set;
            get;
        }
        /// <summary>
        /// 制热出风
        /// </summary>
        public string reliefState { get; set; }
    }
}
