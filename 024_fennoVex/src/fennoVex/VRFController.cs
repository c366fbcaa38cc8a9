using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// The photovoltaic "Control" tab (VRF.button5, hidden in the designer).
    /// </summary>
    public class VRFController : Form
    {
        public VRFController()
        {
            this.BackColor = System.Drawing.Color.FromArgb(216, 229, 250);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "VRFController";
            this.Text = "VRFController";
        }
    }
}
