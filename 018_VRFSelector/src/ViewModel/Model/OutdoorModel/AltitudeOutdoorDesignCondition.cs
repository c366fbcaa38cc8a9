/*
 * Holds one altitude value for outdoor design conditions and raises change notification through
 * UpdateProperty; CloneObject returns a new instance whose Altitude is set through that same
 * setter.
 */
using System;

namespace VRFSelector.ViewModel.Model.OutdoorModel
{
    [Serializable]
    public class AltitudeOutdoorDesignCondition : BaseViewModel
    {

        private double altitude;
        public double Altitude
        {
            get { return altitude; }
            set { this.UpdateProperty(ref altitude, value); }
        }

        public AltitudeOutdoorDesignCondition CloneObject()
        {
            AltitudeOutdoorDesignCondition cloneModel = new AltitudeOutdoorDesignCondition();
            cloneModel.Altitude = this.Altitude;
            return cloneModel;
        }
    }
}
