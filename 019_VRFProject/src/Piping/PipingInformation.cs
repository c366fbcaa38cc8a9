/*
 * Holds three Mes objects, each created when the class is constructed and exposed through a plain
 * get/set property; the class is marked Serializable so these fields are serialized with it.
 */
using System;
using VRFModel.Common;
using VRFProject.OutdoorUnit;
namespace VRFProject.Piping
{
    [Serializable]
	public class PipingInformation
	{
		private Mes _CommMes = new Mes();

		private Mes _SelectMes = new Mes();

		private Mes _CheckMes = new Mes();
        public Mes m_CommMes
        {
            get { return _CommMes; }
            set { _CommMes = value; }
        }

        public Mes m_SelectMes
        {
            get { return _SelectMes; }
            set { _SelectMes = value; }
        }

        public Mes m_CheckMes
        {
            get { return _CheckMes; }
            set { _CheckMes = value; }
        }
    }
}
