namespace WindowsApplication1
{
    /// <summary>
    /// Data behind the photovoltaic canvas; the canvas holds a field of it and nothing fills it.
    /// </summary>
    public class DataModel
    {
    }
}
