/*
 * Holds one candidate combination of up to four basic outdoor units together with its capacity
 * figures, for binding in a selection list. Every scalar property raises change notification
 * through UpdateProperty. The four BasicUnit slots are the source for BasicUnitList, which is
 * rebuilt on each read. The three collections are plain settable properties, so replacing one
 * raises no notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFModel.OutdoorUnit;

namespace VRFSelector.ViewModel.Model.OutdoorModel
{
    [Serializable]
    public class OutdoorBasicUnit : BaseViewModel
    {
        /// <summary>
        /// All three collections start empty rather than null, so callers can add to them right
        /// away; a later assignment can still set them to null.
        /// </summary>
        public OutdoorBasicUnit()
        {
            BasicUnitCollection = new ObservableCollection<BasicUnit>();
            AllowBasicUnitCollection = new ObservableCollection<BasicUnit>();
            MustSelectedBasicUnitCollection = new ObservableCollection<BasicUnit>();
        }
        public Guid Id { get; set; }
        public ObservableCollection<BasicUnit> BasicUnitCollection { get; set; }
        public ObservableCollection<BasicUnit> MustSelectedBasicUnitCollection { get; set; }
        public ObservableCollection<BasicUnit> AllowBasicUnitCollection { get; set; }

        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set { this.UpdateProperty(ref isChecked, value); }
        }

        private double combination;
        public double Combination
        {
            get {
                // When the stored value prints as "∞", the getter writes 0 straight into the
                // field. This bypasses UpdateProperty, so reading the property changes the stored
                // value without raising a notification. Any other value, including NaN, is
                // returned unchanged.
                if (combination.ToString() == "∞") combination = 0;
                return combination; }
            set { this.UpdateProperty(ref combination, value); }
        }

        private double tc;
        public double Tc
        {
            get { return tc; }
            set { this.UpdateProperty(ref tc, value); }
        }

        private double hc;
        public double Hc
        {
            get { return hc; }
            set { this.UpdateProperty(ref hc, value); }
        }

        private double sc;
        public double Sc
        {
            get { return sc; }
            set { this.UpdateProperty(ref sc, value); }
        }

        private double capaC;
        public double CapaC
        {
            get { return capaC; }
            set { this.UpdateProperty(ref capaC, value); }
        }

        private double capaH;
        public double CapaH
        {
            get { return capaH; }
            set { this.UpdateProperty(ref capaH, value); }
        }

        private double differentRatio;
        public double DifferentRatio
        {
            get { return differentRatio; }
            set { this.UpdateProperty(ref differentRatio, value); }
        }

        private string modelName;
        public string ModelName
        {
            get { return modelName; }
            set { this.UpdateProperty(ref modelName, value); }
        }

        private BasicUnit basicUnit1;
        public BasicUnit BasicUnit1
        {
            get { return basicUnit1; }
            set { this.UpdateProperty(ref basicUnit1, value); }
        }

        private BasicUnit basicUnit2;
        public BasicUnit BasicUnit2
        {
            get { return basicUnit2; }
            set { this.UpdateProperty(ref basicUnit2, value); }
        }

        private BasicUnit basicUnit3;
        public BasicUnit BasicUnit3
        {
            get { return basicUnit3; }
            set { this.UpdateProperty(ref basicUnit3, value); }
        }

        private BasicUnit basicUnit4;
        public BasicUnit BasicUnit4
        {
            get { return basicUnit4; }
            set { this.UpdateProperty(ref basicUnit4, value); }
        }

        /// <summary>
        /// Builds a new list on every read, in slot order 1 to 4, from the slots that are filled.
        /// Adding to or removing from the returned list does not change the slots. For example,
        /// slot 1 set, slot 2 null, slot 3 set and slot 4 holding Guid.Empty give a two-item list
        /// of slots 1 and 3.
        /// </summary>
        public List<BasicUnit> BasicUnitList
        {
            get
            {
                List<BasicUnit> basicUnitList = new List<BasicUnit>();
                // A slot counts as empty when it is null or when its m_GuidSelf is Guid.Empty, so
                // a placeholder unit with no identity is left out.
                if (BasicUnit1 != null && this.BasicUnit1.m_GuidSelf != Guid.Empty)
                {
                    basicUnitList.Add(BasicUnit1);
                }
                if (BasicUnit2 != null && this.BasicUnit2.m_GuidSelf != Guid.Empty)
                {
                    basicUnitList.Add(BasicUnit2);
                }
                if (BasicUnit3 != null && this.BasicUnit3.m_GuidSelf != Guid.Empty)
                {
                    basicUnitList.Add(BasicUnit3);
                }
                if (BasicUnit4 != null && this.BasicUnit4.m_GuidSelf != Guid.Empty)
                {
                    basicUnitList.Add(BasicUnit4);
                }

                return basicUnitList;
            }

        }
    }
}
