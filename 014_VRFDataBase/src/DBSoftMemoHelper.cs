/*
 * Two internal value types that carry outdoor-series image fields. They have no logic and are
 * copied whenever they are assigned.
 */
using VRFModel;

namespace VRFDataBase
{
    internal struct OutdoorSeriesImg
    {
        public int m_ImgGroup { get; set; }
        public string m_Capacity { get; set; }
        public bool m_IsNorthAmerica { get; set; }
    }
    internal struct OutdoorTopView
    {
        public string m_TopView { get; set; }
        public string m_OutdoorSeriesImgs { get; set; }
    }
}
