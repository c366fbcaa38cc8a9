/*
 * Serializable data holder for a piping component dragged out of a layer: its image file name
 * without extension, component name, component type, tip text, and an optional mode-switch control
 * used when a branch pipe is added.
 */
using System;
using System.Windows.Controls;
using VRFProject.Piping.PipingComponent;
using VRFSelector.View.PipingCompoent.Enum;

namespace VRFSelector.ViewModel.Model.PipingModel
{
    /// <summary>
    /// 用于表示拖动图层所拖出来的管道构件
    /// </summary>
    [Serializable()]
    public class ConnComponent
    {
        /// <summary>
        ///图片文件名，不带扩展名
        /// </summary> 
        public string m_strImgName { get; set; }
        public string m_ComponentName { get; set; }
        public PipingCompoentType m_Type { get; set; }


        public string m_ImgTip { get; set; }

        /// <summary>
        /// 当增加分歧管时，为分歧管增加切换工作状态控件
        /// </summary>
        public BaseModeCvert m_ModeCvert { get; set; }
    }
}
