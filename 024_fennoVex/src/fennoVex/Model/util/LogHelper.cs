/*
 * Both overloads write a line to the console and then log at Error level through a log4net logger
 * named after the given type.
 */
using System;
using log4net;

namespace fennoVex.Model.util
{
    class LogHelper
    {
        public static void WriteLog(Type t, Exception ex)
        {
            ILog log = log4net.LogManager.GetLogger(t);
            // The console gets only the innermost exception, while log4net receives the full
            // exception.
            Console.WriteLine("LogError:{0}", ex.GetBaseException().ToString());
            log.Error("Error", ex);

        }
        public static void WriteLog(Type t, String msg)
        {
            ILog log = log4net.LogManager.GetLogger(t);
            Console.WriteLine("LogInfo:{0}", msg);
            log.Error(msg);

        }
    }
}
