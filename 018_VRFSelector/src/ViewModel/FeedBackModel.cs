/*
 * Holds the text of a feedback form as bindable strings: title, body, two watermark lengths and a
 * prompt. Each setter goes through UpdateProperty. Unlike the model classes, it is not marked
 * Serializable.
 */
using VRFSelector.Common;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 反馈问题内容
    /// </summary>
    public class FeedBackModel : BaseViewModel
    {
        private string title;

        /// <summary>
        /// 主题
        /// </summary>
        public string Title
        {
            get { return title; }
            set { this.UpdateProperty(ref title, value); }
        }
        
        private string content;
                       
        /// <summary>
        /// Backed by content, and bindings must use the property name Conitent exactly as spelled.
        /// </summary>
        public string Conitent
        {
            get { return content; }
            set { this.UpdateProperty(ref content, value); }
        }

        private string waterTitleStrlength;

        /// <summary>
        /// 主题的waterMark的长度,动态变化
        /// </summary>
        public string WaterTitleStrlength
        {
            get { return waterTitleStrlength; }
            set { this.UpdateProperty(ref waterTitleStrlength, value); }
        }

        private string waterContentStrlength;
        /// <summary>
        /// 内容的waterMark的长度,动态变化
        /// </summary>
        public string WaterContentStrlength
        {
            get { return waterContentStrlength; }
            set { this.UpdateProperty(ref waterContentStrlength, value); }
        }

        private string _prompt;
        /// <summary>
        /// 提示框中的提示文字
        /// </summary>
        public string Prompt
        {
            get { return _prompt;}
            set { this.UpdateProperty(ref _prompt, value);}
        }

    }
}
