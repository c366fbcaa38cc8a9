/*
 * Wraps log4net behind one lazily created instance that writes each level (Debug, Info, Warn,
 * Error, Fatal) to its own monthly file in the application's logs folder. The private constructor
 * and Restart both call ConfigureLog4Net, which replaces the root appenders with five rolling file
 * appenders, each filtered to a single level, and then fetch five named loggers. The Log overloads
 * pick a logger by LogType under an instance lock, so the level filters decide which file gets the
 * text. Shutdown detaches and closes every root appender to release the files, and Restart
 * rebuilds them for the existing instance. Two list overloads dump lines into fixed text files,
 * replacing earlier content.
 */
using log4net;
using log4net.Appender;
using log4net.Layout;
using System;
using System.Collections.Generic;
using System.IO;
using VRFCommon.Helper;

namespace VRFCommon
{
    /// <summary>
    /// 日志记录器。
    /// </summary>
    [Serializable]
    public class Logger
    {
        #region 字段定义

        /// <summary>
        /// 日志记录器单例对象。
        /// </summary>
        private static Logger Instance;

        /// <summary>
        /// 调试。
        /// </summary>
        private ILog logDebug;

        /// <summary>
        /// 信息。
        /// </summary>
        private ILog logInfo;

        /// <summary>
        /// 警告。
        /// </summary>
        private ILog logWarn;

        /// <summary>
        /// 错误。
        /// </summary>
        private ILog logError;

        /// <summary>
        /// 严重。
        /// </summary>
        private ILog logFatal;

        #endregion //字段定义

        #region 属性定义

        /// <summary>
        /// Instance-wide lock that serialises every write made through this object, including the
        /// list dumps to text files.
        /// </summary>
        private object locker = new object();

        #endregion //属性定义

        #region 方法定义

        #region 构造方法

        // 禁用无参构造方法
        private Logger()
        {
            // The trailing separator matters because appender paths are built by plain
            // concatenation, so a logs folder "...\Logs" gives files starting "...\Logs\Debug",
            // "...\Logs\Info" and so on.
            string logDir = AppDataPathHelper.GetLogsFolder() + "\\";
            // Sets up the root appenders before anything is written, including the "Logger
            // initialized" line at the end of this constructor.
            ConfigureLog4Net(logDir);

            // 初始化日志记录器
            logDebug = LogManager.GetLogger("DebugLogger");
            // Nothing in this class configures these named loggers, so their messages go to the
            // root's appenders, and the level filters there choose the file.
            logInfo = LogManager.GetLogger("InfoLogger");
            logWarn = LogManager.GetLogger("WarnLogger");
            logError = LogManager.GetLogger("ErrorLogger");
            logFatal = LogManager.GetLogger("FatalLogger");

            // Because this goes through the Info logger, it lands only in the Info file.
            logInfo.Info("Logger initialized, logDir=" + logDir);
        }

        #endregion //构造方法

        #region 静态方法

