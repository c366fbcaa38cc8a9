/*
 * Counterpart of Coeff_d_C that carries Odoor_WBT and InDBT instead of Odoor_DBT and InWBT.
 */
using System;

namespace VRFSelectionLogic.Coefficient
{
    [Serializable]
    struct Coeff_d_H
    {
        public double CurCapacityPercent { get; set; }
        public double Odoor_WBT { get; set; }
        public double InDBT { get; set; }
        public double WaterFlow { get; set; }
    };
}
