using System.Collections.Generic;
using VRFModel.OutdoorUnit;

namespace VRFDataBase.Interface
{
    /// <summary>
    /// ODU系列的读取帮助类，获取数据库中系列信息
    /// </summary>
    public interface iDBODUSeriesHelper
    {
        /// <summary>
        /// 得到画布所在区域的所有系列，只有系列
        /// </summary>
        Dictionary<string, List<ODUSeries>> GetAllODUSeriesForCurrArea();
        /// <summary>
        /// 根据室外机系列标识返回下面所有的型号列表
        /// </summary>
        List<ODUSeries> GetODUSeries(string SeriesFlag);
    }
}
