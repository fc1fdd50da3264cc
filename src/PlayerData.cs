/*
 * Stores each player's data as raw bytes, one file per username, under the world's player folder.
 * Packet 33 from a client overwrites its file. LoadData returns those bytes, or an empty array,
 * for the login reply.
 */
using BlitzBit;
using Bratevan;
using System;
using System.IO;

/// <summary>
/// Handles saving player data.
/// </summary>
public static class PlayerData
{
    public static void Setup()
    {
        //---- listen for player data

        Network.tcpServer.AddPacket(33, (int senderId, byte[] data) =>
        {
            //-- save

            SaveData(PlayerManager.GetUsernameFromId(senderId), data);
        });
    }

    public static void SaveData(string username, byte[] data)
    {
        //-- path

        string path = GetPlayerPath(username);

        if (path == null)
            return;
        
        //-- write

        if (File.Exists(path))
            File.Delete(path);

        File.WriteAllBytes(path, data);

        //-- log

        Logging.Log("Saved playerdata for '" + username + "', size of: " + data.Length);
    }

    public static byte[] LoadData(string username)
    {
        //-- path

        string path = GetPlayerPath(username);

        //-- decide

        if (path == null || !File.Exists(path))
            return new byte[0];

        return File.ReadAllBytes(path);
    }

    private static string GetPlayerPath(string username)
    {
        try
        {
            string folder = Path.GetFullPath(Config.Runtime.Values.WorldPath + "/player/");
            // Slashes in the name become underscores, so "../x" becomes the plain file name
            // ".._x". A path that resolves outside the folder gives null, and so does one equal to
            // the folder itself, which is what an empty name produces.
            string path = Path.GetFullPath(folder + username.Replace('/', '_'));

            if (path.Length <= folder.Length || !path.StartsWith(folder, StringComparison.Ordinal))
                return null;

            return path;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
