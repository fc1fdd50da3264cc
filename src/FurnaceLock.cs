/*
 * Tracks which furnace each user has open, mapping user id to furnace key under a public mutex
 * that FurnaceSystem also takes directly. A user holds at most one furnace: locking another
 * replaces the entry, and unlocking removes it whichever furnace it named.
 */
using System.Collections.Generic;

public static class FurnaceLock
{
    public static System.Threading.Mutex mutex = new System.Threading.Mutex();

    public static Dictionary<int, string> furnaceLocks = new Dictionary<int, string>();

    public static bool FurnaceIsLocked(string furnaceKey)
    {
        mutex.WaitOne();
        try
        {
            // A furnace counts as locked if any user's entry names it, which means scanning every
            // entry.
            return furnaceLocks.ContainsValue(furnaceKey);
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static void LockFurnace(int user, string furnaceKey)
    {
        mutex.WaitOne();
        try
        {
            if (!furnaceLocks.ContainsKey(user))
            {
                furnaceLocks.Add(user, "");
            }
            // Assigning here records the new furnace and also releases whichever one the user held
            // before.
            furnaceLocks[user] = furnaceKey;
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static void UnlockFurnace(int user)
    {
        mutex.WaitOne();
        try
        {
            if (furnaceLocks.ContainsKey(user))
            {
                furnaceLocks.Remove(user);
            }
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static void ClearFurnaceLocks()
    {
        mutex.WaitOne();
        try
        {
            furnaceLocks.Clear();
        }
        finally { mutex.ReleaseMutex(); }
    }
}
