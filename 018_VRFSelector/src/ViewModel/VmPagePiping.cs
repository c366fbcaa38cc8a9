/*
 * Keeps a UI-bound list of piping view models in step with the current project's system list,
 * wrapping each non-RoofTop system in an OutdoorPipingSys. A single shared instance subscribes to
 * ProjectHelper for project switches and to the project's m_ProjectSystem collection for item
 * changes. When the project changes, the old list is cleared and the new project's systems are
 * loaded. Every change to the wrapped list runs on the UI dispatcher captured at construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using VRFSelector.ViewModel.PipingModel;
using System.Windows.Threading;
using VRFSelector.ViewModel.Model.PipingModel;
using VRFProject.OutdoorUnit;
using static VRFSelector.Common.PageConst;
using VRFProject.Project;
using VRFSelector.ViewModel;
using VRFCommon;


namespace VRFSelector.ViewModel
{
    [Serializable]
    public class VmPagePiping : BaseViewModel
    {
        #region 初始化

        /// <summary>
        /// Captured once in the constructor so the collection handler can run every update on the
        /// application's UI thread.
        /// </summary>
        private Dispatcher CurrDispatcher;

        private static VmPagePiping Instance;

        /// <summary>
        /// Expects a running WPF application and an existing current project, because
        /// InitOutdoorPipingSys dereferences the project without a null check.
        /// </summary>
        private VmPagePiping()
        {
            currProject = ProjectHelper.GetCurrProject();
            CurrDispatcher = Application.Current.Dispatcher;

            InitOutdoorPipingSys(currProject);

            //订阅当前项目改变的消息
            ProjectHelper.PropertyChanged += ProjectHelper_PropertyChanged;
        }

        private void ProjectHelper_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the "m_Project" notification is acted on; any other property change from
            // ProjectHelper is ignored.
            switch (e.PropertyName)
            {
                case "m_Project":
                    #region 取消订阅前一个项目中的系统变化表

                    //不为空，则清除表 2017年9月6日23:00:49
                    if (currProject != null)
                    {
                        // Clear raises a Reset while this page is still subscribed, so the handler
                        // empties m_OutdoorPipingSystemCollection before unsubscribing. The new
                        // project's systems are then added to an empty list. The previous
                        // project's own system list is emptied as well.
                        currProject.m_ProjectSystem.Clear();
                        currProject.m_ProjectSystem.CollectionChanged -= m_ProjectSystem_CollectionChanged;
                    }

                    //更新currProject
                    currProject = ProjectHelper.GetCurrProject();

                    #endregion
                    if (currProject != null)    //保存后，m_OutdoorPipingSystemCollection会清空。用岁化类中的m_OutdoorPipingSystemCollection不会清空
                    {
                        // This also subscribes to the new project's collection, so later edits
                        // keep flowing in.
                        InitOutdoorPipingSys(currProject);
                    }
                    break;
            }
        }

        /// <summary>
        /// Creates the view model on the first call and returns the same object afterwards. The
        /// constructor is private, so this is the only way to get one.
        /// </summary>
        public static VmPagePiping GetInstance()
        {
            if (Instance == null)
            {
                Instance = new VmPagePiping();
            }

            return Instance;
        }

        #endregion

        #region 属性

        private ObservableCollection<OutdoorPipingSys> _OutdoorPipingSystemCollection = new ObservableCollection<OutdoorPipingSys>();
        public ObservableCollection<OutdoorPipingSys> m_OutdoorPipingSystemCollection
        {
            get
            {
                return _OutdoorPipingSystemCollection;
            }
            set
            {
                _OutdoorPipingSystemCollection = value;
            }
        }
        /// <summary>
        /// 当前项目
        /// </summary>
        private VRFProject.Project.Project currProject;

        #endregion

        #region 方法

        /// <summary>
        /// Subscribes before reading the existing systems. It appends to the list without clearing
        /// it, so the list should not already hold this project's systems.
        /// </summary>
        private void InitOutdoorPipingSys(VRFProject.Project.Project currProject)
        {
            currProject.m_ProjectSystem.CollectionChanged += m_ProjectSystem_CollectionChanged;

            foreach (ProjectSystem item in currProject.m_ProjectSystem)
            {
                //组合空调忽略掉
                if (item.m_SelectorType == SelectorType.RoofTop)
                    continue;
                //将数据项封装起来
                OutdoorPipingSys sys = GetSystem(item);
                m_OutdoorPipingSystemCollection.Add(sys);
            }
        }

        private void m_ProjectSystem_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Invoke is synchronous, so the thread raising the collection event waits until the
            // piping list has been updated.
            CurrDispatcher.Invoke(() =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // Each added ProjectSystem is wrapped and appended in event order. RoofTop
                        // systems and non-ProjectSystem items are skipped.
                        foreach (var item in e.NewItems)
                        {
                            if (item is ProjectSystem)
                            {
                                ProjectSystem prj = item as ProjectSystem;

                                //组合空调忽略掉
                                if (prj.m_SelectorType == SelectorType.RoofTop)
                                    continue;

                                OutdoorPipingSys s = GetSystem(prj);
                                m_OutdoorPipingSystemCollection.Add(s);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (var item in e.OldItems)
                        {
                            if (item is ProjectSystem)
                            {
                                ProjectSystem prj = item as ProjectSystem;

                                //移除集合元素
                                OutdoorPipingSys outDoorSys = m_OutdoorPipingSystemCollection.FirstOrDefault(p => p.m_ProjectSystem.m_GuidSelf == prj.m_GuidSelf);
                                if (outDoorSys != null)
                                {
                                    m_OutdoorPipingSystemCollection.Remove(outDoorSys);
                                }
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        // Old and new items are paired by position: OldItems[i] is replaced by
                        // NewItems[i]. An old item with no wrapper is skipped, and nothing is
                        // added for it.
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            ProjectSystem ProjSys = e.OldItems[i] as ProjectSystem;
                            if (ProjSys != null)
                            {
                                OutdoorPipingSys outDoorSys = m_OutdoorPipingSystemCollection.FirstOrDefault(p => p.m_ProjectSystem.m_GuidSelf == ProjSys.m_GuidSelf);
                                if (outDoorSys != null)
                                {
                                    int index = m_OutdoorPipingSystemCollection.IndexOf(outDoorSys);

                                    ProjectSystem newItem = e.NewItems[i] as ProjectSystem;
                                    OutdoorPipingSys newOutDoorSys = GetSystem(newItem);

                                    // Assigning by index keeps the system at its original position
                                    // in the bound list.
                                    m_OutdoorPipingSystemCollection[index] = newOutDoorSys;
                                }
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Reset:

                        // Because i is decremented after each RemoveAt, index 0 is removed every
                        // pass until the list is empty. For example, with three entries it removes
                        // index 0 three times and then exits.
                        for (int i = 0; i < m_OutdoorPipingSystemCollection.Count; i++)
                        {
                            m_OutdoorPipingSystemCollection.RemoveAt(i);
                            i--;
                        }

                        break;
                    default:
                        break;
                }

            });
        }


        public OutdoorPipingSys GetSystem(ProjectSystem ProjSys)
        {
            // Picks a view model factory by the runtime type of m_PipingSys, and the first
            // matching check wins. The piping view model is not built here; it is built only when
            // the delegate is invoked.
            Func<BaseVmPiping> getItem = null;
            if (ProjSys.m_PipingSys is VRFProject.Piping.HeatPumpPipingSys)
            {
                var PipingSysHP = ProjSys.m_PipingSys as VRFProject.Piping.HeatPumpPipingSys;
                getItem = () => { return new VmPipingHP(PipingSysHP); };
            }
            else if (ProjSys.m_PipingSys is VRFProject.Piping.HeatRecoveryPipingSys)
            {
                var PipingSysHR = ProjSys.m_PipingSys as VRFProject.Piping.HeatRecoveryPipingSys;
                getItem = () => { return new VmPipingHR(PipingSysHR); };
            }
            else if (ProjSys.m_PipingSys is VRFProject.Piping.HeatWater_GeneratorPipingSys)
            {
                var PipingSysHW_Generator = ProjSys.m_PipingSys as VRFProject.Piping.HeatWater_GeneratorPipingSys;
                getItem = () => { return new VmPipingHW_Generator(PipingSysHW_Generator); };
            }
            else if (ProjSys.m_PipingSys is VRFProject.Piping.HeatWater_TranslatorPipingSys)
            {
                var PipingSysHW_Translator = ProjSys.m_PipingSys as VRFProject.Piping.HeatWater_TranslatorPipingSys;
                getItem = () => { return new VmPipingHW_Translator(PipingSysHW_Translator); };
            }
            else if (ProjSys.m_PipingSys is VRFProject.Piping.HWHeatRecoveryPipingSys)
            {
                var PipingSysHWHR = ProjSys.m_PipingSys as VRFProject.Piping.HWHeatRecoveryPipingSys;
                getItem = () => { return new VmPipingHWHR(PipingSysHWHR); };
            }
            // If none of the type checks matched, getItem is still null and is passed that way.
            OutdoorPipingSys outItem = new OutdoorPipingSys(ProjSys, getItem);
            return outItem;
        }
        #endregion



    }

}
