using System;

namespace WindowsApplication1
{
    /// <summary>
    /// Sent with optionChanged: the canvas's new drawing option ("select", "LI", ...).
    /// </summary>
    public class OptionEventArgs : EventArgs
    {
        public string option;

        public OptionEventArgs(string option)
        {
            this.option = option;
        }
    }
}
