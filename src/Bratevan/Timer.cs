using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Threading;

namespace Bratevan
{
    /// <summary>
    /// Class to keep track of time deltas in programs. Returns MS. Requires an integer to identify it.
    /// </summary>
    public static class Timer
    {
        private static Mutex mutex = new();
        private static Dictionary<int, Stopwatch> timers = new();

        /// <summary>
        /// Starts a timer hold in memory. The integer is used to identify the timer.
        /// </summary>
        /// <param name="id"></param>
        public static void Start(int id)
        {
            mutex.WaitOne();
            try
            {
                if (!timers.ContainsKey(id))
                {
                    timers.Add(id, new());
                }
                timers[id].Start();
            }
            finally { mutex.ReleaseMutex(); }
        }

        /// <summary>
        /// Stops a timer, if already exists, freezes it and returns milliseconds as double.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static double Stop(int id)
        {
            double elapsed = 0;
            mutex.WaitOne();
            try
            {
                if (!timers.ContainsKey(id))
                {
                    timers.Add(id, new());
                }
                timers[id].Stop();
                elapsed = timers[id].Elapsed.TotalMilliseconds;
                timers.Remove(id);
            }
            finally { mutex.ReleaseMutex(); }
            return elapsed;
        }

        /// <summary>
        /// This method stops all currently tracked timers and removes them.
        /// </summary>
        public static void StopAll()
        {
            mutex.WaitOne();
            try
            {
                foreach (var d in new List<int>(timers.Keys))
                {
                    timers[d].Stop();
                    timers.Remove(d);
                }
            }
            finally { mutex.ReleaseMutex(); }
        }
    }
}
