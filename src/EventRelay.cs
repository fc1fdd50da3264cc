/*
 * Registers server packet handlers that forward client data. A user-data request goes only to the
 * client named in it, while requests for all user data and chunk uploads go to every client.
 */
using System.Text;
using BlitzBit;
using Torlelix.Data.Blocks;

public static class EventRelay
{
    public static void Setup()
    {
        Network.tcpServer.AddPacket((int)Packet.ReqUserData, (senderId, e) =>
        {
            BlitzBit.BlitPacket p = new BlitzBit.BlitPacket(e);
            // The username is read from the payload, but the unmodified bytes e are what get
            // relayed.
            Network.tcpServer.RelayTo((int)Packet.SendUserData, PlayerManager.GetIdFromUsername(p.GetString()), e);
        });
        Network.tcpServer.AddPacket((int)Packet.ReqAllUserData, (senderId, e) =>
        {
            Network.tcpServer.RelayAll((int)Packet.SendAllUserData, e);
        });
        Network.tcpServer.AddPacket((int)Packet.SendUserChunk, (senderId, e) =>
        {
            Network.tcpServer.RelayAll((int)Packet.RecvUserChunk, e);
        });
    }
}
