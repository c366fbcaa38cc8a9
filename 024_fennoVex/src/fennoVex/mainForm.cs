namespace fennoVex
{
    internal class mainForm
    {
        /// <summary>
        /// The start dialog, set by Init; the main windows close it to end the program.
        /// </summary>
        public static Init _init;
        public static AddIndoorUnit _addindoor;
    }
}
