/*
 * Turns one mode converter and its per-port device lists into wiring data. The W_ModeCvert
 * constructor takes two dictionaries keyed by port number, one of indoor units and one of
 * generators. It builds one W_ModeCvertBranch per key, labels it with the port number, and wraps
 * each device in a W_IDU or a W_Generator. The converter's own power terminal comes from
 * WringHelper, using the selected converter model's power line count. Each instance gets a new
 * Guid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.IndoorUnit;

namespace VRFProject.Wring.WringDevice
{
    [Serializable]
    public class W_ModeCvertBranch
    {
        private ObservableCollection<W_IDU> _IDUs = new ObservableCollection<W_IDU>();
        private ObservableCollection<W_Generator> _Generators = new ObservableCollection<W_Generator>();

        public string m_D1D2 { get; set; }

        public ObservableCollection<W_IDU> m_IDUs
        {
            get { return _IDUs; }
            set { _IDUs = value; }
        }

        public ObservableCollection<W_Generator> m_Generators
        {
            get { return _Generators; }

            set { _Generators = value; }
        }
    }

    [Serializable]
    public class W_ModeCvert
    {
        /// <summary>
        /// This is the same list the m_Branch property exposes, and the constructor fills it
        /// through that property.
        /// </summary>
        public List<W_ModeCvertBranch> _Branch = new List<W_ModeCvertBranch>();

        /// <summary>
        /// Branches are added for all indoor-unit ports first and then for all generator ports,
        /// each group in the dictionary's enumeration order. A port that appears in neither
        /// dictionary gets no branch.
        /// </summary>
        public W_ModeCvert(bool IsImperial, BaseModeCvert Cvert, Dictionary<int, List<SystemIDU>> dicIDU, Dictionary<int, List<P_HRGenerator>> dicHRGenerator)
        {
            m_Guid = System.Guid.NewGuid();
            m_ModeCvert = Cvert;
            m_D1D2 = "D1,D2";
            m_PowerTerminal = WringHelper.GetPowerTerminal(IsImperial, Cvert.m_ModeConverter.m_DeviceElectric.PLineCount);

            foreach (int key in dicIDU.Keys)
            {
                List<SystemIDU> ltIDU = dicIDU[key];
                W_ModeCvertBranch wbranch = new W_ModeCvertBranch();

                // The port number is put in front of both terminals, so key 3 gives "3D1,3D2".
                wbranch.m_D1D2 = string.Format("{0}D1,{0}D2", key);
                foreach (SystemIDU idu in ltIDU)
                {
                    W_IDU wIdu = new W_IDU(idu);
                    wbranch.m_IDUs.Add(wIdu);
                }
                m_Branch.Add(wbranch);
            }

            foreach (int key in dicHRGenerator.Keys)
            {
                List<P_HRGenerator> ltGenerator = dicHRGenerator[key];
                W_ModeCvertBranch wbranch = new W_ModeCvertBranch();

                wbranch.m_D1D2 = string.Format("{0}D1,{0}D2", key);
                foreach (P_HRGenerator generator in ltGenerator)
                {
                    W_Generator wgenerator = new W_Generator(generator.m_Generator);
                    wbranch.m_Generators.Add(wgenerator);
                }
                m_Branch.Add(wbranch);
            }

        }

        /// <summary>
        /// 模式切换器
        /// </summary>
        public BaseModeCvert m_ModeCvert { get; set; }

        public string m_D1D2 { get; set; }

        public string m_PowerTerminal { get; set; }

        public List<W_ModeCvertBranch> m_Branch
        {
            get { return _Branch; }
            set { _Branch = value; }
        }

        public Guid m_Guid { get; set; }
    }
}
