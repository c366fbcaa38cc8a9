/*
 * Lists the three system kinds a node can be classed under.
 */
namespace WindowsApplication1.util
{
    public enum NodeSystem
    {
        LowTemp,
        HeatRecovery,
        Photovoltaic
    }
}
