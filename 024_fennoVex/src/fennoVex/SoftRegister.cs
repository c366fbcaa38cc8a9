namespace fennoVex
{
    /// <summary>
    /// Registration held by Init (softReg); nothing calls it.
    /// </summary>
    class SoftRegister
    {
    }
}
