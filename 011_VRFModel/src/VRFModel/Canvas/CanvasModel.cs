/*
 * Holds the drawing contents of one floor: the designer items on the canvas, its layers, and the
 * system records used to group items. The constructor and the OnDeserialized callback both call
 * Register, so the CollectionChanged handler on Items is attached whether the object is created
 * with new or restored by serialization, which does not run the constructor. AddDefaultLayer
 * appends a layer stamped with a building and floor id. GetDevice scans Items for a device view
 * model whose device data carries the requested id.
 */
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using VRFModel.Common;
using VRFSelectionCanvas.Model;
using System;
using VRFSelectionCanvas;

namespace VRFModel.Canvas
{
    /// <summary>
    /// 楼层画布处理
    /// </summary>
    [Serializable]
    public class CanvasModel : BaseModel
    {
        #region 字段
        /// <summary>
        /// 楼层画布设计器 元素
        /// </summary>
        private ObservableCollection<SelectableDesignerItemViewModelBase> items = new ObservableCollection<SelectableDesignerItemViewModelBase>();

        /// <summary>
        /// 图层
        /// </summary>
        private ObservableCollection<LayerManagement> layers = new ObservableCollection<LayerManagement>();
        /// <summary>
        /// 系统管理
        /// </summary>
        private ObservableCollection<SystemInfo> SystemInfos = new ObservableCollection<SystemInfo>();
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public CanvasModel()
        {
            // Attaches the handler to the collection that exists now; if the Items setter later
            // replaces the collection, the new one is not subscribed.
            Register();
        }

        #region 序列化反序列化反序列化
        [OnSerializing]
        internal void OnSerializingMethod(StreamingContext Context)
        {
        }

        /// <summary>
        /// Serialization restores fields without running the constructor, so the event subscription
        /// has to be attached again here.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializingMethod(StreamingContext Context)
        {
            Register();
        }
        /// <summary>
        /// 注册
        /// </summary>
        void Register()
        {
            this.Items.CollectionChanged += Items_CollectionChanged;
        }

        /// <summary>
        /// Receives every add, remove or replace on Items; the body is currently empty, so changes
        /// have no effect here.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
         

        }
 

        [OnSerialized]
        internal void OnSerialized(StreamingContext Context)
        {
        }
        #endregion
        #region 属性
        /// <summary>
        /// 画布中 元素
        /// </summary>
        public ObservableCollection<SelectableDesignerItemViewModelBase> Items
        {
            get { return this.items; }
            set
            {
                UpdateProper(ref items, value, "Items");
            }
        }

        /// <summary>
        ///画布中图层 
        /// </summary>
        public ObservableCollection<LayerManagement> m_Layers
        {
            get { return this.layers; }
            set
            {
                UpdateProper(ref layers, value, "m_Layers");
                }
        }

        /// <summary>
        /// 系统，用于关联图元
        /// </summary>
        public ObservableCollection<SystemInfo> m_SystemInfos
        {
            // Field initializers do not run on deserialization, so data restored without this
            // field would leave it null; the getter recreates an empty collection on first access.
            get { if(SystemInfos == null)
                {
                    SystemInfos = new ObservableCollection<SystemInfo>();
                }
                return this.SystemInfos; }
            set
            {
                UpdateProper(ref SystemInfos, value, "m_SystemInfos");
            }
        }

       
        #endregion

        /// <summary>
        /// 添加默认图层
        /// </summary>
        public void AddDefaultLayer(Guid build,Guid floor ,string LayerName,bool IsEmptyGuid)
        {
            // The fourth LayerManagement argument is always false for default layers; only the
            // building id, floor id, name and IsEmptyGuid vary.
            this.layers.Add(new LayerManagement(build,floor,LayerName,false,IsEmptyGuid));
        }
        /// <summary>
        /// 根据ID返回 负荷
        /// </summary>
        /// <param name="deviceGuid"></param>
        /// <returns></returns>
        public SelectableDesignerItemViewModelBase GetDevice(Guid deviceGuid)
        {
            // Linear scan in list order that returns the first match; items that are not DeviceVm
            // are skipped.
            foreach (var item in this.Items)
            {
                var dev = item as DeviceVm;
                if (dev != null)
                {
                   if(dev.m_DeviceData.m_DeviceGuid==deviceGuid)
                    {
                        return item;
                    }
                }
            }
            // Null means no device on this canvas has the requested id.
            return null;
           
        }

    }
}
