namespace fennoVex
{
    public partial class Base
    {
        partial void openHeatRecovery()
        {
            new heat(new heatIndoorUnit(), new heatController(), new heatOutput(), new Schema()).Show();
        }
    }
}
