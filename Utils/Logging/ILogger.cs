/*
 * Four severity levels and the one-method logger contract that FileLogger implements.
 */
namespace Utils.Logging
{
    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARN,
        ERROR
    }

    interface ILogger
    {
        void Log(LogLevel level, string message);
    }
}
