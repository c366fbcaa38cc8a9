/*
 * Defines the contract for a piping-canvas view model. Derived classes implement the abstract
 * operations: placing indoor units and connection fittings, replacing X fittings, deleting devices
 * and piping groups, checking that connections are complete and the refrigerant is safe, and
 * redrawing. The base class supplies the shared state those operations work on. That state is the
 * available connection components, the indoor units and heat-recovery generators waiting to be
 * placed, the outdoor and indoor piping groups, the main pipe and the tips. Every collection
 * starts as an empty ObservableCollection, while the main pipe starts null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.View.PipingCompoent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingComponent;
using VRFSelector.ViewModel.Model.PipingModel;
using System.Collections.ObjectModel;
using VRFModel.Common;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 配管画布Base类
    /// </summary>
    [Serializable]
    public abstract class BaseVmPiping : BaseViewModel
    {
        #region 构造函数
        /// <summary>
        /// Protected and empty, so only subclasses construct it, and the initial state comes
        /// entirely from the field initializers.
        /// </summary>
        protected BaseVmPiping() { }
        #endregion

        #region 接口
        /// <summary>
        /// 初始化水管连接组件
        /// </summary>
        public abstract void InitConnection();

        /// <summary>
        /// 将配管界面恢复到最初状态
        /// </summary>
        public abstract void Reset();
        /// <summary>
        /// 更新主管道的位置
        /// </summary>
        public abstract void UpdateMainPipePosition();
        /// <summary>
        /// 判断X件是否能替换指定设备类型
        /// </summary>
        public abstract bool IsXDevCanBeReplace(XDev Dev, BaseConnDev ReplacedDev);
        /// <summary>
        /// 替换X件
        /// </summary>
        public abstract bool ReplacedXDev(VP_XEle xEle, VP_BaseDevELe ReplaceEle);

        /// <summary>
        /// 添加室内机到画布上
        /// </summary>
        public abstract void AddIDUToCanvas(System.Windows.Point pt,List<P_IDU> ltIDU,double CanvasWidth);
        /// <summary>
        /// 添加连接管件
        /// </summary>
        /// <param name="IsMetric">默认公制</param>
        public abstract BaseConnDev AddConnComponent(System.Windows.Point pt, ConnComponent Component, bool IsMetric = true);
        /// <summary>
        /// 更改连接设备
        /// </summary>
        public abstract void UpdateConnComponent(BaseConnDev Dev);
        /// <summary>
        /// 删除某些设备
        /// </summary>
        public abstract void DelDev(Dictionary<Guid, List<VP_BaseDevELe>> dicDelEle);
        /// <summary>
        /// 删除室内机组
        /// </summary>
        public abstract void RemoveIdrPipingGroup(Guid ID);
        /// <summary>
        /// 删除室内机组
        /// </summary>
        public abstract void RemoveIdrPipingGroup(PipingGroup grp);
        /// <summary>
        /// 删除室外机组
        /// </summary>
        public abstract void RemoveOdrPipingGroup(Guid ID);
        /// <summary>
        /// 删除室外机组
        /// </summary>
        public abstract void RemoveOdrPipingGroup(PipingGroup grp);
        /// <summary>
        /// 更新室内机组
        /// </summary>
        public abstract void UpdateIdrPipingGroup();
        /// <summary>
        /// 获取没有设置长度的管道
        /// </summary>
        public abstract List<VP_BasePipeEle> GetPipesWithoutLength(bool IsConnComplated);
        /// <summary>
        /// 判断管道是否连通完成
        /// </summary>
        public abstract bool IsPipingSysConnComplated();
        /// <summary>
        /// 配管操作处理
        /// </summary>
        public abstract void  PipingCommHandler();
        /// <summary>
        /// 检查制冷剂安全性
        /// </summary>
        public abstract bool CheckSafetyOfRefrigerant();
        /// <summary>
        /// 重新绘制画布
        /// </summary>
        public abstract void Refresh();
        /// <summary>
        /// 仅仅刷新内机
        /// </summary>
        public abstract void RefreshIDU();
        public abstract ODUType GetSystemODUType();

        #endregion

        #region Propertype

        /// <summary>
        /// 连接设备 
        /// </summary>
        public ObservableCollection<ConnComponent> m_obConnComponent
        {
            get { return _obConnComponent; }
            // Replacing the whole collection goes through UpdateProperty. Adding or removing items
            // is reported by the ObservableCollection itself instead.
            set { this.UpdateProperty(ref _obConnComponent, value); }
        }
        private ObservableCollection<ConnComponent> _obConnComponent = new ObservableCollection<ConnComponent>();

        /// <summary>
        /// 待安装室内机
        /// </summary>
        public ObservableCollection<P_IDU> m_obWaitedIDU
        {
            get { return _obWaitedIDU; }
            set { this.UpdateProperty(ref _obWaitedIDU, value); }
        }
        /// <summary>
        /// Starts empty, so a subclass can add waiting units at once without creating the
        /// collection first.
        /// </summary>
        private ObservableCollection<P_IDU> _obWaitedIDU = new ObservableCollection<P_IDU>();

        /// <summary>
        /// 待安装热回收
        /// </summary>
        public ObservableCollection<P_HRGenerator> m_obWaitedHRGenerator
        {
            get { return _obWaitedHRGenerator; }
            set { this.UpdateProperty(ref _obWaitedHRGenerator, value); }
        }
        private ObservableCollection<P_HRGenerator> _obWaitedHRGenerator = new ObservableCollection<P_HRGenerator>();

        /// <summary>
        /// 主要管道,包含虚拟设备
        /// </summary>
        public VP_MainPipe m_MainPipe
        {
            get { return _MainPipe; }
            set { this.UpdateProperty(ref _MainPipe, value); }
        }
        /// <summary>
        /// Has no initializer, so m_MainPipe is null until a derived class assigns it, and code
        /// that reads it earlier must check.
        /// </summary>
        private VP_MainPipe _MainPipe;

        /// <summary>
        /// Outdoor piping groups; the RemoveOdrPipingGroup overloads take either a group or its
        /// Guid.
        /// </summary>
        public ObservableCollection<PipingGroup> m_obOdrPipingGroup
        {
            get { return _obOdrPipingGroup; }
            set { this.UpdateProperty(ref _obOdrPipingGroup, value); }
        }
        private ObservableCollection<PipingGroup> _obOdrPipingGroup = new ObservableCollection<PipingGroup>();

        /// <summary>
        /// Backed by _obIdrPipingGroup. These are the indoor groups that RemoveIdrPipingGroup and
        /// UpdateIdrPipingGroup act on.
        /// </summary>
        public ObservableCollection<PipingGroup> m_obInrPipingGroup
        {
            get { return _obIdrPipingGroup; }
            set { this.UpdateProperty(ref _obIdrPipingGroup, value); }
        }
        private ObservableCollection<PipingGroup> _obIdrPipingGroup = new ObservableCollection<PipingGroup>();
        public ObservableCollection<Tip> m_Tips
        {
            get { return _Tips; }
            // Outside code can read and edit the tip list, but only derived classes can replace
            // it, and a replacement bypasses UpdateProperty.
            protected set { _Tips = value; }
        }
        private ObservableCollection<Tip> _Tips = new ObservableCollection<Tip>();
        #endregion
    }
}
