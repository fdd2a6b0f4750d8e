// Stand-in for the host program's library: its logger, writing to standard error.
namespace MT.Framework.LogManager
{
    using System;

    public enum LogLevel { Debug, Warning, Error }

    public static class MTLogger
    {
        public static void WriteLog(string message, LogLevel level)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, message);
        }

        public static void WriteLog(string message, Exception ex, LogLevel level)
        {
            WriteLog(message + " " + ex, level);
        }
    }
}
