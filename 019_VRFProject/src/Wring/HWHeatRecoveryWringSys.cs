/*
 * Represents a hot-water heat-recovery wiring system: outdoor units from the base class, mode
 * converters whose branches hold indoor units and generators, plus a separate generator list given
 * at construction. ChangeModleOrder reorders converters and the units inside their branches from a
 * tree of guids, and the two getters flatten the converter tree into single lists in its current
 * order.
 */
using System.Collections.Generic;
using VRFModel.HotWater;
using VRFModel.OutdoorUnit;
using VRFProject.IndoorUnit;
using VRFModel.Common;
using VRFProject.Wring.WringDevice;
using System.Collections.ObjectModel;
using System;
using System.Linq;
using VRFModel.Enum;
/*
 *  热回收系统布线
 * 
 */
namespace VRFProject.Wring
{
    [Serializable]
    public class HWHeatRecoveryWringSys : BaseWringSys
    {
        /// <summary>
        /// 热回收管理器
        /// </summary>
        private ObservableCollection<W_ModeCvert> _ModeCvert = new ObservableCollection<W_ModeCvert>();
        public HWHeatRecoveryWringSys(BaseODUInfo ODU, ObservableCollection<W_ModeCvert> Cverts, List<W_Generator> generatorList)
            : base(ODU)
        {
            m_WringSysType = WringSysType.HeatWater;
            // Both collections are stored by reference, so changes made by the caller or by
            // ChangeModleOrder are shared.
            m_ModeCvert = Cverts;
            _generator = generatorList;
        }
        private List<W_Generator> _generator = new List<W_Generator>();
        public List<W_Generator> m_Generator
        {
            get
            {
                return _generator;
            }
            set
            {
                _generator = value;
            }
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
                // Every guid must match a converter here and every branch key must be an index
                // into m_Branch; a miss makes a later step throw.
                var cvert = _ModeCvert.FirstOrDefault(item => item.m_Guid == CvertsOrders[i]._guid);
                //室内机列表
                for (int branch = 0; branch < CvertsOrders[i]._iduData.Count(); branch++)
                {

                    for (int idu = 0; idu < CvertsOrders[i]._iduData[branch].Count(); idu++)
                    {//排序
                        W_IDU beMovedItem = cvert.m_Branch[branch].m_IDUs.FirstOrDefault(item => item.m_IDU.m_GuidSelf == CvertsOrders[i]._iduData[branch][idu]);//获取需要调换的室内机
                        int index = cvert.m_Branch[branch].m_IDUs.IndexOf(beMovedItem);//获取该室内机原先所在位置
                        // Moving each listed unit to its target slot in turn puts the listed units
                        // first in the given order, with unlisted ones after: a branch [A,B,C]
                        // with order [C,A] becomes [C,A,B].
                        cvert.m_Branch[branch].m_IDUs.Move(index, idu);
                    }
                }
                int OriginIndex = _ModeCvert.IndexOf(cvert);
                // The converter is then moved to slot i, so converters absent from the tree drift
                // to the end.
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
            return IDUList;
        }

        //获取发生器
        public List<W_Generator> GetAllGeneratorList()
        {
            //外循环
            List<W_Generator> GList = new List<W_Generator>();
            foreach (var item in this.m_ModeCvert)
            {
                foreach (var mitem in item.m_Branch)
                {
                    // Generators are read from the converter branches, not from m_Generator.
                    GList.AddRange(mitem.m_Generators);
                }
            }
            return GList;
        }
    }
}
