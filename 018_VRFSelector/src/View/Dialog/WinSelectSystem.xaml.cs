/*
 * A dialog for picking a system from the VmSelectSystem passed in. After it closes, callers read
 * IsConfirm and ReturnSystemGuid. The data context is assigned on Loaded rather than in the
 * constructor. With no system selected, or on Cancel, IsConfirm is false and ReturnSystemGuid
 * keeps its earlier value.
 */
using System;
using System.Windows;
using VRFSelectionCanvas;
using VRFSelector.Common;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// 选择风系统下拉框
    /// </summary>
    public partial class WinSelectSystem : BaseWindow
    {
        VmSelectSystem vm;

        /// <summary>
        /// 构造函数
        /// </summary>
        public WinSelectSystem(VmSelectSystem vmSelect)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            vm = vmSelect;
        }

        /// <summary>
        /// 窗口加载事件
        /// </summary>
        private void WinSelectSystem_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = vm;
        }

        /// <summary>
        /// 确认
        /// </summary>
        public bool IsConfirm { get; set; }

        /// <summary>
        /// This holds the chosen system's Guid, which is set only when OK is pressed with a
        /// selection, so read it only when IsConfirm is true.
        /// </summary>
        public Guid ReturnSystemGuid { get; set; }

        /// <summary>
        /// 确认按键
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            ///如果选择的系统为null，则返回false
            if (vm.m_SelectSystemInfo != null)
            {
                ReturnSystemGuid = vm.m_SelectSystemInfo.m_sysGuid;
                IsConfirm = true;
            }
            else
            {
                IsConfirm = false;
            }
            Close();
        }

        /// <summary>
        /// 取消按键
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            IsConfirm = false;
            Close();
        }
    }
}
