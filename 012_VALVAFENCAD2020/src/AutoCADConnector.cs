/*
 * Attaches to an already running AutoCAD instance through COM and hands it out through Application
 * until disposal releases the COM reference. The constructor runs the lookup once. If no "acad"
 * process exists or every attempt fails, the connector is built with a null application instead of
 * throwing.
 */
using Autodesk.AutoCAD.Interop;
using System;
using System.Runtime.InteropServices;

namespace VALVAFEN.CAD2020
{
    public class AutoCADConnector : IDisposable
    {
        private AcadApplication _application;
        private bool _disposed;

        bool IsProcessStarted(string processName)
        {
            System.Diagnostics.Process[] x = System.Diagnostics.Process.GetProcessesByName(processName);
            if (x.Length > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Retries by recursion. Each retry lowers times by one, so the default of 20 allows up to
        /// 21 attempts. An attempt that throws waits 2 seconds before retrying, but a null result
        /// retries at once.
        /// </summary>
        void GetActiveObject(string proId, int times = 20)
        {
            bool flag = IsProcessStarted("acad");
            if (flag)
            {
                try
                {
                    if (flag)
                        _application = (AcadApplication)Marshal.GetActiveObject(proId);

                    if (_application == null || _application.Application == null)
                    {
                        if (times > 0)
                        {
                            times--;
                            GetActiveObject(proId, times);
                        }
                    }
                }
                catch (Exception)
                {
                    if (times > 0)
                    {
                        System.Threading.Thread.Sleep(2000);
                        times--;
                        GetActiveObject(proId, times);
                    }
                }
            }
        }

        public AutoCADConnector(string proId)
        {
            GetActiveObject(proId);
        }

        /// <summary>
        /// Null when attachment failed, so callers must check it before use.
        /// </summary>
        public AcadApplication Application
        {
            get
            {
                return this._application;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                try
                {
                    // Releases only the connection; the attached AutoCAD session stays open. Any
                    // error is swallowed so disposal does not throw.
                    Marshal.ReleaseComObject(this._application);
                    this._application = null;
                }
                catch
                {
                }
            }
            // Set even when the release threw, so a second Dispose call does nothing.
            this._disposed = true;
        }
    }
}
