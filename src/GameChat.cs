/*
 * Relays chat. Setup registers a handler for packet 27 that puts the sender's username in front of
 * the text and sends it to everyone. The three Message methods each log a text and send it as
 * packet 28, to all clients, to one client, or to all but one.
 */
using BlitzBit;

using Bratevan;

public static class GameChat
{
    public static void Setup()
    {
        //---- listen for a message

        Network.tcpServer.AddPacket(27, (int senderId, byte[] data) =>
        {
            //-- receive

            BlitPacket receive = new BlitPacket(data);

            // An id with no registered player gives an empty name, so the line comes out as "<>
            // hi".
            string username = PlayerManager.GetUsernameFromId(senderId);
            string theirMessage = receive.GetString();

            //-- distribute

            MessageAll("<" + username + "> " + theirMessage);
        });
    }

    public static void MessageAll(string message)
    {
        //-- log

        Logging.Log(message);

        //-- package

        BlitPacket packet = new BlitPacket();
        packet.Append(message);

        //-- send

        Network.tcpServer.RelayAll(28, packet.ToArray());
    }

    public static void MessageTo(int recipientId, string message)
    {
        //-- log

        Logging.Log(message);

        //-- package

        BlitPacket packet = new BlitPacket();
        packet.Append(message);

        //-- send

        Network.tcpServer.RelayTo(28, recipientId, packet.ToArray());
    }

    public static void MessageExclude(int excludedId, string message)
    {
        //-- log

        Logging.Log(message);

        //-- package

        BlitPacket packet = new BlitPacket();
        packet.Append(message);

        //-- send

        Network.tcpServer.RelayExclude(28, packet.ToArray(), excludedId);
    }
}
