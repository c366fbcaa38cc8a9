/*
 * Holds the outdoor unit's rated, actual and required capacities for cooling, heating and sensible
 * load, and keeps a percentage-difference string for each of the three. Setting either the actual
 * or the required value of a kind recalculates that kind's difference at once, so the ratio string
 * always follows the latest pair. Every property raises change notification through
 * UpdateProperty. CloneObject copies all values into a new instance.
 */
using System;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Model.OutdoorModel
{
    [Serializable]
    public class OutdoorSelection : BaseViewModel
    {
        public OutdoorSelection()
        {

        }

        #region Property
        private double oduRatedCooling;
        public double OduRatedCooling
        {
            get { return oduRatedCooling; }
            set { this.UpdateProperty(ref oduRatedCooling, value); }
        }

        private double oduRatedHeating;
        public double OduRatedHeating
        {
            get { return oduRatedHeating; }
            set { this.UpdateProperty(ref oduRatedHeating, value); }
        }

        /// <summary>
        /// Starts as "/", the same marker the difference methods use when there is no actual value.
        /// </summary>
        private string oduRatedSensible = "/";
        public string OduRatedSensible
        {
            get { return oduRatedSensible; }
            set { this.UpdateProperty(ref oduRatedSensible, value); }
        }

        private double oduActualCooling;
        public double OduActualCooling
        {
            get { return oduActualCooling; }
            set
            {
                // The notification for the new value is raised first, and then the ratio is
                // recalculated from the updated pair. The IndoorReq setters below do the same for
                // their pair.
                this.UpdateProperty(ref oduActualCooling, value);
                SetCoolingDifferent();
            }
        }

        private double oduActualHeating;
        public double OduActualHeating
        {
            get { return oduActualHeating; }
            set
            {
                this.UpdateProperty(ref oduActualHeating, value);
                SetHeatingDifferent();
            }
        }

        /* 显热 */
        private double oduActualSensible;
        public double OduActualSensible
        {
            get { return oduActualSensible; }
            set
            {
                this.UpdateProperty(ref oduActualSensible, value);
                SetSensibleDifferent();
            }
        }

        private double indoorReqCooling;
        public double IndoorReqCooling
        {
            get { return indoorReqCooling; }
            set
            {
                this.UpdateProperty(ref indoorReqCooling, value);
                SetCoolingDifferent();
            }
        }

        private double indoorReqHeating;
        public double IndoorReqHeating
        {
            get { return indoorReqHeating; }
            set
            {
                this.UpdateProperty(ref indoorReqHeating, value);
                SetHeatingDifferent();
            }
        }
        /* 所需显热 */
        private double indoorReqSensible;
        public double IndoorReqSensible
        {
            get { return indoorReqSensible; }
            set
            {
                this.UpdateProperty(ref indoorReqSensible, value);
                SetSensibleDifferent();
            }
        }

        private string differentRatioCooling;
        public string DifferentRatioCooling
        {
            get { return differentRatioCooling; }
            set { this.UpdateProperty(ref differentRatioCooling, value); }
        }

        private string differentRatioHeating;
        public string DifferentRatioHeating
        {
            get { return differentRatioHeating; }
            set { this.UpdateProperty(ref differentRatioHeating, value); }
        }

        /* 显热 差值比 */
        private string differentRatioSenible;
        public string DifferentRatioSenible
        {
            get { return differentRatioSenible; }
            set { this.UpdateProperty(ref differentRatioSenible, value); }
        }

        private int maxIduConnections;
        public int MaxIduConnections
        {
            get { return maxIduConnections;}
            set { this.UpdateProperty(ref maxIduConnections, value); }
        }

        private string staticPresureRange;
        public string StaticPresureRange
        {
            get { return staticPresureRange; }
            set { this.UpdateProperty(ref staticPresureRange, value); }
        }
        #endregion

        #region Function

        /// <summary>
        /// Turns the cooling pair into a signed percentage of the requirement. The result is "/"
        /// when the actual value is 0, "100" when only the requirement is 0, and otherwise (actual
        /// - required) / required * 100, formatted by PageCommon.ConvertToString. For example,
        /// actual 11.2 and required 10 give 12, while actual 9 and required 10 give -10. The
        /// heating and sensible methods below follow the same rules for their own pairs.
        /// </summary>
        private void SetCoolingDifferent()
        {
            if (this.OduActualCooling == 0)
            {
                DifferentRatioCooling = "/";
            }
            else if (this.IndoorReqCooling == 0)
            {
                // Checking for a zero requirement here avoids dividing by zero when there is an
                // actual capacity.
                DifferentRatioCooling = "100";
            }
            else
            {
                DifferentRatioCooling = VRFSelector.Common.PageCommon.ConvertToString((this.OduActualCooling - this.IndoorReqCooling) / this.IndoorReqCooling * 100);
            }
        }

        private void SetHeatingDifferent()
        {
            if (this.OduActualHeating == 0)
            {
                DifferentRatioHeating = "/";
            }
            else if (this.IndoorReqHeating == 0)
            {
                DifferentRatioHeating = "100";
            }
            else
            {
                DifferentRatioHeating = VRFSelector.Common.PageCommon.ConvertToString((this.OduActualHeating - this.IndoorReqHeating) / this.IndoorReqHeating * 100);
            }
        }

        /* 显热 差值比 */
        private void SetSensibleDifferent()
        {
            if (this.OduActualSensible == 0)
            {
                DifferentRatioSenible = "/";
            }
            else if (this.IndoorReqSensible == 0)
            {
                DifferentRatioSenible = "100";
            }
            else
            {
                DifferentRatioSenible = VRFSelector.Common.PageCommon.ConvertToString((this.OduActualSensible - this.IndoorReqSensible) / this.IndoorReqSensible * 100);
            }
        }

        /// <summary>
        /// Assigning the actual values before the required ones means each required setter
        /// recalculates a ratio from the pair that was just copied. The ratio strings copied
        /// afterward then overwrite what was calculated, so the clone ends up with exactly the
        /// source's strings.
        /// </summary>
        public OutdoorSelection CloneObject()
        {
            OutdoorSelection cloneModel = new OutdoorSelection();
            cloneModel.OduActualCooling = this.OduActualCooling;
            cloneModel.OduActualHeating = this.OduActualHeating;
            // This writes the field, not the property, so SetSensibleDifferent does not run here.
            // It runs when IndoorReqSensible is assigned below, and uses this value at that point.
            cloneModel.oduActualSensible = this.OduActualSensible; 
            cloneModel.IndoorReqCooling = this.IndoorReqCooling;
            cloneModel.IndoorReqHeating = this.IndoorReqHeating;
            cloneModel.IndoorReqSensible = this.IndoorReqSensible;
            cloneModel.OduRatedCooling = this.OduRatedCooling;
            cloneModel.OduRatedHeating = this.OduRatedHeating;
            cloneModel.OduRatedSensible = this.OduRatedSensible;
            // These copies come after the value assignments on purpose; moving them earlier would
            // let the recalculation replace them.
            cloneModel.DifferentRatioCooling = this.DifferentRatioCooling;
            cloneModel.DifferentRatioHeating = this.DifferentRatioHeating;
            cloneModel.DifferentRatioSenible = this.DifferentRatioSenible; 
            cloneModel.MaxIduConnections = this.MaxIduConnections;
            cloneModel.StaticPresureRange = this.StaticPresureRange;

            return cloneModel;
        }

        public void UpdateAllUpdateProperty(String str)
        {
        }
        #endregion
    }
}
