/*
 * Describes one centralized controller product as a bindable model: identity, model name, picture,
 * capacity limits, physical dimensions, localized text and per-port connection texts. Most setters
 * go through UpdateProperty; Type, the IsVRF, IsUMatch and IsRoofTop flags and m_SelectorType are
 * plain auto-properties that bypass it. Size is the only derived value, built on each read from
 * the width and height fields. Every instance created through the constructor gets a new Guid
 * unless Ctrl_Guid is assigned afterwards.
 */
using System;
using VRFModel.Canvas;
using VRFModel.Enum;
using VRFProject.OutdoorUnit;
using VRFProject.Project;
using VRFSelectionCanvas.Model;
using VRFModel.Common;
using VRFCommon;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// 中控器
    /// </summary>
    [Serializable]
    public class CentralizedCtrlModel : BaseViewModel
    {
        /// <summary>
        /// 唯一key
        /// </summary>
        public Guid Ctrl_Guid
        {
            get { return ctrl_Guid; }
            set { UpdateProperty(ref ctrl_Guid, value); }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { UpdateProperty(ref name, value); }
        }

        /// <summary>
        /// 中控器的型号
        /// </summary>
        public string Model
        {
            get { return model; }
            set { UpdateProperty(ref model, value); }
        }
        /// <summary>
        /// 图片名称
        /// </summary>
        public string PicName
        {
            get { return picName; }
            set { UpdateProperty(ref picName, value); }
        }

        /// <summary>
        /// 最大的系统数量
        /// </summary>
        public int MaxSystem
        {
            // MaxSystem and MaxIdu are stored exactly as given; this class runs no range or
            // consistency check on them.
            get { return maxSystem; }
            set { UpdateProperty(ref maxSystem, value); }
        }
        /// <summary>
        /// 最大的IDU数量
        /// </summary>
        public int MaxIdu
        {
            get { return maxIdu; }
            set { UpdateProperty(ref maxIdu, value); }
        }
        /// <summary>
        /// LCD屏幕尺寸(7,5,2.5.....)
        /// </summary>
        public double LcdSize
        {
            get { return lcdSize; }
            set { UpdateProperty(ref lcdSize, value); }
        }


        /// <summary>
        /// 宽
        /// </summary>
        public double Width
        {
            get
            {
                return width;
            }
            set
            {
             
                UpdateProperty(ref width, value);
            }
        }

        /// <summary>
        /// 高
        /// </summary>
        public double Hight
        {
            get
            {
                return hight;
            }
            set
            {
                UpdateProperty(ref hight, value);
            }

        }

        /// <summary>
        /// "宽*高"
        /// </summary>
        public string Size
        {
            get
            {
                // Built from the fields on every read and has no setter, so it always matches
                // Width and Hight; ToString uses the current culture, e.g. width 120.5 and hight
                // 80 give "120.5*80", or "120,5*80" under a comma-decimal culture.
                return string.Format("{0}*{1}", width.ToString(), hight.ToString());
            }
        }

        /// <summary>
        /// 厚
        /// </summary>
        public double Thinckness
        {
            get { return thinckness; }
            set { UpdateProperty(ref thinckness, value); }
        }

        /// <summary>
        /// 介绍
        /// </summary>
        public string Introduction
        {
            get { return introduction; }
            set { UpdateProperty(ref introduction, value); }
        }
        /// <summary>
        /// 多语言Key
        /// </summary>
        public string LangKey
        {
            get { return langKey; }
            set { UpdateProperty(ref langKey, value); }
        }

        /// <summary>
        /// 显示的系统
        /// </summary>
        public string TextSys
        {
            get { return textSys; }
            set { UpdateProperty(ref textSys, value); }
        }
        /// <summary>
        /// 显示的IDU
        /// </summary>
        public string TextIDU
        {
            get { return textIDU; }
            set { UpdateProperty(ref textIDU, value); }
        }

        /// <summary>
        /// 控制器类型
        /// </summary>
        public CentralizedControllerType Type { get; set; }

        /// <summary>
        /// These flags, like Type and m_SelectorType, are auto-properties: assigning them does not
        /// pass through UpdateProperty as the other members do.
        /// </summary>
        public Boolean IsVRF { get; set; }
        public Boolean IsUMatch { get; set; }
        public Boolean IsRoofTop { get; set; }

        /// <summary>
        /// switch type
        /// </summary>
        public SelectorType m_SelectorType { get; set; }


        /// <summary>
        /// 1号接口能接的ODU数量
        /// </summary>
        public string Port_1
        {
            // Port capacities are kept as strings, not numbers, so any arithmetic on them needs
            // parsing by the caller.
            get { return port_1; }
            set { UpdateProperty(ref port_1, value); }
        }
        /// <summary>
        /// 2号接口能接的ODU数量
        /// </summary>
        public string Port_2
        {
            get { return port_2; }
            set { UpdateProperty(ref port_2, value); }
        }

        #region Private Variable
        private string name;
        /// <summary>
        /// Initialized per instance, so two controllers built separately never share a key unless
        /// one is given the other's Guid through Ctrl_Guid.
        /// </summary>
        private Guid ctrl_Guid = Guid.NewGuid();
        private string model;
        /// <summary>
        /// PicName starts as the string "Blank" rather than null, so an unset picture still yields
        /// a non-null name.
        /// </summary>
        private string picName = "Blank";
        private double lcdSize;
        private int maxSystem;
        private int maxIdu;
        private double width;
        private double hight;
        private string size;
        private double thinckness;
        private string introduction;
        private string langKey;
        private string textSys;
        private string textIDU;

        private string port_1;
        private string port_2;
        #endregion
    }
}
