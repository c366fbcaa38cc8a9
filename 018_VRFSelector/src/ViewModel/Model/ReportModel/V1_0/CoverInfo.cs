
/*
 * A plain string holder for project, client and designer fields plus m_Date and m_Version. It has
 * no logic, so unset fields stay null and the date text is kept as given.
 */
namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public class CoverInfo
    {
        public string m_ProjectName { get; set; }
        public string m_ProjectAddress { get; set; }
        public string m_Date { get; set; }
        public string m_ClienName { get; set; }
        public string m_Company { get; set; }
        public string m_Telphone { get; set; }
        public string m_Address { get; set; }
        public string m_DesignerName { get; set; }
        public string m_DesignerCompany { get; set; }
        public string m_DesignerTelphone { get; set; }
        public string m_DesignerAddress { get; set; }
        public string m_Version { get; set; }
    }
}
