/*
 * Holds one hot-water design: occupancy and load figures, six water-tank slots, six generator
 * slots, per-slot capacity and floor-heating values, and per-slot height drops to the outdoor
 * unit. The UI fills the slot models and the DropForOdu and GDropForOdu values.
 * SelectedWaterTankCollection and SelectedGeneratorCollection read them back, clone each chosen
 * model through CloneWaterTank or CloneGenerator, stamp the clone with its drop and a slot label,
 * and build a fresh list on every read. A slot counts as chosen only when its model is non-null
 * and has a non-null m_UnitModel. CloneObject copies the whole design into a new instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFCommon.Units;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// Derives from BaseViewModel; every property with a setter, except the DropForOdu, GDropForOdu
    /// and two collection properties, stores its value through UpdateProperty and passes the public
    /// property name as the string argument.
    /// </summary>
    public class HRHotWater : BaseViewModel
    {
        #region Variable
        //热水设计工况
        private int peopleNum;
        private double avgDailyWater;


        /// <summary>
        /// Load and volume totals are stored as entered and copied by CloneObject; no code in this
        /// class derives them from the per-slot values.
        /// </summary>
        private double totalWaterConsum;
        private double totalFloorHeatingConsum;
        private double totalWaterTankVolune;


        //水箱
        private VRFModel.HotWater.WaterTank waterTank1;
        private VRFModel.HotWater.WaterTank waterTank2;
        private VRFModel.HotWater.WaterTank waterTank3;
        private VRFModel.HotWater.WaterTank waterTank4;
        private VRFModel.HotWater.WaterTank waterTank5;
        private VRFModel.HotWater.WaterTank waterTank6;

        //热泵
        private string generatorTitleName;
        private string generatorName;

        /// <summary>
        /// Backing fields of GeneratorModel1 to GeneratorModel6, one per generator slot; slot N is
        /// labelled GN when SelectedGeneratorCollection emits it.
        /// </summary>
        private VRFModel.HotWater.Generator generatorModel1;
        private VRFModel.HotWater.Generator generatorModel2;
        private VRFModel.HotWater.Generator generatorModel3;
        private VRFModel.HotWater.Generator generatorModel4;
        private VRFModel.HotWater.Generator generatorModel5;
        private VRFModel.HotWater.Generator generatorModel6;
        //各水箱容量值
        private double OWT1Value;//OWT1Value
        private double OWT2Value;
        private double OWT3Value;
        private double OWT4Value;
        private double OWT5Value;
        private double OWT6Value;
        //各地面采暖容量值
        private double OFL1Value;//OFL1Value
        private double OFL2Value;
        private double OFL3Value;
        private double OFL4Value;
        private double OFL5Value;
        private double OFL6Value;

        #endregion

        /// <summary>
        /// Leaves every tank and generator slot holding a blank instance rather than null, and both
        /// catalogue collections empty.
        /// </summary>
        public HRHotWater()
        {
            WaterTankCollection = new ObservableCollection<VRFModel.HotWater.WaterTank>();
            generatorCollection = new ObservableCollection<VRFModel.HotWater.Generator>();//热泵model

            waterTank1 = new VRFModel.HotWater.WaterTank();
            waterTank2 = new VRFModel.HotWater.WaterTank();
            waterTank3 = new VRFModel.HotWater.WaterTank();
            waterTank4 = new VRFModel.HotWater.WaterTank();
            waterTank5 = new VRFModel.HotWater.WaterTank();
            waterTank6 = new VRFModel.HotWater.WaterTank();

            // WaterTankNModel writes the same waterTankN field assigned just above, so the
            // instance created here is what each slot holds after construction. Because these
            // slots are non-null, the selection getters take the m_UnitModel branch, and the Name
            // getters return m_UnitModelCustomer instead of "/" until a slot is set to null.
            WaterTank1Model = new VRFModel.HotWater.WaterTank();
            WaterTank2Model = new VRFModel.HotWater.WaterTank();
            WaterTank3Model = new VRFModel.HotWater.WaterTank();
            WaterTank4Model = new VRFModel.HotWater.WaterTank();
            WaterTank5Model = new VRFModel.HotWater.WaterTank();
            WaterTank6Model = new VRFModel.HotWater.WaterTank();
            GeneratorModel1 = new VRFModel.HotWater.Generator();
            GeneratorModel2 = new VRFModel.HotWater.Generator();
            GeneratorModel3 = new VRFModel.HotWater.Generator();
            GeneratorModel4 = new VRFModel.HotWater.Generator();
            GeneratorModel5 = new VRFModel.HotWater.Generator();
            GeneratorModel6 = new VRFModel.HotWater.Generator();
        }

        //国内 热泵搭配选型结果
        public VRFModel.HotWater.Generator GeneratorModel1
        {
            // Generator slot 1. A non-null value with a null m_UnitModel counts as an empty slot,
            // and SelectedGeneratorCollection leaves it out.
            get { return generatorModel1; }
            set
            {
                UpdateProperty(ref generatorModel1, value, "GeneratorModel1");
            }
        }

        public VRFModel.HotWater.Generator GeneratorModel2
        {
            get { return generatorModel2; }
            set
            {
                UpdateProperty(ref generatorModel2, value, "GeneratorModel2");
            }
        }

        public VRFModel.HotWater.Generator GeneratorModel3
        {
            get { return generatorModel3; }
            set
            {
                UpdateProperty(ref generatorModel3, value, "GeneratorModel3");
            }
        }

        public VRFModel.HotWater.Generator GeneratorModel4
        {
            get { return generatorModel4; }
            set
            {
                UpdateProperty(ref generatorModel4, value, "GeneratorModel4");
            }
        }
        public VRFModel.HotWater.Generator GeneratorModel5
        {
            get { return generatorModel5; }
            set
            {
                UpdateProperty(ref generatorModel5, value, "GeneratorModel5");
            }
        }

        public VRFModel.HotWater.Generator GeneratorModel6
        {
            get { return generatorModel6; }
            set
            {
                UpdateProperty(ref generatorModel6, value, "GeneratorModel6");
            }
        }

        #region Design Conditions

        /// <summary>
        /// Free-text generator labels; nothing here derives them, and CloneObject copies both.
        /// </summary>
        public string GeneratorTitleName
        {
            get { return generatorTitleName; }
            set
            {
                UpdateProperty(ref generatorTitleName, value, "GeneratorTitleName");
            }
        }
        public string GeneratorName
        {
            get { return generatorName; }
            set
            {
                UpdateProperty(ref generatorName, value, "GeneratorName");
            }
        }

        /// <summary>
        /// //SNT住宅人数
        /// </summary>
        public int PeopleNum
        {
            // Stored as entered; no property in this class computes anything from PeopleNum or
            // AvgDailyWater, but CloneObject carries both.
            get { return peopleNum; }
            set
            {
                UpdateProperty(ref peopleNum, value, "PeopleNum");
            }
        }

        /// <summary>
        /// 平均每天用水量
        /// </summary>
        public double AvgDailyWater
        {
            get { return avgDailyWater; }
            set
            {
                UpdateProperty(ref avgDailyWater, value, "AvgDailyWater");
            }
        }

        /// <summary>
        /// 热水总负荷
        /// </summary>
        public double TotalWaterConsum
        {
            get { return totalWaterConsum; }
            set
            {
                UpdateProperty(ref totalWaterConsum, value, "TotalWaterConsum");
            }
        }

        /// <summary>
        /// 地暖总负荷
        /// </summary>
        public double TotalFloorHeatingConsum
        {
            get { return totalFloorHeatingConsum; }
            set
            {
                UpdateProperty(ref totalFloorHeatingConsum, value, "TotalFloorHeatingConsum");
            }
        }

        /// <summary>
        /// 水箱总容量
        /// </summary>
        public double TotalWaterTankVolune
        {
            get { return totalWaterTankVolune; }
            set
            {
                UpdateProperty(ref totalWaterTankVolune, value, "TotalWaterTankVolune");
            }
        }
        /// <summary>
        /// Capacity of tank slot 1. WaterTankCount treats any value above zero as an occupied slot,
        /// so a value of 0 or less leaves the slot uncounted even if WaterTank1Model holds a chosen
        /// unit.
        /// </summary>
        public double oWT1Value
        {
            get { return OWT1Value; }
            set
            {
                UpdateProperty(ref OWT1Value, value, "oWT1Value");
            }
        }
        public double oWT2Value
        {
            get { return OWT2Value; }
            set
            {
                UpdateProperty(ref OWT2Value, value, "oWT2Value");
            }
        }
        public double oWT3Value
        {
            get { return OWT3Value; }
            set
            {
                UpdateProperty(ref OWT3Value, value, "oWT3Value");
            }
        }
        public double oWT4Value
        {
            get { return OWT4Value; }
            set
            {
                UpdateProperty(ref OWT4Value, value, "oWT4Value");
            }
        }
        public double oWT5Value
        {
            get { return OWT5Value; }
            set
            {
                UpdateProperty(ref OWT5Value, value, "oWT5Value");
            }
        }
        public double oWT6Value
        {
            get { return OWT6Value; }
            set
            {
                UpdateProperty(ref OWT6Value, value, "oWT6Value");
            }
        }
        /// <summary>
        /// Floor-heating value for slot 1. In this class it is stored and cloned, and no count or
        /// total is computed from the six oFL values.
        /// </summary>
        public double oFL1Value
        {
            get { return OFL1Value; }
            set
            {
                UpdateProperty(ref OFL1Value, value, "oFL1Value");
            }
        }
        public double oFL2Value
        {
            get { return OFL2Value; }
            set
            {
                UpdateProperty(ref OFL2Value, value, "oFL2Value");
            }
        }
        public double oFL3Value
        {
            get { return OFL3Value; }
            set
            {
                UpdateProperty(ref OFL3Value, value, "oFL3Value");
            }
        }
        public double oFL4Value
        {
            get { return OFL4Value; }
            set
            {
                UpdateProperty(ref OFL4Value, value, "oFL4Value");
            }
        }
        public double oFL5Value
        {
            get { return OFL5Value; }
            set
            {
                UpdateProperty(ref OFL5Value, value, "oFL5Value");
            }
        }
        public double oFL6Value
        {
            get { return OFL6Value; }
            set
            {
                UpdateProperty(ref OFL6Value, value, "oFL6Value");
            }
        }
        /// <summary>
        /// 当前水箱数目
        /// </summary>
        public int WaterTankCount
        {
            // Counts the capacity values greater than zero, without looking at the tank models.
            // Example: oWT1Value 200, oWT2Value 0, oWT3Value 150 and the rest 0 gives 2. The
            // result ranges from 0 to 6.
            get
            {
                int input = 0;
                if (oWT1Value > 0)
                {
                    input++;
                }
                if (oWT2Value > 0)
                {
                    input++;
                }
                if (oWT3Value > 0)
                {
                    input++;
                }
                if (oWT4Value > 0)
                {
                    input++;
                }
                if (oWT5Value > 0)
                {
                    input++;
                }
                if (oWT6Value > 0)
                {
                    input++;
                }

                return input;
            }
        }

        #endregion

        #region Calculated From UI


        /// <summary>
        /// 水箱1的选型图片地址，名称
        /// </summary>
        public VRFModel.HotWater.WaterTank WaterTank1Model
        {
            // Tank slot 1 as chosen in the UI. A non-null m_UnitModel is what marks this slot as
            // chosen for SelectedWaterTankCollection.
            get { return waterTank1; }
            set
            {
                UpdateProperty(ref waterTank1, value, "WaterTank1Model");
            }
        }

        /// <summary>
        /// 水箱2的选型图片地址，名称
        /// </summary>
        public VRFModel.HotWater.WaterTank WaterTank2Model
        {
            get { return waterTank2; }
            set
            {
                UpdateProperty(ref waterTank2, value, "WaterTank2Model");
            }
        }

        /// <summary>
        /// 水箱3的选型图片地址，名称
        /// </summary>
        public VRFModel.HotWater.WaterTank WaterTank3Model
        {
            get { return waterTank3; }
            set
            {
                UpdateProperty(ref waterTank3, value, "WaterTank3Model");
            }
        }

        /// <summary>
        /// 水箱4的选型图片地址，名称
        /// </summary>
        public VRFModel.HotWater.WaterTank WaterTank4Model
        {
            get { return waterTank4; }
            set
            {
                UpdateProperty(ref waterTank4, value, "WaterTank4Model");
            }
        }

        /// <summary>
        /// 水箱5的选型图片地址，名称
        /// </summary>
        public VRFModel.HotWater.WaterTank WaterTank5Model
        {
            get { return waterTank5; }
            set
            {
                UpdateProperty(ref waterTank5, value, "WaterTank5Model");
            }
        }

        /// <summary>
        /// 水箱6的选型图片地址，名称
        /// </summary>
        public VRFModel.HotWater.WaterTank WaterTank6Model
        {
            get { return waterTank6; }
            set
            {
                UpdateProperty(ref waterTank6, value, "WaterTank6Model");
            }
        }

        /// <summary>
        /// 最后确定选择的水箱model
        /// </summary>
        public List<VRFModel.HotWater.WaterTank> SelectedWaterTankCollection
        {
            // Always returns six entries in slot order, so index i is tank slot i+1. A chosen slot
            // yields a clone carrying that slot's DropForOdu value and a label from W1 to W6. An
            // empty slot (null model or null m_UnitModel) yields a blank WaterTank placeholder,
            // which keeps later tanks at their own index. Example: with only slots 1 and 3 chosen,
            // the list is [W1 clone, blank, W3 clone, blank, blank, blank]. The list is rebuilt on
            // each read, so changes made to a returned list are not kept.
            get
            {
                List<VRFModel.HotWater.WaterTank> TankCollection = new List<VRFModel.HotWater.WaterTank>();
                if (WaterTank1Model != null)
                {
                    if (WaterTank1Model.m_UnitModel != null)
                    {
                        // Cloning first means the fall height and name below are set on the copy,
                        // leaving WaterTank1Model itself unchanged.
                        var model = CloneWaterTank(WaterTank1Model);
                        // The fall comes from DropForOdu1 and replaces whatever m_FallToODU the
                        // clone copied from the slot model.
                        model.m_FallToODU = new Length() { UIValue = DropForOdu1 };
                        model.m_strWName = "W1";
                        TankCollection.Add(model);//当前选中水箱
                    }
                    else
                    {
                        // Placeholder for a slot that has a model but no chosen unit, so that W2
                        // and later tanks stay at their own index.
                        VRFModel.HotWater.WaterTank WaterModel = new VRFModel.HotWater.WaterTank();
                        TankCollection.Add(WaterModel);//空的水箱
                    }

                }
                else
                {
                    VRFModel.HotWater.WaterTank WaterModel = new VRFModel.HotWater.WaterTank();
                    TankCollection.Add(WaterModel);//空的水箱
                }
                if (WaterTank2Model != null)
                {
                    if (WaterTank2Model.m_UnitModel != null)
                    {
                        var model = CloneWaterTank(WaterTank2Model);
                        model.m_FallToODU = new Length() { UIValue = DropForOdu2 };
                        model.m_strWName = "W2";
                        TankCollection.Add(model);
                    }
                    else
                    {
                        VRFModel.HotWater.WaterTank WaterModel = new VRFModel.HotWater.WaterTank();
                        TankCollection.Add(WaterModel);
                    }

                }
                else
                {
                    VRFModel.HotWater.WaterTank WaterModel = new VRFModel.HotWater.WaterTank();
                    TankCollection.Add(WaterModel);
                }
                if (WaterTank3Model != null)
                {
                    if (WaterTank3Model.m_UnitModel != null)
                    {
                        var model = CloneWaterTank(WaterTank3Model);
                        model.m_FallToODU = new Length() { UIValue = DropForOdu3 };
                        model.m_strWName = "W3";
                        TankCollection.Add(model);
                    }
                    else
                    {
                        VRFModel.HotWater.WaterTank WaterModel = new VRFModel.HotWater.WaterTank();
                        TankCollection.Add(WaterModel);
                    }

                }
                else
                {
                    VRFModel.HotWater.WaterTank WaterModel = new VRFModel.HotWater.WaterTank();
                    TankCollection.Add(WaterModel);
                }
                if (WaterTank4Model != null)
                {
                    if (WaterTank4Model.m_UnitModel != null)
                    {
                        var model = CloneWaterTank(WaterTank4Model);
                        model.m_FallToODU = new Length() { UIValue = DropForOdu4 };
                        model.m_strWName = "W4";
                        TankCollection.Add(model);
                    }
                    else
                    {
                        VRFModel.HotWater.WaterTank WaterModel = new VRFModel.HotWater.WaterTank();
                        TankCollection.Add(WaterModel);
                    }

                }
                else
                {
                    VRFModel.HotWater.WaterTank WaterModel = new VRFModel.HotWater.WaterTank();
                    TankCollection.Add(WaterModel);
                }
                if (WaterTank5Model != null)
                {
                    if (WaterTank5Model.m_UnitModel != null)
                    {
                        var model = CloneWaterTank(WaterTank5Model);
                        model.m_FallToODU = new Length() { UIValue = DropForOdu5 };
                        model.m_strWName = "W5";
                        TankCollection.Add(model);
                    }
                    else
                    {
                        VRFModel.HotWater.WaterTank WaterModel = new VRFModel.HotWater.WaterTank();
                        TankCollection.Add(WaterModel);
                    }

                }
                else
                {
                    VRFModel.HotWater.WaterTank WaterModel = new VRFModel.HotWater.WaterTank();
                    TankCollection.Add(WaterModel);
                }
                if (WaterTank6Model != null)
                {
                    if (WaterTank6Model.m_UnitModel != null)
                    {
                        var model = CloneWaterTank(WaterTank6Model);
                        model.m_FallToODU = new Length() { UIValue = DropForOdu6 };
                        model.m_strWName = "W6";
                        TankCollection.Add(model);
                    }
                    else
                    {
                        VRFModel.HotWater.WaterTank WaterModel = new VRFModel.HotWater.WaterTank();
                        TankCollection.Add(WaterModel);
                    }

                }
                else
                {
                    VRFModel.HotWater.WaterTank WaterModel = new VRFModel.HotWater.WaterTank();
                    TankCollection.Add(WaterModel);
                }

                return TankCollection;
            }
        }
        /// <summary>
        /// 最后确定选择的热泵model
        /// </summary>
        public List<VRFModel.HotWater.Generator> SelectedGeneratorCollection
        {
            // Unlike the tank list, only chosen slots are added, so the list holds 0 to 6 entries
            // and closes up over gaps, while each label keeps its slot number. Example: with slots
            // 1 and 3 chosen, the list has two entries, G1 at index 0 and G3 at index 1. Each
            // chosen generator is cloned and given its GDropForOdu value before it is added, and
            // the list is built fresh on every read.
            get
            {
                List<VRFModel.HotWater.Generator> GcollectionModel = new List<VRFModel.HotWater.Generator>();
                if (GeneratorModel1 != null)
                {
                    if (GeneratorModel1.m_UnitModel != null)
                    {
                        var model = CloneGenerator(GeneratorModel1);
                        model.m_FallToODU = new Length() { UIValue = GDropForOdu1 };
                        // The label comes from the slot number, not from the entry's position in
                        // the list.
                        model.m_strGName = "G1";
                        GcollectionModel.Add(model);//当前选中热泵
                    }
                }

                if (GeneratorModel2 != null)
                {
                    if (GeneratorModel2.m_UnitModel != null)
                    {
                        var model = CloneGenerator(GeneratorModel2);
                        model.m_FallToODU = new Length() { UIValue = GDropForOdu2 };
                        model.m_strGName = "G2";
                        GcollectionModel.Add(model);
                    }

                }
                if (GeneratorModel3 != null)
                {
                    if (GeneratorModel3.m_UnitModel != null)
                    {
                        var model = CloneGenerator(GeneratorModel3);
                        model.m_FallToODU = new Length() { UIValue = GDropForOdu3 };
                        model.m_strGName = "G3";
                        GcollectionModel.Add(model);
                    }
                }
                if (GeneratorModel4 != null)
                {
                    if (GeneratorModel4.m_UnitModel != null)
                    {
                        var model = CloneGenerator(GeneratorModel4);
                        model.m_FallToODU = new Length() { UIValue = GDropForOdu4 };
                        model.m_strGName = "G4";
                        GcollectionModel.Add(model);
                    }
                }
                if (GeneratorModel5 != null)
                {
                    if (GeneratorModel5.m_UnitModel != null)
                    {
                        var model = CloneGenerator(GeneratorModel5);
                        model.m_FallToODU = new Length() { UIValue = GDropForOdu5 };
                        model.m_strGName = "G5";
                        GcollectionModel.Add(model);
                    }
                }
                if (GeneratorModel6 != null)
                {
                    if (GeneratorModel6.m_UnitModel != null)
                    {
                        var model = CloneGenerator(GeneratorModel6);
                        model.m_FallToODU = new Length() { UIValue = GDropForOdu6 };
                        model.m_strGName = "G6";
                        GcollectionModel.Add(model);
                    }
                }

                return GcollectionModel;
            }
        }
        /// <summary>
        /// Returns exactly two Length values, built from GDropForOdu1 and GDropForOdu2, whatever
        /// the generator selections are; GDropForOdu3 to GDropForOdu6 are not included.
        /// </summary>
        public List<Length> SelectedGeneratorHeightCollection
        {
            get
            {
                List<Length> GHeightCollectionModel = new List<Length>();
                GHeightCollectionModel.Add(new Length() { UIValue = GDropForOdu1 });
                GHeightCollectionModel.Add(new Length() { UIValue = GDropForOdu2 });
                return GHeightCollectionModel;
            }
        }
        /// <summary>
        /// Returns the tank's m_UnitModelCustomer, or "/" when the slot is null. The blank slot set
        /// by the constructor is non-null, so it returns that blank's m_UnitModelCustomer rather
        /// than "/".
        /// </summary>
        public string WaterTank1Name
        {
            get
            {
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

        public string WaterTank3Name
        {
            get
            {
                if (WaterTank3Model != null)
                {
                    return WaterTank3Model.m_UnitModelCustomer;
                }
                return "/";
            }
        }

        public string WaterTank4Name
        {
            get
            {
                if (WaterTank4Model != null)
                {
                    return WaterTank4Model.m_UnitModelCustomer;
                }
                return "/";
            }
        }

        public string WaterTank5Name
        {
            get
            {
                if (WaterTank5Model != null)
                {
                    return WaterTank5Model.m_UnitModelCustomer;
                }
                return "/";
            }
        }

        public string WaterTank6Name
        {
            get
            {
                if (WaterTank6Model != null)
                {
                    return WaterTank6Model.m_UnitModelCustomer;
                }
                return "/";
            }
        }

        /// <summary>
        /// Same rule as the tank names: "/" only when GeneratorModel1 is null, otherwise its
        /// m_UnitModelCustomer.
        /// </summary>
        public string GeneratorModel1Name
        {
            get
            {
                if (GeneratorModel1 != null)
                {
                    return GeneratorModel1.m_UnitModelCustomer;
                }
                return "/";
            }
        }

        public string GeneratorModel2Name
        {
            get
            {
                if (GeneratorModel2 != null)
                {
                    return GeneratorModel2.m_UnitModelCustomer;
                }
                return "/";
            }
        }

        public string GeneratorModel3Name
        {
            get
            {
                if (GeneratorModel3 != null)
                {
                    return GeneratorModel3.m_UnitModelCustomer;
                }
                return "/";
            }
        }
        public string GeneratorModel4Name
        {
            get
            {
                if (GeneratorModel4 != null)
                {
                    return GeneratorModel4.m_UnitModelCustomer;
                }
                return "/";
            }
        }

        public string GeneratorModel5Name
        {
            get
            {
                if (GeneratorModel5 != null)
                {
                    return GeneratorModel5.m_UnitModelCustomer;
                }
                return "/";
            }
        }
        public string GeneratorModel6Name
        {
            get
            {
                if (GeneratorModel6 != null)
                {
                    return GeneratorModel6.m_UnitModelCustomer;
                }
                return "/";
            }
        }


        /// <summary>
        /// Plain auto-properties with no UpdateProperty call. SelectedWaterTankCollection reads
        /// DropForOdu1 to DropForOdu6 for slots W1 to W6, and CloneObject copies them.
        /// </summary>
        public double DropForOdu1
        {
            get;
            set;
        }

        public double DropForOdu2
        {
            get;
            set;
        }

        public double DropForOdu3
        {
            get;
            set;
        }

        public double DropForOdu4
        {
            get;
            set;
        }
        public double DropForOdu5
        {
            get;
            set;
        }

        public double DropForOdu6
        {
            get;
            set;
        }

        /// <summary>
        /// Fall heights for generator slots 1 to 6, read by SelectedGeneratorCollection; only the
        /// first two also feed SelectedGeneratorHeightCollection.
        /// </summary>
        public double GDropForOdu1
        {
            get;
            set;
        }
        public double GDropForOdu2
        {
            get;
            set;
        }
        public double GDropForOdu3
        {
            get;
            set;
        }
        public double GDropForOdu4
        {
            get;
            set;
        }

        public double GDropForOdu5
        {
            get;
            set;
        }
        public double GDropForOdu6
        {
            get;
            set;
        }

        /// <summary>
        /// Both collections are created empty by the constructor. CloneObject does not copy either
        /// one, so a clone starts with its own empty collections.
        /// </summary>
        public ObservableCollection<VRFModel.HotWater.WaterTank> WaterTankCollection { get; set; }//初始水箱集合
        public ObservableCollection<VRFModel.HotWater.Generator> generatorCollection { get; set; }//初始国内热泵集合
        #endregion

        #region Function
        /// <summary>
        /// Builds a new instance through the constructor and then overwrites its values one by one.
        /// Numeric, text and drop values are copied. Tank and generator slot models are passed to
        /// the clone's setters as the same instances, not run through CloneWaterTank or
        /// CloneGenerator.
        /// </summary>
        public HRHotWater CloneObject()
        {
            var output = new HRHotWater();
            output.PeopleNum = this.PeopleNum;
            output.AvgDailyWater = this.AvgDailyWater;
            output.DropForOdu1 = this.DropForOdu1;
            output.DropForOdu2 = this.DropForOdu2;
            output.DropForOdu3 = this.DropForOdu3;
            output.DropForOdu4 = this.DropForOdu4;
            output.DropForOdu5 = this.DropForOdu5;
            output.DropForOdu6 = this.DropForOdu6;
            output.GDropForOdu1 = this.GDropForOdu1;
            output.GDropForOdu2 = this.GDropForOdu2;
            output.GDropForOdu3 = this.GDropForOdu3;
            output.GDropForOdu4 = this.GDropForOdu4;
            output.GDropForOdu5 = this.GDropForOdu5;
            output.GDropForOdu6 = this.GDropForOdu6;
            //水箱
            output.WaterTank1Model = this.WaterTank1Model;
            output.WaterTank2Model = this.WaterTank2Model;
            output.WaterTank3Model = this.WaterTank3Model;
            output.WaterTank4Model = this.WaterTank4Model;
            output.WaterTank5Model = this.WaterTank5Model;
            output.WaterTank6Model = this.WaterTank6Model;

            output.TotalWaterConsum = this.TotalWaterConsum;
            output.TotalWaterTankVolune = this.TotalWaterTankVolune;

            //热泵
            output.GeneratorTitleName = this.GeneratorTitleName;
            output.GeneratorName = this.GeneratorName;
            output.GeneratorModel1 = this.GeneratorModel1;
            output.GeneratorModel2 = this.GeneratorModel2;
            output.GeneratorModel3 = this.GeneratorModel3;
            output.GeneratorModel4 = this.GeneratorModel4;
            output.GeneratorModel5 = this.GeneratorModel5;
            output.GeneratorModel6 = this.GeneratorModel6;
            output.oWT1Value = oWT1Value;
            output.oWT2Value = oWT2Value;
            output.oWT3Value = oWT3Value;
            output.oWT4Value = oWT4Value;
            output.oWT5Value = oWT5Value;
            output.oWT6Value = oWT6Value;
            // Reads the private field directly; it holds the same value that the
            // TotalFloorHeatingConsum property returns.
            output.TotalFloorHeatingConsum = totalFloorHeatingConsum;
            output.oFL1Value = oFL1Value;
            output.oFL2Value = oFL2Value;
            output.oFL3Value = oFL3Value;
            output.oFL4Value = oFL4Value;
            output.oFL5Value = oFL5Value;
            output.oFL6Value = oFL6Value;
            return output;
        }
        /// <summary>
        /// Creates a new WaterTank and copies eight members from wt. Any member not in this list
        /// keeps the value set by the WaterTank constructor, so new members must be added here. A
        /// null wt throws NullReferenceException, which is why SelectedWaterTankCollection checks
        /// the slot for null before calling.
        /// </summary>
        public VRFModel.HotWater.WaterTank CloneWaterTank(VRFModel.HotWater.WaterTank wt)
        {
            VRFModel.HotWater.WaterTank model = new VRFModel.HotWater.WaterTank();
            model.m_strImgName = wt.m_strImgName;
            model.m_UnitModel = wt.m_UnitModel;
            model.m_UnitModelCustomer = wt.m_UnitModelCustomer;
            model.m_WaterTankVol = wt.m_WaterTankVol;
            model.m_CanConnSolarPower = wt.m_CanConnSolarPower;
            model.m_IsInSideCoil = wt.m_IsInSideCoil;
            // Copied here, but SelectedWaterTankCollection overwrites this and m_strWName right
            // after cloning.
            model.m_FallToODU = wt.m_FallToODU;
            model.m_strWName = wt.m_strWName;

            return model;
        }

        /// <summary>
        /// Same pattern for generators, with thirteen copied members. SelectedGeneratorCollection
        /// overwrites m_FallToODU and m_strGName on the result, and a null gt throws
        /// NullReferenceException.
        /// </summary>
        public VRFModel.HotWater.Generator CloneGenerator(VRFModel.HotWater.Generator gt)
        {
            VRFModel.HotWater.Generator model = new VRFModel.HotWater.Generator();
            model.m_capacity = gt.m_capacity;
            model.m_ElectricSource = gt.m_ElectricSource;
            model.m_FallToODU = gt.m_FallToODU;
            model.m_GeneratorType = gt.m_GeneratorType;
            model.m_GID = gt.m_GID;
            model.m_MaxWater = gt.m_MaxWater;
            model.m_NetWeight = gt.m_NetWeight;
            model.m_Size = gt.m_Size;
            model.m_strImgName = gt.m_strImgName;
            model.m_UnitModel = gt.m_UnitModel;
            model.m_UnitModelCustomer = gt.m_UnitModelCustomer;
            model.m_power = gt.m_power;
            model.m_strGName = gt.m_strGName;

            return model;
        }
        #endregion
    }
}
