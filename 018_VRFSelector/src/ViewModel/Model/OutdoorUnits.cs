/*
 * Carries the outdoor unit details shown back on screen, all as ready-made text. These are the
 * name, model, power source, image, breaker and wiring size, line, the G1/G2/SC and D1/D2 values,
 * and the master flag. Each setter hands its field and its own property name to UpdateProperty, so
 * renaming a property means changing that string too. No value is parsed or checked here.
 */
using System;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// 返回界面用的对象
    /// </summary>
    [Serializable]
    public class OutdoorUnits : BaseViewModel
    {
        private string name;
        /// <summary>
        /// Outdoor Unit Name:
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                this.UpdateProperty(ref name, value, "Name");
            }
        }


        private string model;
        /// <summary>
        /// Model:
        /// </summary>
        public string Model
        {
            get { return model; }
            set
            {
                this.UpdateProperty(ref model, value, "Model");
            }
        }

        private string electricSource;
        /// <summary>
        /// Electric Source:
        /// </summary>
        public string ElectricSource
        {
            get { return electricSource; }
            set
            {
                this.UpdateProperty(ref electricSource, value, "ElectricSource");
            }
        }

        private string image;
        public string Image
        {
            get { return image; }
            set
            {
                this.UpdateProperty(ref image, value, "Image");
            }
        }

        private string breaker_WringDia;
        /// <summary>
        /// Breaker / Wiring Diameter:
        /// </summary>
        public string Breaker_WringDia
        {
            get { return breaker_WringDia; }
            set
            {
                this.UpdateProperty(ref breaker_WringDia, value, "Breaker_WringDia");
            }
        }

        private string line;
        /// <summary>
        /// Line:
        /// </summary>
        public string Line
        {
            get { return line; }
            set
            {
                this.UpdateProperty(ref line, value, "Line");
            }
        }
        private string g1g2;
        /// <summary>
        /// G1/G2/SC:
        /// </summary>
        public string G1g2
        {
            get { return g1g2; }
            set
            {
                this.UpdateProperty(ref g1g2, value, "G1g2");
            }
        }

        private string d1d2;
        /// <summary>
        /// D1/D2:
        /// </summary>
        public string D1d2
        {
            get { return d1d2; }
            set
            {
                this.UpdateProperty(ref d1d2, value, "D1d2");
            }
        }

        /// <summary>
        /// Kept as text rather than a bool, so callers compare or display it as a string.
        /// </summary>
        private string isMaster;
        public string IsMaster
        {
            get { return isMaster; }
            set
            {
                this.UpdateProperty(ref isMaster, value, "IsMaster");
            }
        }

      
    }
}
