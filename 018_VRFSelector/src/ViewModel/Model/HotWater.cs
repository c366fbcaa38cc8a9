/*
 * Collects the hot water inputs and validates them for the grid: people count, average daily
 * water, two tank models, and the height drops to the outdoor unit for tanks and generators. It
 * then hands the chosen tanks on as new WaterTank objects. The constructor fills both tank slots
 * with empty WaterTank objects, so both count as selected until one is set to null.
 * SelectedWaterTankCollection and SelectedGeneratorHeightCollection are rebuilt on each read from
 * the current drop values. CloneObject copies the scalar inputs and the tank references into a new
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFModel.HotWater;
using VRFSelector.View.ValidationClass;
using System.ComponentModel;

namespace VRFSelector.ViewModel.Model
{
    [Serializable]
    public class HotWater: BaseViewModel,IDataErrorInfo
    {
        #region 验证所需要的

        /// <summary>
        /// 验证项
        /// </summary>
        class OutdoorHotWaterData
        {
            [NumberRange(0, 9999, ErrorMessage = "ErrorMessage001")]
            public int PeopleNum { get; set; }
            [NumberRange(0, 9999, ErrorMessage = "ErrorMessage001")]
            public double AvgDailyWater { get; set; }
            [NumberRange(-33, 33, ErrorMessage = "ErrorMessage001")]
            public double DropForOdu1 { get; set; }
            [NumberRange(-33, 33, ErrorMessage = "ErrorMessage001")]
            public double DropForOdu2 { get; set; }
            [NumberRange(-30, 30, ErrorMessage = "ErrorMessage001")]
            public double GDropForOdu1 { get; set; }
            [NumberRange(-30, 30, ErrorMessage = "ErrorMessage001")]
            public double GDropForOdu2 { get; set; }
        }

        public string Error
        {
            get
            {
                // No object-level error is reported; the indexer carries the per-field messages.
                return null;
            }
        }
        public string this[string columnName]
        {
            get
            {
                // Checks the named column against the metadata class. For example, a DropForOdu1
                // of -40 falls outside -33 to 33, and a GDropForOdu1 of 31 falls outside -30 to
                // 30.
                return this.ValidateProperty<HotWater.OutdoorHotWaterData>(columnName);
            }
        }
        #endregion
        public HotWater()
        {
            // Collections and both tank slots are created here, so the getters below find objects
            // rather than null unless null is assigned later.
            WaterTankCollection = new ObservableCollection<VRFModel.HotWater.WaterTank>();
            generatorCollection=new ObservableCollection<VRFModel.HotWater.Generator>();
            waterTank1 = new WaterTank();
            waterTank2 = new WaterTank();
        }

        private string generatorModel1;
        public string GeneratorModel1
        {
            get { return generatorModel1; }
            set {
                this.UpdateProperty(ref generatorModel1, value, "GeneratorModel1");
            }
        }
        private string generatorModel2;
        public string GeneratorModel2
        {
            get { return generatorModel2; }
            set
            {
                this.UpdateProperty(ref generatorModel2, value, "GeneratorModel2");
            }
        }

        private string generatorTitleName;
        public string GeneratorTitleName
        {
            get{ return generatorTitleName; }
            set {
                this.UpdateProperty(ref generatorTitleName, value, "GeneratorTitleName");
            }
        }

        private string generatorName;
        public string GeneratorName
        {
            get { return generatorName; }
            set
            {
                this.UpdateProperty(ref generatorName, value, "GeneratorName");
            }
        }

        private int peopleNum;

        public int PeopleNum
        {
            get { return peopleNum; }
            set
            {
                this.UpdateProperty(ref peopleNum, value, "PeopleNum");
            }
        }

        private double avgDailyWater;
        public double AvgDailyWater
        {
            get { return avgDailyWater; }
            set
            {
                this.UpdateProperty(ref avgDailyWater, value, "AvgDailyWater");
            }
        }

        private double totalWaterConsum;
        /// <summary>
        /// 总耗水量
        /// </summary>
        public double TotalWaterConsum
        {
            get { return totalWaterConsum; }
            set
            {
                this.UpdateProperty(ref totalWaterConsum, value, "TotalWaterConsum");
            }
        }

        private double totalWaterTankVolune;
        /// <summary>
        /// 总水箱容积
        /// </summary>
        public double TotalWaterTankVolune
        {
            get { return totalWaterTankVolune; }
            set
            {
                this.UpdateProperty(ref totalWaterTankVolune, value, "TotalWaterTankVolune");
            }
        }

        public int WaterTankCount
        {
            get
            {
                // Follows WaterTankCollection, not the two tank slots, and has no change
                // notification of its own.
                return WaterTankCollection.Count;
            }
        }

        private WaterTank waterTank1;
        /// <summary>
        /// Tank1 型号
        /// </summary>
        public WaterTank WaterTank1Model
        {
            get { return waterTank1; }
            set
            {
                this.UpdateProperty(ref waterTank1, value, "WaterTank1Model");
            }
        }
        private WaterTank waterTank2;
        /// <summary>
        /// Tank2 型号
        /// </summary>
        public WaterTank WaterTank2Model
        {
            get { return waterTank2; }
            set
            {
                this.UpdateProperty(ref waterTank2, value, "WaterTank2Model");
            }
        }

        public List<WaterTank> SelectedWaterTankCollection
        {
            get
            {
                // Built fresh on each read, holding zero, one or two tanks, with slot 1 first.
                List<WaterTank> ltSelected = new List<WaterTank>();

                if (WaterTank1Model != null)
                {
                   // Setting the drop on a new tank leaves the model's own m_FallToODU untouched;
                   // the copy's drop comes from DropForOdu1.
                   WaterTank wt1 = this.CloneWaterTank(WaterTank1Model);

                    wt1.m_FallToODU = new VRFCommon.Units.Length { UIValue = DropForOdu1 };
                    ltSelected.Add(wt1);
                }

                if (WaterTank2Model!=null)
                {
                    WaterTank wt1 = this.CloneWaterTank(WaterTank2Model);
                    wt1.m_FallToODU = new VRFCommon.Units.Length { UIValue = DropForOdu2 };
                    ltSelected.Add(wt1);
                }
                return ltSelected;
            }
        }

        public List<VRFCommon.Units.Length> SelectedGeneratorHeightCollection
        {
            get
            {
                // Always holds exactly two heights, generator 1 then generator 2, even when both
                // drops are zero.
                List<VRFCommon.Units.Length> genList = new List<VRFCommon.Units.Length>();
                genList.Add(new VRFCommon.Units.Length { UIValue = GDropForOdu1 });
                genList.Add(new VRFCommon.Units.Length { UIValue = GDropForOdu2 });
                return genList;
            }
        }

        public string WaterTank1Name
        {
            get
            {
                // With no tank in the slot, the name shows as a slash.
                if (WaterTank1Model != null)
                {
                    return WaterTank1Model.m_UnitModelCustomer;
                }
                return "/";
            }
        }
        public string WaterTank2Name
        {
            get
            {
                if (WaterTank2Model != null)
                {
                    return WaterTank2Model.m_UnitModelCustomer;
                }
                return "/";
            }
        }

        /// <summary>
        /// The four drop setters store the value directly, without UpdateProperty. The values take
        /// effect when the selected lists are read.
        /// </summary>
        private double dropForOdu1;
        public double DropForOdu1
        {
            get { return dropForOdu1; }
            set
            {
                dropForOdu1 = value;
            }
        }

        private double dropForOdu2;
        public double DropForOdu2
        {
            get { return dropForOdu2; }
            set
            {
                dropForOdu2 = value;
            }
        }




        private double _GDropForOdu1;
        public double GDropForOdu1
        {
            get { return _GDropForOdu1; }
            set
            {
                _GDropForOdu1 = value;
            }
        }
        private double _GDropForOdu2;
        public double GDropForOdu2
        {
            get { return _GDropForOdu2; }
            set
            {
                _GDropForOdu2 = value;
            }
        }
        public ObservableCollection<WaterTank> WaterTankCollection
        {
            get;
            set;
        }
        public HotWater CloneObject()
        {
            // The new instance gets fresh empty collections from its constructor, and its tank
            // slots are then pointed at the same WaterTank objects as this one.
            HotWater clone = new HotWater();
            clone.PeopleNum = this.PeopleNum;
            clone.AvgDailyWater = this.AvgDailyWater;
            clone.DropForOdu1 = this.DropForOdu1;
            clone.DropForOdu2 = this.DropForOdu2;

            clone.GDropForOdu1 = this.GDropForOdu1;
            clone.GDropForOdu2 = this.GDropForOdu2;
            clone.WaterTank1Model = this.WaterTank1Model;
            clone.WaterTank2Model = this.WaterTank2Model;
            clone.TotalWaterConsum = this.TotalWaterConsum;
            clone.TotalWaterTankVolune = this.TotalWaterTankVolune;
            clone.GeneratorTitleName = this.GeneratorTitleName;
            clone.GeneratorName = this.GeneratorName;
            clone.GeneratorModel1 = this.GeneratorModel1;
            clone.GeneratorModel2 = this.GeneratorModel2;

            return clone;
        }

        public VRFModel.HotWater.WaterTank CloneWaterTank(WaterTank wt)
        {
            // Copies the listed fields into a new tank. m_FallToODU is taken from the source as
            // is, and SelectedWaterTankCollection then replaces it with the slot's drop.
            VRFModel.HotWater.WaterTank tank = new VRFModel.HotWater.WaterTank();
            tank.m_strImgName = wt.m_strImgName;
            tank.m_UnitModel = wt.m_UnitModel;
            tank.m_UnitModelCustomer = wt.m_UnitModelCustomer;
            tank.m_WaterTankVol = wt.m_WaterTankVol;
            tank.m_CanConnSolarPower = wt.m_CanConnSolarPower;
            tank.m_IsInSideCoil = wt.m_IsInSideCoil;
            tank.m_FallToODU = wt.m_FallToODU;
            return tank;

        }

        public ObservableCollection<Generator> generatorCollection
        {
            get;
            set;
        }
    }
}
