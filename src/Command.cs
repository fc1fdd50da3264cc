/*
 * Runs the chat command that changes the time of day. It checks the arguments, then either sets
 * Epoch.Day to a fixed value or adds a parsed number to it, and tells the sender what happened. It
 * then sends Day and DayCount to every connection.
 */
using BlitzBit;

public static class Command
{
    #region Categories

    public static class General
    {
        public static void Time(int senderId, string[] args)
        {
            // A subcommand is read from index 1 and a value from index 2. With fewer arguments,
            // the sender gets an error and the method returns before any broadcast.
            if (args.Length < 3)
            {
                GameChat.MessageTo(senderId, "<color=red>Failed to modify Time: Incorrect arguments!</color>");
                return;
            }

            if (args[1] == "set")
            {
                switch (args[2])
                {
                    case "day":
                        Epoch.Day = 100f;
                        GameChat.MessageTo(senderId, "Set the Time to Day!");
                        break;

                    case "night":
                        Epoch.Day = 820f;
                        GameChat.MessageTo(senderId, "Set the Time to Night!");
                        break;

                    default:
                        GameChat.MessageTo(senderId, "<color=red>Failed to set Time: Invalid arguments!</color>");
                        break;
                }

            }
            else if (args[1] == "add")
            {
                try
                {
                    // float.Parse throws on text that isn't a number, so the catch runs before
                    // Epoch.Day changes. For example, "add 50" when Day is 100 gives 150, and
                    // nothing here wraps the result.
                    float number = float.Parse(args[2]);
                    Epoch.Day += number;

                    GameChat.MessageTo(senderId, "Added " + number + " to the Time.");
                }
                catch
                {
                    GameChat.MessageTo(senderId, "<color=red>Failed to add Time: Invalid arguments!</color>");
                }
            }

            // Every path past the length check reaches this point, even an unknown subcommand, so
            // clients get the current time even when nothing changed. Day is written before
            // DayCount.
            BlitPacket packet = new BlitPacket();

            packet.Append(Epoch.Day);
            packet.Append(Epoch.DayCount);

            Network.tcpServer.RelayAll(23, packet.ToArray());
        }
    }

    #endregion
}
