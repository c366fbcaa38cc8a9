/*
 * Abstract base for every device placed on a piping path. Each instance gets a new GUID as its
 * identity, a device type that only subclasses may set, a link to its upstream device, a name, a
 * description and a placement reference point. The GUID is the key that Copy implementations use
 * in the shared map from source GUIDs to copies, so a device reached along several paths is copied
 * only once.
 */
using System;
using VRFModel.Common;
using VRFProject.Piping.Enum;
namespace VRFProject.Piping.PipingComponent
{
    /// <summary>
    /// 连接设备的抽象类
    /// </summary>
    [Serializable]
    public abstract class BaseConnDev : BaseModel
    {
        /// <summary>
        /// Fresh per instance; InitDeviceData and Copy overwrite it when the identity must match a
        /// stored record or differ from the source.
        /// </summary>
        private Guid _GuidSelf = Guid.NewGuid();

        private DevType _DevType;
        private BaseConnDev _UpstreamDev;
        //描述
        private string _strDevName;
        private string _describe;
        //存储布点基准点（设备放置的基准点）

        private System.Windows.Point _referPoisiton = new System.Windows.Point() { X = double.NaN, Y = double.NaN };//基准点

        /// <summary>
        /// Implementations return the pipe on this device that leads to connDev, or null when there
        /// is none.
        /// </summary>
        public abstract BasePipe GetPipeOfThisDev(BaseConnDev connDev);


        /// <summary>
        /// ListOfGuid maps source GUIDs to their copies; implementations register themselves before
        /// following links, so a cycle through upstream devices ends at the existing copy.
        /// </summary>
        public abstract BaseConnDev Copy(ref System.Collections.Generic.Dictionary<System.Guid, BaseModel> ListOfGuid);

        #region Properties
        public Guid m_GuidSelf 
        { 
            get { return _GuidSelf; }
            set
            {
                UpdateProper<Guid>(ref this._GuidSelf, value, "m_GuidSelf");
            }
        }


        public DevType m_DevType
        {
            get { return _DevType; }
            protected set
            {
                UpdateProper<DevType>(ref _DevType, value, "m_DevType");
            }
        }

        public BaseConnDev m_UpstreamDev
        {
            get
            {
                if (this._UpstreamDev == this && m_GuidSelf == this._UpstreamDev.m_GuidSelf)
                {
                    return this;
                }
                return _UpstreamDev;
            }
            set
            {
                if (value != null && this.m_GuidSelf == value.m_GuidSelf)
                {
                    this._UpstreamDev = null;
                }
                UpdateProper<BaseConnDev>(ref _UpstreamDev, value, "m_UpstreamDev");
            }
        }

        public System.Windows.Point m_ReferPoisiton
        {
            get { return _referPoisiton; }
            set
            {
                UpdateProper<System.Windows.Point>(ref _referPoisiton, value, "m_ReferPoisiton");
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
        public string m_Describe
        {
            get { return _describe; }
            set
            {
                UpdateProper<string>(ref _describe, value, "m_Describe");
            }
        }
        #endregion
    }
}
