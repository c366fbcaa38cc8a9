/*
 * Backs the dialog that creates or edits one vertical pipe. The constructor copies the given pipe
 * into a VerticalPipeDesign, lists the project systems the pipe may belong to, and fills two
 * candidate lists for the pipes above and below. Both lists begin with a blank entry and draw only
 * on pipes of the edited pipe's system. They leave out the pipe itself, the neighbour already
 * chosen on the other side, pipes reachable along that neighbour's chain, and pipes already linked
 * to some other pipe. When a neighbour is picked, SetPipeData links it into the design and
 * UpdataVerticalPipeSelectSource narrows both lists. AddVerticalPipeToSystem then writes the
 * result back to the existing pipe when editing, or puts it in Outdoor's pipe list when creating.
 */
namespace VRFSelector.ViewModel
{
    using System;
    using System.Linq;
    using VRFSelectionCanvas;
    using VRFSelectionCanvas.Model;
    using VRFModel.Enum;
    using VRFModel.Common;
    using VRFProject.Project;
    using System.Collections.ObjectModel;
    using VRFProject.OutdoorUnit;
    using VRFSelector.Common;
    using VRFSelector.ViewModel.Model;

    public class VmVerticalPipeEdit:BaseViewModel
    {
        /// <summary>
        /// 项目对象
        /// </summary>
        private Project _Project;
        /// <summary>
        /// 是否为编辑模式
        /// </summary>
        private bool _IsEdit = false;
        /// <summary>
        /// 室外机ViewModel对象
        /// </summary>
        private VmOutdoor Outdoor;
        /// <summary>
        /// 当前编辑的立管对象 m_Floormid当前楼层 m_NotConnectedFloorGuid当前楼层的顶层立管为连接到那个楼层
        /// </summary>
        private VerticalPipeDesign _VerticalPipe;
        /// <summary>
        /// 系统设备列表
        /// </summary>
        private ObservableCollection<ProjectSystem> _SystemList = new ObservableCollection<ProjectSystem>();
        /// <summary>
        /// 可选择的上段立管
        /// </summary>
        private ObservableCollection<VerticalPipeDesign> _VerticalUpPipes = new ObservableCollection<VerticalPipeDesign>();
        /// <summary>
        /// 可选择的下段立管
        /// </summary>
        private ObservableCollection<VerticalPipeDesign> _VerticalDownPipes = new ObservableCollection<VerticalPipeDesign>();

        public VmVerticalPipeEdit(bool IsEdit, VerticalPipe verticalPipe, VmOutdoor vmOutdoor)
        {
            // The project is read once here, and every list below is built from it.
            m_Project = PageConst.ProjectHelper.GetCurrProject();
            m_IsEdit = IsEdit;
            Outdoor = vmOutdoor;
            // m_VerticalPipe must be set before InitSysList and InitAvailableVerticalPipe, which
            // read its system, floor and device Guid. Passing true for the connector flag keeps
            // CreateVerticalDesignObject off the branch that reads m_VerticalPipe, which is still
            // null at this point.
            m_VerticalPipe = CreateVerticalDesignObject(verticalPipe, true, true);
            //初始化系统列表
            InitSysList();
            //初始化可用上下段立管
            InitAvailableVerticalPipe();

        }

        #region public property
        /// <summary>
        /// Each property passes its own name as a string to UpdateProperty, so renaming a property
        /// means changing that string too.
        /// </summary>
        public Project m_Project
        {
            get { return _Project; }
            set { this.UpdateProperty<Project>(ref this._Project, value, "m_Project"); }
        }

        public bool m_IsEdit
        {
            get { return _IsEdit; }
            set { this.UpdateProperty<bool>(ref this._IsEdit, value, "m_IsEdit"); }
        }

        public VerticalPipeDesign m_VerticalPipe
        {
            get { return _VerticalPipe; }
            set { this.UpdateProperty<VerticalPipeDesign>(ref this._VerticalPipe, value, "m_VerticalPipe"); }
        }

        public ObservableCollection<ProjectSystem> m_SystemList
        {
            get { return _SystemList; }
            set { this.UpdateProperty<ObservableCollection<ProjectSystem>>(ref this._SystemList, value, "m_SystemList"); }
        }

