/*
 * Tells callers whether a resized branch group needs moving, resizing or nothing.
 */
namespace WindowsApplication1
{
    public enum OnGroupResize
    {//支管组大小改变时，需要更新的地方
        Move,
        Resize,
        Nothing
    }
}
