/*
 * Edit model for one riser on a building floor: it holds the riser's name, device, floor, lengths
 * and links to the designs above and below, and pushes them into the project's VerticalPipe model.
 * Assigning m_FloorUp or m_FloorDown re-derives m_ConnectorStatus, whose setter runs
 * SetIsRadioPanelVisable, so neighbour changes can show or hide the direction panel and reset the
 * direction. UpdataVerticalPipe replays the edit on a deep copy through UpdataVerticalPipeCheck,
 * compares it with the stored pipe in CheckIsPipeChaneg, and relinks the real pipe only when a
 * neighbour or the direction differs.
 */
using System.Linq;
using VRFModel.Canvas;
using VRFModel.Enum;
using VRFProject.Project;
using VRFProject.Piping.PipingComponent;
using VRFProject.OutdoorUnit;
using VRFSelector.Common;
using VRFCommon.Units;
using VRFCommon;
using VRFSelectionCanvas.Model;

namespace VRFSelector.ViewModel
{
    public class VerticalPipeDesign : BaseViewModel
    {
        public VerticalPipeDesign()
        {
        }
        /// <summary>
        /// 判断是否是连接类型改变（用于判断是否显示提示标签）
        /// </summary>
        public bool m_PipeChange { get; set; }

        /// <summary>
        /// Every assignment runs SetIsRadioPanelVisable afterwards, whether it comes from the view
        /// or from GetConnectStatus, so panel visibility and direction track the newest status.
        /// </summary>
        public VerticalPipeType m_ConnectorStatus
        {
            get
            {
                return this._ConnectorStatus;
            }
            set
            {
                this.UpdateProperty(ref this._ConnectorStatus, value, "m_ConnectorStatus");
                SetIsRadioPanelVisable();
            }
        }




