/*
 * Represents a hot-water wiring system that keeps its indoor units and generators in two flat
 * lists instead of under converters. The constructor wraps each given SystemIDU and Generator, in
 * input order, into those lists, and ChangeIDUOrder rearranges the unit list from a guid sequence.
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

namespace VRFProject.Wring
{
    [Serializable]
    public class HeatWaterWring : BaseWringSys
    {
        public HeatWaterWring(BaseODUInfo ODU, List<SystemIDU> IDUs, List<Generator> GeneratorList)
            : base(ODU)
        {
            m_WringSysType = WringSysType.HeatWater;
            // The field initializers below run before this body, so m_IDU and m_Generator already
            // exist when items are added.
            foreach (SystemIDU item in IDUs)
            {
                W_IDU iIDU = new W_IDU(item);
                this.m_IDU.Add(iIDU);
            }
            foreach (var item in GeneratorList)
            {
                W_Generator generator = new W_Generator(item);
                this.m_Generator.Add(generator);
            }
        }
        /// <summary>
        /// 室内机管理器
        /// </summary>
        private ObservableCollection<W_IDU> _IDU = new ObservableCollection<W_IDU>();
        public ObservableCollection<W_IDU> m_IDU
        {
            get
            {
                return _IDU;
            }
            set
            {
                _IDU = value;
            }
        }
        private List<W_Generator> _generator = new List<W_Generator>();
        /// <summary>
        /// 发生器管理器
        /// </summary>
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
        public void ChangeIDUOrder(List<Guid> obWIDU)
        {
            for (int i = 0; i < obWIDU.Count(); i++)
            {
                // Moving each matched unit to slot i puts the listed units first; an unknown guid
                // gives index -1 and Move throws.
                this.m_IDU.Move(this.m_IDU.IndexOf(this.m_IDU.FirstOrDefault(item => item.m_IDU.m_GuidSelf == obWIDU[i])), i);
            }
        }
    }
}
