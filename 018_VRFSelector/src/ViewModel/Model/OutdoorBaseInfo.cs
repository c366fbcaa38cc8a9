/*
 * Describes one outdoor unit entry in the selection list, plus the option collections a grid row
 * binds to. The entry covers names, type, power, connection index, unit series, cooling ratio
 * text, image, orientation, modules and refrigerant. Name is checked for a length of 1 to 20
 * through IDataErrorInfo. The constructor fills OutdoorSeries, and OutdoorType's getter supplies a
 * new OduType when none is set. CloneObject copies the values into a new entry, deep-copying the
 * series but sharing the module list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFSelector.View.ValidationClass;
using VRFSelector.ViewModel.Model.OutdoorModel;
using System.ComponentModel;
using VRFModel.Enum;
using VRFModel.OutdoorUnit;

namespace VRFSelector.ViewModel.Model
{
    [Serializable]
    public class OutdoorBaseInfo : BaseViewModel, IDataErrorInfo
    {


        #region 验证所需要的

        /// <summary>
        /// 验证项
        /// </summary>
        class OutdoorBaseMetaData
        {
            [Length(1, 20, ErrorMessage = "ErrorMessage003")]
            public String Name { get; set; }
        }

        public string Error
        {
            get
            {
                return null;
            }
        }
        public string this[string columnName]
        {
            get
            {
                // Validates the named column against the metadata class, so an empty Name or one
                // of 21 characters falls outside the 1 to 20 limit.
                return this.ValidateProperty<OutdoorBaseInfo.OutdoorBaseMetaData>(columnName);

            }
        }
        #endregion

        public OutdoorBaseInfo()
        {
            OutdoorSeries = new OduSeries();
        }
        /// <summary>
        /// 室外机唯一标识
        /// </summary>
        public Guid Id { get; set; }
        private string name;
        /// <summary>
        /// 室外机名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                this.UpdateProperty(ref name, value, "Name");
            }
        }
        private string outdoorName;
        public string OutdoorName
        {
            get { return outdoorName; }
            set
            {
                this.UpdateProperty(ref outdoorName, value, "OutdoorName");
            }
        }

        private string jalsatoOutdoorName;
        public string JalsatoOutdoorName
        {
            get { return jalsatoOutdoorName; }
            set
            {
                this.UpdateProperty(ref jalsatoOutdoorName, value, "JalsatoOutdoorName");
            }
        }

        private OduType outdoorType;
        public OduType OutdoorType
        {
            get
            {
                // The new OduType is returned but not stored, so each read with no type set gives
                // a different object. This getter never returns null.
                if (outdoorType == null)
                {
                    return new OduType();
                }
                return outdoorType;
            }
            set
            {
                this.UpdateProperty(ref outdoorType, value, "OutdoorType");
            }
        }
        private string power;
        /// <summary>
        /// 室外机功率
        /// </summary>
        public string Power
        {
            get { return power; }
            set
            {     
                this.UpdateProperty(ref power, value, "Power");
            }
        }
        private string maxConnectionIndex;
        /// <summary>
        /// 室外机接入指数
        /// </summary>
        public string MaxConnectionIndex
        {
            get { return maxConnectionIndex; }
            set
            {
                this.UpdateProperty(ref maxConnectionIndex, value, "MaxConnectionIndex");
            }
        }
        private OduSeries outdoorSeries;

        /// <summary>
        /// 机组型号（组合）
        /// </summary>
        public OduSeries OutdoorSeries
        {
            get { return outdoorSeries; }
            set
            {
                this.UpdateProperty(ref outdoorSeries, value, "OutdoorSeries");
            }
        }

        private string precent;
        /// <summary>
        /// 室外机制冷比率
        /// </summary>
        public string Precent
        {

            get
            {
                // Infinite or not-a-number ratio text is shown as 0.00 % and written back into the
                // field, bypassing UpdateProperty, so later reads return the replaced text.
                if (precent == "∞ %" || precent == "NaN %")
                {
                    precent = "0.00 %";
                }
                return precent;
            }
            set
            {
                this.UpdateProperty(ref precent, value, "Precent");
            }
        }

        private string imageName;
        /// <summary>
        /// 室外机图片名称
        /// </summary>
        public string ImageName
        {
            get { return imageName; }
            set
            {
                this.UpdateProperty(ref imageName, value, "ImageName");
            }
        }
        private string outdoorArray;
        /// <summary>
        /// 设备编号
        /// </summary>
        public string OutdoorArray
        {
            get { return outdoorArray; }
            set
            {
                this.UpdateProperty(ref outdoorArray, value, "OutdoorArray");
            }
        }


        private VRFModel.Enum.OutWindOrentation outWindOrentation;

        public OutWindOrentation m_OutWindOrentation
        {
            get { return outWindOrentation; }
            set
            {
                this.UpdateProperty(ref outWindOrentation, value, "m_OutWindOrentation");
            }
        }

        private List<BasicUnit> _ltBasicUnits;
        /// <summary>
        /// 模块 List
        /// </summary>
        public List<BasicUnit> m_BasicUnits
        {
            get { return _ltBasicUnits; }
            set
            {
                this.UpdateProperty(ref _ltBasicUnits, value, "m_BasicUnits");
            }
        }

        private RefrigerantType _RefrigerantType;

        /// <summary>
        /// 室外机用冷煤类型
        /// </summary>
        public RefrigerantType m_RefrigerantType
        {
            get { return _RefrigerantType; }
            set
            {
                this.UpdateProperty(ref _RefrigerantType, value, "m_RefrigerantType");
            }
        }


        #region 页面绑定使用字段
        /// <summary>
        /// Plain flags with no UpdateProperty call. CloneObject copies IsManualSelected but not
        /// IsCanvas.
        /// </summary>
        public bool IsManualSelected
        {
            get;
            set;
        }

        /// <summary>
        /// 选型清单里面右键将CH-Canvas转回普通室外机
        /// </summary>
        public bool IsCanvas
        {
            get;
            set;
        }

        #region bingding的datagrid里面的字段

        /// <summary>
        /// 室外机功率集合
        /// </summary>
        public ObservableCollection<string> PowerCollection { get; set; }
        /// <summary>
        /// 室外机类型集合
        /// </summary>
        public ObservableCollection<OduType> OutdoorTypeCollection { get; set; }
        /// <summary>
        /// 室外机组合集合
        /// </summary>
        public ObservableCollection<OduSeries> OutdoorSeriesCollection { get; set; }
        /// <summary>
        /// 室外机允许连接数
        /// </summary>
        public ObservableCollection<string> MaxConnectionIndexCollection { get; set; }

        /// <summary>
        /// 室外机用冷媒
        /// </summary>
        public ObservableCollection<RefrigerantType> RefrigerantTypesCollection { get; set; }
        #endregion
        #endregion

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public OutdoorBaseInfo CloneObject()
        {
            OutdoorBaseInfo clone = new OutdoorBaseInfo();

            clone.Id = this.Id;
            clone.Name = this.Name;
            clone.OutdoorName = this.outdoorName;
            clone.JalsatoOutdoorName = this.JalsatoOutdoorName;
            // Read through the getter, so a missing type arrives in the clone as a new OduType
            // rather than null.
            clone.OutdoorType = this.OutdoorType;
            clone.Power = this.Power;
            clone.MaxConnectionIndex = this.MaxConnectionIndex;
            // With a null series, the clone keeps the empty OduSeries its constructor made.
            if (this.OutdoorSeries != null)
            {
                  clone.OutdoorSeries = this.OutdoorSeries.CloneObject();
                }
            clone.Precent = this.Precent;
            clone.OutdoorArray = this.OutdoorArray;
            clone.IsManualSelected = this.IsManualSelected;
           
            // Set on the field, so the clone's image name skips UpdateProperty.
            clone.imageName = this.ImageName;

            clone.m_OutWindOrentation = this.m_OutWindOrentation;
            // The clone shares this same list object, so adding a BasicUnit through one shows in
            // the other. The option collections are not copied at all.
            clone.m_BasicUnits = this.m_BasicUnits;
            clone.m_RefrigerantType = this.m_RefrigerantType;
            return clone;
        }


    }
}
