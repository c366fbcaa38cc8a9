// Stand-in for CefSharp, the embedded Chromium browser, which can't be had here: an empty WPF
// control in the browser's place; it keeps the address it is given but shows no page.
using System;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control, IWebBrowser, IDisposable
    {
        private readonly Browser browser = new Browser();

        public string Address { get; set; }

        public IContextMenuHandler MenuHandler { get; set; }

        public IBrowser GetBrowser()
        {
            return browser;
        }

        public void CloseDevTools()
        {
        }

        public void Dispose()
        {
        }

        private class Browser : IBrowser
        {
            public void CloseBrowser(bool forceClose)
            {
            }
        }
    }
}
