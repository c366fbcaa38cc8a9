/*
 * Attaches to an already running AutoCAD instance through COM and exposes it as Application. The
 * constructor first checks that an "acad" process exists, then asks the running object table for
 * the given ProgID and retries on failure. Disposing releases the COM reference once.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
namespace VALVAFEN.CAD2025
{
    /// <summary>
    /// Clase para conectar con AutoCAD.
    /// </summary>

    public class AutoCADConnector : IDisposable
    {
        
        /// <summary>
        /// Stays null if no acad process is found or every retry fails, so callers should check
        /// Application after construction.
        /// </summary>
        private AcadApplication _application;       
        private bool _disposed = false;
        private bool IsProcessStarted(string processName)
        {
            Process[] pname = Process.GetProcessesByName(processName);
            if (pname.Length == 0)
                return false;
            else
                return true;
        }
        private void GetActiveObject(string proId, int times = 20)
        {
            bool started = IsProcessStarted("acad");
            if (started == false)
            {
                return;
            }
            try
            {
                if(started) _application = (AcadApplication)Marshal.GetActiveObject(proId);

                // An object whose Application property is null is treated as not yet ready and
                // retried.
                if (_application == null || (_application != null && _application.Application == null))
                {
                    if (times > 0)
                    {
                        times --;
                        // This retry has no delay, unlike the exception path.
                        GetActiveObject(proId,times);
                    }

                }
            }
            catch (Exception)
            {
                if (times > 0)
                {
                    // Starting from 20, up to 20 retries follow the first attempt, so a failing
                    // COM lookup can block for about 40 seconds.
                    System.Threading.Thread.Sleep(2000);
                    times--;
                    GetActiveObject(proId,times);
                }

            }

        }

        public AutoCADConnector(string proId)
        {
            GetActiveObject(proId, 20);
        }

        public AcadApplication Application
        {
            get { return _application; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Liberar recursos no administrados
                try
                {
                    // This releases only the connection; the attached AutoCAD stays open. If
                    // Application is null, the call throws and the error is swallowed.
                    Marshal.ReleaseComObject(_application);
                    _application = null;
                }
                catch { } // Ignorar errores al cerrar
            }
            // Set even when the release failed, so later Dispose calls do nothing.
            _disposed = true;
        }

    }

}
