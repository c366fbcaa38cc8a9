/*
 * Opens a legend window and passes it to LanguageHelper.GetElement once its XAML content is
 * loaded.
 */
namespace VRFSelector.View
{
    using VRFSelector.Common;

    public partial class WinLegend : BaseWindow
    {
        public WinLegend()
        {
            this.InitializeComponent();
            LanguageHelper.GetElement(this);
        }
    }
}
