/*
 * Holds a first-in, first-out queue of requested chunk locations for each client id, guarded by
 * one mutex. An entry exists from AddClientEntry until RemoveClientEntry. The chunk server treats
 * the entry's presence as the client being valid, and any requests still queued are discarded
 * along with the entry.
 */
using Torlelix.Data.Managers;
using Torlelix.Data.Storage.Structures;
using System.Collections.Generic;
using System.Threading;

public static class ChunkServerCache
{
    private static Mutex mutex = new Mutex();
    private static Dictionary<int, List<ChunkLoc>> chunkRequests = new Dictionary<int, List<ChunkLoc>>();

    public static void AddClientEntry(int clientId)
    {
        mutex.WaitOne();
        try
        {
            if (!chunkRequests.ContainsKey(clientId))
            {
                chunkRequests.Add(clientId, new List<ChunkLoc>());
            }
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static void RemoveClientEntry(int clientId)
    {
        mutex.WaitOne();
        try
        {
            if (chunkRequests.ContainsKey(clientId))
            {
                chunkRequests.Remove(clientId);
            }
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static bool ClientEntryValid(int clientId)
    {
        mutex.WaitOne();
        try
        {
            return chunkRequests.ContainsKey(clientId);
        }
        finally { mutex.ReleaseMutex(); }
    }

    /// <summary>
    /// Expects the entry to exist: for an unknown id the indexer throws KeyNotFoundException.
    /// </summary>
    public static bool QueueEmpty(int clientId)
    {
        mutex.WaitOne();
        try
        {
            return chunkRequests[clientId].Count == 0;
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static void AddToQueue(int clientId, ChunkLoc value)
    {
        mutex.WaitOne();
        try
        {
            if (!chunkRequests.ContainsKey(clientId))
            {
                // Requests for clients without an entry are dropped silently.
                return;
            }
            chunkRequests[clientId].Add(value);
        }
        finally {mutex.ReleaseMutex();}
    }

    /// <summary>
    /// Has the same precondition as QueueEmpty and also needs a non-empty queue. The oldest request
    /// comes out first.
    /// </summary>
    public static ChunkLoc PopQueue(int clientId)
    {
        mutex.WaitOne();
        try
        {
            var data = chunkRequests[clientId][0];
            chunkRequests[clientId].RemoveAt(0);
            return data;
        }
        finally {mutex.ReleaseMutex();}
    }
}
