// Stand-in for CefSharp, the embedded Chromium browser, which can't be had here: no browser
// process is started, so there is nothing to set up or shut down.
using System.Collections.Generic;

namespace CefSharp
{
    public class CefSettings
    {
        public bool MultiThreadedMessageLoop { get; set; }

        public Dictionary<string, string> CefCommandLineArgs { get; private set; }

        public CefSettings()
        {
            CefCommandLineArgs = new Dictionary<string, string>();
        }
    }

    public static class Cef
    {
        public static void Initialize(CefSettings settings)
        {
        }

        public static void EnableHighDPISupport()
        {
        }
    }
}