        /// <summary>
        /// 配置Log4Net，适配根目录。
        /// </summary>
        /// <param name="logDir">主程序根目录</param>
        private static void ConfigureLog4Net(string logDir)
        {
            // One layout is shared by all five appenders: a date line, the message line, then a
            // blank line. ActivateOptions makes log4net parse the pattern before use.
            PatternLayout patternLayout = new PatternLayout("%date %newline%message %newline%newline");
            patternLayout.ActivateOptions();

            // The cast relies on log4net's default repository type being a Hierarchy.
            log4net.Repository.Hierarchy.Hierarchy hierarchy = (log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository();

            // 重载Log4Net根真正的写log文件对象
            hierarchy.Root.RemoveAllAppenders();
            // The earlier RemoveAllAppenders call lets Restart run this again without stacking
            // duplicate appenders, so the root ends with exactly five. Level.All lets every event
            // reach the appenders, and the filtering happens there.
            hierarchy.Root.Level = log4net.Core.Level.All;

            // Each appender gets the same value as its minimum and maximum level, so a Warn event,
            // for example, passes only WarnAppender and is written once.
            hierarchy.Root.AddAppender(CreateRollingAppender("DebugAppender", logDir + "Debug", log4net.Core.Level.Debug, log4net.Core.Level.Debug, patternLayout));
            hierarchy.Root.AddAppender(CreateRollingAppender("InfoAppender", logDir + "Info", log4net.Core.Level.Info, log4net.Core.Level.Info, patternLayout));
            hierarchy.Root.AddAppender(CreateRollingAppender("WarnAppender", logDir + "Warn", log4net.Core.Level.Warn, log4net.Core.Level.Warn, patternLayout));
            hierarchy.Root.AddAppender(CreateRollingAppender("ErrorAppender", logDir + "Error", log4net.Core.Level.Error, log4net.Core.Level.Error, patternLayout));
            hierarchy.Root.AddAppender(CreateRollingAppender("FatalAppender", logDir + "Fatal", log4net.Core.Level.Fatal, log4net.Core.Level.Fatal, patternLayout));

            // Marks the hierarchy as configured so log4net treats this programmatic setup as
            // complete.
            hierarchy.Configured = true;
        }
        /// <summary>
        /// With StaticLogFileName false, the file name is the base path followed by a four-digit
        /// year, a two-digit month and ".log", so a new file starts each month. Composite mode also
        /// rolls by size, and AppendToFile keeps text already written this month.
        /// </summary>
        private static RollingFileAppender CreateRollingAppender(string name, string file, log4net.Core.Level minLevel, log4net.Core.Level maxLevel, PatternLayout layout)
        {
            var appender = new RollingFileAppender
            {
                Name = name,
                File = file,
                AppendToFile = true,
                RollingStyle = RollingFileAppender.RollingMode.Composite,
                DatePattern = "yyyyMM'.log'",
                StaticLogFileName = false,
                Layout = layout
            };

            // Events whose level falls outside the range from minLevel to maxLevel are rejected by
            // this appender.
            appender.AddFilter(new log4net.Filter.LevelRangeFilter
            {
                LevelMin = minLevel,
                LevelMax = maxLevel,
            });

            // Applies the properties set above and opens the file; until this is called the
            // appender writes nothing.
            appender.ActivateOptions();

            return appender;
        }

        /// <summary>
        /// 获得日志记录器单例对象。
        /// </summary>
        /// <returns>日志记录器对象</returns>
        public static Logger GetInstance()
        {
            // The first call builds the logger, which also configures log4net. Later calls return
            // the same object.
            if (Instance == null)
            {
                Instance = new Logger();
            }
            return Instance;
        }

        /// <summary>
        /// 关闭Log（释放锁），主要方便读写Log文件夹。
        /// </summary>
        public static void Shutdown()
        {
            // The appenders are copied to an array before they are detached, so each one can still
            // be closed afterwards. Closing releases the file handles. Until Restart runs, the
            // root has no appenders and log calls write nothing.
            var repository = (log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository();
            var appenders = repository.Root.Appenders.ToArray();

            repository.Root.RemoveAllAppenders();

            foreach (var appender in appenders)
            {
                appender.Close();
            }
        }

        /// <summary>
        /// 重新打开Log（重建锁）。
        /// </summary>
        public static void Restart()
        {
            // With no instance there are no loggers to refresh, and the next GetInstance
            // configures log4net anyway.
            if (Instance == null) return;

            // Repeats the constructor's setup: rebuild the root appenders, then fetch the loggers
            // again for the existing instance.
            string logDir = AppDataPathHelper.GetLogsFolder() + "\\";
            ConfigureLog4Net(logDir);

            Instance.logDebug = LogManager.GetLogger("DebugLogger");
            Instance.logInfo = LogManager.GetLogger("InfoLogger");
            Instance.logWarn = LogManager.GetLogger("WarnLogger");
            Instance.logError = LogManager.GetLogger("ErrorLogger");
            Instance.logFatal = LogManager.GetLogger("FatalLogger");
        }
        #endregion //静态方法

        #region 实例方法

        /// <summary>
        /// 向日志文件中记录日志信息。
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="msg">日志信息</param>
        public void Log(LogType logType, string msg)
        {
            // Any LogType value not listed below matches no case and is dropped silently.
            lock (locker)
            {
                switch (logType)
                {
                    case LogType.Debug:
                        if (logDebug.IsDebugEnabled) logDebug.Debug(msg); break;
                    case LogType.Info:
                        if (logInfo.IsInfoEnabled) logInfo.Info(msg); break;
                    case LogType.Warn:
                        if (logWarn.IsWarnEnabled) logWarn.Warn(msg); break;
                    case LogType.Error:
                        if (logError.IsErrorEnabled) logError.Error(msg); break;
                    case LogType.Fatal:
                        if (logFatal.IsFatalEnabled) logFatal.Fatal(msg); break;
                }
            }
        }

        /// <summary>
        /// 向日志文件中记录日志异常。
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="ex">日志异常</param>
        public void Log(LogType logType, Exception ex)
        {
            // Routes exactly like the string overload, but passes the exception object to log4net
            // as the message.
            lock (locker)
            {
                switch (logType)
                {
                    case LogType.Debug:
                        if (logDebug.IsDebugEnabled) logDebug.Debug(ex); break;
                    case LogType.Info:
                        if (logInfo.IsInfoEnabled) logInfo.Info(ex); break;
                    case LogType.Warn:
                        if (logWarn.IsWarnEnabled) logWarn.Warn(ex); break;
                    case LogType.Error:
                        if (logError.IsErrorEnabled) logError.Error(ex); break;
                    case LogType.Fatal:
                        if (logFatal.IsFatalEnabled) logFatal.Fatal(ex); break;
                }
            }
        }

        /// <summary>
        /// Writes each string as one line to ConnectionLog.txt in the logs folder. The file is
        /// truncated first, so it holds only the latest list. Exceptions reach the caller.
        /// </summary>
        public void Log(List<string> info)
        {
            string newFile = Path.Combine(AppDataPathHelper.GetLogsFolder(), "ConnectionLog.txt");
            lock (locker)
            {
                // 声明一个文件流对象   

                if (!File.Exists(newFile))
                {
                    FileInfo fileInfo = new FileInfo(newFile);

                    if (!fileInfo.Directory.Exists)
                    {
                        fileInfo.Create();
                    }
                }

                // FileMode.Create truncates an existing file before anything is written, so a null
                // list, which throws in the foreach, still leaves the file empty.
                FileStream fs = new FileStream(newFile, FileMode.Create, FileAccess.Write);
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    foreach (var record in info)
                    {
                        sw.WriteLine(record);
                    }

                    sw.Flush();
                    sw.Close();
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Same dump as Log(List&lt;string&gt;), but into Select.txt.
        /// </summary>
        public void Log1(List<string> info)
        {
            // Any exception raised while finding the folder or writing the file is caught and
            // discarded, so callers never see a failure.
            try
            {
                lock (locker)
                {
                    string newFile = Path.Combine(AppDataPathHelper.GetLogsFolder(), "Select.txt");

                    // 声明一个文件流对象   

                    if (!File.Exists(newFile))
                    {
                        FileInfo fileInfo = new FileInfo(newFile);

                        if (!fileInfo.Directory.Exists)
                        {
                            fileInfo.Create();
                        }
                    }

                    FileStream fs = new FileStream(newFile, FileMode.Create, FileAccess.Write);
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        foreach (var record in info)
                        {
                            sw.WriteLine(record);
                        }

                        sw.Flush();
                        sw.Close();
                        fs.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
            
        }
        #endregion //实例方法

        #endregion //方法定义
    }
}
