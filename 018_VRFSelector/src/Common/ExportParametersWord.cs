/*
 * Declares a public class that has no members.
 */
namespace VRFSelector.Common
{
    public class ExportParametersWord
    {
    }
}
