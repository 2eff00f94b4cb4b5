// Stand-in for clUtils.log, the log part of the author's own utility library (not published).
using System;

namespace clUtils.log
{
    public enum LogLevel
    {
        Debug
    }

    public interface ILogger
    {
        LogLevel[] OutputLogLevel { get; set; }
    }

    public class ConsoleLogger : ILogger
    {
        public LogLevel[] OutputLogLevel { get; set; }
    }

    public class LoggerFactory
    {
        /// <summary>Creates the logger whose type the full type name names.</summary>
        public static ILogger CreateLogger(string typeName)
        {
            return (ILogger)Activator.CreateInstance(Type.GetType(typeName, true));
        }
    }
}
