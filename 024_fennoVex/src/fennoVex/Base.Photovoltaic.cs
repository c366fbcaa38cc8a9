namespace fennoVex
{
    public partial class Base
    {
        partial void openPhotovoltaic()
        {
            new VRF(new VRFIndoorUnit(), new VRFOutDoorUnit(), new VRFController(), new VRFOutput()).Show();
        }
    }
}
