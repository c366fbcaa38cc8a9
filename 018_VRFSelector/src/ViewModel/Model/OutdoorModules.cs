/*
 * Describes one outdoor module that can be ticked in a list. Only IsChecked goes through
 * UpdateProperty; the identity and names are plain properties.
 */
using System;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// 室外机型号
    /// </summary>
    [Serializable]
    public class OutdoorModules:BaseViewModel
    {
        /// <summary>
        /// 室外机唯一标识
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// 型号
        /// </summary>
        public string JalsatoName { get; set; }
        /// <summary>
        /// /自定义名称
        /// </summary>
        public string CustomName { get; set; }

        private bool isChecked;

        public bool IsChecked
        {
            get { return isChecked; }
            set {
                this.UpdateProperty(ref isChecked, value, "IsChecked");
            }
        }

    }
}
