using Autodesk.AutoCAD.Interop;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace VALVAFEN.CAD2021
{
    /// <summary>
    /// Clase encargada de la comunicación con el AutoCAD
    /// </summary>
    public class AutoCADConnector : IDisposable
    {
        AcadApplication _application;
        /// <summary>
        /// Variable controladora de la liberación de recursos
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Comprueba si el autocad está abierto
        /// </summary>
        /// <param name="processName">Autocad</param>
        /// <returns>true si detecta el proceso, false si no lo detecta</returns>
        private bool IsProcessStarted(string processName)
        {
            Process[] x = Process.GetProcessesByName(processName);
            if (x.Length > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Obtiene el proceso activo de autocad
        /// </summary>
        /// <param name="proId">ACAD.APPLICATION</param>
        /// <param name="times">20</param>
        private void GetActiveObject(string proId, int times = 20)
        {
            // With no "acad" process running, nothing is attached and Application stays null.
            bool IsStart = IsProcessStarted("acad");

            if (!IsStart)
                return;
            try
            {
                if (IsStart)
                    _application = (AcadApplication)Marshal.GetActiveObject(proId);

                // A null result or one whose Application is null is retried at once without the
                // pause, so only failures that throw wait between attempts.
                if (_application == null || _application != null && _application.Application == null)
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
                    // With the default of 20, there are at most 21 attempts, and up to 40 seconds
                    // of waiting when every attempt throws.
                    Thread.Sleep(2000);
                    times--;
                    GetActiveObject(proId, times);
                }
            }
        }

        /// <summary>
        /// Constructor del Autocad Connector
        /// </summary>
        /// <param name="proId">ACAD.APPLICATION</param>
        public AutoCADConnector(string proId)
        {
            GetActiveObject(proId);
        }

        /// <summary>
        /// Retorna el proceso activo de AutoCAD
        /// </summary>
        public AcadApplication Application
        {
            // Null when no process was found or every attempt failed.
            get { return _application; }
        }

        /// <summary>
        /// Libera los recursos
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Libera la conexión con AutoCAD; la aplicación sigue abierta
        /// </summary>
        /// <param name="disposing">true si se llama desde Dispose</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    // This releases only this reference; the running application stays open. Any
                    // failure is swallowed, including when nothing was attached.
                    Marshal.ReleaseComObject(_application);
                    _application = null;
                }
                catch { }
            }

            _disposed = true;
        }
    }
}
