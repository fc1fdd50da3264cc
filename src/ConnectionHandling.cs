/*
 * Runs the first exchange on each newly caught TCP connection, where one value read from the
 * stream picks a ping, a player login, a chunk connection or a drop. A ping gets the player count
 * and an optional icon, and the connection closes after the client answers. A login is checked for
 * version and username, gets its saved data and client id, may upload its skin, and is then
 * registered with PlayerManager and handed to the TCP server. A chunk connection moves to its own
 * thread, and any failing exchange is logged and closed.
 */
using System.Net.Sockets;
using System.IO;
using System.Threading;

using BufferSharp;
using BlitzBit;
using Bratevan;

public static class ConnectionHandling
{
    public static void OnClientCatch(TcpClient client)
    {
        //---- identify

        switch(NetworkFunctions.RecvOne(client.GetStream()))
        {
            case 0:
                HandlePing(client);
                break;
            case 1:
                HandleStandardClient(client);
                break;
            case 2:
                HandleChunkClient(client);
                break;
            default:
                HandleUnknownClient(client);
                break;
        }
    }

    #region Handlers

    /// <summary>
    /// Replies with the player count followed by the icon bytes, then waits for one value from the
    /// client before closing both the stream and the client.
    /// </summary>
    private static void HandlePing(TcpClient client)
    {
        //-- endpoint var for debug

        string endpoint = client.Client.RemoteEndPoint.ToString();

        try
        {
            //---- stream

            NetworkStream stream = client.GetStream();

            //-- default empty icon

            byte[] icon = new byte[0];

            //-- check if custom icon exists

            if (File.Exists("server-icon.png"))
            {
                //-- pack

                byte[] imgData = File.ReadAllBytes("server-icon.png");

                //-- check the size

                if (imgData.Length > short.MaxValue)
                {
                    // An icon larger than short.MaxValue (32767) bytes is not sent, and the reply
                    // carries an empty icon instead.
                    Logging.Log("Server Icon ('server-icon.png') is too large!! Cannot exceed 32767 bytes!");
                }
                else
                    icon = imgData;
            }

            //-- package buffer

            BufferBuilder bb = new BufferBuilder();
            bb.Append(PlayerManager.GetPlayers().Length);
            bb.Append(icon);

            //-- send

            NetworkFunctions.Send(stream, bb.ToArray());

            //-- confirm recieve

            NetworkFunctions.RecvOne(stream);

            //-- close

            stream.Close();
            client.Close();

            //-- log

            Logging.Log("Ping from: " + endpoint + ", response was: " + bb.Size + " bytes.");
        }
        catch
        {
            //-- log

            Logging.Log("Ping from: " + endpoint + ", failed to respond!");

            //-- drop

            client.Close();
        }
    }

    private static void HandleStandardClient(TcpClient client)
    {
        //-- endpoint var for debug

        string endpoint = client.Client.RemoteEndPoint.ToString(); 

        Logging.Log("Standard-Client: " + endpoint);

        try
        {
            //---- stream

            NetworkStream stream = client.GetStream();

            //-- receieve

            BlitPacket connectionRequest = new BlitPacket(NetworkFunctions.Recv(stream));

            // The request must hold three strings in this order: username, skin hash, version.
            string username = connectionRequest.GetString();
            string skinhash = connectionRequest.GetString();
            string versionString = connectionRequest.GetString();

            //-- version check

            if (versionString != Config.Runtime.Values.Version)
            {
                //-- make response

                BlitPacket response1 = new BlitPacket();
                // A rejection is -1 followed by a title and a message, and the server still waits
                // for one value from the client before closing, as the ping does.
                response1.Append(-1);
                response1.Append("Failed to Initialize!");
                response1.Append("Missmatching client version. The sever is on '" + Config.Runtime.Values.Version + "', and you are on '" + versionString + "'. Please use the correct version.");

                //-- send

                NetworkFunctions.Send(stream, response1.ToArray());

                //-- wait for response

                NetworkFunctions.RecvOne(stream);

                //-- log

                Logging.Log(endpoint + " had wrong version '" + versionString + "'.");

                //-- cleanup and drop

                stream.Close();
                client.Close();
                return;
            }

            //-- username taken check

            if (PlayerManager.UsernameIsOnline(username))
            {
                //-- make response

                BlitPacket response2 = new BlitPacket();
                response2.Append(-1);
                response2.Append("Username taken!");
                response2.Append("A player with the username '" + username + "' is already connected to this server.");

                //-- send

                NetworkFunctions.Send(stream, response2.ToArray());

                //-- wait for response

                NetworkFunctions.RecvOne(stream);

                //-- log

                Logging.Log(endpoint + " username '" + username + "' was taken.");

                //-- cleanup and drop

                stream.Close();
                client.Close();
                return;
            }

            //-- init

            bool needSkin = !Skindex.SkinCached(skinhash);
            BlitPacket response3 = new BlitPacket();
            // An accepted reply holds 0, then a skin-request flag (1 when the hash is not cached
            // yet), then the stored player data (empty when none was saved), then the id this
            // client will carry.
            response3.Append(0);
            response3.Append(needSkin ? 1 : 0);
            response3.Append(PlayerData.LoadData(username));
            // client.GetHashCode() is the client id used throughout, and the same value is stored
            // in ChunkServerCache and PlayerInfo, which keeps the two in step.
            response3.Append(client.GetHashCode());

            //-- send

            NetworkFunctions.Send(stream, response3.ToArray());

            //-- cache skin

            if (needSkin)
            {
                //-- get skin

                Skindex.CacheSkin(skinhash, NetworkFunctions.Recv(stream));

                //-- respond

                NetworkFunctions.SendOne(stream, 1);
            }

            //-- cache

            ChunkServerCache.AddClientEntry(client.GetHashCode());

            //-- wait for response

            NetworkFunctions.RecvOne(stream);

            //-- log

            Logging.Log(endpoint + " has logged in as '" + username + "'.");

            //-- sync new player

            PlayerManager.AddPlayer(new PlayerInfo() { clientId = client.GetHashCode(), username = username, skinhash = skinhash });
            // The player is added before the client is handed to the TCP server. Lookups by this
            // id from then on, such as NetworkEvents.OnClientConnect, which does nothing on a
            // miss, therefore find the entry.
            Network.tcpServer.InsertClient(client);
        }
        catch
        {
            //-- log

            Logging.Log("Standard-Client: " + endpoint + ", failed to initialize!");

            //-- drop

            client.Close();
        }
    }

    private static void HandleChunkClient(TcpClient client)
    {
        //-- log

        string endpoint = client.Client.RemoteEndPoint.ToString();
        Logging.Log("Chunk-Client: " + endpoint);

        //-- launch on new thread

        new Thread(() =>
        {
            // The chunk connection runs on its own thread, so the caller returns at once; any
            // exception it throws ends here with a log line and the client closed.
            try
            {
                ChunkServer.HandleChunkClient(client);
            }
            catch
            {
                Logging.Log("Chunk-Client: " + endpoint + ", connection lost!");
                client.Close();
            }
        }).Start();
    }

    private static void HandleUnknownClient(TcpClient client)
    {
        //-- log

        Logging.Log("Dropping Unknown Client: " + client.Client.RemoteEndPoint.ToString());

        //-- close

        client.Close();
    }

    #endregion
}
