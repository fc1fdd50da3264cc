/*
 * Relays player position data unchanged. The TCP handler sends packet 0 to every client except its
 * sender, and the UDP handler relays packet 0 through the UDP server. Both use one shared mutex,
 * so only one relay runs at a time.
 */
using BlitzBit;
using System.Threading;

/// <summary>
/// Methods that handle any player action.
/// </summary>
public static class PlayerManagerActionEvents
{
    static Mutex mutex = new Mutex();

    public static void PlayerPosEnsure(int senderId, byte[] data)
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            //-- relay

            Network.tcpServer.RelayExclude(0, data, senderId);
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    public static void PlayerPosUpdate(byte[] data)
    {
        //---- lock

        mutex.WaitOne();

        try
        {
            //-- relay

            Network.udpServer.Relay(0, data);
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }
}
