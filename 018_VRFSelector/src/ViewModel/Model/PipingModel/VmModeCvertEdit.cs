/*
 * Wraps the mode converter being edited. When built from a piping diagram element, the `as` cast
 * leaves m_ModeCvert null if the element's device is not a BaseModeCvert.
 */
using VRFProject.Piping.PipingComponent;
using VRFSelector.View.PipingCompoent;

namespace VRFSelector.ViewModel.Model.PipingModel
{
    /// <summary>
    /// 模式转换器编辑：编辑的模式转换器（直接是模型，或配管图元素上的模型）
    /// </summary>
    public class VmModeCvertEdit : BaseViewModel
    {
        public VmModeCvertEdit(BaseModeCvert modeCvert)
        {
            m_ModeCvert = modeCvert;
        }

        public VmModeCvertEdit(VP_BaseDevELe vpModeCvert)
            : this(vpModeCvert.m_PipeDev as BaseModeCvert)
        {
        }

        public BaseModeCvert m_ModeCvert { get; private set; }
    }
}
