namespace fennoVex
{
    internal partial class mainForm
    {
        /// <summary>
        /// The start dialog, set by Init; the main windows close it to end the program.
        /// </summary>
        public static Init _init;
    }
}
