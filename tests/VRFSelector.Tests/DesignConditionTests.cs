using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization;
using VRFCommon.Helper;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.IndoorModel;
using Xunit;

namespace VRFSelector.Tests
{
    /// <summary>
    /// The user's indoor design conditions (UserDesignCondition.xml). VmIdrDgnCnd's constructor
    /// reads PageConst (WPF-typed statics), so the view model is made without it.
    /// </summary>
    [Collection("DataLayer")]
    public class DesignConditionTests
    {
        [Fact]
        public void DesignConditionHumidityIsKeptThroughASave()
        {
            string path = AppDataPathHelper.GetUserConfigFilePath("UserDesignCondition.xml");
            string shipped = File.ReadAllText(path);
            try
            {
                VmIdrDgnCnd conditions = (VmIdrDgnCnd)FormatterServices.GetUninitializedObject(typeof(VmIdrDgnCnd));
                conditions.m_ObIdrDgnCnd = new ObservableCollection<IdrDgnCnd>();

                conditions.Update();
                // the shipped file holds RH 50 (%)
                Assert.Equal(0.5, conditions.m_ObIdrDgnCnd[0].m_RH, 3);

                conditions.m_ObIdrDgnCnd[0].m_RH = 0.4;
                conditions.Save();
                conditions.Update();
                Assert.Equal(0.4, conditions.m_ObIdrDgnCnd[0].m_RH, 3);
            }
            finally
            {
                File.WriteAllText(path, shipped);
            }
        }
    }
}
