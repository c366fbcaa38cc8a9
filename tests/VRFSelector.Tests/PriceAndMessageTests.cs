/*
 * Two data-layer checks on the VRF selector: a pipe price edited through the price window's view
 * model is written to the price store and read back, and a heat-pump piping calculation posts a
 * tip whose formatted text includes the extra refrigerant charge. The price view model is built
 * without its constructor, so only the fields UpdateDevicePrice reads are set by hand.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.Common;
using VRFModel.DevicePrice;
using VRFModel.Enum;
using VRFProject.Piping;
using VRFProject.Tests;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.PriceModel;
using Xunit;

namespace VRFSelector.Tests
{
    /// <summary>
    /// A price edited in the price window and the tip of a piping calculation. VmPriceSetting's
    /// constructor reads PageConst (WPF-typed statics), so the view model is made without it and
    /// given the state the window gives it.
    /// </summary>
    [Collection("DataLayer")]
    public class PriceAndMessageTests
    {
        [Fact]
        public void PipePriceIsSavedAndReadBack()
        {
            DBDevicePriceHelper prices = DBDevicePriceHelper.GetInstance();
            // The last European 50 Hz VRF pipe price is the row edited; its m_Model is the key the
            // price is read back by.
            DevicePrice pipe = prices.GetListOfDevicePrice(true, DevicePriceType.Pipe, SelectorType.VRF, Area.Europe, FrequenceType._50Hz).Last();
            VmPriceSetting window = (VmPriceSetting)FormatterServices.GetUninitializedObject(typeof(VmPriceSetting));
            window.m_CurrentDeviceType = new LangKeyDisplay { EnumNum = (int)DevicePriceType.Pipe };
            window.m_CurrentSelectionType = new LangKeyDisplay { EnumNum = (int)SelectorType.VRF };
            // The price is a string, as the window's text box holds it; "30.5" must come back from
            // the store as the number 30.5.
            window.m_DevicePriceChangeCollection = new ObservableCollection<PriceSetting> { new PriceSetting(pipe) { m_Price = "30.5" } };

            window.UpdateDevicePrice();

            Assert.Equal(30.5, prices.GetPriceOfDevice(SelectorType.VRF, DevicePriceType.Pipe, pipe.m_Model));
        }

        [Fact]
        public void PipingCalculationTipShowsTheExtraCharge()
        {
            ProjectFixture.NewProject();
            // The language list and then the English dictionary have to be loaded before
            // GetControlLanguage can turn the tip's key into its format string.
            LanguageHelper.getXMLLanguageList();
            LanguageHelper.GetLanguageDic("English", false);
            HeatPumpPipingSys piping = ProjectFixture.HeatPumpPiping(ProjectFixture.NewSystem());
            TaskCompletionSource<Tip> done = new TaskCompletionSource<Tip>();
            // The tip may arrive on another thread, so a TaskCompletionSource catches the first
            // Info003 tip and the test waits up to 10 s for it; NewItems is null on a reset, hence
            // the empty fallback.
            piping.m_Mes.m_Tips.CollectionChanged += (s, e) => { foreach (Tip t in e.NewItems ?? new Tip[0]) if (t.m_LangKey == "Info003") done.TrySetResult(t); };

            piping.PipingCommHandler();
            Assert.True(done.Task.Wait(10000));

            // as PageCommon shows a tip
            string text = string.Format(LanguageHelper.GetControlLanguage(done.Task.Result.m_LangKey), done.Task.Result.m_Paramters);
            Assert.Contains(piping.ExtraRefrigerant.UIValue + " " + UnitsSymbol.WeightSymbol, text);
        }
    }
}
