using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// The heat-recovery "Control" tab (button5), hidden in heat.Designer.cs; a plain form.
    /// </summary>
    public class heatController : Form
    {
        public heatController()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "heatController";
            this.Text = "heatController";
        }
    }
}
