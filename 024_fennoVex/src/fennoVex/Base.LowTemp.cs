namespace fennoVex
{
    public partial class Base
    {
        partial void openLowTemp()
        {
            new mainHome(new IndoorUnit(), new OutDoorUnit(), new Controller(), new Output()).Show();
        }
    }

    internal partial class mainForm
    {
        public static AddIndoorUnit _addindoor;
    }
}
