/*
 * Shows a legend dialog made of a numbered list of localized labels and a matching legend image.
 * The parameterless constructor serves piping. It reads the "Pipe" items and picks the image from
 * the runtime type of the current piping view model in PagePiping's instance. The FuncType
 * constructor serves wiring. It reads the "Wring" items filtered by that system type's name and
 * picks the image from the same value. Both constructors log and swallow any exception, so a
 * failure can leave the list or image unset.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using VRFCommon;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.PipingModel;

namespace VRFSelector.View.Dialog
{
    public partial class WinGraphic : BaseWindow
    {
        /// <summary>
        /// Source of the legend entries; each entry's value is a language key, not display text.
        /// </summary>
        private GraphicXML gxml = new GraphicXML();

        /// <summary>
        /// Obtained from PagePiping.CreateInstance; its currVmPiping decides which piping legend
        /// image is shown.
        /// </summary>
        private PagePiping piping = PagePiping.CreateInstance();

        public WinGraphic()
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);

            // Keys number the entries from 1, e.g. three items give "1", "2", "3". Because the
            // counter only grows, Add never meets a duplicate key.
            int index = 0;
            Dictionary<string, string> dicGraphic = new Dictionary<string, string>();

            try
            {

                Dictionary<string, string> dicGraphicItem = gxml.GetGraphicItem("Pipe", null);

                foreach (KeyValuePair<string, string> item in dicGraphicItem)
                {
                    index++;
                    // Translates the entry's language key, so the list shows localized text beside
                    // its number.
                    dicGraphic.Add(index.ToString(), LanguageHelper.GetControlLanguage(item.Value));
                }

                this.itemContent.ItemsSource = dicGraphic;

                // These are separate if tests, not else-if, so when more than one type test
                // matches, the last matching one sets the image. If none matches, the image stays
                // as the XAML left it.
                if (piping.currVmPiping is VmPipingHP)
                {
                    // A SiteofOrigin pack URI loads the file from the application's launch
                    // location, not from an embedded resource.
                    this.image.Source = new BitmapImage(new Uri("Pack://SiteofOrigin:,,,/Resourse/Image/Legend/graphic_HP.png"));                    
                }
                if (piping.currVmPiping is VmPipingHR)
                {
                    this.image.Source = new BitmapImage(new Uri("Pack://SiteofOrigin:,,,/Resourse/Image/Legend/graphic_HR.png"));
                }
                if (piping.currVmPiping is VmPipingHW_Generator)
                {
                    this.image.Source = new BitmapImage(new Uri("Pack://SiteofOrigin:,,,/Resourse/Image/Legend/graphic_HW_Gen.png"));
                }
                if (piping.currVmPiping is VmPipingHW_Translator)
                {
                    this.image.Source = new BitmapImage(new Uri("Pack://SiteofOrigin:,,,/Resourse/Image/Legend/graphic_HW_Trans.png"));
                }
                if (piping.currVmPiping is VmPipingHWHR)
                {
                    this.image.Source = new BitmapImage(new Uri("Pack://SiteofOrigin:,,,/Resourse/Image/Legend/graphic_HRHW.png"));
                }               

            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }



        /// <summary>
        /// Wiring variant: both the legend items and the image depend on the given system type.
        /// </summary>
        public WinGraphic(FuncType SystemType)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);


            int index = 0;
            try
            {
                Dictionary<string, string> DicGraphic = new Dictionary<string, string>();
                // The enum's name is the filter, e.g. FuncType.HeatRecovery passes "HeatRecovery".
                Dictionary<string, string> dicGraphicItem = gxml.GetGraphicItem("Wring", SystemType.ToString());

                foreach (KeyValuePair<string, string> item in dicGraphicItem)
                {
                    index++;
                    DicGraphic.Add(index.ToString(), LanguageHelper.GetControlLanguage(item.Value));
                }

                this.itemContent.ItemsSource = DicGraphic;

                // CoolingOnly and Heatpump share one image; any other FuncType leaves the image
                // unset.
                switch (SystemType)
                {
                    case FuncType.CoolingOnly:
                    case FuncType.Heatpump:
                        this.image.Source = new BitmapImage(new Uri("Pack://SiteofOrigin:,,,/Resourse/Image/Legend/graphic_Wring_HP.png"));
                        break;
                    case FuncType.HeatRecovery:
                        this.image.Source = new BitmapImage(new Uri("Pack://SiteofOrigin:,,,/Resourse/Image/Legend/graphic_Wring_HR.png"));
                        break;
                    case FuncType.HeatWater:
                        this.image.Source = new BitmapImage(new Uri("Pack://SiteofOrigin:,,,/Resourse/Image/Legend/graphic_Wring_HW.png"));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged but not rethrown, so the dialog still opens with whatever was set before
                // the failure.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }
    }
}
