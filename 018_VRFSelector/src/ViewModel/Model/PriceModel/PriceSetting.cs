/*
 * Holds one row of the price table, built from a DevicePrice record. The identifying fields have
 * private setters and are set once in the constructor. Only the price text and its enable flag
 * change afterwards and notify bindings.
 */
using VRFModel.DevicePrice;
using VRFModel.Enum;
using VRFCommon;

namespace VRFSelector.ViewModel.Model.PriceModel
{
    /// <summary>
    /// 价格设置的一行：数据库中的设备价格与价格能否编辑
    /// </summary>
    public class PriceSetting : BaseViewModel
    {
        public PriceSetting(DevicePrice devicePrice)
        {
            m_SelectorType = devicePrice.m_SelectorType;
            m_DevicePriceType = devicePrice.m_DevicePriceType;
            m_Model = devicePrice.m_Model;
            m_ModelCustomer = devicePrice.m_ModelCustomer;
            // The price is kept as the record's string, with no parsing here.
            price = devicePrice.m_Price;
            m_UnitStr = devicePrice.m_UnitStr;
            m_SeriesName = devicePrice.m_SeriesName;
        }

        public SelectorType m_SelectorType { get; private set; }

        public DevicePriceType m_DevicePriceType { get; private set; }

        public string m_Model { get; private set; }

        public string m_ModelCustomer { get; private set; }

        public string m_UnitStr { get; private set; }

        public string m_SeriesName { get; private set; }

        private string price;
        public string m_Price
        {
            get { return price; }
            set { UpdateProperty(ref price, value, "m_Price"); }
        }

        /// <summary>
        /// Defaults to false. The constructor does not set it, so the creator of the row must
        /// decide whether the price is editable.
        /// </summary>
        private bool isPriceEnable;
        public bool m_IsPriceEnable
        {
            get { return isPriceEnable; }
            set { UpdateProperty(ref isPriceEnable, value, "m_IsPriceEnable"); }
        }
    }
}
