using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using VRFCommon;
using VRFCommon.Units;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.WringModel;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UCWringTotallLength.xaml 的交互逻辑
    /// </summary>
    public partial class UCWringTotallLength : UserControl
    {
        OutdoorSystemWring odusys;
        /// <summary>
        /// Sets texts only; no system is attached.
        /// </summary>
        public UCWringTotallLength()
        {
            InitializeComponent();
            TbWringLength.Text = LanguageHelper.GetControlLanguage("W17003");  //Wring Total Length
            TbDescribe.Text = LanguageHelper.GetControlLanguage("W17004");      //In the 20-100% capacity range of outdoor unit, the total length of pipes in the systems cooperated with partial load indoor units  should be limited under 250m. 
            checkText.Text = LanguageHelper.GetControlLanguage("W17006");    //CustomLineLength
        }

        public UCWringTotallLength(OutdoorSystemWring OduSystem)
        {
            InitializeComponent();
            checkText.Text = LanguageHelper.GetControlLanguage("W17006");    //CustomLineLength
            // Must be set before both calls below, which read it.
            odusys = OduSystem;
            InitUCWring();
            CheckCustomLineLength();
        }

        //Load UI
        private void InitUCWring()
        {
            PreferenceUnits Unit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
            // For other selector types the label stays empty, since this constructor does not set
            // it.
            if (odusys.m_SelectorType == SelectorType.Umatch || odusys.m_SelectorType == SelectorType.VRF)
            {
                TbWringLength.Text = VRFSelector.Common.LanguageHelper.GetControlLanguage("W17003");  //Wring Total Length
            }
            else if (odusys.m_SelectorType == SelectorType.RoofTop)
            {
                TbWringLength.Text = VRFSelector.Common.LanguageHelper.GetControlLanguage("W17007");  //Heater Total Length
            }
            if (odusys.m_SelectorType == SelectorType.VRF)
            {
                // 30 is in calculation units; UIValue converts it to the preferred unit shown
                // beside it.
                TbDescribe.Text = string.Format(VRFSelector.Common.LanguageHelper.GetControlLanguage("W17009"), (new Length() { CalcValue = 30 }).UIValue, Unit.LengthUnit);//In the Heat Recovery systems,the total pipe length between the farthest indoor heating mode and the outdoor unit should be modify under...
            }
            else
            {
                TbDescribe.Text = VRFSelector.Common.LanguageHelper.GetControlLanguage("W17004");  //In the 20-100% capacity range of outdoor unit, the total length of pipes in the systems cooperated with partial load indoor units  should be limited under 250m
            }
        }

        //Verify that the input box content is a numeric string
        private void tb_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Checks only the newly typed text, not the whole box; any chunk with a character
            // other than a digit, dot or minus is rejected.
            Regex re = new Regex("[^0-9.-]+");
            e.Handled = re.IsMatch(e.Text);
        }

        //CustomLineLength
        private void IsCheckCustomLineLength_Click(object sender, RoutedEventArgs e)
        {
            CheckCustomLineLength();
        }

        private void CheckCustomLineLength()
        {
            if (odusys.IsCustomLength)
            {
                WringLengthBox.IsEnabled = true;
                // SetBinding replaces whichever binding was set before, so each click fully
                // switches the box between the custom value and the computed length.
                WringLengthBox.SetBinding(TextBox.TextProperty, new Binding("CustomWringTotallLength")
                {
                    Source = odusys,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                });
            }
            else
            {
                WringLengthBox.IsEnabled = false;
                // Copies the computed length into the custom value first, so ticking the box later
                // starts editing from the current computed length, not a stale one.
                odusys.CustomWringTotallLength = odusys.WringLength.UIValue;
                WringLengthBox.SetBinding(TextBox.TextProperty, new Binding("WringLength.UIValue")
                {
                    Source = odusys,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                });
            }
        }
    }
}
