/*
 * A plain serializable record of project, owner and designer details plus initial and current
 * version strings; it has no logic, and each member is a simple read/write value.
 */
using System;

namespace VRFProject.Project
{
    [Serializable]
    public class ProjectInfo
    {
        /// <summary>
        /// Backing fields for the version properties below, which store whatever they are given
        /// without checks, null included.
        /// </summary>
        string initialVersion;
        string currentVersion;

        /// <summary>
        /// 초기 버젼
        /// </summary>
        public string InitialVersion
        {
            get { return initialVersion; }
            set { initialVersion = value; }
        }

        /// <summary>
        /// 현재 버젼
        /// </summary>
        public string CurrentVersion
        {
            get { return currentVersion; }
            set { currentVersion = value; }
        }

        //General information
        public string m_ProjectName { get; set; }
        public string m_Loaction { get; set; }
        /// <summary>
        /// If never set, this holds DateTime.MinValue, the default for the struct, while every
        /// string member here starts as null.
        /// </summary>
        public DateTime m_DesignTime { get; set; }
        //Owner information
        public string m_ContractNo { get; set; }
        public string m_CustomerName { get; set; }
        public string m_CustomerJob { get; set; }
        public string m_CustomerCompany { get; set; }
        public string m_CustomerAddress { get; set; }
        public string m_CustomerPhone { get; set; }
        public string m_CustomerFax { get; set; }
        //Designer information
        public string m_DesignerName { get; set; }
        public string m_DesignerJob { get; set; }
        public string m_DesignerCompany { get; set; }
        public string m_DesignerAddress { get; set; }
        public string m_DesignerPhone { get; set; }
        public string m_DesignerFax { get; set; }
        public string m_Remark { get; set; }
    }
}
