/*
 * Logs by appending one line per call to a file, opening and closing it each time; each line holds
 * the local time to milliseconds, the level name and the message.
 */
using System;
using System.IO;

namespace Utils.Logging
{
    public class FileLogger : ILogger
    {
        public string FilePath { get; set; }
        public FileLogger(string filePath)
        {
            FilePath = filePath;
        }

        public void Log(LogLevel level, string message)
        {
            string logEntry = string.Format("{0} - {1}: {2}", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss:fff"), level, message);
            File.AppendAllText(FilePath, logEntry + Environment.NewLine);
        }
    }
}
