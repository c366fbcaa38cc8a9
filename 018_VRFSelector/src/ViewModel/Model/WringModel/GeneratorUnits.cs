/*
 * Holds the display and wiring text for one generator unit, with Name, Model, power source and
 * line labels as notifying properties. The constructor gives it an empty list of the
 * ControllerWring items attached to it.
 */
using System;

namespace VRFSelector.ViewModel.Model.WringModel
{
    public class GeneratorUnits : BaseViewModel
    {
        /// <summary> 线缆对象序号 </summary>
        private Guid id;
        /// <summary> 线缆对象序号 </summary>
        public Guid ID
        {
            get { return id; }
            set { this.UpdateProperty(ref id, value, nameof(ID)); }
        }

        private string name;
        /// <summary> 名称 </summary>
        public string Name
        {
            get { return name; }
            set { this.UpdateProperty(ref name, value, nameof(Name)); }
        }

        private string model;
        /// <summary> 型号 </summary>
        public string Model
        {
            get { return model; }
            set { this.UpdateProperty(ref model, value, nameof(Model)); }
        }

        private string electricSource;
        /// <summary> 英文版 电源 </summary>
        public string ElectricSource
        {
            get { return electricSource; }
            set { this.UpdateProperty(ref electricSource, value, nameof(ElectricSource)); }
        }

        private string image;
        /// <summary> 图片名称 </summary>
        public string Image
        {
            get { return image; }
            set { this.UpdateProperty(ref image, value, nameof(Image)); }
        }

        private string braakWringDio;
        /// <summary> 与BraakWring的DIO的接线 </summary>
        public string BraakWringDio
        {
            get { return braakWringDio; }
            set { this.UpdateProperty(ref braakWringDio, value, nameof(BraakWringDio)); }
        }


        private string line;
        /// <summary> 英文版专用 一次线</summary> 
        public string Line
        {
            get { return line; }
            set { this.UpdateProperty(ref line, value, nameof(Line)); }
        }

        private string h1h2;
        /// <summary> 英文版专用 信号线H1和H2 </summary>
        public string H1h2
        {
            get { return h1h2; }
            set { this.UpdateProperty(ref h1h2, value, nameof(H1h2)); }
        }

        private string d1d2;
        /// <summary> 英文版专用 d1d2 </summary>
        public string D1d2
        {
            get { return d1d2; }
            set { this.UpdateProperty(ref d1d2, value, nameof(D1d2)); }
        }

        /// <summary>
        /// Built on each read as "Name Model" and not stored; for Name "G1" and Model "X" it gives
        /// "G1 X".
        /// </summary>
        public string GroupName
        {
            get { return string.Format("{0} {1}", this.Name, this.Model); }
        }

        public GeneratorUnits()
        {
            // Starts empty so callers can add controllers straight away.
            ControllerCollection = new System.Collections.ObjectModel.ObservableCollection<ControllerWring>();
        }
        /// <summary>
        /// Being a public field, not a property, replacing it sends no change notification.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ControllerWring> ControllerCollection;
    }
}
