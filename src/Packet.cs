/// <summary>
/// Packet ids of the event relay, numbered after the ids 0 to 33 that the other systems use.
/// </summary>
public enum Packet
{
    ReqUserData = 34,
    SendUserData = 35,
    ReqAllUserData = 36,
    SendAllUserData = 37,
    SendUserChunk = 38,
    RecvUserChunk = 39
}
