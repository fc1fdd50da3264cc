/*
 * Keeps the game clock. Start loads the time of day and the day count from the world folder and
 * starts a background loop that adds one to the time of day each second, wraps it at 1440 and
 * counts the day. The time of day is written to disk periodically and the day count on each
 * rollover, and Stop writes both. Packet 22 is answered to the sender with the current pair as
 * packet 23, and every read or write of the clock and its files happens under one mutex.
 */
using BlitzBit;
using Config.Runtime;
using System;
using System.IO;
using System.Text;
using System.Threading;

public static class DayClock
{
    private static Mutex mutex = new Mutex();

    /// <summary>
    /// Counts down the ticks until the next time-of-day save. A negative value triggers the save
    /// and resets the counter to 30.
    /// </summary>
    private static int saveTimer = 0;
    private static bool keepRunning = false;

    public static void Setup()
    {
        Network.tcpServer.AddPacket(22, (int senderId, byte[] e) =>
        {
            mutex.WaitOne();
            try
            {
                BlitPacket packet = new BlitPacket();
                packet.Append(Epoch.Day);
                packet.Append(Epoch.DayCount);
                Network.tcpServer.RelayTo(23, senderId, packet.ToArray());
            }
            finally { mutex.ReleaseMutex(); }
        });
    }

    public static void Start()
    {
        keepRunning = true;
        mutex.WaitOne();
        try
        {
            string path = Values.WorldPath + "/day.epoch";
            Epoch.Day = 0f;
            if (File.Exists(path))
            {
                // Only the first four bytes are read, matching the single-precision value that the
                // loop and Stop write.
                Epoch.Day = BitConverter.ToSingle(File.ReadAllBytes(path), 0);
            }
            string path2 = Values.WorldPath + "/day.count.epoch";
            Epoch.DayCount = 0;
            if (File.Exists(path2))
            {
                Epoch.DayCount = BitConverter.ToInt32(File.ReadAllBytes(path2), 0);
            }
            Bratevan.Logging.Log("Day count: " + Epoch.DayCount);
            new System.Threading.Thread(() => { Loop(); }).Start();
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static void Loop()
    {
        while (keepRunning)
        {
            Thread.Sleep(1000);
            mutex.WaitOne();
            try
            {
                // Starting from 0, the first save falls on the 2nd tick and later saves every 32nd
                // tick: counting 30 down to -1 takes 31 ticks, plus the saving tick. The saved
                // value is the one before this tick's increment.
                if (saveTimer < 0)
                {
                    saveTimer = 30;
                    File.WriteAllBytes(Values.WorldPath + "/day.epoch", BitConverter.GetBytes(Epoch.Day));
                }
                else
                {
                    saveTimer--;
                }
                Epoch.Day++;
                // At one tick per second, a full cycle of 1440 ticks lasts 24 real minutes.
                if (Epoch.Day >= 1440f)
                {
                    Epoch.Day = 0;
                    string path2 = Values.WorldPath + "/day.count.epoch";
                    Epoch.DayCount++;
                    File.WriteAllBytes(path2, BitConverter.GetBytes(Epoch.DayCount));
                    Bratevan.Logging.Log("A Day has passed. It's been " + Epoch.DayCount + " Days..");
                }
            }
            finally { mutex.ReleaseMutex(); }
        }
    }

    public static void Stop()
    {
        // Clearing the flag does not wait for the loop thread, which only checks it at the top of
        // its next pass and may still run one more tick.
        keepRunning = false;
        mutex.WaitOne();
        try
        {
            string path = Values.WorldPath + "/day.epoch";
            string path2 = Values.WorldPath + "/day.count.epoch";
            File.WriteAllBytes(path, BitConverter.GetBytes(Epoch.Day));
            File.WriteAllBytes(path2, BitConverter.GetBytes(Epoch.DayCount));
        }
        finally { mutex.ReleaseMutex(); }
    }
}
