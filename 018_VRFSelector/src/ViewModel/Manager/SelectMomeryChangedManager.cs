using System;
using System.Windows;
using VRFSelector.View.PipingCompoent.Enum;

namespace VRFSelector.ViewModel.Manager
{
    /// <summary>
    /// 更新Vm的方法的委托
    /// </summary>
    /// <param name="VmName"></param>
    public delegate void UpdateVmHandler(String VmName);

}
