/*
 * Checks that a floor plan set from an image or a PDF becomes a DeviceVmBackground item on the
 * canvas. The plan's opacity is given as 0-100 and stored as 0-1. Opacity builds the colour
 * setting that carries only that value into SetBackground and SetBackground_PDF.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using VRFCommon.Enum;
using VRFModel.Enum;
using VRFProject.Canvas;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;
using Xunit;

public partial class CanvasEditTests
{
    /// <summary>
    /// Only the last argument changes between calls; the other constructor arguments stay fixed.
    /// </summary>
    static ColorMannagement Opacity(double opcity)
    {
        return new ColorMannagement(ColorType.Single, null, 1, 1, opcity);
    }

    // The settings give the floor plan's opacity as 0-100; the shipped settings file and the
    // project's own defaults both draw it fully opaque.
    [Fact]
    public void SetBackground_TheDefaultSettingsDrawThePlanOpaque()
    {
        string png = Path.GetTempFileName();
        using (var bitmap = new Bitmap(40, 30))
            bitmap.Save(png, ImageFormat.Png);
        // Single throws unless the shipped file has exactly one entry of the background setting
        // type, so a duplicate or missing entry fails here.
        XElement shipped = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CanvasUISetting.xml")).Descendants("ColorMannagementModel")
            .Single(x => (int)x.Element("UISettingType").Attribute("Value") == (int)UISettingType.backgroudColor);
        var vm = Canvas();

        // Both the file's value and the model's default must give a stored opacity of 1.
        foreach (double opcity in new[] { (double)shipped.Element("Opcity").Attribute("Value"), new CanvasUISettingModel().BackgroudColor.Opcity })
        {
            // The same canvas is used twice, and Assert.Single shows that the second call leaves
            // only one background item.
            vm.SetBackground(png, Opacity(opcity));
            Assert.Equal(1, Assert.IsType<DeviceVmBackground>(Assert.Single(vm.Items)).m_Opacity);
        }
    }

    // A PDF plan: its first page, at its size in points, goes under the devices as a PNG plan does.
    [Fact]
    public void SetBackground_PDF_PlacesTheFirstPageAsThePlan()
    {
        var pdf = new PdfDocument();
        PdfPage first = pdf.AddPage();
        first.Width = XUnit.FromPoint(300);
        first.Height = XUnit.FromPoint(200);
        using (XGraphics graphics = XGraphics.FromPdfPage(first))
            graphics.DrawRectangle(XBrushes.Red, 0, 0, 150, 100);
        PdfPage second = pdf.AddPage();
        second.Width = XUnit.FromPoint(100);
        second.Height = XUnit.FromPoint(400);
        string file = Path.GetTempFileName();
        pdf.Save(file);
        var vm = Canvas(Indoor(0, 0, 40, Guid.Empty));

        // Opacity 50 is stored as 0.5, as checked below.
        vm.SetBackground_PDF(file, Opacity(50));

        var background = Assert.IsType<DeviceVmBackground>(vm.Items[0]);
        // The background plus the single indoor unit passed to Canvas.
        Assert.Equal(2, vm.Items.Count);
        // The size matches the first page (300 x 200 points), not the second (100 x 400).
        Assert.Equal(new[] { 300d, 200d, 0.5 }, new[] { background.ItemWidth, background.ItemHeight, background.m_Opacity });
        using (var image = new Bitmap(new MemoryStream(background.m_ImageData)))
        {
            // The red rectangle covers 0..150 by 0..100, so (10,10) lies inside it and (200,150)
            // lies on the unpainted page. The loose thresholds allow for rendering shades.
            Color red = image.GetPixel(10, 10), white = image.GetPixel(200, 150);
            Assert.True(red.R > 200 && red.G < 50 && red.B < 50, red.ToString());
            Assert.True(white.R > 200 && white.G > 200 && white.B > 200, white.ToString());
        }
    }
}
