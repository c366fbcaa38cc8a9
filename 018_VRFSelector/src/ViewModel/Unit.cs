/*
 * Holds one selectable unit's data for data binding: a panel guid, the chosen unit's guid, a label
 * number, a system name, a count, a check flag, a selector type, and a model, name, picture name
 * and IDUType. Every property is a thin wrapper over a private backing field. Every setter passes
 * the field by reference, the new value and the property's name to the inherited UpdateProperty,
 * so no setter checks or transforms its value.
 */
using System;
using VRFModel;
using VRFSelector.ViewModel.Model;
using VRFCommon;
using VRFModel.Enum;

namespace VRFSelector.ViewModel
{
    public class Unit : BaseViewModel
    {

        #region 面板信息
        /// <summary>
        /// Starts as Guid.Empty until a caller assigns m_Guid; nothing in this class generates a
        /// guid.
        /// </summary>
        private Guid _Guid;
        /// <summary>
        /// 面板guid
        /// </summary>
        public Guid m_Guid
        {
            get { return _Guid; }
            set
            {
                // The property name is passed as a string literal, not via nameof, so renaming the
                // property leaves this string unchanged.
                this.UpdateProperty<Guid>(ref _Guid, value, "m_Guid");
            }
        }
        #endregion
        #region IDU 信息
        private Guid _iduGuid;
        /// <summary>
        /// 选中的室内机guid
        /// </summary>
        public Guid m_iduGuid
        {
            get { return _iduGuid; }
            set
            {
                this.UpdateProperty<Guid>(ref _iduGuid, value, "m_iduGuid");
            }
        }

        /// <summary>
        /// Defaults to 0, and any int is accepted; the label value has no range check.
        /// </summary>
        private int _num;
        /// <summary>
        /// 标签
        /// </summary>
        public int m_num
        {
            get { return _num; }
            set
            {
                this.UpdateProperty<int>(ref _num, value, "m_num");
            }
        }

        private string _systemName;
        /// <summary>
        /// 系统名称
        /// </summary>
        public string m_SystemName
        {
            get
            {
                return _systemName;
            }
            set
            {
                this.UpdateProperty<string>(ref _systemName, value, "m_SystemName");
            }
        }

        /// <summary>
        /// Any int, including zero or a negative number, is stored as given; the count is not
        /// validated here.
        /// </summary>
        private int _Counts;
        /// <summary>
        /// 数量
        /// </summary>
        public int m_Counts
        {
            get
            {
                return _Counts;
            }
            set
            {
                this.UpdateProperty<int>(ref _Counts, value, "m_Counts");
            }
        }

        /// <summary>
        /// False by default, so a new Unit starts unchecked.
        /// </summary>
        private bool _IsCheck;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool m_IsCheck
        {
            get
            {
                return _IsCheck;
            }
            set
            {
                this.UpdateProperty<bool>(ref _IsCheck, value, "m_IsCheck");
            }
        }

        /// <summary>
        /// Until a caller sets it, this holds the SelectorType member whose underlying value is 0.
        /// </summary>
        private SelectorType _SelectorType;
        /// <summary>
        /// 风系统类型
        /// </summary>
        public SelectorType m_SelectorType
        {
            get { return _SelectorType; }
            set
            {
                this.UpdateProperty<SelectorType>(ref _SelectorType, value, "m_SelectorType");
            }
        }


        /// <summary>
        /// These strings start as null, not empty, until set, so readers must allow a null model,
        /// name or picture name.
        /// </summary>
        private string _iduModel;
        /// <summary>
        /// 型号
        /// </summary>
        public string m_iduModel
        {
            get
            {
                return _iduModel;
            }
            set
            {
                this.UpdateProperty<string>(ref _iduModel, value, "m_iduModel");
            }
        }

        private string _iduName;
        /// <summary>
        /// 名称
        /// </summary>
        public string m_iduName
        {
            get { return _iduName; }
            set
            {
                this.UpdateProperty<string>(ref _iduName, value, "m_iduName");
            }
        }
        private string _iduPic;
        /// <summary>
        /// 图片名称
        /// </summary>
        public string m_IduPic
        {
            get
            {
                return _iduPic;
            }
            set
            {
                this.UpdateProperty<string>(ref _iduPic, value, "m_IduPic");
            }
        }
        /// <summary>
        /// Like m_SelectorType, this starts at the IDUType value 0 until assigned.
        /// </summary>
        private IDUType _iduType;
        /// <summary>
        /// iDU 求模式
        /// </summary>
        public IDUType m_iduType
        {
            get
            {
                return _iduType;
            }
            set
            {
                this.UpdateProperty<IDUType>(ref _iduType, value, "m_iduType");
            }
        }
        #endregion
    }
}
