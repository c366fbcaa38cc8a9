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
            // The canvas is rendered to an image first (SaveCanvasToImage lays it out and trims
            // it to the drawn parts), and the page takes the image's size.
            string imagePath = System.IO.Path.Combine(AppDataPathHelper.GetDocumentCacheFolder(), "output.png");
            VRFSelector.Common.PageCommon.SaveCanvasToImage(canvas, 96, imagePath);

            PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();
            PdfSharp.Pdf.PdfPage page = document.AddPage();
            using (PdfSharp.Drawing.XImage image = PdfSharp.Drawing.XImage.FromFile(imagePath))
            {
                page.Width = image.PointWidth;
                page.Height = image.PointHeight;
                using (PdfSharp.Drawing.XGraphics gfx = PdfSharp.Drawing.XGraphics.FromPdfPage(page))
                {
                    gfx.DrawImage(image, 0, 0, image.PointWidth, image.PointHeight);
                }
            }

            // A fixed file name in the document cache folder, so each export overwrites the
            // previous output.
            string path = System.IO.Path.Combine(AppDataPathHelper.GetDocumentCacheFolder(), "output.pdf");
            // Save the document
            document.Save(path);
        }
    }
}
