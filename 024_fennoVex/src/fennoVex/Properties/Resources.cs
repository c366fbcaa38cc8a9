/*
 * Loads the program's pictures from PNG files embedded in the assembly. Every property passes its
 * own name, unchanged, to get, which builds the manifest resource name and decodes that stream
 * into a Bitmap. Nothing is cached, so each read of a property opens the resource and decodes it
 * again.
 */
using System.Drawing;

namespace fennoVex.Properties
{
    /// <summary>
    /// The program's pictures, embedded from the Resources folder (fennoVex.Resources.&lt;name&gt;.png).
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Builds "fennoVex.Resources." + name + ".png", so the embedded file name must match
        /// exactly, case included. When no resource has that name, GetManifestResourceStream
        /// returns null and the Bitmap constructor then throws instead of returning an image.
        /// </summary>
        internal static Bitmap get(string name)
        {
            // A new Bitmap is returned on every call. The caller holds it and is the one to
            // dispose of it. The stream it reads from is not closed here.
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("fennoVex.Resources." + name + ".png"));
        }

        /// <summary>
        /// Each property forwards its own identifier as it stands, leading underscore included:
        /// _1way_small reads fennoVex.Resources._1way_small.png, and NCHS4B_U_ reads
        /// fennoVex.Resources.NCHS4B_U_.png.
        /// </summary>
        internal static Bitmap NCHS1B_U_ { get { return get("NCHS1B_U_"); } }
        internal static Bitmap NCHS2B_U_ { get { return get("NCHS2B_U_"); } }
        internal static Bitmap NCHS4B_U_ { get { return get("NCHS4B_U_"); } }
        internal static Bitmap NCHS8B_U_ { get { return get("NCHS8B_U_"); } }
        internal static Bitmap YAP1F_small { get { return get("YAP1F_small"); } }
        internal static Bitmap _100airhandler { get { return get("_100airhandler"); } }
        /// <summary>
        /// The _small variants are separate embedded files, not scaled copies made here.
        /// </summary>
        internal static Bitmap _100airhandler_small { get { return get("_100airhandler_small"); } }
        internal static Bitmap _1way { get { return get("_1way"); } }
        internal static Bitmap _1way_small { get { return get("_1way_small"); } }
        internal static Bitmap _8waycassette { get { return get("_8waycassette"); } }
        internal static Bitmap _8waycassette_small { get { return get("_8waycassette_small"); } }
        internal static Bitmap airhandler { get { return get("airhandler"); } }
        internal static Bitmap airhandler_small { get { return get("airhandler_small"); } }
        internal static Bitmap bigua { get { return get("bigua"); } }
        internal static Bitmap bigua_small { get { return get("bigua_small"); } }
        internal static Bitmap branch { get { return get("branch"); } }
        internal static Bitmap branch_center { get { return get("branch_center"); } }
        internal static Bitmap dafengguan { get { return get("dafengguan"); } }
        internal static Bitmap dafengguan_small { get { return get("dafengguan_small"); } }
        internal static Bitmap dijing { get { return get("dijing"); } }
        internal static Bitmap dijing_small { get { return get("dijing_small"); } }
        internal static Bitmap diwen_small { get { return get("diwen_small"); } }
        internal static Bitmap gaojing { get { return get("gaojing"); } }
        internal static Bitmap gaojing_small { get { return get("gaojing_small"); } }
        internal static Bitmap guangfu { get { return get("guangfu"); } }
        internal static Bitmap indoor01 { get { return get("indoor01"); } }
        internal static Bitmap indoor04 { get { return get("indoor04"); } }
        internal static Bitmap liangmian { get { return get("liangmian"); } }
        internal static Bitmap rehuishou { get { return get("rehuishou"); } }
        internal static Bitmap simian { get { return get("simian"); } }
        internal static Bitmap simian_small { get { return get("simian_small"); } }
        internal static Bitmap superhigh { get { return get("superhigh"); } }
        internal static Bitmap superhigh_small { get { return get("superhigh_small"); } }
        internal static Bitmap vrf_board { get { return get("vrf_board"); } }
        internal static Bitmap xiankong_small { get { return get("xiankong_small"); } }
        internal static Bitmap zhongjingya { get { return get("zhongjingya"); } }
        internal static Bitmap zhongjingya_small { get { return get("zhongjingya_small"); } }
        internal static Bitmap zuodiao { get { return get("zuodiao"); } }
        internal static Bitmap zuodiao_small { get { return get("zuodiao_small"); } }
        internal static Bitmap zuogua { get { return get("zuogua"); } }
        internal static Bitmap zuogua_small { get { return get("zuogua_small"); } }
    }
}
