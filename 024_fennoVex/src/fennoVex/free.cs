/*
 * Holds an empty static method, freein, that does nothing.
 */
namespace fennoVex
{
    class free
    {
        public static void freein()
        {
        }
    }
}
