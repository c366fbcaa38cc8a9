/*
 * Loads the line message control and applies interface-language texts to the elements that
 * InitializeComponent has just created.
 */
using System.Windows.Controls;
using VRFSelector.Common;

namespace VRFSelector.View.UserControls
{

    /// <summary>
    /// UCLineMessage.xaml 的交互逻辑
    /// </summary>
    public partial class UCLineMessage : UserControl
    {
        public UCLineMessage()
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);//界面语言
        }

    }

}
