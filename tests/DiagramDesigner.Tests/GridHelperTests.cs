using WpfDrawing.Companont;
using Xunit;

namespace DiagramDesigner.Tests
{
    // Only GridHelper's cell rule loads without PresentationCore/PresentationFramework; the rest of
    // the part is WPF controls.
    public class GridHelperTests
    {
        // The 120 x 70 grid cell an item lands in decides where MoveThumb snaps it and which
        // indoor unit it is joined to.
        [Theory]
        [InlineData(270, 90, 2, 1)]
        [InlineData(119.9, 69.9, 0, 0)]
        [InlineData(-5, 20, -1, 0)]
        public void GetItemPostion_MapsCanvasPointToGridCell(double left, double top, int column, int row)
        {
            int[] cell = GridHelper.GetItemPostion(left, top);

            Assert.Equal(new[] { column, row }, cell);
        }
    }
}
