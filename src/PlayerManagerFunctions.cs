/*
 * Builds and sends the player-list packets: packet 1 announces a player with name and skin hash,
 * and packet 2 announces a departure by name. One mutex makes the three methods run one at a time.
 */
using System.Threading;

using BlitzBit;

/// <summary>
/// Sub-functions for PlayerManager.
/// </summary>
public static class PlayerManagerFunctions
{
    static Mutex mutex = new Mutex();

    public static void BroadcastJoin(int clientId, string username, string skinhash)
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            //-- package

            BlitPacket packet = new BlitPacket();
            packet.Append(username);
            packet.Append(skinhash);

            //-- broadcast

            Network.tcpServer.RelayExclude(1, packet.ToArray(), clientId);
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    public static void BroadcastLeave(int clientId, string username)
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            //-- package

            BlitPacket packet = new BlitPacket();
            packet.Append(username);

            //-- broadcast

            Network.tcpServer.RelayExclude(2, packet.ToArray(), clientId);
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    /// <summary>
    /// Sends the newcomer one packet 1 for each other online player, in the same layout as
    /// BroadcastJoin. It takes PlayerManager's mutex, through GetPlayers, while holding this
    /// class's own.
    /// </summary>
    public static void SyncPlayersTo(int clientId)
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            //-- select if

            foreach (PlayerInfo player in PlayerManager.GetPlayers())
                if (player.clientId != clientId)
                {
                    //-- send

                    BlitPacket packet = new BlitPacket();
                    packet.Append(player.username);
                    packet.Append(player.skinhash);

                    Network.tcpServer.RelayTo(1, clientId, packet.ToArray());
                }
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }
}
