// Stand-in for Sunisoft IrisSkin2 (commercial Windows Forms skinning library, not served):
// holds the settings Init gives it and leaves the forms in their own look.
namespace Sunisoft.IrisSkin
{
    public class SkinEngine
    {
        public bool SkinAllForm { get; set; }
        public bool SkinDialogs { get; set; }
        public string SkinFile { get; set; }
    }
}
