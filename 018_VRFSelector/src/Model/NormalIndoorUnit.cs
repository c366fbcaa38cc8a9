/*
 * Adds one text property, SendWindSize, to BaseIndoor, set through UpdateProperty like most
 * inherited fields.
 */
using System;

namespace VRFSelector.Model
{
    /// <summary>
    /// 普通内机
    /// </summary>
    [Serializable]
    public class NormalIndoorUnit : BaseIndoor
    {
        /// <summary>
        /// 需送风量
        /// </summary>
        public string SendWindSize
        {
            get { return sendWindSize; }
            set { this.UpdateProperty(ref sendWindSize, value); }
        }
        private string sendWindSize;
    }
}
