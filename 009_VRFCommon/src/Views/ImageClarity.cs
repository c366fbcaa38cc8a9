/*
 * Two image clarity levels: Default with value 0, HD with 1.
 */
namespace VRFCommon.Views
{
    /**作为图片显示的清晰度**/
    public enum ImageClarity
    {
        Default,
        HD
    }
}
