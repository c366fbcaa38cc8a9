/*
 * Groups one hot-water design and one floor-heating design with three flags: solar connection, hot
 * water selected and floor heating selected. The constructor leaves both models non-null and both
 * selection flags false. CloneObject copies the flags and asks each model to clone itself. Units
 * is not stored; it is read from the application-wide preference on every access.
 */
using System;
using VRFCommon;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// 热水和地暖选型设计条件的图片及相应的名称
    /// </summary>
    [Serializable]
    public class HRWaterSystemDesign:BaseViewModel
    {
        private bool _isSolarPowerConnetion;
        private bool _IsSelectedHotWater;
        private bool _IsSelectedFloorHeating;
        #region Init
        public HRWaterSystemDesign()
        {
            HRHotWaterModel = new HRHotWater();

            FloorHeatingModel = new FloorHeating();

            IsSelectedHotWater = false;

            IsSelectedFloorHeating = false;
        }
        #endregion

        #region Variable
        /// <summary>
        /// 热水选型设计条件
        /// </summary>
        public HRHotWater HRHotWaterModel
        {
            get;
            set;
        }
        /// <summary>
        /// 地暖图片及名称
        /// </summary>
        public FloorHeating FloorHeatingModel
        {
            get;
            set;
        }

        /// <summary>
        /// 单位
        /// </summary>
        public PreferenceUnits Units
        {
            // Because this reads shared state, every instance reports the same units, and
            // CloneObject has nothing to copy for it.
            get
            {
                return VRFSelector.Common.PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
            }
        }

        /// <summary>
        /// 是否连接太阳能
        /// </summary>
        public bool IsSolarPowerConnetion
        {
            get { return _isSolarPowerConnetion; }
            set { UpdateProperty(ref _isSolarPowerConnetion, value, "IsSolarPowerConnetion"); }
        }
        /// <summary>
        /// 选择热水
        /// </summary>
        public bool IsSelectedHotWater
        {
            get { return _IsSelectedHotWater; }
            set { UpdateProperty(ref _IsSelectedHotWater, value, "IsSelectedHotWater"); }
        }
        /// <summary>
        /// 选择地暖
        /// </summary>
        public bool IsSelectedFloorHeating
        {
            get { return _IsSelectedFloorHeating; }
            set { UpdateProperty(ref _IsSelectedFloorHeating, value, "IsSelectedFloorHeating"); }
        }
        #endregion
        #region Function
        /// <summary>
        /// 克隆实例对象
        /// </summary>
        /// <returns></returns>
        public HRWaterSystemDesign CloneObject()
        {
            // Starts from a fresh instance, then replaces its two models with clones. A null
            // HRHotWaterModel or FloorHeatingModel throws NullReferenceException here.
            var output = new HRWaterSystemDesign();

            output.IsSolarPowerConnetion = IsSolarPowerConnetion;
            output.IsSelectedHotWater = IsSelectedHotWater;
            output.IsSelectedFloorHeating = IsSelectedFloorHeating;
            output.HRHotWaterModel = HRHotWaterModel.CloneObject();
            output.FloorHeatingModel = FloorHeatingModel.CloneObject();

            return output;
        }
        #endregion
    }
}
