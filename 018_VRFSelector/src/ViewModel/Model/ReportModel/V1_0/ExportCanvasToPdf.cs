using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VRFCommon.Helper;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public class ExportCanvasToPdf
    {
        public void ExportPdfFromCanvas(Canvas canvas)
        {
            // Create a new PDF document
            PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();

            // Create an empty page
            PdfSharp.Pdf.PdfPage page = document.AddPage();
            // PDF page size is taken straight from the canvas's ActualWidth and ActualHeight,
            // which are zero until the canvas has been laid out.
            page.Width = canvas.ActualWidth;
            page.Height = canvas.ActualHeight;

            // Get an XGraphics object for drawing
            PdfSharp.Drawing.XGraphics gfx = PdfSharp.Drawing.XGraphics.FromPdfPage(page);

            // Create a font
            PdfSharp.Drawing.XFont font = new PdfSharp.Drawing.XFont("Verdana", 20, PdfSharp.Drawing.XFontStyleEx.BoldItalic);

            // Draw the text
            gfx.DrawString("Hello, World!", font, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(0, 0, page.Width, page.Height), PdfSharp.Drawing.XStringFormats.TopLeft);

            foreach (var child in canvas.Children)
            {
                ContentPresenter presenter = child as ContentPresenter;
            }

            // A fixed file name in the document cache folder, so each export overwrites the
            // previous output.
            string path = System.IO.Path.Combine(AppDataPathHelper.GetDocumentCacheFolder(), "output.pdf");
            // Save the document
            document.Save(path);
        }
    }
}
