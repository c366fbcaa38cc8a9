/*
 * Holds a single design condition, the water flow, stored through UpdateProperty, and CloneObject
 * copies it into a new instance.
 */
using System;
using VRFCommon;

namespace VRFSelector.ViewModel.Model
{
    [Serializable]
    public class WaterOutdoorDesignCondition : BaseViewModel
    {
        #region Variable

        //设计工况

        private double waterFlow;

        /// <summary>
        /// 设置的水流量
        /// </summary>
        public double WaterFlow
        {
            get { return waterFlow; }
            set
            {
                UpdateProperty(ref waterFlow, value, "WaterFlow");
            }
        }


        #endregion

        #region Function

        /// <summary>
        /// WaterFlow is the only value this class holds, so copying it makes a complete copy.
        /// </summary>
        public WaterOutdoorDesignCondition CloneObject()
        {
            var output = new WaterOutdoorDesignCondition();

            output.WaterFlow = this.WaterFlow;

            return output;
        }



        #endregion
    }
}
