/*
 * Models one kit inside a combined AHU kit. The constructor records the kit's model strings and
 * looks up its capacity in the indoor-unit series data for the project's current area and
 * frequency type. Deserialization forces the device type back to P_KIT. Copy clones the kit
 * through the shared guid map and gives the copy its own capacity object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFCommon.Units;
using VRFModel.IndoorUnit;
using VRFDataBase;
using VRFModel.Enum;
using VRFProject.IndoorUnit;
using VRFProject.Project;

namespace VRFProject.Piping.PipingComponent.Device
{
    [Serializable]
    public class P_KIT : P_IDU
    {
        #region 构造函数

        public P_KIT() { }

        /// <summary>
        /// This constructor does not call the base constructor that takes an IDU; it only assigns
        /// m_IDU. The strings are written to backing fields, so no change notifications are raised.
        /// </summary>
        public P_KIT(SystemIDU idu, string Model, string ModelCustomer, string CapSwitch, string ImgName)
        {
            this.m_IDU = idu;
            this._Model = Model;
            this._ModelCustomer = ModelCustomer;
            this._CapSwitch = CapSwitch;
            this._ImgName = ImgName;
            m_DevType = Enum.DevType.P_KIT;

            iProjectContainerHelpr Helper = ProjectContainerHelpr.GetInstance();
            Area area = Helper.GetCurrArea();
            FrequenceType FreqType = Helper.GetCurrFreq();
            DBIDUSeriesHelper idbh = DBIDUSeriesHelper.GetInstance(area, FreqType);
            Dictionary<string, List<IDUSeries>> IdusDict = idbh.GetAllIDUSeriesForCurrArea();

            // Matches the first record whose trimmed model equals the trimmed Model and whose
            // capacity switch equals CapSwitch exactly, with no trimming on the record side. If no
            // record matches, KitModel is null and the next line throws NullReferenceException.
            AHUKIT KitModel = idbh.m_ltKITInfo.FirstOrDefault(item => item.m_strModel.Trim() == Model.Trim()&& item.m_strCapaSwitch == CapSwitch);
            this._douUnitCapa = KitModel.m_douUnitCapa;
        }

        /// <summary>
        /// Data saved with any other device type is forced back to P_KIT when it loads.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
        {
            if (m_DevType != Enum.DevType.P_KIT)
            {
                m_DevType = Enum.DevType.P_KIT;
            }
        }

        #endregion

        #region 产品信息
        private string _Model;
        public string m_Model
        {
            get { return _Model; }
            set
            {
                UpdateProper<string>(ref _Model, value, "m_Model");
            }
        }

        private string _ModelCustomer;
        public string m_ModelCustomer
        {
            get { return _ModelCustomer; }
            set
            {
                UpdateProper<string>(ref _ModelCustomer, value, "m_ModelCustomer");
            }
        } 
        #endregion

        /// <summary>
        /// KIT容量转换字段
        /// </summary>
        private string _CapSwitch;
        public string m_CapSwitch
        {
            get { return _CapSwitch; }
            set
            {
                UpdateProper<string>(ref _CapSwitch, value, "m_CapSwitch");
            }
        }

        private string _ImgName;
        public string m_ImgName
        {
            get { return _ImgName; }
            set
            {
                UpdateProper<string>(ref _ImgName, value, "m_ImgName");
            }
        }


        private Energy _douUnitCapa;
        /// <summary>
        /// 每个KIT的容量
        /// </summary>
        public Energy m_douUnitCapa
        {
            get { return _douUnitCapa; }
            set
            {
                UpdateProper<Energy>(ref _douUnitCapa, value, "m_douUnitCapa");
            }
        }

        /// <summary>
        /// Follows the shared copy pattern. The new object is registered under the original's guid
        /// before the upstream device is copied, and a second visit returns the existing copy.
        /// </summary>
        public override BaseConnDev Copy(ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            P_KIT KITStruct = new P_KIT();
            if (!ListOfGuid.ContainsKey(this.m_GuidSelf))
            {
                KITStruct.m_GuidSelf = Guid.NewGuid();
                ListOfGuid.Add(this.m_GuidSelf, KITStruct);
                KITStruct.m_DevType = this.m_DevType;
                KITStruct.m_ReferPoisiton = this.m_ReferPoisiton;
                if (this.m_UpstreamDev != null)
                {
                    if (!ListOfGuid.ContainsKey(this.m_UpstreamDev.m_GuidSelf))
                    {
                        KITStruct.m_UpstreamDev = this.m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        KITStruct.m_UpstreamDev = ListOfGuid[this.m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    KITStruct.m_UpstreamDev = null;
                }
                KITStruct.m_DevName = this.m_DevName;
                KITStruct.m_Describe = this.m_Describe;
            }
            else
            {
                return ListOfGuid[this.m_GuidSelf] as P_IDU;
            }
            #region
            KITStruct.m_IsShowError = this.m_IsShowError;
            // The IDU must already be in ListOfGuid, or the indexer throws KeyNotFoundException.
            if (m_IDU != null) KITStruct.m_IDU = ListOfGuid[m_IDU.m_GuidSelf] as VRFProject.IndoorUnit.SystemIDU;
            #endregion
            #region 产品信息
            // Strings are immutable, so sharing the references is enough. The capacity goes
            // through Energy.Copy, and _douUnitCapa must be non-null here.
            KITStruct._Model = this._Model;
            KITStruct._ModelCustomer = this._ModelCustomer;
            KITStruct._CapSwitch = this._CapSwitch;
            KITStruct._ImgName = this._ImgName;
            KITStruct._douUnitCapa = this._douUnitCapa.Copy(); 
            #endregion
            return KITStruct;
        }
    }
}
