using System.Collections.Generic;
using VRFCommon;
using VRFModel.Enum;
using VRFModel.IndoorUnit;

namespace VRFDataBase.Interface
{
    /// <summary>
    /// Indoor-unit series lookups. The all-series call returns a dictionary keyed by a string, and
    /// each entry holds that key's list of models.
    /// </summary>
    public interface iDBIDUSeriesHelper
    {
        #region 查询语句
        /// <summary>
        /// 得到当前数据库路径中的所有系列
        /// </summary>
        Dictionary<string, List<IDUSeries>> GetAllIDUSeriesForCurrArea();
        /// <summary>
        /// 根据室内机系列标识返回下面所有的型号列表
        /// </summary>
        List<IDUSeries> GetIDUSeries(string SeriesFlag);
        /// <summary>
        /// 根据系列Id,以及查询模式，得到这个系列室内机列表
        /// </summary>
        /// <param name="SeriesID">系列ID</param>
        /// <param name="SelectorType">系统还是产品查询</param>
        List<IDUSeries> GetIDUSeries(int SeriesID, SelectorType SelectorType);
        /// <summary>
        /// 返回室内机支持的电源频率
        /// </summary>
        /// <param name="area">所属区域</param>
        /// <returns>频率</returns>
        int GetFreq(Area area);
        #endregion
    }
}
