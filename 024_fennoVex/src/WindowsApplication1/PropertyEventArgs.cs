using System;

namespace WindowsApplication1
{
    /// <summary>
    /// Sent with objectSelected: the selected shapes and whether redo and undo are possible.
    /// </summary>
    public class PropertyEventArgs : EventArgs
    {
        public Ele[] ele;
        public bool Redoable;
        public bool Undoable;

        public PropertyEventArgs(Ele[] ele, bool redoable, bool undoable)
        {
            this.ele = ele;
            Redoable = redoable;
            Undoable = undoable;
        }
    }
}
