/*
 * Shows a borderless, topmost loading box centred on the screen. On load it sets the form icon
 * (outside design mode only), makes white see-through so that only the animated image shows, and
 * loads that image from the application folder. Any error during load is ignored. FrmClose ends
 * the form through DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VRFSelector.Forms
{
    public partial class Frmwait : Form
    {
        public Frmwait()
        {
            InitializeComponent();
        }

        private void FrmWait_Load(object sender, EventArgs e)
        {
            try
            {
                if (!DesignMode)
                {
                    String path = AppDomain.CurrentDomain.BaseDirectory + "Resourse\\Image\\Brand\\SoftwareLogo_Samll.ico";
                    Icon icon = new Icon(path);
                    Icon = icon;
                }

                
                BackColor = Color.White;
                // White is both the background and the transparency key, so every white area of
                // the form becomes see-through.
                TransparencyKey = Color.White;

                pictureBox1.Image = System.Drawing.Image.FromFile(Application.StartupPath + "\\Resourse\\Image\\ico\\loading.gif");
                pictureBox1.BringToFront();
            }
            catch (Exception )
            {
            }
        }

        public void FrmClose()
        {
            // On a form shown with ShowDialog, setting DialogResult closes the form and returns OK
            // to the caller.
            DialogResult = DialogResult.OK;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            TopMost = true;
        }
    }
}
