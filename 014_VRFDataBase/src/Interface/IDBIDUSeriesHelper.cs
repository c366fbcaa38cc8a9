using System.Collections.Generic;

namespace VRFDataBase.Interface
{
    using VRFModel.Enum;
    using VRFModel.IndoorUnit;
	using VRFCommon;
    /// <summary>
    /// 室内机系列名称
    /// </summary>
    public interface IDBIDUSeriesHelper
    {
        /// <summary>
        /// Returns indoor unit series grouped by string key for the current area.
        /// </summary>
        Dictionary<string, List<IDUSeries>> GetAllIDUSeriesForCurrArea();
        /// <summary>
        /// 查找系列型号
        /// </summary>
        /// <param name="SeriesFlag"></param>
        /// <returns></returns>
        List<IDUSeries> GetIDUSeries(string SeriesFlag);

        /// <summary>
        /// 根据系列编号和系列分类，获取系列信息
        /// </summary>
        /// <param name="SeriesID"></param>
        /// <param name="SelectorType"></param>
        /// <returns></returns>
        List<IDUSeries> GetIDUSeries(int SeriesID, SelectorType SelectorType);
        /// <summary>
        ///  根据区域获取额定 频率--欧标工况
        /// </summary>
        /// <param name="area"></param>
        /// <returns></returns>
        int GetFreq(Area area);
    }
}
