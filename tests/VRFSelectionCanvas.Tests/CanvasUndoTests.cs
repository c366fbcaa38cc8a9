/*
 * Checks the canvas undo/redo history: grouped adds, removals, merged moves, skipped empty steps,
 * the 50-step limit, and moving devices between canvases with ReUndoCommandGroupManager. Canvas
 * and Indoor come from CanvasEditTests through the static using. Each test builds its own canvas,
 * so no history is shared between tests.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using VRFSelectionCanvas.ReUndoSupport;
using Xunit;
using static CanvasEditTests;

public class CanvasUndoTests
{
    [Fact]
    public void AddItems_UndoTakesThemOff_RedoPutsThemBack()
    {
        var vm = Canvas();
        var a = Indoor(0, 0);
        var b = Indoor(100, 0);

        // Both items go in as one command, and the canvas becomes their Parent.
        vm.AddItemsCommand.Execute(new ObservableCollection<SelectableDesignerItemViewModelBase> { a, b });
        Assert.Equal(new SelectableDesignerItemViewModelBase[] { a, b }, vm.Items);
        Assert.Same(vm, a.Parent);

        // One undo removes both items, because the collection was added as a single step.
        vm.UndoCommand.Execute(null);
        Assert.Empty(vm.Items);

        vm.RedoCommand.Execute(null);
        Assert.Equal(new SelectableDesignerItemViewModelBase[] { a, b }, vm.Items);
    }

    [Fact]
    public void RemoveItems_UndoRestoresThem_AndANewCommandClearsRedo()
    {
        var vm = Canvas();
        var a = Indoor(0, 0);
        var b = Indoor(100, 0);
        vm.AddItemsCommand.Execute(new ObservableCollection<SelectableDesignerItemViewModelBase> { a, b });
        // Selecting b puts it into SelectedItems, which the removal must then clear.
        b.IsSelected = true;
        Assert.Equal(new[] { b }, vm.SelectedItems);

        // The removal also drops b from the selection; a stays in place.
        vm.RemoveItemCommand.Execute(b);
        Assert.Equal(new[] { a }, vm.Items);
        Assert.Empty(vm.SelectedItems);

        vm.UndoCommand.Execute(null);
        Assert.Contains(b, vm.Items);

        // A new command after the undo clears the redo stack. Without that, the redo would take b
        // off again.
        vm.AddItemCommand.Execute(Indoor(200, 0));
        vm.RedoCommand.Execute(null);
        Assert.Contains(b, vm.Items);
    }

    [Fact]
    public void Undo_SkipsAnAddWhoseItemsAreGone()
    {
        // A tool added through the command and taken off by the canvas leaves nothing to undo;
        // the undo goes on to the command before it.
        var vm = Canvas();
        var device = Indoor(0, 0);
        vm.AddItemCommand.Execute(device);
        var tool = new ToolVmMovingDevice(device, new[] { device });
        // The tool enters the history through the command, but the direct Items.Remove bypasses
        // the history.
        vm.AddItemCommand.Execute(tool);
        vm.Items.Remove(tool);

        // The tool's add has nothing left to undo, so the undo falls through to the device add and
        // empties the canvas.
        vm.UndoCommand.Execute(null);
        Assert.Empty(vm.Items);
    }

    [Fact]
    public void MoveItems_ConsecutiveMovesOfTheSameItemsUndoAsOneStep()
    {
        var vm = Canvas();
        var a = Indoor(0, 0);
        var b = Indoor(100, 0);
        vm.AddItemsCommand.Execute(new ObservableCollection<SelectableDesignerItemViewModelBase> { a, b });

        // The two moves of a alone merge into one step, ending at (10 + 5, 0 + 5) = (15, 5). The
        // move of b involves different items, so it is a step of its own.
        vm.MoveItems(new[] { a }, 10, 0);
        vm.MoveItems(new[] { a }, 5, 5);
        vm.MoveItems(new[] { b }, 0, 20);
        Assert.Equal(new[] { 15d, 5d }, new[] { a.Left, a.Top });
        Assert.Equal(20, b.Top);

        // The first undo reverts only b's separate step.
        vm.UndoCommand.Execute(null);
        Assert.Equal(0, b.Top);
        Assert.Equal(new[] { 15d, 5d }, new[] { a.Left, a.Top });

        // The second undo reverts both merged moves of a at once, back to (0, 0); the items
        // themselves stay on the canvas.
        vm.UndoCommand.Execute(null);
        Assert.Equal(new[] { 0d, 0d }, new[] { a.Left, a.Top });
        Assert.Equal(2, vm.Items.Count);

        // The redo reapplies the merged step as a whole.
        vm.RedoCommand.Execute(null);
        Assert.Equal(new[] { 15d, 5d }, new[] { a.Left, a.Top });
    }

    // A move merged into the previous move is still a new step: the undone add is not redone.
    [Fact]
    public void MergedMove_ClearsRedo()
    {
        var vm = Canvas();
        var a = Indoor(0, 0);
        var b = Indoor(100, 0);
        // Trace: add a, move a by 10, add b, then undo removes b.
        vm.AddItemCommand.Execute(a);
        vm.MoveItems(new[] { a }, 10, 0);
        vm.AddItemCommand.Execute(b);
        vm.UndoCommand.Execute(null);

        // This move merges with the earlier move, so a ends at 15, but it still clears the redo
        // stack.
        vm.MoveItems(new[] { a }, 5, 0);
        vm.RedoCommand.Execute(null);
        Assert.Equal(new[] { a }, vm.Items);
        Assert.Equal(15, a.Left);
    }

    [Fact]
    public void UndoHistory_KeepsTheLast50Commands()
    {
        var vm = Canvas();
        // 51 commands against a history of 50: the first add drops out of the history.
        for (int i = 0; i < 51; i++)
            vm.AddItemCommand.Execute(Indoor(i * 50, 0));
        var first = vm.Items[0];

        // Only 50 undos take effect, so the first item stays.
        for (int i = 0; i < 51; i++)
            vm.UndoCommand.Execute(null);

        Assert.Equal(new[] { first }, vm.Items);
    }

    [Fact]
    public void MoveDeviceToOtherCanvas_MovesASelectionThatStartsWithAPipe()
    {
        var source = Canvas();
        var target = Canvas();
        var outdoor = new DeviceVmOutdoor(new Point(0, 0), new DeviceData { m_Width = 100, m_Length = 80, m_DeviceGuid = Guid.NewGuid() }, Guid.NewGuid());
        var pipe = new DeviceVmPipe(new ObservableCollection<PointModel> { new PointModel(0, 0), new PointModel(0, 300) }, new PipeData());
        source.AddItemsCommand.Execute(new ObservableCollection<SelectableDesignerItemViewModelBase> { pipe, outdoor });

        // The pipe comes first in the selection, yet both items leave the source and only the
        // outdoor unit lands on the target.
        new ReUndoCommandGroupManager().MoveDeviceToOtherCanvas(source, target, new ObservableCollection<SelectableDesignerItemViewModelBase> { pipe, outdoor }, Guid.NewGuid(), Guid.NewGuid());

        Assert.Empty(source.Items);
        Assert.Equal(new[] { outdoor }, target.Items);
    }

    [Fact]
    public void MoveDeviceToOtherCanvas_TakesUnitsAndPipesOff_AndPutsUnitsOnTargetInTheNewSystemAndFloor()
    {
        var source = Canvas();
        var target = Canvas();
        var outdoor = new DeviceVmOutdoor(new Point(0, 0), new DeviceData { m_Width = 100, m_Length = 80, m_DeviceGuid = Guid.NewGuid() }, Guid.NewGuid());
        var pipe = new DeviceVmPipe(new ObservableCollection<PointModel> { new PointModel(0, 0), new PointModel(0, 300) }, new PipeData());
        source.AddItemsCommand.Execute(new ObservableCollection<SelectableDesignerItemViewModelBase> { outdoor, pipe });
        Guid sysGuid = Guid.NewGuid(), floorGuid = Guid.NewGuid();

        var devices = new ObservableCollection<SelectableDesignerItemViewModelBase> { outdoor, pipe };
        // Units are taken off the source and put on the target with the given system and floor;
        // pipes are only taken off.
        new ReUndoCommandGroupManager().MoveDeviceToOtherCanvas(source, target, devices, sysGuid, floorGuid);

        Assert.Empty(source.Items);
        Assert.Equal(new[] { outdoor }, target.Items);
        Assert.Equal(sysGuid, outdoor.m_DeviceData.m_SysGuid);
        Assert.Equal(floorGuid, outdoor.m_DeviceData.m_FloorGuid);
        // The moved unit is also marked with the DeviceMove action.
        Assert.Equal(DeviceAction.DeviceMove, outdoor.m_DeviceData.m_DeviceAction);
    }
}
