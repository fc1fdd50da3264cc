/*
 * Handles chest open and close packets. Opening locks the chest to the sender and replies with its
 * stored bytes as packet 25. Closing checks that the sender still holds that chest, releases it
 * and writes the new bytes. Chests are keyed by their coordinates joined with "o", each key maps
 * to one file under the world's stow folder, and reads and writes of those files share one mutex.
 */
using Config.Runtime;
using BufferSharp;
using System.IO;
using System.Threading;
using static Network;

public static class ChestSystem
{
    private static Mutex mutex = new Mutex();

    public static void Setup()
    {
        tcpServer.AddPacket(24, (int senderId, byte[] e) =>
        {
            BlitzBit.BlitPacket p = new BlitzBit.BlitPacket(e);
            int x = p.GetInt32();
            int y = p.GetInt32();
            int z = p.GetInt32();
            // Example: a chest at (3, -5, 10) gets the key "3o-5o10".
            string chestKey = x + "o" + y + "o" + z;
            // A chest already held by any user, including this sender, gets no reply at all.
            if (ChestLock.ChestIsLocked(chestKey)) { return; }
            ChestLock.LockChest(senderId, chestKey);
            BlitzBit.BlitPacket res = new BlitzBit.BlitPacket();
            res.Append(x);
            res.Append(y);
            res.Append(z);
            res.Append(ChestSystem.LoadChestData(chestKey));
            tcpServer.RelayTo(25, senderId, res.ToArray());
        });

        tcpServer.AddPacket(26, (int senderId, byte[] e) =>
        {
            BlitzBit.BlitPacket p = new BlitzBit.BlitPacket(e);
            int x = p.GetInt32();
            int y = p.GetInt32();
            int z = p.GetInt32();
            string chestKey = x + "o" + y + "o" + z;
            // Close packets from users who do not hold exactly this chest are ignored, so one user
            // cannot overwrite a chest another user has open.
            if (!HoldsChestLock(senderId, chestKey)) { return; }
            ChestLock.UnlockChest(senderId);
            ChestSystem.SaveChestData(chestKey, p.GetByteArray());
        });
    }

    /// <summary>
    /// Takes ChestLock's own mutex, so this read of its dictionary cannot interleave with its lock
    /// and unlock calls.
    /// </summary>
    private static bool HoldsChestLock(int user, string chestKey)
    {
        ChestLock.mutex.WaitOne();
        try
        {
            return ChestLock.chestLocks.TryGetValue(user, out string held) && held == chestKey;
        }
        finally { ChestLock.mutex.ReleaseMutex(); }
    }

    public static void SaveChestData(string key, byte[] value)
    {
        mutex.WaitOne();
        try
        {
        string path = Values.WorldPath + "/stow/" + key;
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        File.WriteAllBytes(path, value);
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static byte[] LoadChestData(string key)
    {
        mutex.WaitOne();
        try
        {
        string path = Values.WorldPath + "/stow/" + key;
        if (!File.Exists(path))
        {
            // A chest that was never saved reads as an empty array instead of failing.
            return new byte[0];
        }
        return File.ReadAllBytes(path);
        }
        finally { mutex.ReleaseMutex(); }
    }
}
