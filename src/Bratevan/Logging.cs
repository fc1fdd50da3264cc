using System;
using System.IO;
using System.Threading;

namespace Bratevan
{
    /// <summary>
    /// Writes timestamped lines to the console and to the log file that StartNewLog begins.
    /// </summary>
    public static class Logging
    {
        private static Mutex mutex = new();
        private static string logPath;

        /// <summary>
        /// Begins a new log file under logs/, named after the current time.
        /// </summary>
        public static void StartNewLog()
        {
            Directory.CreateDirectory("logs");
            logPath = Path.GetFullPath("logs/" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".log");
        }

        public static void Log(string message)
        {
            string line = "[" + DateTime.Now.ToString("HH:mm:ss") + "] " + message;
            mutex.WaitOne();
            try
            {
                Console.WriteLine(line);
                if (logPath != null)
                {
                    File.AppendAllText(logPath, line + Environment.NewLine);
                }
            }
            finally { mutex.ReleaseMutex(); }
        }

        public static void Log(string tag, string message)
        {
            Log("[" + tag + "] " + message);
        }
    }
}
