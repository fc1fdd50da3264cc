/*
 * Keeps the list of logged-in players behind a single Mutex, which every method takes and releases
 * in a finally block. Entries are added at login and removed by username on disconnect. Lookups go
 * by client id or by username, and a failed lookup returns null, 0 or an empty string. Setup sends
 * TCP packet 0 and UDP packet 0 to PlayerManagerActionEvents.
 */
using System.Collections.Generic;
using System.Threading;

using BlitzBit;

/// <summary>
/// Manages players.
/// </summary>
public static class PlayerManager
{
    static Mutex mutex = new Mutex();
    static List<PlayerInfo> players = new List<PlayerInfo>();

    public static void AddPlayer(PlayerInfo player)
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            players.Add(player);
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    public static PlayerInfo[] GetPlayers()
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            // Returns a new array, so callers can iterate over it while the list changes; the
            // PlayerInfo objects inside it are still shared.
            return players.ToArray();
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    public static PlayerInfo GetPlayerById(int clientId)
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            //-- find

            foreach (PlayerInfo player in players)
                if (player.clientId == clientId)
                    return player;

            //-- not found
            return null;
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    public static void RemovePlayer(string username)
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            //-- all find

            PlayerInfo foundPlayer = null;

            // The loop keeps the last match, so when a username appears twice only its last entry
            // is removed.
            foreach (PlayerInfo player in players)
                if (player.username == username)
                    foundPlayer = player;

            //-- decide and remove

            if (foundPlayer != null)
                players.Remove(foundPlayer);
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    /// <summary>
    /// The comparison is exact and case-sensitive, so "Steve" and "steve" count as different names.
    /// </summary>
    public static bool UsernameIsOnline(string username)
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            //-- find

            foreach (PlayerInfo player in players)
                if (player.username == username)
                    return true;

            return false;
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    /// <summary>
    /// A miss returns 0, which a real client id could also equal.
    /// </summary>
    public static int GetIdFromUsername(string username)
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            //-- find

            foreach (PlayerInfo player in players)
                if (player.username == username)
                    return player.clientId;

            //-- not found

            return 0;
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    public static string GetUsernameFromId(int clientId)
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            //-- find

            foreach (PlayerInfo player in players)
                if (player.clientId == clientId)
                    return player.username;

            //-- not found

            return "";
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    public static bool NoOneOnline()
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            return players.Count == 0;
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    #region Network

    public static void Setup()
    {
        //---- listen for player attributes

        Network.tcpServer.AddPacket(0, PlayerManagerActionEvents.PlayerPosEnsure);
        Network.udpServer.AddPacket(0, PlayerManagerActionEvents.PlayerPosUpdate);
    }

    #endregion
}

/// <summary>
/// Holds info about a player.
/// </summary>
public class PlayerInfo
{
    /// <summary>
    /// Set at login from the TcpClient's hash code, the same id sent back to the client in its
    /// login reply.
    /// </summary>
    public int clientId;
    public string username;
    public string skinhash;
}
