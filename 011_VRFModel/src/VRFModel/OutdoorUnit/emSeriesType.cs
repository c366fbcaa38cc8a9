namespace VRFModel.OutdoorUnit
{
    /// <summary>
    /// Umatch室外机系列ID（与数据库 OutdoorSeries_Umatch.SeriesID 一致）
    /// </summary>
    public enum emSeriesType
    {
        ENUM043MOSESC = 121,
        ENUM043MOSES4 = 122,
        ENUM043MOSESC090 = 123
    }
}
