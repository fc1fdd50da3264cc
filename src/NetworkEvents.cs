/*
 * Receives the TCP and UDP server callbacks. Log and error messages go to Logging. Client connect
 * and disconnect events become player announcements, player-list sync, chat notices and cleanup of
 * per-player state.
 */
using BlitzBit;

using Bratevan;
using Drifture;
using System.Net.Sockets;

/// <summary>
/// Handled network events.
/// </summary>
public static class NetworkEvents
{
    public static void OnLog(string message)
    {
        Logging.Log(message);
    }

    public static void OnError(string message)
    {
        Logging.Log(" [ERROR] " + message);
    }

    public static void OnUnknownPacket(int senderId, int packetId, byte[] data)
    {
        Logging.Log(senderId + ": Sent an Unknown-Packet of size: " + data.Length);
    }

    public static void OnClientConnect(int clientId)
    {
        PlayerInfo playerInfo = PlayerManager.GetPlayerById(clientId);

        if (playerInfo == null)
            return;

        PlayerManagerFunctions.BroadcastJoin(clientId, playerInfo.username, playerInfo.skinhash);
        // The newcomer is first announced to the others, then receives one join packet for each
        // player already online.
        PlayerManagerFunctions.SyncPlayersTo(clientId);
        GameChat.MessageAll("<color=yellow>" + playerInfo.username + " joined the game</color>");
    }

    public static void OnClientDisconnect(int clientId)
    {
        PlayerInfo playerInfo = PlayerManager.GetPlayerById(clientId);

        if (playerInfo == null)
            return;

        //---- actions

        Submanager.ClearPlayerCache(playerInfo.username);
        EntityManager.ClearPlayerCache(playerInfo.username);

        ChunkServerCache.RemoveClientEntry(clientId);

        // The player is removed before NoOneOnline is checked, so the one leaving is not counted
        // as online.
        PlayerManager.RemovePlayer(playerInfo.username);

        // Releases the chest and furnace locks held under this client id; if nobody is left, all
        // chest locks are cleared below.
        ChestLock.UnlockChest(clientId);
        FurnaceLock.UnlockFurnace(clientId);

        //---- save

        SaveManager.SaveEntities(true);

        //---- if all left unlock all chests

        if (PlayerManager.NoOneOnline())
        {
            ChestLock.ClearChestLocks();
        }

        //---- broadcast

        PlayerManagerFunctions.BroadcastLeave(clientId, playerInfo.username);
        GameChat.MessageAll("<color=yellow>" + playerInfo.username + " left the game</color>");
    }

    #region Udp

    public static void OnUdpLog(string message)
    {
        Logging.Log(message);
    }

    public static void OnUdpError(string message)
    {
        Logging.Log(" [ERROR] " + message);
    }

    #endregion
}
