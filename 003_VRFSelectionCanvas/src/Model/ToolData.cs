/*
 * Holds one tool's identifiers and naming as a serializable object derived from INPCBase. Each
 * property keeps its value in a private field and routes assignment through the inherited
 * UpdateProperty with its own property name, so that string must be changed along with any
 * property rename. UpdataToolData copies part of another instance's values into this one through
 * those same setters.
 */
using System;
using System.Windows;
using VRFSelectionCanvas.Enum;

namespace VRFSelectionCanvas.Model
{
    [Serializable]
    public class ToolData : INPCBase
    {
        private Guid DeviceGuid;
        /// <summary>
        /// DeviceGuid
        /// </summary>
        public Guid m_DeviceGuid
        {
            get { return DeviceGuid; }
            set { UpdateProperty(ref DeviceGuid, value, "m_DeviceGuid"); }
        }

        private Guid SysGuid;
        /// <summary>
        /// 系统GUid
        /// </summary>
        public Guid m_SysGuid
        {
            get { return SysGuid; }
            set { UpdateProperty(ref SysGuid, value, "m_SysGuid"); }
        }

        private Guid FloorGuid;
        /// <summary>
        /// 楼层GUid
        /// </summary>
        public Guid m_FloorGuid
        {
            get { return FloorGuid; }
            set { UpdateProperty(ref FloorGuid, value, "m_FloorGuid"); }
        }

        private Guid LayerGuid;
        /// <summary>
        /// 工具Guid
        /// </summary>
        public Guid m_LayerGuid
        {
            get { return LayerGuid; }
            set { UpdateProperty(ref LayerGuid, value, "m_LayerGuid"); }
        }

        private string Name;
        /// <summary>
        /// 名称
        /// </summary>
        public string m_Name
        {
            get { return Name; }
            set { UpdateProperty(ref Name, value, "m_Name"); }
        }

        private string Model;
        /// <summary>
        /// 内机型号
        /// </summary>
        public string m_Model
        {
            get { return this.Model; }
            set { UpdateProperty(ref this.Model, value, "m_Model"); }
        }

        /// <summary>
        /// Customer-facing naming kept alongside m_Model; UpdataToolData copies both together.
        /// </summary>
        private string CustomerModel;
        /// <summary>
        /// 内机命名（客户不再使用型号）
        /// </summary>
        public string m_CustomerModel
        {
            get { return CustomerModel; }
            set { UpdateProperty(ref CustomerModel, value, "m_CustomerModel"); }
        }

        private DeviceAction DeviceAction;
        /// <summary>
        /// 系统操作
        /// </summary>
        public DeviceAction m_DeviceAction
        {
            get { return DeviceAction; }
            set { UpdateProperty(ref DeviceAction, value, "m_DeviceAction"); }
        }

        /// <summary>
        /// 更新工具数据
        /// </summary>
        public void UpdataToolData(ToolData device)
        {
            // Copies only floor, layer, name, model and customer model, while m_DeviceGuid,
            // m_SysGuid and m_DeviceAction keep this instance's own values. Each assignment goes
            // through the property setters, and so through UpdateProperty, rather than writing the
            // fields directly. A null device throws NullReferenceException at this first read,
            // before any value has changed.
            m_FloorGuid = device.m_FloorGuid;
            m_LayerGuid = device.m_LayerGuid;
            m_Name = device.m_Name;
            m_Model = device.m_Model;
            m_CustomerModel = device.m_CustomerModel;
        }
    }
}
