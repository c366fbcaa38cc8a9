 

/*
 * Enumerates two controller kinds, with explicit integer values 0 and 1.
 */
namespace VRFModel.BMS
{
    public enum ControllerType
    {
        YK = 0, // 远控器
        XK = 1,  //限控器
    }





}
