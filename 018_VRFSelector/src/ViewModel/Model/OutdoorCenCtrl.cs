/*
 * Represents one outdoor system as seen from a controller group: Guids tying it to its system,
 * controller and group, display names and images, its selector category, and the indoor units
 * assigned to it in the group. Assigning that list refreshes IduCounts from its length, while
 * TotalOfIduCounts is supplied separately by callers. The caption for the total is read fresh from
 * LanguageHelper on each access.
 */
using System;
using System.Collections.Generic;
using VRFCommon;
using VRFModel.Canvas;
using VRFModel.Common;
using VRFProject.OutdoorUnit;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Model
{
    [Serializable]
    public class OutdoorCenCtrl : BaseViewModel
    {

        #region Private Variable
        /// <summary>
        /// The empty constructor relies on field initializers: the IDU list starts empty rather
        /// than null, so a new instance has an empty list and IduCounts of 0.
        /// </summary>
        public OutdoorCenCtrl()
        {

        }
        /// <summary>
        /// 系统的Guid
        /// </summary>
        public Guid Sys_Guid { get; set; }
        /// <summary>
        /// 控制器Guid
        /// </summary>
        public Guid Ctrl_Guid { get; set; }
        /// <summary>
        /// 控制器组的Guid
        /// </summary>
        public Guid Ctrl_GroupGuid { get; set; }
        /// <summary>
        /// 接到本系统模块上的室内机总数量（统计室内机控制器上的每个IDU,该值可以动态变化）
        /// </summary>
        public int IduCounts
        {
            get { return iduCounts; }
            set { UpdateProperty(ref iduCounts, value); }
        }
        /// <summary>
        /// 系统模块上所有的IDU空间总数     
        /// 场景：查找室内机，把所有归属于该屋外机系统的IDU查找出来，若该系统是被串联，则会为室内机分配串联屋外机所有的IDU空间总数量，
        /// </summary>
        public int TotalOfIduCounts
        {
            get { return totalOfIduCounts; }
            set { UpdateProperty(ref totalOfIduCounts, value); }
        }

        /// <summary>
        /// 系统名称
        /// </summary>
        public string SystemName
        {
            get { return systemName; }
            set { UpdateProperty(ref systemName, value); }
        }

        /// <summary>
        /// 系统模式图
        /// </summary>
        public string SystemImage
        {
            get { return systemImage; }
            set { UpdateProperty(ref systemImage, value); }
        }

        /// <summary>
        /// 控制器模式图
        /// </summary>
        public string CtrlImage
        {
            get { return ctrlImage; }
            set { UpdateProperty(ref ctrlImage, value); }
        }

        /// <summary>
        /// 控制器名称
        /// </summary>
        public string CtrlName
        {
            get { return ctrlName; }
            set { UpdateProperty(ref ctrlName, value); }
        }

        /// <summary>
        /// 该ODU 归属的大类
        /// </summary>
        public SelectorType m_SelectorType
        {
            get { return _SelectorType; }
            set { UpdateProperty(ref _SelectorType, value); }
        }

        /// <summary>
        /// 控制器组内的所有IDU模型
        /// </summary>
        public List<IDUInfo> m_CtrlGroupIDUList
        {
            get { return _CtrlGroupIDUInfo; }
            set
            {
                // The count is read from the backing list after UpdateProperty and written to
                // iduCounts directly, not through IduCounts; a hand-set IduCounts is overwritten
                // whenever the list is assigned, e.g. assigning a list of 5 units makes IduCounts
                // read 5.
                UpdateProperty(ref _CtrlGroupIDUInfo, value);
                //统计IDU数量
                iduCounts = _CtrlGroupIDUInfo.Count;
            }
        }

        public string TotalOfIDU
        {
            get
            {
                // No backing field is used; each read returns the current language's text, so it
                // follows a language switch without reassignment.
                return LanguageHelper.GetControlLanguage("M40020");
            }
        }

        public bool IsUnClick { get; set; }

        private int totalOfIduCounts;
        private int iduCounts;
        private string systemName;
        private string systemImage;
        private string ctrlImage;
        private string ctrlName;

        private string totalOfIDU;
        //ODU大类型
        private SelectorType _SelectorType;
        //控制器组内的所有IDU模型
        private List<IDUInfo> _CtrlGroupIDUInfo = new List<IDUInfo>();
        #endregion
    }
}
