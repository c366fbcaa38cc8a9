using System;
using System.Windows.Forms;

namespace fennoVex
{
    static class Program
    {
        /// <summary>
        /// Starts with the Init dialog; its OK button shows the hub Base.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Init());
        }
    }
}