        public ObservableCollection<VerticalPipeDesign> m_VerticalUpPipes
        {
            get { return _VerticalUpPipes; }
            set { this.UpdateProperty<ObservableCollection<VerticalPipeDesign>>(ref this._VerticalUpPipes, value, "m_VerticalUpPipes"); }
        }

        public ObservableCollection<VerticalPipeDesign> m_VerticalDownPipes
        {
            get { return _VerticalDownPipes; }
            set { this.UpdateProperty<ObservableCollection<VerticalPipeDesign>>(ref this._VerticalDownPipes, value, "m_VerticalDownPipes"); }
        }

        #endregion

        #region public method

        /// <summary>
        /// 深度复制创建视图数据对象
        /// </summary>
        /// <param name="verticalPipe"></param>
        /// <returns></returns>
        public VerticalPipeDesign CreateVerticalDesignObject(VerticalPipe verticalPipe, bool IsCopyUpAndDown = false,bool IsCopyConnectorStatu=true)
        {
            // Builds a design from a project pipe. With IsCopyUpAndDown the up and down neighbours
            // are built as well, but with the default flags, so the copy stops one level out and
            // does not follow a longer chain.
            VerticalPipeDesign verticalPipeDesign = new VerticalPipeDesign();

            //立管名称
            verticalPipeDesign.m_Name = verticalPipe.m_Name;
            // With IsCopyConnectorStatu false, the status is taken from the design being edited
            // instead. It is Up if verticalPipe is that design's up neighbour and Down if it is
            // its down neighbour, with Down winning when both match. If neither matches, the
            // status is left unset. This path needs m_VerticalPipe to exist already.
            if (IsCopyConnectorStatu)
            {
                //初始化立管连接状态
                verticalPipeDesign.m_ConnectorStatus = verticalPipe.m_ConnectorStatus;
            }
            else
            {
                if (this.m_VerticalPipe.m_FloorUp != null && this.m_VerticalPipe.m_FloorUp.m_DeviceData.m_DeviceGuid == verticalPipe.m_DeviceData.m_DeviceGuid)
                    verticalPipeDesign.m_ConnectorStatus = VerticalPipeType.Up;

                if (this.m_VerticalPipe.m_FloorDown != null && this.m_VerticalPipe.m_FloorDown.m_DeviceData.m_DeviceGuid == verticalPipe.m_DeviceData.m_DeviceGuid)
                    verticalPipeDesign.m_ConnectorStatus = VerticalPipeType.Down;
            }

            //初始化立管设备数据
            verticalPipeDesign.m_DeviceData = verticalPipe.m_DeviceData;

            //初始化上下立管
            if (verticalPipe.m_FloorDown != null && IsCopyUpAndDown)
            {
                // The recursive calls leave IsCopyUpAndDown false, which keeps two neighbouring
                // pipes from copying each other without end.
                verticalPipeDesign.m_FloorDown = CreateVerticalDesignObject(verticalPipe.m_FloorDown);
            }
            if (verticalPipe.m_FloorUp != null && IsCopyUpAndDown)
            {
                verticalPipeDesign.m_FloorUp = CreateVerticalDesignObject(verticalPipe.m_FloorUp);
            }

            //分支方向
            verticalPipeDesign.m_VerticalPipeBranchDirection = verticalPipe.m_VerticalPipeBranchDirection;
			
            //当前楼层
            verticalPipeDesign.m_FloorMid = verticalPipe.m_FloorCurrent;
            //与室外机的连接方式,
            verticalPipeDesign.m_IsConnectToODU= verticalPipe.m_OutdoorFloorVerticalPipeType;

            //各段立管距离
            verticalPipeDesign.m_LengthDown = verticalPipe.m_LengthDown.Copy();
            verticalPipeDesign.m_LengthUp = verticalPipe.m_LengthUp.Copy();

            //各段立管管径
            verticalPipeDesign.m_PipeDown = verticalPipe.m_PipeDown;
            // The source's m_PipeCurrent and m_FloorCurrent go into the design's Mid fields.
            // IsFloorIncloudSystemDevice later reads m_FloorMid's canvas.
            verticalPipeDesign.m_PipeMid = verticalPipe.m_PipeCurrent;
            verticalPipeDesign.m_PipeUp = verticalPipe.m_PipeUp;
            return verticalPipeDesign;
        }
        /// <summary>
        /// 初始化系统列表
        /// </summary>
        public void InitSysList()
        {
             
            //从project里获取系统列表
            foreach(ProjectSystem projectSystem in this.m_Project.m_ProjectSystem)
            {
                
                 
                    // In edit mode only the pipe's own system is offered.
                    if (m_IsEdit && this.m_VerticalPipe.m_DeviceData.m_SysGuid != projectSystem.m_GuidSelf)
                        continue;
                     

                    // When creating, a system that already has a vertical pipe on this floor is
                    // skipped. A system is also offered only if this floor's canvas holds one of
                    // its devices.
                    if (!m_IsEdit && projectSystem.GetVerticalPipeByFloorGuid(this.m_VerticalPipe.m_DeviceData.m_FloorGuid) != null)
                        continue;

                    //在创建的时候确保楼层上有所属系统的设备，才添加到列表中
                    if (IsFloorIncloudSystemDevice(projectSystem.m_GuidSelf))
                        this.m_SystemList.Add(projectSystem);
                

            }

        }
        /// <summary>
        /// 判断当前立管所在的楼层是否包含所选系统的设备
        /// </summary>
        /// <param name="sysGuid">系统Guid</param>
        /// <returns></returns>
        private bool IsFloorIncloudSystemDevice(Guid sysGuid)
        {

            // Scans the canvas items on the pipe's floor. The as cast skips items that are not
            // DeviceVm, and the method returns true at the first device of the given system. An
            // empty canvas gives false.
            foreach (SelectableDesignerItemViewModelBase vm in m_VerticalPipe.m_FloorMid.m_Canvas.Items)
            {
                DeviceVm deviceVm = vm as DeviceVm;

                if(deviceVm!=null && deviceVm.m_DeviceData.m_SysGuid == sysGuid)
                {
                   
                        return true;
                    
                }
            }

            return false;
        }
        /// <summary>
        /// 初始化可用上下段立管
        /// </summary>
        public void InitAvailableVerticalPipe()
        {
            // Passing true clears both lists, so each is rebuilt from its blank entry up.
            InitVerticalUpPipes(true);
            InitVerticalDownPipes(true); 

        }
        /// <summary>
        /// 初始化可用的上段立管
        /// </summary>
        /// <param name="IsClear">是否清空列表</param>
        public void InitVerticalUpPipes(bool IsClear)
        {
            //清空下拉列表
            if (IsClear)
            {
                this.m_VerticalUpPipes.Clear();
                // The blank entry, the "no up pipe" choice, sits at index 0 after a clear, which
                // is also the fallback index that GetVerticalPiprIndex returns.
                AddItemIntoSource(m_VerticalUpPipes, new VerticalPipeDesign());
            }
         

            // Candidates come only from the edited pipe's own system. If no system has that Guid,
            // the list is left as it was.
            ProjectSystem projectSystem = m_Project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == this.m_VerticalPipe.m_DeviceData.m_SysGuid);
            if (projectSystem != null)
            {
                // GetVerticalPipe(index) is read until it returns null. Every path through the
                // body increments index, including each continue, so the loop always moves
                // forward.
                for (int index = 0; ; )
                {
                    VerticalPipe verticalPipe = projectSystem.GetVerticalPipe(index);

                    if (verticalPipe == null)
                        break;

                    // Candidates are built with their own neighbours, so the m_FloorDown check
                    // below can see what each one is already linked to.
                    VerticalPipeDesign verticalPipeDesign = CreateVerticalDesignObject(verticalPipe, true, true);


                    // 已经选择下段立管，排除已选的下段立管
                    if (this.m_VerticalPipe.m_FloorDown != null && IsPipeEqualWitchUpOrDown(verticalPipeDesign.m_DeviceData, false))
                    {
                        index++;
                        continue;
                    }
                    // 排除自己
                    if (verticalPipeDesign.m_DeviceData.m_DeviceGuid == this.m_VerticalPipe.m_DeviceData.m_DeviceGuid)
                    {
                        index++;
                        continue;
                    }

                    // 已经选择下段立管，排除和自己相连的下段立管
                    if (!IsPipeEqualWitchUpOrDown(verticalPipeDesign.m_DeviceData, true) && this.m_VerticalPipe.m_FloorDown != null && IsVertivalPipeClosedloop(this.m_VerticalPipe.m_FloorDown, verticalPipeDesign, false))
                    {
                        // The candidate lies somewhere down the chain from the chosen down pipe,
                        // and using it above would close a loop. For example, if this pipe B has
                        // down pipe C and C's down pipe is D, then IsVertivalPipeClosedloop(C, D,
                        // false) finds D and D is skipped.
                        index++;
                        continue;
                    }

                    // A candidate that already has a down pipe is kept only in two cases. With an
                    // up pipe chosen, it must be that chosen pipe. With no up pipe chosen, its
                    // existing down link must point at this pipe.
                    if (verticalPipeDesign.m_FloorDown != null)
                    {
                        if (this.m_VerticalPipe.m_FloorUp != null)
                        {
                            if (this.m_VerticalPipe.m_FloorUp.m_DeviceData.m_DeviceGuid != verticalPipeDesign.m_DeviceData.m_DeviceGuid)
                            {
                                index++;
                                continue;
                            }
                        }
                        else
                        {
                            if (verticalPipeDesign.m_FloorDown.m_DeviceData.m_DeviceGuid != this.m_VerticalPipe.m_DeviceData.m_DeviceGuid)
                            {
                                index++;
                                continue;
                            }
                        }
                    }
                    // AddItemIntoSource skips Guids that are already listed, so a pass with
                    // IsClear false only appends candidates that are missing.
                    AddItemIntoSource(m_VerticalUpPipes, verticalPipeDesign);
                    index++;
                }
            }
        }
        /// <summary>
        /// 初始化可用的下段立管
        /// </summary>
        /// <param name="IsClear">是否清空所有列表</param>
        public void InitVerticalDownPipes(bool IsClear)
        {
            //清空下拉列表
            if (IsClear)
            {
                this.m_VerticalDownPipes.Clear();
                AddItemIntoSource(m_VerticalDownPipes, new VerticalPipeDesign());
            }
            
            // Mirrors InitVerticalUpPipes with up and down swapped. Candidates come from the same
            // system, and the placeholder handling and index walk work the same way.
            ProjectSystem projectSystem = m_Project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == this.m_VerticalPipe.m_DeviceData.m_SysGuid);
            if (projectSystem != null)
            {
                for (int index = 0; ; )
                {
                    VerticalPipe verticalPipe = projectSystem.GetVerticalPipe(index);

                    if (verticalPipe == null)
                        break;

                    VerticalPipeDesign verticalPipeDesign = CreateVerticalDesignObject(verticalPipe, true, true);


                    // 已经选择上段立管，排除已选的上段立管
                    if (this.m_VerticalPipe.m_FloorUp != null && IsPipeEqualWitchUpOrDown(verticalPipeDesign.m_DeviceData, true))
                    {
                        index++;
                        continue;
                    }
                    // 排除自己
                    if (verticalPipeDesign.m_DeviceData.m_DeviceGuid == this.m_VerticalPipe.m_DeviceData.m_DeviceGuid)
                    {
                        index++;
                        continue;
                    }

                    // 已经选择上段立管，排除和自己相连的上段立管
                    if (!IsPipeEqualWitchUpOrDown(verticalPipeDesign.m_DeviceData, false) && this.m_VerticalPipe.m_FloorUp != null && IsVertivalPipeClosedloop(this.m_VerticalPipe.m_FloorUp, verticalPipeDesign, true))
                    {
                        // The candidate lies up the chain from the chosen up pipe, and using it
                        // below would close a loop.
                        index++;
                        continue;
                    }


                    // A candidate that already has an up pipe is kept only in two cases. With a
                    // down pipe chosen, it must be that chosen pipe. With no down pipe chosen, its
                    // up link must point at this pipe.
                    if (verticalPipeDesign.m_FloorUp != null)
                    {
                        if (this.m_VerticalPipe.m_FloorDown != null)
                        {
                            if (this.m_VerticalPipe.m_FloorDown.m_DeviceData.m_DeviceGuid != verticalPipeDesign.m_DeviceData.m_DeviceGuid)
                            {
                                index++;
                                continue;
                            }
                        }
                        else
                        {
                            if (verticalPipeDesign.m_FloorUp.m_DeviceData.m_DeviceGuid != this.m_VerticalPipe.m_DeviceData.m_DeviceGuid)
                            {
                                index++;
                                continue;
                            }
                        }
                    }
                    AddItemIntoSource(m_VerticalDownPipes, verticalPipeDesign);
                    index++;
                }
            }
        }

        /// <summary>
        /// 是否已经和当前立管的上段或者下段相连立管的设备数据相同
        /// </summary>
        /// <param name="pipeData">目标设备数据</param>
        ///<param name="IsUpSide">验证上段立管还是下段</param>
        /// <returns></returns>
        public bool IsPipeEqualWitchUpOrDown(DeviceData pipeData,bool IsUpSide)
        {
            // Compares by device Guid. Because of ?., a neighbour whose device data is null
            // compares as not equal.
            if (IsUpSide)
            {
                if (this.m_VerticalPipe.m_FloorUp != null && this.m_VerticalPipe.m_FloorUp.m_DeviceData?.m_DeviceGuid == pipeData.m_DeviceGuid)
                    return true;
                else
                    return false;
            }
            else {
                if (this.m_VerticalPipe.m_FloorDown != null && this.m_VerticalPipe.m_FloorDown.m_DeviceData?.m_DeviceGuid == pipeData.m_DeviceGuid)
                    return true;
                else
                    return false;
            }
        }
        #endregion

        #region OperateDraw
        /// <summary>
        /// 修改视图中立管所属系统
        /// </summary>
        /// <param name="System"></param>
        public void EditVerticalPipeSysGuid(ProjectSystem System)
        {            
            // Only the Guid on the design's device data changes here. Neither the system list nor
            // the candidate lists are rebuilt in this method.
            m_VerticalPipe.m_DeviceData.m_SysGuid = System.m_GuidSelf;
        }

        #endregion

        #region OperateProject
        /// <summary>
        /// 在创建立管页面添加到系统
        /// 在编辑立管直接编辑
        /// </summary>
        /// <returns></returns>
        public bool AddVerticalPipeToSystem()
        {

            // Returns false after an edit and true after a creation, whether or not a matching
            // system was found.
            if (m_IsEdit)
            {                
                ProjectSystem projectSystem = m_Project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == m_VerticalPipe.m_DeviceData.m_SysGuid);
                if (projectSystem != null)
                {
                    // When editing, the existing project pipe is found by the design's device
                    // Guid.
                    VerticalPipe verticalPipe = projectSystem.GetVerticalPipe(m_VerticalPipe.m_DeviceData.m_DeviceGuid);
                    //更新数据
                    if (verticalPipe != null)
                    {
                        // The pipe's connection to the outdoor unit is refreshed from the system's
                        // floor and its not-connected floor before the design's values are written
                        // onto the pipe.
                        verticalPipe.UpdataVerticalPipeIsConnectToODU(projectSystem.m_SystemDeviceData.m_FloorGuid, projectSystem.m_SystemDeviceData.m_NotConnectedFloorGuid);
                        m_VerticalPipe.UpdataVerticalPipe(verticalPipe);
                    }
                }
                // If the system or the pipe is not found, the edit writes nothing back.
                return false;
            }
            else
            {
                // When creating, the pipe is not added to the system here. It only goes into
                // Outdoor's list.
                ProjectSystem projectSystem = m_Project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == m_VerticalPipe.m_DeviceData.m_SysGuid);
                if (projectSystem != null)
                {
                    //由于不允许连续添加立管，所以先清空列表
                    Outdoor.m_VerticalPipes.Clear();
                    //添加到设备列表展示
                    Outdoor.m_VerticalPipes.Add(m_VerticalPipe.UpdataVerticalPipe(null));

                }
                return true;
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// 是否允许保存
        /// </summary>
        /// <returns></returns>
        public bool IsAllowSave()
        {
            // Only the name and the system are required. The up and down neighbours are optional.
            if (this.m_VerticalPipe.m_Name != "" && this.m_VerticalPipe.m_DeviceData.m_SysGuid != Guid.Empty)
                return true;
            else
                return false;

        }
        #endregion

        #region  设置立管数据 
        /// <summary>
        /// 设置各段立管数据
        /// </summary>
        /// <param name="verticalpipe"></param>
        /// <param name="IsUpSide">更新前还是后一段</param>
        public void SetPipeData(VerticalPipeDesign verticalpipe, bool IsUpSide)
        {

            
            // The shared segment's length comes from the neighbour's far-side field. For an up
            // neighbour, its m_LengthDown becomes this pipe's m_LengthUp, and the down branch
            // mirrors this.
            if (IsUpSide)
            {
                m_VerticalPipe.m_LengthUp = verticalpipe.m_LengthDown.Copy();
                // The blank entry has null device data, so choosing it removes the link on that
                // side.
                if (verticalpipe.m_DeviceData == null)
                {
                    m_VerticalPipe.m_FloorUp = null;
                }
                else
                {
                    m_VerticalPipe.m_FloorUp = verticalpipe;

                    // If the chosen neighbour's up link points back at this pipe, it is dropped
                    // before the neighbour's down link is set to this design. Otherwise the two
                    // pipes would each be the other's up pipe.
                    if (verticalpipe.m_FloorUp != null && verticalpipe.m_FloorUp.m_DeviceData.m_DeviceGuid == this.m_VerticalPipe.m_DeviceData.m_DeviceGuid)
                    {
                        verticalpipe.m_FloorUp = null;
                    }

                    verticalpipe.m_FloorDown = this.m_VerticalPipe;
                }
            }
            else
            {
                m_VerticalPipe.m_LengthDown = verticalpipe.m_LengthUp.Copy();
                if (verticalpipe.m_DeviceData == null)
                {
                    m_VerticalPipe.m_FloorDown = null;
                }
                else
                {
                    m_VerticalPipe.m_FloorDown = verticalpipe;

                    // Mirror of the up case: a down link from the chosen pipe back to this pipe is
                    // dropped before the pipe's up link is set to this design.
                    if (verticalpipe.m_FloorDown != null && verticalpipe.m_FloorDown.m_DeviceData.m_DeviceGuid == this.m_VerticalPipe.m_DeviceData.m_DeviceGuid)
                    {
                        verticalpipe.m_FloorDown = null;
                    }

                    verticalpipe.m_FloorUp = this.m_VerticalPipe;
                }

            }
            
        }
        #endregion

        #region DataSource operate
        
        /// <summary>
        /// 第一次更新选择源
        /// 如果不为空什么空的，从列表中移除devicedata相同的
        /// 如果没有真正使用就添加到列表中
        /// </summary>
        /// <param name="verticalpipe"></param>
        /// <param name="IsUpSide"></param>
        public void UpdataVerticalPipeSelectSource(VerticalPipeDesign verticalpipe, bool IsUpSide)
        {
            //更新上段立管，不能共用一个立管
            if (IsUpSide)
            {
                //更新自己的上段选择源，如果选择的不为空
                if (verticalpipe.m_DeviceData != null)
                {
                    //让上段选择源只剩下自己选中的项
                    for (int index = 0; index < m_VerticalUpPipes.Count; )
                    {

                        // Remove shifts the later items down, so index advances only past kept or
                        // blank entries. With [blank, A, B, C] and B chosen, A and C are removed
                        // and [blank, B] is left.
                        VerticalPipeDesign item = m_VerticalUpPipes[index];

                        if (item.m_DeviceData == null)
                        {
                            index++;
                            continue;
                        }

                        if (verticalpipe.m_DeviceData.m_DeviceGuid != item.m_DeviceData.m_DeviceGuid)
                        {
                            //已经选择上段立管则其他的上段立管绝对不能添加
                            m_VerticalUpPipes.Remove(item);
                        }
                        else
                        {
                            index++;
                        }
                    }

                    //让自己的下段选择源不能选择当前已经选择了的上段立管
                    for (int index = 0; index < m_VerticalDownPipes.Count; )
                    {
                      
                            // Removes from the down list the pipe just chosen above and any pipe
                            // found by walking up from m_VerticalPipe.m_FloorUp. That walk sees
                            // the new choice only if SetPipeData has already linked it.
                            VerticalPipeDesign item = m_VerticalDownPipes[index];
                            if (item.m_DeviceData == null)
                            {
                                index++;
                            }
                            else
                            {
                                if (verticalpipe.m_DeviceData.m_DeviceGuid == item.m_DeviceData.m_DeviceGuid)
                                {
                                    m_VerticalDownPipes.Remove(item);
                                }

                                if(IsVertivalPipeClosedloop(this.m_VerticalPipe.m_FloorUp, item, true))
                                {
                                    m_VerticalDownPipes.Remove(item);
                                }
                                // The index only advances when the item was kept, so the item that
                                // moves into a freed slot is checked in this pass too.
                                if (index < m_VerticalDownPipes.Count && m_VerticalDownPipes[index] == item)
                                    index++;
                            }
                    }
                }
                else
                {
                    //如果选择上段立管为空则重新初始化上段的选择源
                    InitVerticalUpPipes(true);
                }            
  
            }

            //更新下段立管，不能共用一个立管
            else
            {
                //更新自己的下段选择源，如果自己的下段选择源不为空
                if (verticalpipe.m_DeviceData!= null)
                {
                    //让下段选择源只剩下当前选择的下段立管
                    for (int index = 0; index < m_VerticalDownPipes.Count;)
                    {
                        {
                            // The same narrowing as the up branch, applied to the down list: only
                            // the blank entry and the chosen down pipe are left.
                            VerticalPipeDesign item = m_VerticalDownPipes[index];
                            if (item.m_DeviceData == null) 
                            {
                                index++;
                                continue;
                            }

                            if (verticalpipe.m_DeviceData.m_DeviceGuid != item.m_DeviceData.m_DeviceGuid)
                            {
                                //已经选择了下段立管则只能包含一项所以移除其他项
                                m_VerticalDownPipes.Remove(item);                              
                            }     
                            else
                                index++;
                             
                        }
                    }

                    
                    //让上段选择源不能选择当前选择的下段
                    for (int index = 0; index < m_VerticalUpPipes.Count;) 
                    {
                       
                            VerticalPipeDesign item = m_VerticalUpPipes[index];
                            if (item.m_DeviceData == null)
                            {
                                index++;
                            }
                            else
                            {
                                if (verticalpipe.m_DeviceData.m_DeviceGuid == item.m_DeviceData.m_DeviceGuid)
                                {
                                    m_VerticalUpPipes.Remove(item);                                 
                                }

                                // Walks down from the chosen down pipe. Any candidate found there
                                // would form a loop if chosen above.
                                if (IsVertivalPipeClosedloop(this.m_VerticalPipe.m_FloorDown, item, false))
                                {                                    
                                    m_VerticalUpPipes.Remove(item);
                                }
                                if (index < m_VerticalUpPipes.Count && m_VerticalUpPipes[index] == item)
                                    index++;
                            }
                    }
               }                                                       
                
                else
                {
                    //如果选择下段立管为空则重新初始化下段的选择源
                    InitVerticalDownPipes(true);
                }

         
            }

            // Both lists are then topped up without clearing. Any pipe that passes the filters
            // against the current links and is not already listed gets appended.
            InitVerticalUpPipes(false);
            InitVerticalDownPipes(false);
        }

        /// <summary>
        /// 添加数据到数据源
        /// </summary>
        /// <param name="source"></param>
        /// <param name="design"></param>
        public void AddItemIntoSource(ObservableCollection<VerticalPipeDesign> source, VerticalPipeDesign design)
        {
            // Skips the new design if an existing entry has the same device Guid. Entries with
            // null device data never match. design.m_DeviceData is read only while comparing
            // against a non-null entry, so a blank design can go into a list that holds no other
            // entries.
            bool flag = true;
            foreach(VerticalPipeDesign item in source)
            {             
                if (item.m_DeviceData != null && item.m_DeviceData.m_DeviceGuid == design.m_DeviceData.m_DeviceGuid)
                {
                    flag = false;
                }
            }
            if (flag)
                source.Add(design);
        }

        /// <summary>
        /// 获取数据在数据源中的index
        /// </summary>
        /// <param name="source"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        private int GetItemIndexOfSource(ObservableCollection<VerticalPipeDesign> source, VerticalPipeDesign item)
        {
            // Counts blank entries in the position but never matches them. Returns -1 when no
            // entry has the item's device Guid.
            int index = 0;
            foreach (VerticalPipeDesign design in source)
            {
                if (design.m_DeviceData != null && design.m_DeviceData.m_DeviceGuid == item.m_DeviceData.m_DeviceGuid)
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// 获取立管在数据源的索引
        /// </summary>
        /// <param name="IsUpSide">上段立管还是下段</param>
        /// <returns></returns>
        public int GetVerticalPiprIndex(bool IsUpSide)
        {
            // Gives the list position of the current up or down neighbour, or 0 (the blank entry's
            // slot) when none matches. The neighbour on the asked side must be set whenever the
            // list holds a non-blank entry, because its device data is read for each such entry.
            if (IsUpSide)
            {
                foreach (VerticalPipeDesign item in this.m_VerticalUpPipes)
                {
                    if (item.m_DeviceData == null)
                    {
                        continue;
                    }
                    else
                    {
                        if (item.m_DeviceData.m_DeviceGuid == this.m_VerticalPipe.m_FloorUp.m_DeviceData.m_DeviceGuid)
                            return this.m_VerticalUpPipes.IndexOf(item);
                    }
                }
            }
            else
            {
                foreach (VerticalPipeDesign item in this.m_VerticalDownPipes)
                {
                    if (item.m_DeviceData == null)
                    {
                        continue;
                    }
                    else
                    {
                        if (item.m_DeviceData.m_DeviceGuid == this.m_VerticalPipe.m_FloorDown.m_DeviceData.m_DeviceGuid)
                            return this.m_VerticalDownPipes.IndexOf(item);
                    }
                }
            }

            return 0;
        }
        #endregion

        /// <summary>
        /// 验证目标立管管道于当前立管的上下接口是否形成闭环
        /// </summary>
        /// <param name="verticalPipe">当前楼层的立管</param>
        /// <param name="target">目标选择立管</param>
        /// <param name="IsUpSide"></param>
        /// <returns></returns>
        public bool IsVertivalPipeClosedloop(VerticalPipeDesign verticalPipe, VerticalPipeDesign target, bool IsUpSide)
        {
            // Walks from verticalPipe along m_FloorUp links when IsUpSide is true, or along
            // m_FloorDown links otherwise. It returns true when a pipe on that chain has target's
            // device Guid. verticalPipe itself is not compared, and the walk reaches only as far
            // as the designs are linked, ending at the first null link.
            if (target.m_DeviceData == null || verticalPipe == null)
                return false;

            if (IsUpSide)
            {
                if (verticalPipe.m_FloorUp != null)
                {
                 
                    if (verticalPipe.m_FloorUp.m_DeviceData.m_DeviceGuid == target.m_DeviceData.m_DeviceGuid)
                        return true;
                    else
                        return IsVertivalPipeClosedloop(verticalPipe.m_FloorUp, target, IsUpSide);
                }
                else
                    return false;
            }
            else
            {
                if (verticalPipe.m_FloorDown != null)
                {
                    if (verticalPipe.m_FloorDown.m_DeviceData.m_DeviceGuid == target.m_DeviceData.m_DeviceGuid)
                        return true;
                    else
                        return IsVertivalPipeClosedloop(verticalPipe.m_FloorDown, target, IsUpSide);
                }
                else
                    return false;

            }
        }


    }
}
