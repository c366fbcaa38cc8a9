/*
 * Records one acquire and release history: a name, acquire and release times as strings to the
 * second, a returned flag and an acquire count. Init starts the record, SetGetime and
 * SetReturnTime update it on each reuse, and WriteText formats it as one line.
 */
using System;
namespace VRFDataBase
{
    public class ConnPoolState
    {
        #region 属性
        /// <summary>
        /// 函数名
        /// </summary>
        public string m_FunctionName { get; set; }
        /// <summary>
        /// 获取时间
        /// </summary>
        public string m_Getime { get; set; }
        /// <summary>
        /// 释放时间
        /// </summary>
        public string m_Returntime { get; set; }
        /// <summary>
        /// 是否已经释放
        /// </summary>
        private bool m_IsReturn { get; set; }
        /// <summary>
        /// 申请次数
        /// </summary>
        private int ReqCount { get; set; }
        #endregion
        public void Init(string name)
        {
            m_FunctionName = name;
            m_Getime = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
            // Starts the count at 1, so the first acquire counts.
            m_IsReturn = false;
            ReqCount = 1;
        }

        /// <summary>
        /// 记录返回时间
        /// </summary>
        public void SetReturnTime()
        {
            m_Returntime = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
            m_IsReturn = true;
        }


        /// <summary>
        /// The release time stays as it was, so the text may show the previous release until
        /// SetReturnTime runs again.
        /// </summary>
        public void SetGetime()
        {
            m_Getime = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
            m_IsReturn = false;
            ReqCount++;
        }


        public string WriteText()
        {
            // Before any release, m_Returntime is null and adds nothing to the text.
            return m_FunctionName + " 获取时间： " + m_Getime + ";   释放时间：" + m_Returntime + ";  申请次数：" + ReqCount.ToString()
                + ";  当前状态：" + m_IsReturn.ToString();
        }
    }
}
