using System.Windows.Forms;

namespace fennoVex.util
{
    /// <summary>
    /// The About box of the three main windows: program name and version.
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Text = "About";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 100);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(20, 30),
                Text = Application.ProductName + " " + Application.ProductVersion });
        }
    }
}
