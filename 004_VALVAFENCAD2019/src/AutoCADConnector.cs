/*
 * Attaches to an already running AutoCAD process by fetching its registered COM object, retrying
 * when the fetch fails, and exposes the result through Application. The constructor does the whole
 * attach, so Application can still be null afterwards and callers should check it. Dispose
 * releases the COM reference once.
 */
using System;
using Autodesk.AutoCAD.Interop;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
namespace VALVAFEN.CAD2019
{
    public class AutoCADConnector : IDisposable
    {
        private AcadApplication _application = null;

        private bool _disposed = false;

        private bool IsProcessStarted(string processName)
        {
            var processes = Process.GetProcessesByName(processName);
            if (processes.Length > 0) return true;
            return false;
        }
        /// <summary>
        /// Retries by recursion: each failed attempt lowers times by one, so a start value of 20
        /// gives at most 21 attempts. Only thrown errors wait 2 seconds, so retries add about 40
        /// seconds at worst.
        /// </summary>
        private void GetActiveObject(string proId,int times = 20)
        {
            // When no process named acad exists, this returns at once and leaves _application
            // null; the check repeats on every retry.
            var result = IsProcessStarted("acad");
            if (!result)
            {
                return;
            }
            try
            {
                if(result)
                _application = (AcadApplication)Marshal.GetActiveObject(proId);
                // A non-null object whose Application is null counts as not ready and is retried
                // at once, with no sleep.
                if (_application == null || (_application != null && _application.Application == null))
                {
                    if (times <= 0)
                        return;
                    else
                    {
                        times--;
                        GetActiveObject(proId, times);
                    }
                }
            }
            catch (Exception) {
                if (times <= 0)
                    return;
                else
                {
                    Thread.Sleep(2000);
                    times--;
                    GetActiveObject(proId, times);
                }
            }
           
        }
        
        public AutoCADConnector(string proId)
        {
            GetActiveObject(proId,20);
        }
        public AcadApplication Application
        {
            get { return _application; }
        }
        #region Dispose Pattern Method

        /*
		 * Dispose Method which implement IDisposable interface
		*/
        public void Dispose()
        {
            this.Dispose(true);
            //GC don't execute object's Finalize method
            GC.SuppressFinalize(this);
        }



        /*
		 * Dispose method which defines an virtual method to finish object's releasing action
		*/
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    // Releases only this connection; the AutoCAD session it attached to stays
                    // open. Errors are swallowed, including when _application is null.
                    Marshal.ReleaseComObject(_application);
                    _application = null;
                }
                catch { }
            }
            // Set even when the release fails, so later calls never try to release again.
            _disposed = true;

        }

        #endregion
    }
}
