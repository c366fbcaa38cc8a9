/*
 * Tests the selection canvas view model's editing: deleting a system's devices, moving devices
 * onto a new layer and back, aligning, rotating and mirroring. Canvas builds a view model with one
 * starting layer and an empty system list. Indoor builds indoor devices at given points. Each test
 * arranges devices, calls the view model's methods or commands in the order the program would,
 * then checks the devices' own data.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using Xunit;

public partial class CanvasEditTests
{
    internal static VmSelectionCanvas Canvas(params SelectableDesignerItemViewModelBase[] items)
    {
        // The only layer the canvas starts with; the layer test expects it to be the one left, and
        // made working, after the added layer is deleted.
        var layers = new ObservableCollection<LayerManagement> { new LayerManagement(Guid.NewGuid(), Guid.NewGuid(), "0", false, true) };
        return new VmSelectionCanvas(new ObservableCollection<SelectableDesignerItemViewModelBase>(items), layers, new ObservableCollection<SystemInfo>());
    }

    /// <summary>
    /// With sysGuid left at default(Guid), which is Guid.Empty, the device belongs to no system.
    /// The length is fixed at 40, the width varies, and each device gets a fresh device guid.
    /// </summary>
    internal static DeviceVmIndoor Indoor(double x, double y, double width = 40, Guid sysGuid = default(Guid))
    {
        return new DeviceVmIndoor(new Point(x, y), new DeviceData { m_Width = width, m_Length = 40, m_DeviceGuid = Guid.NewGuid(), m_SysGuid = sysGuid });
    }

    [Fact]
    public void DeleteSystem_GetItemMarksTheSystemsItems_AndRemoveTakesThemOff()
    {
        Guid sys = Guid.NewGuid();
        var a = Indoor(0, 0, 40, sys);
        var b = Indoor(100, 0, 40, sys);
        var other = Indoor(200, 0, 40, Guid.NewGuid());
        var vm = Canvas(a, b, other);
        // the user has picked the last of three listed systems
        VmSelectSystem systems = vm.m_VmSelectSystem;
        systems.AddSystemInfo(sys, "1");
        systems.AddSystemInfo(Guid.NewGuid(), "2");
        systems.AddSystemInfo(other.m_DeviceData.m_SysGuid, "3");
        // Index 2 is the entry named "3", the system of `other`, so deleting system "1" must not
        // touch the pick.
        systems.m_SelectSystemInfo = systems.m_SystemInfos[2];

        // Only a and b share sys, so they come back in canvas order and are marked DeleteSystem,
        // while `other` keeps None.
        var items = vm.GetItem(sys, DeviceAction.DeleteSystem);
        Assert.Equal(new[] { a, b }, items);
        Assert.Equal(DeviceAction.DeleteSystem, a.m_DeviceData.m_DeviceAction);
        Assert.Equal(DeviceAction.None, other.m_DeviceData.m_DeviceAction);

        vm.RemoveItemsCommand.Execute(items);
        Assert.Equal(new[] { other }, vm.Items);
        // the canvas then drops the system whose last device left, and the pick stays
        systems.RemoveSystemInfo(sys);
        // Removing the first entry shifts the picked entry from index 2 to 1, yet it is still the
        // same "3" entry.
        Assert.Equal("3", systems.m_SelectSystemInfo.m_systemName);
    }

    [Fact]
    public void NewLayer_TakesTheChosenKindsOfTheSystem_AndDeletingItReturnsThemToTheDefaultLayer()
    {
        Guid sys = Guid.NewGuid();
        var indoor = Indoor(0, 0, 40, sys);
        var outdoor = new DeviceVmOutdoor(new Point(200, 0), new DeviceData { m_Width = 100, m_Length = 80 }, sys);
        var vm = Canvas(indoor, outdoor);

        var layer = vm.CreateLayer("IDU");
        // Only the indoor kind is chosen and the layer is locked, so the indoor unit takes the
        // layer's guid and stops being hittable, while the outdoor unit stays on Guid.Empty and
        // hittable.
        vm.SetDeviceLayerStatus(layer, new LayerContral { m_IDU = true, m_Lock = true }, sys);
        vm.AddLayer(layer);
        Assert.Equal(layer.LayerGuid, indoor.m_DeviceData.m_LayerGuid);
        Assert.Equal(Guid.Empty, outdoor.m_DeviceData.m_LayerGuid);
        Assert.False(indoor.IsHitable);
        Assert.True(outdoor.IsHitable);

        vm.m_WorkingLayer = layer;
        // Deleting the working layer leaves one layer, makes it working, and sends the indoor unit
        // back to Guid.Empty.
        vm.DeleteFloorLayer(layer.LayerGuid);
        Assert.Single(vm.m_Layers);
        Assert.Same(vm.m_Layers[0], vm.m_WorkingLayer);
        Assert.Equal(Guid.Empty, indoor.m_DeviceData.m_LayerGuid);
    }

    [Fact]
    public void Align_LeftAndCentre_MoveTheSelectedDevices()
    {
        var a = Indoor(10, 0, 40, Guid.Empty);
        var b = Indoor(110, 50, 20, Guid.Empty);
        var vm = Canvas(a, b);
        // Nothing is selected yet, so alignment is refused; with two devices selected it is
        // allowed.
        Assert.False(vm.IsAllowAlign());
        a.IsSelected = b.IsSelected = true;
        Assert.True(vm.IsAllowAlign());

        // The smallest left among the selection is a's 10, so b moves from 110 to 10.
        vm.SetDeviceLeftPoint(vm.GetSelectedItemsMiniLeftValue(), true);
        Assert.Equal(new[] { 10d, 10d }, new[] { a.Left, b.Left });

        // Centre of the selection's box: 10 to 50.
        vm.SetDeviceLeftPoint((vm.GetSelectedItemsMaxLeftValue() + vm.GetSelectedItemsMiniLeftValue()) / 2);
        // The midpoint is 30. Without the true flag the value places each device's centre: a
        // (width 40) stays at 10, b (width 20) goes to 20.
        Assert.Equal(new[] { 10d, 20d }, new[] { a.Left, b.Left });
    }

    [Fact]
    public void Rotate_AndMirror_ActOnTheSelectedDevicesOnly()
    {
        var a = Indoor(0, 0, 40, Guid.Empty);
        var b = Indoor(100, 0, 40, Guid.Empty);
        var vm = Canvas(a, b);
        a.IsSelected = true;

        // Starting from 0, one counterclockwise step gives 270. Adding 120 to 270 gives 390, which
        // wraps to 30.
        vm.DeviceRotate_Counterclockwise();
        Assert.Equal(270, a.Angle);
        vm.DeviceRotate_Incre(120);
        Assert.Equal(30, a.Angle);
        vm.HorizontalMirrorFlip();
        Assert.True(a.m_DeviceData.m_IsHorizontalMirrorFlip);
        // b was never selected, so neither its angle nor its flip changes.
        Assert.Equal(0, b.Angle);
        Assert.False(b.m_DeviceData.m_IsHorizontalMirrorFlip);
    }
}
