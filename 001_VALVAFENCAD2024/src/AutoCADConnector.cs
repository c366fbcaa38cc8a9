/*
 * Attaches to an AutoCAD instance that is already running, through COM, and exposes it as
 * Application. The constructor calls GetActiveObject. That method returns at once, leaving
 * Application null, when no "acad" process exists. Otherwise it looks up the ProgID, retrying up
 * to 20 times.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Autodesk.AutoCAD.Interop;

namespace VALVAFEN.CAD2024
{
    public class AutoCADConnector : IDisposable
    {
        private AcadApplication _application;
        private bool _disposed;


        /// <summary>
        /// True when any process of this name exists, even if it is not yet ready for COM.
        /// </summary>
        private bool IsProcessStarted(string processName)
        {
            Process[] processes = Process.GetProcessesByName(processName);

            if (processes.Length > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Retries by recursion: a thrown lookup waits 2 seconds first, while a null result retries
        /// immediately. With times = 20 there are at most 21 attempts, and failure is silent.
        /// </summary>
        private void GetActiveObject(string proId, int times = 20)
        {
            bool isProcessStarted = IsProcessStarted("acad");
            if (isProcessStarted == false)
            {
                return;
            }
            try
            {
                if (isProcessStarted)
                    _application = (AcadApplication)Marshal.GetActiveObject(proId);

                if (_application == null ||
                    (_application != null && _application.Application == null))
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
                    Thread.Sleep(2000);
                    times--;
                    GetActiveObject(proId, times);
                }
            }


        }

        public AutoCADConnector(string proId)
        {
            GetActiveObject(proId, 20);

        }

        /// <summary>
        /// Null when AutoCAD was not running or every lookup threw.
        /// </summary>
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
            if (_disposed == false)
            {
                try
                {
                    // Runs at most once and releases only the connection; the attached AutoCAD
                    // stays open. The empty catch also absorbs a null _application.
                    Marshal.ReleaseComObject(_application);
                    _application = null;
                }
                catch { }
            }
            // Set even when release throws, so a failed release is never retried.
            _disposed = true;
        }
    }
}
