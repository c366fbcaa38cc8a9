/*
 * Checks the pipe rules of the canvas. Connecting a pipe end to a device's connection point links
 * the pipe and devices in both directions and sets the pipe's type from what its two ends meet.
 * Disconnecting an end also unlinks the downstream unit. A pipe may not loop back to its own root.
 * Cutting a pipe sets up a Y branch. The Manhattan router steps around devices. Data and Pipe
 * build the smallest device data and a two-point pipe.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Helpers;
using VRFSelectionCanvas.Model;
using Xunit;

public class PipeConnectTests
{
    /// <summary>
    /// Only size is set; all other device data keeps its defaults.
    /// </summary>
    static DeviceData Data(double width, double length)
    {
        return new DeviceData { m_Width = width, m_Length = length };
    }

    /// <summary>
    /// Points[0] is the pipe's start and Points[1] its end; the tests connect them in that order.
    /// </summary>
    static DeviceVmPipe Pipe(double x1, double y1, double x2, double y2)
    {
        var points = new ObservableCollection<PointModel> { new PointModel(x1, y1), new PointModel(x2, y2) };
        return new DeviceVmPipe(points, new PipeData());
    }

    [Fact]
    public void Connect_OutdoorUnitToYBranchToIndoorUnit_LinksDevicesAndClassifiesPipes()
    {
        var outdoor = new DeviceVmOutdoor(new Point(0, 0), Data(100, 80), Guid.Empty);
        var branchY = new DeviceVmBranchY(new Point(400, 0), Data(20, 20));
        var indoor = new DeviceVmIndoor(new Point(400, 300), Data(60, 60));
        // The cast exposes the Y branch's inlet (TotalConnector) and outlet connectors.
        var yConnectors = (BranchYConnectorModel)branchY.m_DeviceConnector;
        // The canvas places the connection points; here they are set by hand.
        outdoor.GetConnectionPositionPoint().SetPoint(0, 0);
        yConnectors.TotalConnector.SetPoint(400, 0);
        yConnectors.Branch1Connector.SetPoint(400, 20);
        indoor.GetConnectionPositionPoint().SetPoint(400, 300);

        // Outdoor unit to the Y inlet: the main pipe.
        var main = Pipe(0, 0, 400, 0);
        // With only one end on the outdoor unit, the pipe is classed Outdoor_Outdoor.
        Assert.True(outdoor.GetConnectionPositionPoint().Connect(main.Points[0]));
        Assert.Same(outdoor, main.m_NextDev);
        Assert.Equal(CanvasPipeType.Outdoor_Outdoor, main.m_CanvasPipeType);
        // Connecting the other end to the Y inlet reclassifies the pipe as MainPipe and wires the
        // outdoor and branch ends.
        Assert.True(yConnectors.TotalConnector.Connect(main.Points[1]));
        Assert.Equal(CanvasPipeType.MainPipe, main.m_CanvasPipeType);
        Assert.Same(outdoor, main.m_OutdoorDev);
        Assert.Same(branchY, main.m_IndoorDev);
        Assert.Same(main, branchY.m_PipeTotal);
        Assert.Equal(IndoorOutdoorType.Indoor, branchY.m_IndoorOutdoorType);
        // The Y's upstream is a DeviceVmMainPipe object, not the canvas pipe itself, and that
        // object's upstream is the outdoor unit.
        Assert.Same(outdoor, Assert.IsType<DeviceVmMainPipe>(branchY.m_UpstreamDev).m_UpstreamDev);
        // The length follows from the points: (0,0) to (400,0) gives 400.
        Assert.Equal(400, main.m_PipeData.m_Length);

        // Y outlet to an indoor unit: an indoor branch pipe.
        var branch = Pipe(400, 20, 400, 300);
        Assert.True(yConnectors.Branch1Connector.Connect(branch.Points[0]));
        Assert.True(indoor.GetConnectionPositionPoint().Connect(branch.Points[1]));
        Assert.Same(branchY, branch.m_UpstreamDev);
        Assert.Same(branch, branchY.m_PipeBranch1);
        Assert.Same(indoor, branch.m_NextDev);
        Assert.Same(branchY, indoor.m_UpstreamDev);
        Assert.Same(branch, indoor.m_UpstreamPipe);
        Assert.Equal(CanvasPipeType.Indoor_Branch_Branch, branch.m_CanvasPipeType);
        // The root is found by walking upstream from the indoor unit, through the Y, to the
        // outdoor unit.
        Assert.Same(outdoor, indoor.GetRootDeviceVm());
    }

    [Fact]
    public void Disconnect_PipeFromItsYBranch_AlsoUnlinksTheDownstreamUnitFromTheBranch()
    {
        var branchY = new DeviceVmBranchY(new Point(400, 0), Data(20, 20));
        var indoor = new DeviceVmIndoor(new Point(400, 300), Data(60, 60));
        var yConnectors = (BranchYConnectorModel)branchY.m_DeviceConnector;
        yConnectors.Branch1Connector.SetPoint(400, 20);
        indoor.GetConnectionPositionPoint().SetPoint(400, 300);
        var branch = Pipe(400, 20, 400, 300);
        Assert.True(yConnectors.Branch1Connector.Connect(branch.Points[0]));
        Assert.True(indoor.GetConnectionPositionPoint().Connect(branch.Points[1]));
        Assert.Same(branchY, indoor.m_UpstreamDev);

        // Only the pipe's start is disconnected, yet the indoor unit at the still-connected end
        // loses its upstream Y as well.
        branch.Points[0].DisConnect();

        Assert.Null(branch.m_UpstreamDev);
        Assert.Null(indoor.m_UpstreamDev);
    }

    [Fact]
    public void Connect_RefusesPipeBackToItsOwnRootDevice()
    {
        var outdoor = new DeviceVmOutdoor(new Point(0, 0), Data(100, 80), Guid.Empty);
        var pipe = Pipe(0, 0, 0, 300);
        Assert.True(outdoor.GetConnectionPositionPoint().Connect(pipe.Points[0]));

        // DeviceBottom belongs to the same outdoor unit, so connecting the pipe's end there would
        // close a loop back to the root.
        var otherPoint = ((DeviceConnectorModel)outdoor.m_DeviceConnector).DeviceBottom;
        Assert.False(otherPoint.Connect(pipe.Points[1]));
        // The refused connect leaves the end unconnected and sets no upstream link on the pipe.
        Assert.False(pipe.Points[1].IsPointConnected);
        Assert.Null(pipe.m_UpstreamDev);
    }

    // The Y branch put in at a cut follows the main pipe's direction, with its second branch on
    // the inserted pipe's side (SelectionCanvas.ConnectPipeAndPipe).
    [Fact]
    public void CutOffPipe_GivesTheYBranchTheMainPipeAngle_AndTheSideOfTheInsertedPipe()
    {
        var main = Pipe(0, 0, 400, 0);
        var above = Pipe(200, 0, 200, -100);
        var pm = new AnglePointModel();
        bool reverse = false;

        // The cut is made at (200,0), where the inserted pipe starts; that pipe runs to
        // (200,-100).
        var cut = main.CutOffPipe(above.Points[0], new PipeData(), false, ref reverse, ref pm);

        Assert.NotNull(cut);
        // The main pipe runs along +x, so its angle is 0.
        Assert.Equal(0d, pm.GetAngleOfMainPipe(), 6);
        Assert.True(pm.GetBranch2OverMainPipe());
        // Moving the second branch to y = 100 puts it on the other side of the main pipe, which
        // flips the result.
        pm.m_PB2 = new PointModel(200, 100);
        Assert.False(pm.GetBranch2OverMainPipe());
    }

    [Fact]
    public void ManhattanRoute_GoesRoundABlockingDevice_WithOneOrthogonalElbow()
    {
        // The first L (along x, then y) runs through the unit at (40,-20), so the route turns
        // along y first.
        var blocker = new DeviceVmIndoor(new Point(40, -20), Data(40, 40));
        // Trace: the blocker spans x 40..80 and y -20..20, so the L along y = 0 crosses it. The L
        // that goes up x = 0 to y = 50 and then along y = 50 to x = 100 is clear. 5 is passed as
        // the last argument.
        var route = GeometricCalculationHelper.ManhattanRoute(new PointModel(0, 0), new PointModel(100, 50), new List<DeviceVm> { blocker }, 5);

        Assert.Equal(new[] { 0d, 0d, 100d }, route.ConvertAll(p => p.X));
        Assert.Equal(new[] { 0d, 50d, 50d }, route.ConvertAll(p => p.Y));
        // The only turn is at (0,50).
        Assert.Equal(1, GeometricCalculationHelper.GetElbowsOfPipe(new ObservableCollection<PointModel>(route)));
    }
}
