/*
 * Receives chat commands as packet 32, logs each one with the sender's username, and dispatches on
 * the first space-separated word.
 */
using BlitzBit;
using System;
using System.Text;
using static Network;

public static class CommandEngine
{
    public static void Setup()
    {
        tcpServer.AddPacket(32, (senderId, msg) =>
        {
            BlitPacket p = new BlitPacket(msg);
            string command = p.GetString();
            Bratevan.Logging.Log(PlayerManager.GetUsernameFromId(senderId)
                + " executed command: " + command);
            ProcessCommand(senderId, command);
        });
    }

    private static void ProcessCommand(int senderId, string input)
    {
        // Splitting on single spaces leaves the command in args[0] and passes it on as well, e.g.
        // "/time 600" gives ["/time", "600"]. Repeated spaces yield empty entries.
        var args = new string[] { input };
        if (input.Contains(" ")) { args = input.Split(' '); }
        string command = args[0];
        switch (command)
        {
            case "/time":
                Command.General.Time(senderId, args);
                break;
            default:
                // Anything unmatched, including text without the leading slash, is answered only
                // to the sender.
                GameChat.MessageTo(senderId, "<color=red>Unknown Command!</color>");
                break;
        }
    }
}
