/*
 * Hides the browser's right-click menu: it empties the menu model before CefSharp builds the menu,
 * and it declines to handle menu commands or to run a menu of its own.
 */
using CefSharp;



namespace VRFSelector.ViewModel
{
     internal class MenuHandler : IContextMenuHandler
    {
        public bool OnBeforeContextMenu(IWebBrowser browser, IBrowser ibrower, IFrame iframe, IContextMenuParams icontextmenuparams, IMenuModel imenumodel)
        {
            //IContextMenuHandler未实现的方法返回false
            return false;
        }

        /// <summary>
        /// Returning false leaves the command to CefSharp's default handling.
        /// </summary>
        public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            return false;

        }

        /// <summary>
        /// Nothing needs undoing when the menu closes, because no menu items or state are created.
        /// </summary>
        public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
        {
        }

        void IContextMenuHandler.OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {
            //不启用浏览器右键菜单
            model.Clear();
        }

        bool IContextMenuHandler.RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
        {
            // Returning false lets CefSharp run its own menu from the model that was already
            // cleared above.
            return false;
        }
    }
}
