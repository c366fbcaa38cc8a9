using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// The low-temperature "Control" tab (mainHome.button5, hidden in the designer).
    /// </summary>
    public class Controller : Form
    {
        public Controller()
        {
            this.BackColor = System.Drawing.Color.FromArgb(216, 229, 250);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Controller";
            this.Text = "Controller";
        }
    }
}
