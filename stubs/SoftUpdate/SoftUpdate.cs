// Stand-in for the in-house web auto-updater (update.SoftUpdate), whose server can't be reached:
// it never finds a newer version, so Update has nothing to fetch.
namespace update
{
    public delegate void UpdateState();

    public class SoftUpdate
    {
        public event UpdateState UpdateFinish;

        public SoftUpdate(string exePath, string softName)
        {
        }

        public bool IsUpdate
        {
            get { return false; }
        }

        public void Update()
        {
        }
    }
}
