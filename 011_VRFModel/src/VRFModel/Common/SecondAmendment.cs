/*
 * Holds three indoor-side second-correction settings, for cooling (C), sensible (S) and heating
 * (H); each setting is a flag paired with a coefficient. The constructor sets every flag to false
 * and every coefficient to 1. Copy starts from those constructor defaults and then overwrites all
 * six values, so the result matches the source field for field.
 */
using System;

namespace VRFModel.Common
{
    [Serializable]
    public class SecondAmendment
    {
        /// <summary>
        /// SecondAmendment
        /// </summary>
        public SecondAmendment()
        {
            // Nothing ties a coefficient to its flag; a coefficient can be changed while its flag
            // stays false.
            IDU_SecondAmendment_C = false;
            Coeff_SecondAmendment_C = 1;
            IDU_SecondAmendment_S = false;
            Coeff_SecondAmendment_S = 1;
            IDU_SecondAmendment_H = false;   
            Coeff_SecondAmendment_H = 1;
        }

        /// <summary> 制冷室内侧二次修正设定值 </summary>
        public bool IDU_SecondAmendment_C { get; set; }

        /// <summary> 制冷室内侧二次修正 修正系数 </summary>
        public double Coeff_SecondAmendment_C { get; set; }

        /// <summary> 显热室内侧二次修正设定值 </summary>
        public bool IDU_SecondAmendment_S { get; set; }

        /// <summary> 显热室内侧二次修正 修正系数 </summary>
        public double Coeff_SecondAmendment_S { get; set; }

        /// <summary> 制热室内侧二次修正设定值 </summary>
        public bool IDU_SecondAmendment_H { get; set; }

        /// <summary> 制热室内侧二次修正 修正系数 </summary>
        public double Coeff_SecondAmendment_H { get; set; }


        /// <summary>
        /// Copy
        /// </summary>
        /// <returns></returns>
        public SecondAmendment Copy()
        {
            // The constructor defaults are overwritten by the lines below; a property added later
            // needs its own line here, or the copy will carry that property's default.
            SecondAmendment secondAmendment = new SecondAmendment();
            secondAmendment.IDU_SecondAmendment_C = this.IDU_SecondAmendment_C;
            secondAmendment.Coeff_SecondAmendment_C = this.Coeff_SecondAmendment_C;
            secondAmendment.IDU_SecondAmendment_S = this.IDU_SecondAmendment_S;
            secondAmendment.Coeff_SecondAmendment_S = this.Coeff_SecondAmendment_S;
            secondAmendment.IDU_SecondAmendment_H = this.IDU_SecondAmendment_H;
            secondAmendment.Coeff_SecondAmendment_H = this.Coeff_SecondAmendment_H;
            return secondAmendment;
        }
    }
}
