/*
 * Holds one priced accessory line: item, unit, description, device price type, a quantity that may
 * be fractional, and a total price kept as unit price times that quantity.
 */
using VRFModel.Enum;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public class Accessories
    {
        /// <summary>
        /// 附件类
        /// </summary>
        /// <param name="Item">Item</param>
        /// <param name="Unit">Unit</param>
        /// <param name="Describe">Describe</param>
        /// <param name="DoubleValue">m_CondensingUnit单件数量</param>
        /// <param name="Price">Price</param>
        /// <param name="deviceTypele"></param>
        public Accessories(string Item, string Unit, string Describe, double DoubleValue, double Price, DevicePriceType deviceTypele)
        {
            m_Item = Item;

            // m_Price must be set before m_QuantityDouble, because the quantity setter computes
            // m_TotalPrice from the current price. For example, Price 200 and DoubleValue 1.5 give
            // m_TotalPrice 300.
            m_Price = Price;

            m_QuantityInt = 1;
            m_QuantityDouble = DoubleValue;
            m_QuantityStr = "";

            m_unit = Unit;
            m_Describe = Describe;
            m_deviceType = deviceTypele;
        }

        public string m_Item { get; set; }
        public int m_QuantityInt { get; set; }

        /// <summary>
        /// 代表单件数量，这个数值可以是3、1.5等数
        /// </summary>
        private double _QuantityDouble = 0.0;
        public double m_QuantityDouble
        {
            get 
            {
                return _QuantityDouble;
            }

            set 
            { 
                _QuantityDouble = value;

                // Only this setter updates the total. Changing m_Price later leaves m_TotalPrice
                // as it was until the quantity is assigned again.
                m_TotalPrice = m_Price * _QuantityDouble;
            }
        }
        public string m_QuantityStr { get; set; }
        public string m_unit { get; set; }
        public string m_Describe { get; set; }
        public double m_Price { get; set; }
        public double m_TotalPrice { get; set; }
        
        public DevicePriceType m_deviceType { get; set; }

    }
}
