/*
 * Declares area lookups returning area models with a count through an out parameter, string lists,
 * and a first-area number.
 */
using System.Collections.Generic;

namespace VRFDataBase.Interface
{
    public interface IDBAreaHelper
    {
        List<VRFModel.Common.AreaModel> GetArea(out int areacount);
        List<string> GetArea();
        /// <summary>
        /// 获取第一位语言
        /// </summary>
        /// <returns></returns>
        int GetFirstArea();
        /// <summary>
        /// 读标记语言
        /// </summary>
        /// <returns></returns>
        List<string> RdflishArea();
    }
}
