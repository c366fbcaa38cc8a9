using VRFSelector.ViewModel.Model.IndoorModel;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 选择室内机设计条件的委托
    /// </summary>
    /// <param name="Dgn"></param>
    public delegate void SelectIdrDgnCndHandler(IdrDgnCnd Dgn);
}
