/*
 * Tracks which chest each user has open, as a map from user id to chest key, under a public mutex
 * that ChestSystem also takes directly. A user holds at most one chest: locking another replaces
 * the entry, and unlocking drops the user's entry whatever chest it named.
 */
using System.Collections.Generic;

public static class ChestLock
{
    public static System.Threading.Mutex mutex = new System.Threading.Mutex();

    public static Dictionary<int, string> chestLocks = new Dictionary<int, string>();

    public static bool ChestIsLocked(string chestKey)
    {
        mutex.WaitOne();
        try
        {
            // A chest counts as locked if any user's entry names it, which means scanning every
            // entry.
            return chestLocks.ContainsValue(chestKey);
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static void LockChest(int user, string chestKey)
    {
        mutex.WaitOne();
        try
        {
            if (!chestLocks.ContainsKey(user))
            {
                chestLocks.Add(user, "");
            }
            // Overwriting the user's key records the new chest and frees whichever chest the user
            // held before.
            chestLocks[user] = chestKey;
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static void UnlockChest(int user)
    {
        mutex.WaitOne();
        try
        {
            if (chestLocks.ContainsKey(user))
            {
                chestLocks.Remove(user);
            }
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static void ClearChestLocks()
    {
        mutex.WaitOne();
        try
        {
            chestLocks.Clear();
        }
        finally { mutex.ReleaseMutex(); }
    }
}
