/*
 * Keeps the selection mode and the selector type in one lazily created instance, so every caller
 * of GetInstance reads and writes the same two settings.
 */
using System;

namespace VRFCommon
{
    [Serializable]
    public class SoftwareHelper
    {
        /// <summary>
        /// 单例
        /// </summary>
        private static SoftwareHelper _SoftwareHelper;

        /// <summary>
        /// Created on first call, with both properties at their enum default until someone sets
        /// them.
        /// </summary>
        public static SoftwareHelper GetInstance()
        {
            if (_SoftwareHelper == null)
            {
                _SoftwareHelper = new SoftwareHelper();
            }
            return _SoftwareHelper;
        }

        /// <summary>
        /// 选型模式
        /// </summary>
        public SelectionDesignMode m_SelectionDesignMode { set; get; }
        /// <summary>
        /// 室温类型
        /// </summary>
        public SelectorType m_SelectorType { set; get; }
    }


}
