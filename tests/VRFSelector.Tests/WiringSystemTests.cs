/*
 * Tests two behaviours of the wiring page's model: which controller types a system offers for its
 * indoor units, and whether a cloned controller shares its unit list with the controller it came
 * from. The system is built without its constructor, so each collection its methods read is set by
 * hand before the call.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.WringModel;
using Xunit;

namespace VRFSelector.Tests
{
    /// <summary>
    /// A system on the wiring page. OutdoorSystemWring's constructor reads PageConst (WPF-typed
    /// statics), so the system is made without it and given the lists the constructor makes.
    /// </summary>
    public class WiringSystemTests
    {
        [Fact]
        public void SystemOfOnlyXrzUnitsOffersNoControllerType()
        {
            // GetUninitializedObject runs neither the constructor nor any field initializer, so
            // every collection InitIDUControllerType touches starts null and has to be assigned on
            // the next lines.
            OutdoorSystemWring system = (OutdoorSystemWring)FormatterServices.GetUninitializedObject(typeof(OutdoorSystemWring));
            system.IduCollection = new ObservableCollection<IndoorUnits> { new IndoorUnits { IDUControllerType = IDUControllerTypeEnum.XRZ } };
            system.ModeConvertersCollection = new List<ModeConverter>();
            system.SelectIduConllection = new ObservableCollection<IndoorUnits>();

            system.InitIDUControllerType();

            // With XRZ as the only controller type among the units, both the offered type list and
            // the selection end empty.
            Assert.Empty(system.IDUControllerTypeList);
            Assert.Empty(system.SelectIduConllection);
        }

        [Fact]
        public void UnitsAddedToOrRemovedFromAClonedControllerLeaveTheOriginalAlone()
        {
            System.Guid sys = System.Guid.NewGuid();
            ControllerWring original = new ControllerWring();
            string mes = "";
            WringIDUInfo first = new WringIDUInfo { m_GuidSelf = System.Guid.NewGuid(), m_GuidSys = sys };
            original.AddWringIDUs(first, ref mes);

            // Both later calls go through the clone, and each is checked against the original: it
            // must still hold exactly one unit, and that unit must be the same instance as first.
            ControllerWring clone = original.CloneObject();
            clone.AddWringIDUs(new WringIDUInfo { m_GuidSelf = System.Guid.NewGuid(), m_GuidSys = sys }, ref mes);
            Assert.Single(original.m_WringIUDs);

            clone.RemoveWringIDUs(first);
            Assert.Single(original.m_WringIUDs);
            Assert.Same(first, original.m_WringIUDs[0]);
        }
    }
}
