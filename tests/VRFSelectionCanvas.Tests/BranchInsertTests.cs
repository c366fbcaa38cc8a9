using System.Collections.ObjectModel;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;
using Xunit;

public class BranchInsertTests
{
    static DeviceVmPipe Pipe(double x1, double y1, double x2, double y2)
    {
        var points = new ObservableCollection<PointModel> { new PointModel(x1, y1), new PointModel(x2, y2) };
        return new DeviceVmPipe(points, new PipeData());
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

        var cut = main.CutOffPipe(above.Points[0], new PipeData(), false, ref reverse, ref pm);

        Assert.NotNull(cut);
        Assert.Equal(0d, pm.GetAngleOfMainPipe(), 6);
        Assert.True(pm.GetBranch2OverMainPipe());
        pm.m_PB2 = new PointModel(200, 100);
        Assert.False(pm.GetBranch2OverMainPipe());
    }
}
