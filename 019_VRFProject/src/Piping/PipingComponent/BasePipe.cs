/*
 * Abstract base for every pipe segment. It holds a GUID identity, a downstream device, a PipeData
 * record used during piping calculation, and the length, elbow count, name, error flag and merged
 * vertical main pipe. The three initialisers differ in direction: InitPipeData(PipeData, bool) and
 * SetPipeData adopt a record and take its device GUID as the pipe's identity, while
 * InitPipeData(DeviceData) builds a new record from the pipe's own GUID. Subclasses implement Copy
 * against the shared source-GUID map.
 */
using System;
using System.Collections.Generic;
using VRFCommon.Units;
using VRFModel.Common;
using VRFProject.OutdoorUnit;
using VRFSelectionCanvas.Model;

namespace VRFProject.Piping.PipingComponent
{
    /// <summary>
    /// 所有管道的基类
    /// </summary>
    [System.Serializable]
    public abstract class BasePipe : BaseModel
    {

        /// <summary>
        /// New for each pipe; it is replaced by the record's GUID whenever a PipeData is adopted.
        /// </summary>
        private Guid _GuidSelf = Guid.NewGuid();

        private BaseConnDev _NextDev;


        private PipeData _PipeData;

        #region 数据
        //管道长度
        private Length _douLength;
        //管道弯头数
        private int _iElbows;
        //名称
        private string _strDevName;

        /// <summary>
        /// 是否显示错误或警告
        /// </summary>
        private bool _IsShowError;

        /// <summary>
        /// 合并主管
        /// </summary>
        private VerticalPipe _MergeVerticalPipe;
        #endregion

        public abstract BasePipe Copy(ref System.Collections.Generic.Dictionary<System.Guid, BaseModel> ListOfGuid);

        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
        {
        }

        /// <summary>
        /// 该方法在计算管路时对象
        /// </summary>
        public void InitPipeData(PipeData data, bool IsRegister)
        {
            // The record is stored first because the GUID is then read back through m_PipeData; a
            // null data throws at that read.
            this.m_PipeData = data;
            m_GuidSelf = this.m_PipeData.m_DeviceGuid;
            //计算的时候的取不到下游设备
            if (IsRegister)
            {
                m_NextDev = new PipingComponent.Device.XDev();
            }
        }

        /// <summary>
        /// 该方法在计算管路时对象
        /// </summary>
        public void InitPipeData(DeviceData device)
        {
            // Builds a fresh record instead of sharing the device's: only the system GUID comes
            // from the device, the device GUID is this pipe's own, and the block type is Pipe.
            this.m_PipeData = new PipeData();
            this.m_PipeData.m_SysGuid = device.m_SysGuid;
            this.m_PipeData.m_DeviceGuid = m_GuidSelf;
            this.m_PipeData.m_BlockType = VRFSelectionCanvas.Enum.BlockType.Pipe;
        }
        /// <summary>
        /// 设置管道数据
        /// </summary>
        public void SetPipeData(PipeData data)
        {
            // Adopts the record the same way as the first InitPipeData but leaves m_NextDev
            // untouched.
            this.m_PipeData = data;
            m_GuidSelf = this.m_PipeData.m_DeviceGuid;
        }

        public Guid m_GuidSelf 
        { 
            get { return _GuidSelf; }
            set
            {
                UpdateProper<Guid>(ref this._GuidSelf, value, "m_GuidSelf");
            }
        }
        public BaseConnDev m_NextDev
        {
            get { return _NextDev; }
            set
            {
                UpdateProper<BaseConnDev>(ref _NextDev, value, "m_NextDev");
            }
        }


        public PipeData m_PipeData
        {
            get { return _PipeData; }
            set
            {
                UpdateProper<PipeData>(ref _PipeData, value, "m_PipeData");
            }
        }



        public Length m_douLength
        {
            get { return _douLength; }
            set
            {
                UpdateProper<Length>(ref _douLength, value, "m_douLength");
            }
        }

        public int m_iElbows
        {
            get { return _iElbows; }
            set
            {
                UpdateProper<int>(ref _iElbows, value, "m_iElbows");
            }
        }

        public string m_DevName
        {
            get { return _strDevName; }
            set
            {
                UpdateProper<string>(ref _strDevName, value, "m_DevName");
            }
        }

        /// <summary>
        /// 是否显示错误或警告
        /// </summary>
        public bool m_IsShowError
        {
            get { return _IsShowError; }
            set
            {
                UpdateProper<bool>(ref _IsShowError, value, "m_IsShowError");
            }
        }

        /// <summary>
        /// 合并主管
        /// </summary>
        public VerticalPipe m_MergeVerticalPipe
        {
            get { return _MergeVerticalPipe; }
            set
            {
                UpdateProper<VerticalPipe>(ref _MergeVerticalPipe, value, "m_MergeVerticalPipe");
            }
        }
    }
}
