using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using VRFProject.Tests;
using VRFSelectionCanvas.Model;
using VRFSelector.ViewModel;
using Xunit;

namespace VRFSelector.Tests
{
    /// <summary>
    /// The choice lists of the riser editing window. The view model is made without its
    /// constructor and given the riser being edited, as the window gives it.
    /// </summary>
    [Collection("DataLayer")]
    public class VerticalPipeEditTests
    {
        private static VerticalPipeDesign Riser(Guid guid)
        {
            return new VerticalPipeDesign { m_DeviceData = new DeviceData { m_DeviceGuid = guid } };
        }

        [Fact]
        public void ChosenUpperRiserAndTheRisersAboveItLeaveTheLowerChoices()
        {
            Guid upper = Guid.NewGuid(), top = Guid.NewGuid();
            // the edited riser P: upper U, and above U the riser T
            VerticalPipeDesign u = Riser(upper);
            u.m_FloorUp = Riser(top);
            VerticalPipeDesign p = Riser(Guid.NewGuid());
            p.m_FloorUp = u;
            VmVerticalPipeEdit edit = (VmVerticalPipeEdit)FormatterServices.GetUninitializedObject(typeof(VmVerticalPipeEdit));
            edit.m_Project = ProjectFixture.NewProject();
            edit.m_VerticalPipe = p;
            edit.m_VerticalUpPipes = new ObservableCollection<VerticalPipeDesign> { Riser(upper) };
            // U itself comes first, T right after it: choosing either below would close a loop
            edit.m_VerticalDownPipes = new ObservableCollection<VerticalPipeDesign> { new VerticalPipeDesign(), Riser(upper), Riser(top) };

            edit.UpdataVerticalPipeSelectSource(Riser(upper), true);

            Assert.Null(Assert.Single(edit.m_VerticalDownPipes).m_DeviceData);
        }
    }
}
