/*
 * A serializable view-model wrapper around one Mes object, created with the instance and replaced
 * through the m_Mes setter.
 */
namespace VRFSelector.ViewModel.Model.DrawingModel
{
    using System;
    using VRFModel.Common;
   [Serializable]
   public  class MessageNode : BaseViewModel
   {
       public  Mes m_Mes
        {
            get
            {
                return _Mes;
            }
            set
            {
                this.UpdateProperty(ref _Mes, value);
            }
        }
       private  Mes _Mes = new Mes();
   }
}
