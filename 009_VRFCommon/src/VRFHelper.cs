/*
 * Gives static access to the shared Logger, pulls the capacity digits out of a model name, and
 * deep-copies objects by binary serialization.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using VRFCommon;
using VRFCommon.Helper;
using VRFCommon.Units.Enum;
using System.Text.RegularExpressions;

namespace VRFCommon
{
    [Serializable]
    public static class VRFHelper
    {
        /// <summary>
        /// 日志记录器。
        /// </summary>
        private static Logger _Logger;

        static VRFHelper()
        {
            // The static constructor runs on first use of VRFHelper, so that first use also
            // creates the logger and configures log4net.
            _Logger = VRFCommon.Logger.GetInstance();

        }


        #region 单位转换
        public static string GetUnitCapiticy_str(string ModelName)
        {
            // Takes the first run of digits that is followed by word characters and then a slash,
            // e.g. "AB112XY/C" gives "112". Returns an empty string when nothing matches.
            Regex ShowTitleRegex = new Regex(@"([0-9]+)(?=\w+/)");
            string capacity_str = ShowTitleRegex.Match(ModelName).Value;

            return capacity_str;
        }
        #endregion

        #region 静态属性

        /// <summary>
        /// 日志记录器。
        /// </summary>
        public static Logger Logger
        {
            get { return _Logger; }
        }
        #endregion //静态属性

        //深拷贝
        public static T DeepCopy<T>(object obj)
        {
            // A serialize-then-deserialize round trip yields an independent object graph. Every
            // type in it must be serializable, and a result that is not a T throws
            // InvalidCastException.
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                ms.Position = 0;
                return ((T)formatter.Deserialize(ms));
            }
        }


    }
}
