/*
 * Handles furnace open and close packets the way chests are handled, and also keeps the furnace
 * block in the world in step with its saved state. Opening locks the furnace to the sender, loads
 * its bytes, sets the block to lit or unlit, and replies with the bytes as packet 29. Closing
 * checks that the sender holds the furnace, unlocks it, saves the new bytes and sets the block
 * again. Furnace bytes are stored in the world's meta folder under "F" plus the coordinate key,
 * guarded by this class's mutex.
 */
using BufferSharp;
using Config.Runtime;
using System.IO;
using System.Threading;
using static Network;

public static class FurnaceSystem
{
    private static Mutex mutex = new Mutex();

    public static void Setup()
    {
        tcpServer.AddPacket(30, (int senderId, byte[] e) =>
        {
            BlitzBit.BlitPacket p = new BlitzBit.BlitPacket(e);
            int x = p.GetInt32();
            int y = p.GetInt32();
            int z = p.GetInt32();
            // Uses the same coordinate key as chests, e.g. (3, -5, 10) gives "3o-5o10", stored as
            // meta/F3o-5o10.
            string furnaceKey = x + "o" + y + "o" + z;
            // A furnace that is already open gets no reply, even when the sender is the one
            // holding it.
            if (FurnaceLock.FurnaceIsLocked(furnaceKey)) { return; }
            FurnaceLock.LockFurnace(senderId, furnaceKey);
            byte[] fdata = FurnaceSystem.LoadFurnaceData(furnaceKey);
            // Setting the block on every open brings the lit state back in line with the stored
            // data.
            CheckFurnaceOnOff(x, y, z, fdata);
            BlitzBit.BlitPacket res = new BlitzBit.BlitPacket();
            res.Append(x);
            res.Append(y);
            res.Append(z);
            res.Append(fdata);
            tcpServer.RelayTo(29, senderId, res.ToArray());
        });

        tcpServer.AddPacket(31, (int senderId, byte[] e) =>
        {
            BlitzBit.BlitPacket p = new BlitzBit.BlitPacket(e);
            int x = p.GetInt32();
            int y = p.GetInt32();
            int z = p.GetInt32();
            string furnaceKey = x + "o" + y + "o" + z;
            // Only the holder of exactly this furnace may close it and write its data.
            if (!HoldsFurnaceLock(senderId, furnaceKey)) { return; }
            FurnaceLock.UnlockFurnace(senderId);
            byte[] fdata = p.GetByteArray();
            FurnaceSystem.SaveFurnaceData(furnaceKey, fdata);
            CheckFurnaceOnOff(x, y, z, fdata);
        });
    }

    private static bool HoldsFurnaceLock(int user, string furnaceKey)
    {
        FurnaceLock.mutex.WaitOne();
        try
        {
            return FurnaceLock.furnaceLocks.TryGetValue(user, out string held) && held == furnaceKey;
        }
        finally { FurnaceLock.mutex.ReleaseMutex(); }
    }

    /// <summary>
    /// Null or empty data sets the unlit block without parsing. Otherwise the data is read as a
    /// UInt16, a byte array and a second UInt16, and only when both UInt16 values are 1 does the
    /// block become FurnaceOn; every other case sets Furnace.
    /// </summary>
    private static void CheckFurnaceOnOff(int x, int y, int z, byte[] data)
    {
        if (data == null) { BlockUpdateFunctions.Set(x, y, z, BlockId.Furnace); return; }
        if (data.Length == 0) { BlockUpdateFunctions.Set(x, y, z, BlockId.Furnace); return; }
        BufferBuilder r = new BufferBuilder(data);
        if (r.GetUInt16() == 1)
        {
            // The byte array is read only to move past it to the second UInt16.
            r.GetByteArray();
            if (r.GetUInt16() == 1)
            {
                BlockUpdateFunctions.Set(x, y, z, BlockId.FurnaceOn);
                return;
            }
        }
        BlockUpdateFunctions.Set(x, y, z, BlockId.Furnace);
    }

    public static void SaveFurnaceData(string key, byte[] value)
    {
        mutex.WaitOne();
        try
        {
            string path = Values.WorldPath + "/meta/F" + key;
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            File.WriteAllBytes(path, value);
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static byte[] LoadFurnaceData(string key)
    {
        mutex.WaitOne();
        try
        {
            string path = Values.WorldPath + "/meta/F" + key;
            if (!File.Exists(path))
            {
                // A furnace with no saved data loads as an empty array, which CheckFurnaceOnOff
                // treats as unlit.
                return new byte[0];
            }
            return File.ReadAllBytes(path);
        }
        finally { mutex.ReleaseMutex(); }
    }
}
