using System.Windows;
using System.Windows.Controls;
using VRFModel;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// Holds the path, size and position of a report picture as plain strings. The format of those
    /// strings is set by whoever writes and reads them.
    /// </summary>
    public class Pic
    {
        /// <summary>
        /// 拓扑图路径
        /// </summary>
        public string PicPath
        {
            get;
            set;
        }
        /// <summary>
        /// 拓扑图 尺寸 长宽
        /// </summary>
        public string PicSize
        {
            get;
            set;
        }
       /// <summary>
       /// 拓扑图 位置
       /// </summary>
        public string PicPosition
        {
            get;
            set;
        }
    }
}
