/*
 * Shared base for branch-pipe devices. It holds model names, size, diameter type, a total
 * BranchPipe and the DeviceData record the device reports through. Setting either model name
 * mirrors the value into m_DeviceData when a record is attached. InitDeviceData attaches or builds
 * that record and then pushes the current name and both model strings into it, so it works whether
 * those properties were set before or after. Subclasses supply how canvas branch pipes are
 * initialised, replaced and looked up by position.
 */
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.Piping.PipeDevice;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using System;
using System.Windows;
using System.Runtime.Serialization;

namespace VRFProject.Piping.PipingComponent
{
    /// <summary>
    /// 组合/Y型分支管
    /// </summary>
    [Serializable]
    public abstract class BaseBranch : BaseConnDev
    {
        private string _strModel;
        private string _strModelCustomer;

        private int _Length;
        private int _Width;
        private int _Height;

        private VRFModel.Enum.BranchDiameterType _branchType;

        /// <summary>
        /// Created with each instance, so m_branchTotal is non-null until a caller assigns null.
        /// </summary>
        private BranchPipe _branchTotal = new BranchPipe();

        /// <summary>
        /// Null until InitDeviceData or the setter attaches a record; while it is null, model-name
        /// changes stay only on this object.
        /// </summary>
        private DeviceData _DeviceData;

        public abstract void InitCanvasBranchPipe(PointPosition position = PointPosition.Left);

        public abstract void ReplaceCanvasBranchPipe(PointPosition position, BasePipe basePipe = null);

        public abstract BasePipe GetBranchPipe(PointPosition position);

        #region Property

        public string m_strModel
        {
            get { return _strModel; }
            set
            {
                UpdateProper<string>(ref _strModel, value, "m_strModel");

                // Mirror into the attached record so both stay in step; if no record is attached
                // yet, InitDeviceData copies the value over later.
                if (m_DeviceData != null)
                {
                    m_DeviceData.m_Model = value;
                }
            }
        }
        public string m_strModelCustomer
        {
            get { return _strModelCustomer; }
            set
            {
                UpdateProper<string>(ref _strModelCustomer, value, "m_strModelCustomer");

                if (m_DeviceData != null)
                {
                    m_DeviceData.m_CustomerModel = value;
                }
            }
        }


        public int m_Length
        {
            get { return _Length; }
            set
            {
                UpdateProper<int>(ref _Length, value, "m_Length");
                UpdateBranchSize();
            }
        }
        public int m_Width
        {
            get { return _Width; }
            set
            {
                UpdateProper<int>(ref _Width, value, "m_Width");
                UpdateBranchSize();
            }
        }
        public int m_Height
        {
            get { return _Height; }
            set
            {
                UpdateProper<int>(ref _Height, value, "m_Height");
                UpdateBranchSize();
            }
        }

        public VRFModel.Enum.BranchDiameterType m_branchType
        {
            get { return _branchType; }
            set
            {
                UpdateProper<BranchDiameterType>(ref _branchType, value, "m_branchType");
            }
        }
        public BranchPipe m_branchTotal
        {
            get { return _branchTotal; }
            set
            {
                UpdateProper<BranchPipe>(ref _branchTotal, value, "m_branchTotal");
            }
        }
        public DeviceData m_DeviceData
        {
            get { return _DeviceData; }
            set
            {
                UpdateProper<DeviceData>(ref _DeviceData, value, "m_DeviceData");
            }
        }

        #endregion

        [OnDeserialized]
        internal void OnDeserializingMethod(StreamingContext Context)
        {
        }

        /// <summary>
        /// 初始化设备数据
        /// </summary>
        public void InitDeviceData(DeviceData data = null)
        {
            // When a record is given, the device takes that record's device GUID as its own
            // identity.
            if (data != null)
            {
                m_GuidSelf = data.m_DeviceGuid;
                // A W_Block record is not shared: a fresh record is built with the same system,
                // device, floor and layer GUIDs but typed RefrigerantBlock. Any other type is
                // attached as the very object the caller passed, so later changes made here show
                // through the caller's reference.
                if (data.m_BlockType == VRFSelectionCanvas.Enum.BlockType.W_Block)
                {
                    m_DeviceData = new DeviceData();
                    m_DeviceData.m_SysGuid = data.m_SysGuid;
                    m_DeviceData.m_DeviceGuid = data.m_DeviceGuid;
                    m_DeviceData.m_FloorGuid = data.m_FloorGuid;
                    m_DeviceData.m_LayerGuid = data.m_LayerGuid;
                    m_DeviceData.m_BlockType = VRFSelectionCanvas.Enum.BlockType.RefrigerantBlock;

                }
                else
                {
                    m_DeviceData = data;
                }
            }

            // This also runs when data is null, refreshing an already attached record with the
            // current name and models; with no record at all it does nothing.
            if (m_DeviceData != null)
            {
                m_DeviceData.m_Name = m_DevName;
                m_DeviceData.m_Model = m_strModel;
                m_DeviceData.m_CustomerModel = m_strModelCustomer;
            }
        }

        private void UpdateBranchSize()
        {
        }
    }
}
