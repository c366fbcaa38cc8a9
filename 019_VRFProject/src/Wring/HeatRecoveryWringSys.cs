/*
 * Represents a heat-recovery wiring system whose mode converters hold branches of indoor units, on
 * top of the outdoor units built by the base class. ChangeModleOrder rearranges converters and
 * branch contents to match a guid tree, and GetAllIndoorUnitList reads them back flattened in that
 * order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using VRFModel.OutdoorUnit;
using VRFProject.IndoorUnit;
using VRFModel.Common;
using System.Xml.Serialization;
using VRFProject.Wring.WringDevice;

using System.Collections.ObjectModel;
using VRFModel.Enum;
/*
 *  热回收系统布线
 * 
 */
namespace VRFProject.Wring
{
    [Serializable]
    public class HeatRecoveryWringSys : BaseWringSys
    {
        /// <summary>
        /// 热回收管理器
        /// </summary>
        private ObservableCollection<W_ModeCvert> _ModeCvert = new ObservableCollection<W_ModeCvert>();
        public HeatRecoveryWringSys(BaseODUInfo ODU, ObservableCollection<W_ModeCvert> Cverts)
            : base(ODU)
        {
            m_WringSysType = WringSysType.HeatRecovery;
            m_ModeCvert = Cverts;
        }
        public ObservableCollection<W_ModeCvert> m_ModeCvert
        {
            get
            {
                return _ModeCvert;
            }
            set
            {
                _ModeCvert = value;
            }
        }
        public void ChangeModleOrder(List<ModelTreeData> CvertsOrders)
        {
            //外循环
            for (int i = 0; i < CvertsOrders.Count; i++)
            {
                // Converter and unit guids in the order tree must all exist here, and branch keys
                // must index m_Branch; otherwise a later step throws.
                var cvert = _ModeCvert.FirstOrDefault(item => item.m_Guid == CvertsOrders[i]._guid);
                //室内机列表
                for (int branch = 0; branch < CvertsOrders[i]._iduData.Count(); branch++)
                {

                    for (int idu = 0; idu < CvertsOrders[i]._iduData[branch].Count(); idu++)
                    {//排序
                        W_IDU beMovedItem = cvert.m_Branch[branch].m_IDUs.FirstOrDefault(item => item.m_IDU.m_GuidSelf == CvertsOrders[i]._iduData[branch][idu]);//获取需要调换的室内机
                        int index = cvert.m_Branch[branch].m_IDUs.IndexOf(beMovedItem);//获取该室内机原先所在位置
                        // Listed units end up first in the given order and unlisted ones after;
                        // the converter itself is then moved to slot i, so converters not in the
                        // tree drift to the end.
                        cvert.m_Branch[branch].m_IDUs.Move(index, idu);
                    }
                }
                int OriginIndex = _ModeCvert.IndexOf(cvert);
                _ModeCvert.Move(OriginIndex, i);
            }
        }
        public List<W_IDU> GetAllIndoorUnitList()
        {
            //外循环
            List<W_IDU> IDUList = new List<W_IDU>();
            foreach (var item in this.m_ModeCvert)
            {
                foreach (var mitem in item.m_Branch)
                {
                    IDUList.AddRange(mitem.m_IDUs);
                }
            }
           
            // A new list on each call, walking converters, then branches, then units.
            return IDUList;
        }
    }
}
