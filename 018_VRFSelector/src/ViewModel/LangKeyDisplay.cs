/*
 * Holds an enum number, a key and the display text for that key, filled in by the view models.
 */
namespace VRFSelector.ViewModel
{
    public class LangKeyDisplay
    {
        public int EnumNum
        {
            get;
            set;
        }

        public string Key
        {
            get;
            set;
        }

        public string DisplayString
        {
            get;
            set;
        }
    }
}
