using System.Windows.Forms;

namespace WindowsApplication1
{
    /// <summary>
    /// Text editor of the canvas: the canvas loads the clicked text box into richTextBox1.
    /// </summary>
    public class richForm2 : Form
    {
        public RichTextBox richTextBox1;

        public richForm2()
        {
            richTextBox1 = new RichTextBox();
            richTextBox1.Dock = DockStyle.Fill;
            Controls.Add(richTextBox1);
            Text = "Text";
        }
    }
}
