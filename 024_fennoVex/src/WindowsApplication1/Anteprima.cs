/*
 * A fixed 800 by 600 window that holds only a print preview control. The print document and the
 * preview are created separately and left in public fields for the caller to use.
 */
using System.Drawing.Printing;
using System.Windows.Forms;

namespace WindowsApplication1
{
    /// <summary>
    /// Print preview of a canvas: the canvas draws docToPrint's pages.
    /// </summary>
    public class Anteprima : Form
    {
        public PrintPreviewControl PrintPreviewControl1;
        public PrintDocument docToPrint;

        public Anteprima()
        {
            docToPrint = new PrintDocument();
            PrintPreviewControl1 = new PrintPreviewControl();
            // Docking to fill keeps the preview sized to the client area when the window is
            // resized.
            PrintPreviewControl1.Dock = DockStyle.Fill;
            Controls.Add(PrintPreviewControl1);
            ClientSize = new System.Drawing.Size(800, 600);
            Text = "Preview";
        }
    }
}