        public string m_Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.UpdateProperty(ref this._Name, value, "m_Name");
            }
        }

        public CuPipe m_PipeUp
        {
            get
            {
                return this._PipeUp;
            }
            set
            {
                this.UpdateProperty(ref this._PipeUp, value, "m_PipeUp");
            }
        }

        public CuPipe m_PipeMid
        {
            get
            {
                return this._PipeMid;
            }
            set
            {
                this.UpdateProperty(ref this._PipeMid, value, "m_PipeMid");
            }
        }


        public CuPipe m_PipeDown
        {
            get
            {
                return this._PipeDown;
            }
            set
            {
                this.UpdateProperty(ref this._PipeDown, value, "m_PipeDown");
            }
        }


        public Length m_LengthUp
        {
            get
            {
                return this._LengthUp;
            }
            set
            {
                this.UpdateProperty(ref this._LengthUp, value, "m_LengthUp");
            }
        }

        public Length m_LengthDown
        {
            get
            {
                return this._LengthDown;
            }
            set
            {
                this.UpdateProperty(ref this._LengthDown, value, "m_LengthDown");
            }
        }

        /// <summary>
        /// 是否为ODU立管
        /// </summary>
        public OutdoorFloorVerticalPipeType m_IsConnectToODU
        {
            get { return _IsConnectToODU; }
            // Changing between ODU and non-ODU re-evaluates panel visibility. In the ChangeWay
            // state it may also default the direction to Up.
            set
            {
                UpdateProperty(ref _IsConnectToODU, value);
                SetIsRadioPanelVisable();
            }
        }
        /// <summary>
        /// 上
        /// </summary>
        public VerticalPipeDesign m_FloorUp
        {
            get { return _FloorUp; }
            // Setting either neighbour, including to null, re-derives the status; e.g. with
            // m_FloorDown already set, assigning m_FloorUp moves the status from Down to
            // UpAndDown.
            set
            {
                UpdateProperty(ref _FloorUp, value);
                //设置联动
                GetConnectStatus();
            }
        }
        /// <summary>
        /// 中
        /// </summary>
        public BuildFloor m_FloorMid
        {
            // Unlike the up and down links this is a BuildFloor, not another design, and changing
            // it does not re-derive the status; it is used when a new VerticalPipe has to be
            // created.
            get
            {
                return _FloorMid;
            }
            set
            {
                this.UpdateProperty(ref this._FloorMid, value, "m_FloorMid");
            }
        }
        /// <summary>
        /// 下
        /// </summary>
        public VerticalPipeDesign m_FloorDown
        {
            get
            {
                return _FloorDown;
            }
            set
            {
                UpdateProperty(ref _FloorDown, value);
                //设置联动
                GetConnectStatus();
            }
        }
        /// <summary>
        /// 室内机设备模型
        /// </summary>
        public DeviceData m_DeviceData
        {
            get
            {
                return _DeviceData;
            }
            set
            {
                this.UpdateProperty(ref this._DeviceData, value, "m_DeviceData");
            }
        }

        /// <summary>
        /// 控制一体机分支管1选择状态面板显示或隐藏
        /// </summary>
        public bool m_BranchPipe1StatusPanelVisable
        {
            // The backing flag starts true, so the panel shows until the first status or ODU-flag
            // change runs SetIsRadioPanelVisable.
            get { return _IsVisable; }
            set { UpdateProperty(ref _IsVisable, value); }
        }

        /// <summary>
        /// 该立管的分支方向
        /// </summary>
        public VerticalPipeBranchDirection m_VerticalPipeBranchDirection
        {
            get
            {
                return _VerticalPipeBranchDirection;
            }
            set
            {
                UpdateProperty(ref _VerticalPipeBranchDirection, value);
            }
        }

        /// <summary>
        /// 设置一体机分支管1选择状态面板是否显示
        /// </summary>
        public void SetIsRadioPanelVisable()
        {
            // Rules: ChangeWay with an ODU riser shows the panel, and None becomes Up.
            // ChangeWay with any other riser hides the panel but keeps the current direction.
            // Every other status hides the panel and clears the direction to None.
            VerticalPipeType type = m_ConnectorStatus;
            switch (type)
            {

                case VerticalPipeType.UpAndDown://变向
                    //如果是与ODU相连接的单管用户来设置的水平主管方向
                    if (m_IsConnectToODU == OutdoorFloorVerticalPipeType.YES)
                    {
                        m_BranchPipe1StatusPanelVisable = true;
                        // Example: an ODU riser with both neighbours set and direction still
                        // Default ends with the panel shown and direction Up; a direction already
                        // chosen is kept.
                        if (m_VerticalPipeBranchDirection == VerticalPipeBranchDirection.Default)
                        {
                            //如果用户没有设置立管的分支方向，或者设置了None，则默认为朝右
                            m_VerticalPipeBranchDirection = VerticalPipeBranchDirection.Up;
                        }
                    }
                    else
                    {
                        m_BranchPipe1StatusPanelVisable = false;
                    }
                    break;
                default:
                    m_BranchPipe1StatusPanelVisable = false;
                    // Writing the direction only goes through its own setter and does not feed
                    // back into m_ConnectorStatus, so the switch cannot recurse; a riser that
                    // loses a neighbour forgets its chosen direction here.
                    m_VerticalPipeBranchDirection = VerticalPipeBranchDirection.Default;
                    break;
            }
        }


        /// <summary>
        /// 设置连接类型
        /// </summary>
        private VerticalPipeType GetConnectStatus()
        {
            //1层和2层都不为空
            if (m_FloorDown != null && m_FloorUp != null)
            {
                // Both neighbours give UpAndDown, only the lower gives Down, only the upper gives
                // Up, neither gives NoConnect; each branch assigns through m_ConnectorStatus so
                // the panel rules run too, and the setters that call this ignore the returned
                // value.
                m_ConnectorStatus = VerticalPipeType.UpAndDown;
                return m_ConnectorStatus;
            }
            else if (m_FloorDown != null || m_FloorUp != null)
            {
                //只有一个不能为空
                if (m_FloorDown != null)
                {
                    m_ConnectorStatus = VerticalPipeType.Down;
                    return m_ConnectorStatus;
                }
                else if (m_FloorUp != null)
                {
                    m_ConnectorStatus = VerticalPipeType.Up;
                    return m_ConnectorStatus;
                }
            }
            //连接类型为空
            m_ConnectorStatus = VerticalPipeType.NoConnect;
            return m_ConnectorStatus;
        }
        /// <summary>
        /// 更新立管数据，是否有改变
        /// </summary>
        /// <param name="Verticalpipe"></param>
        /// <returns></returns>
        public VerticalPipe UpdataVerticalPipeCheck(VerticalPipe Verticalpipe)
        {
            // A missing pipe is built from the current floor and device, so both should be set
            // before the first update.
            if (Verticalpipe == null)
                Verticalpipe = new VerticalPipe(m_FloorMid, m_DeviceData);
            Verticalpipe.m_Name = m_Name;
            // The name is also copied onto the pipe's device data, which therefore must not be
            // null.
            Verticalpipe.m_DeviceData.m_Name = m_Name;

            // Old links are cut on both sides first, so former neighbours no longer point back at
            // this pipe before the new ones are attached.
            if (Verticalpipe.m_FloorUp != null)
            {
                Verticalpipe.m_FloorUp.m_FloorDown = null;
                Verticalpipe.m_FloorUp = null;
            }
            if (Verticalpipe.m_FloorDown != null)
            {
                Verticalpipe.m_FloorDown.m_FloorUp = null;
                Verticalpipe.m_FloorDown = null;
            }
            //判断上一层是否为空
            if (m_FloorUp != null)
            {
                //如果原来和上层相互关联，并且关联不是最新的，则要删除上一层的关联信息
                if (Verticalpipe.m_FloorUp != null && m_FloorUp.m_DeviceData.m_DeviceGuid != Verticalpipe.m_FloorUp.m_DeviceData.m_DeviceGuid)
                {
                    Verticalpipe.m_FloorUp.m_FloorDown = null;//上层录下层置空
                }
                // The neighbour is linked as a DeepCopy of the project's riser, whereas
                // UpdataVerticalPipe links the project's own instance; the result is used at once,
                // so the neighbour's device has to resolve to a riser in the current project.
                Verticalpipe.m_FloorUp = VRFHelper.DeepCopy<VerticalPipe>(GetVerticalPipe(m_FloorUp.m_DeviceData));
                Verticalpipe.m_FloorUp.m_FloorDown = Verticalpipe;
            }
            //判断下一层是否为空
            if (m_FloorDown != null)
            {
                //如果原来和下层相互关联，并且关联不是最新的，则要删除下一层的关联信息
                if (Verticalpipe.m_FloorDown != null && m_FloorDown.m_DeviceData.m_DeviceGuid != Verticalpipe.m_FloorDown.m_DeviceData.m_DeviceGuid)
                {
                    Verticalpipe.m_FloorDown.m_FloorUp = null;//下层录上层置空
                }
                Verticalpipe.m_FloorDown = VRFHelper.DeepCopy<VerticalPipe>(GetVerticalPipe(m_FloorDown.m_DeviceData));
                Verticalpipe.m_FloorDown.m_FloorUp = Verticalpipe;
            }
            // Direction and status are written here on every call, whether or not anything
            // changed.
            Verticalpipe.m_VerticalPipeBranchDirection = m_VerticalPipeBranchDirection;
            //复制信息还是用原来的，防止管径类型之类的没有跟随界面数据变化
            Verticalpipe.m_LengthUp = m_LengthUp.Copy();
            Verticalpipe.m_LengthDown = m_LengthDown.Copy();
            Verticalpipe.m_ConnectorStatus = m_ConnectorStatus;
            return Verticalpipe;

        }
        /// <summary>
        /// 更新立管数据，是否有改变
        /// </summary>
        /// <param name="Verticalpipe"></param>
        /// <returns></returns>
        public VerticalPipe UpdataVerticalPipe(VerticalPipe Verticalpipe)
        {
            if (Verticalpipe == null)
                Verticalpipe = new VerticalPipe(m_FloorMid, m_DeviceData);
            // The edit is first replayed on pipeCopy through UpdataVerticalPipeCheck; afterwards
            // pipeCopy shows the links and direction the design asks for, while Verticalpipe still
            // shows the stored ones.
            VerticalPipe pipeCopy = VRFHelper.DeepCopy<VerticalPipe>(Verticalpipe);
            UpdataVerticalPipeCheck(pipeCopy);
            Verticalpipe.m_Name = m_Name;
            Verticalpipe.m_DeviceData.m_Name = m_Name;
            
            // Example: the stored up-neighbour has device Guid A and the design now points at B,
            // so a change is reported; with the same neighbours and direction none is reported and
            // only the name and lengths are written.
            m_PipeChange = CheckIsPipeChaneg(Verticalpipe, pipeCopy);
            if (m_PipeChange)
            {
                // Relinking happens only on a change and uses GetVerticalPipe's own instances, so
                // the project's neighbour risers get their back-links set to this pipe.
                if (Verticalpipe.m_FloorUp != null)
                {
                    Verticalpipe.m_FloorUp.m_FloorDown = null;
                    Verticalpipe.m_FloorUp = null;
                }
                if (Verticalpipe.m_FloorDown != null)
                {
                    Verticalpipe.m_FloorDown.m_FloorUp = null;
                    Verticalpipe.m_FloorDown = null;
                }
                //判断上一层是否为空
                if (m_FloorUp != null)
                {
                    //如果原来和上层相互关联，并且关联不是最新的，则要删除上一层的关联信息
                    if (Verticalpipe.m_FloorUp != null && m_FloorUp.m_DeviceData.m_DeviceGuid != Verticalpipe.m_FloorUp.m_DeviceData.m_DeviceGuid)
                    {
                        Verticalpipe.m_FloorUp.m_FloorDown = null;//上层录下层置空
                    }

                    VerticalPipe floorUpPipe = GetVerticalPipe(m_FloorUp.m_DeviceData);
                    if (Verticalpipe.m_FloorDown != null && Verticalpipe.m_FloorDown.m_DeviceData.m_DeviceGuid == floorUpPipe.m_DeviceData.m_DeviceGuid)
                    {
                        Verticalpipe.m_FloorDown.m_FloorUp = null;
                        Verticalpipe.m_FloorDown = null;
                    }
                    Verticalpipe.m_FloorUp = floorUpPipe;
                    Verticalpipe.m_FloorUp.m_FloorDown = Verticalpipe;
                }
                //判断下一层是否为空
                if (m_FloorDown != null)
                {
                    //如果原来和下层相互关联，并且关联不是最新的，则要删除下一层的关联信息
                    if (Verticalpipe.m_FloorDown != null && m_FloorDown.m_DeviceData.m_DeviceGuid != Verticalpipe.m_FloorDown.m_DeviceData.m_DeviceGuid)
                    {
                        Verticalpipe.m_FloorDown.m_FloorUp = null;//下层录上层置空
                    }

                    // The down link mirrors the up link, using the project's instance and setting
                    // its back-link.
                    Verticalpipe.m_FloorDown = GetVerticalPipe(m_FloorDown.m_DeviceData);
                    Verticalpipe.m_FloorDown.m_FloorUp = Verticalpipe;
                }
                // Direction and status are copied only inside the change branch; the lengths below
                // are written on every call.
                Verticalpipe.m_VerticalPipeBranchDirection = m_VerticalPipeBranchDirection;
                Verticalpipe.m_ConnectorStatus = m_ConnectorStatus;
            }
            //复制信息还是用原来的，防止管径类型之类的没有跟随界面数据变化
            Verticalpipe.m_LengthUp = m_LengthUp.Copy();
            Verticalpipe.m_LengthDown = m_LengthDown.Copy();
            return Verticalpipe;

        }
        
        /// <summary>
        /// 判断是否和原来的数据一样
        /// </summary>
        /// <param name="pipe"></param>
        /// <param name="pipeCopy"></param>
        /// <returns></returns>
        private bool CheckIsPipeChaneg(VerticalPipe pipe, VerticalPipe pipeCopy)
        {
            // Compares the stored pipe with the replayed copy on three points: branch direction,
            // up neighbour and down neighbour. Neighbours are matched by device Guid rather than
            // by reference, since the copy's neighbours come from DeepCopy; a neighbour present on
            // one side only counts as a change, while both missing counts as equal.
            bool isChange = false;
            if (pipe.m_VerticalPipeBranchDirection != pipeCopy.m_VerticalPipeBranchDirection)
            {
                isChange = true;
            }

            VerticalPipe floorUp = pipe.m_FloorUp;
            //发生变化
            if (floorUp != null && (pipeCopy.m_FloorUp == null || floorUp.m_DeviceData.m_DeviceGuid != pipeCopy.m_FloorUp.m_DeviceData.m_DeviceGuid))
            {
                isChange = true;
            }
            //发生变化
            else if (pipe.m_FloorUp == null && pipeCopy.m_FloorUp != null)
            {
                isChange = true;
            }

            VerticalPipe floorDown = pipe.m_FloorDown;
            //发生变化
            if (floorDown != null && (pipeCopy.m_FloorDown == null || floorDown.m_DeviceData.m_DeviceGuid != pipeCopy.m_FloorDown.m_DeviceData.m_DeviceGuid))
            {
                isChange = true;
            }
            //发生变化
            else if (pipe.m_FloorDown == null && pipeCopy.m_FloorDown != null)
            {
                isChange = true;
            }
            return isChange;
        }


        /// <summary>
        /// 通过设备模型获取 设备竖管模型
        /// </summary>
        /// <param name="VerticalPipe"></param>
        /// <returns></returns>
        public VerticalPipe GetVerticalPipe(DeviceData VerticalPipe)
        {
            // Reads the project through PageConst.ProjectHelper on every call, so results follow
            // whichever project is current.
            Project currPro = VRFSelector.Common.PageConst.ProjectHelper.GetCurrProject();
            ProjectSystem projectSystem;
            // Returns null when the device is null, when no project system has m_GuidSelf equal to
            // the device's m_SysGuid, or when that system has no riser for the device Guid; the
            // first matching system is used.
            if (VerticalPipe != null && (projectSystem = currPro.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == VerticalPipe.m_SysGuid)) != null)
            {
                VerticalPipe pipeFloor = projectSystem.GetVerticalPipe(VerticalPipe.m_DeviceGuid);
                if (pipeFloor != null)
                {
                    return pipeFloor;
                }
            }
            return null;
        }




        #region 私有变量
        /// <summary>
        /// Starts as NoConnect, matching a design with no neighbours before either floor link is
        /// assigned.
        /// </summary>
        private VerticalPipeType _ConnectorStatus = VerticalPipeType.NoConnect;
        /// <summary>
        /// 名称
        /// </summary>
        private string _Name = string.Empty;
        /// <summary>
        /// 使用PipeFloor最后代替
        /// </summary>
        private CuPipe _PipeUp;
        /// <summary>
        /// 使用PipeFloor最后代替
        /// </summary>
        private CuPipe _PipeMid;
        /// <summary>
        /// 使用PipeFloor最后代替
        /// </summary>
        private CuPipe _PipeDown;

        /// <summary>
        /// Both lengths have Copy called on them during every pipe update, so they must be set
        /// before UpdataVerticalPipe or UpdataVerticalPipeCheck runs.
        /// </summary>
        private VRFCommon.Units.Length _LengthUp;

        private VRFCommon.Units.Length _LengthDown;

        /// <summary>
        /// 立管连接进来的是否是ODU
        /// </summary>
        private OutdoorFloorVerticalPipeType _IsConnectToODU;
        /// <summary>
        /// 总管上一层
        /// </summary>
        private VerticalPipeDesign _FloorUp;
        /// <summary>
        /// Floor
        /// </summary>
        private BuildFloor _FloorMid;
        /// <summary>
        /// 总管下一层
        /// </summary>
        private VerticalPipeDesign _FloorDown;
        /// <summary>
        /// 设备图形数据
        /// </summary>
        private DeviceData _DeviceData;

        /// <summary>
        /// 一体机分支管方向面板是否显示的控制，当设置底部一根立管展开朝向时会用到
        /// </summary>
        private bool _IsVisable = true;

        /// <summary>
        /// 如果与ODU相连接的立管需设置水平方向朝左或朝右（控制一体机分支管一的方向）
        /// </summary>
        private VerticalPipeBranchDirection _VerticalPipeBranchDirection;

        #endregion
    }
}
