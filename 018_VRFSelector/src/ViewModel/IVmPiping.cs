using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelector.ViewModel.Model.PipingModel;
using VRFSelector.View.PipingCompoent;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 配管模块viewmodel的接口
    /// </summary>
    public interface IVmPiping
    {
        /// <summary>
        /// 室内机配管组
        /// </summary>
        ObservableCollection<PipingGroup> m_obInrPipingGroup
        {
            // These collections are settable. Replacing one rather than changing its items leaves
            // observers of the old instance without further change notifications.
            get; set;
        }

        /// <summary>
        /// 室外机配管组
        /// </summary>
        ObservableCollection<PipingGroup> m_obOdrPipingGroup
        {
            get; set;
        }

        ObservableCollection<ConnComponent> m_obConnComponent
        {
            get; set;
        }
        ObservableCollection<P_IDU> m_obWaitedIDU
        {
            get; set;
        }
        VP_MainPipe m_MainPipe { get; set; }

        /// <summary>
        /// 判断这个XDev是否可用来替换的原Dev组件
        /// </summary>
        /// <param name="Dev"></param>
        bool IsXDevCanBeReplace(XDev Dev, BaseConnDev ReplacedDev);

        /// <summary>
        /// 替换原Dev组件
        /// </summary>
        /// <param name="Dev"></param>
        void ReplacedXDev(XDev Dev, BaseConnDev ReplacedDev);


        /// <summary>
        /// 添加室内机
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="ltIDU"></param>
        void AddIDUToCanvas(Point pt, List<P_IDU> ltIDU);

        /// <summary>
        /// 新增连接管组件
        /// </summary>
        void AddConnComponent(Point pt, ConnComponent Component);

        /// <summary>
        /// 删除连接管组件
        /// </summary>
        /// <param name="DelDev"></param>
        void DelDev(BaseConnDev DelDev);

        /// <summary>
        /// 删除室内机配管组
        /// </summary>
        /// <param name="ID"></param>
        void RemoveIdrPipingGroup(System.Guid ID);

        /// <summary>
        /// 删除室内机配管组
        /// </summary>
        /// <param name="grp"></param>
        void RemoveIdrPipingGroup(PipingGroup grp);

        /// <summary>
        /// Outdoor counterparts of RemoveIdrPipingGroup, removing by group ID or by group instance.
        /// </summary>
        void RemoveOdrPipingGroup(System.Guid ID);

        void RemoveOdrPipingGroup(PipingGroup grp);

        void UpdateIdrPipingGroup();
    }
}
