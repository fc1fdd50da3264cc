/*
 * Wires the entity library's Submanager and EntityManager to the network. Incoming packets are
 * either decoded into EntityManager calls or relayed unchanged, and EntityManager's spawn and
 * despawn callbacks become outgoing packets. Those callbacks are assigned only once
 * ConfigureEntityManager has run. Simulate is the pump that drains Submanager's outgoing queue to
 * all clients as packet 11 and then runs its checks.
 */
using BlitzBit;
using Drifture;
using UnityEngine;
using static Network;

public static class DriftureInterface
{
    public static void ConfigureSubmanager()
    {
        tcpServer.AddPacket(10, (sender, rb) =>
        {
            // The whole packet body is passed to Submanager unparsed, so its layout is defined
            // there.
            Submanager.UpdatePlayerPos(rb);
        });
        // The range is passed to Submanager as 64, in Submanager's own units.
        Submanager.SetRange(64);
    }

    public static void ConfigureEntityManager()
    {
        // TCP Updates
        tcpServer.AddPacket(12, (sender, rb) =>
        {
            // Packets 12 and 14 are not parsed here, only echoed to all clients.
            tcpServer.RelayAll(12, rb);
        });
        tcpServer.AddPacket(14, (sender, rb) =>
        {
            tcpServer.RelayAll(14, rb);
        });
        tcpServer.AddPacket(15, (sender, rb) => //  Create
        {
            BlitPacket p = new BlitPacket(rb);
            int type = p.GetInt32();
            // Create layout: type as an int, position x, y, z as floats, then a metadata byte
            // array.
            Vector3 pos = new Vector3(p.GetSingle(), p.GetSingle(), p.GetSingle());
            byte[] metaData = p.GetByteArray();
            EntityManager.CreateEntity(type, pos, metaData);
        });
        tcpServer.AddPacket(16, (sender, rb) => //  Destroy
        {
            BlitPacket p = new BlitPacket(rb);
            ulong entityId = p.GetUInt64();
            EntityManager.DeleteEntity(entityId);
        });
        tcpServer.AddPacket(17, (sender, rb) => //  Update 
        {
            BlitPacket p = new BlitPacket(rb);
            // Update layout: the entity id as a ulong, then three position floats and two
            // quaternions of four floats each, 11 floats in all after the id.
            ulong entityId = p.GetUInt64();
            float px = p.GetSingle();
            float py = p.GetSingle();
            float pz = p.GetSingle();
            float rix = p.GetSingle();
            float riy = p.GetSingle();
            float riz = p.GetSingle();
            float riw = p.GetSingle();
            float ricx = p.GetSingle();
            float ricy = p.GetSingle();
            float ricz = p.GetSingle();
            float ricw = p.GetSingle();
            EntityManager.UpdateTransform(entityId,
                new Vector3(px, py, pz),
                new Quaternion(rix, riy, riz, riw),
                new Quaternion(ricx, ricy, ricz, ricw));
            // The received bytes are relayed after the update is applied, so clients get the same
            // layout.
            tcpServer.RelayAll(17, rb);
        });

        // UDP Updates
        udpServer.AddPacket(21, (rb) =>
        {
            // SIMPLY RELAY IT!
            udpServer.Relay(21, rb);
        });

        tcpServer.AddPacket(18, (sender, rb) =>
        {
            BlitPacket p = new BlitPacket(rb);
            ulong entityId = p.GetUInt64();
            byte[] metaData = p.GetByteArray();
            // Metadata updates are applied on the server and then echoed to all clients as the
            // same packet 18.
            EntityManager.UpdateMetaData(entityId, metaData);
            tcpServer.RelayAll(18, rb);
        });

        EntityManager.SpawnEntity = (entityId, type, pos, rot, metaData) =>
        {
            BlitPacket p = new BlitPacket();
            // Spawn layout, sent as packet 19: id, type, position x, y, z, rotation x, y, z, w,
            // then metadata. SpawnEntityTo below builds the same layout for one client.
            p.Append(entityId);
            p.Append(type);
            p.Append(pos.x);
            p.Append(pos.y);
            p.Append(pos.z);
            p.Append(rot.x);
            p.Append(rot.y);
            p.Append(rot.z);
            p.Append(rot.w);
            p.Append(metaData);
            tcpServer.RelayAll(19, p.ToArray());
        };

        EntityManager.SpawnEntityTo = (entityId, type, pos, rot, metaData, targetNameId) =>
        {
            BlitPacket p = new BlitPacket();
            p.Append(entityId);
            p.Append(type);
            p.Append(pos.x);
            p.Append(pos.y);
            p.Append(pos.z);
            p.Append(rot.x);
            p.Append(rot.y);
            p.Append(rot.z);
            p.Append(rot.w);
            p.Append(metaData);
            // The target arrives as a username and is mapped to a connection id before sending.
            tcpServer.RelayTo(19, PlayerManager.GetIdFromUsername(targetNameId), p.ToArray());
        };

        EntityManager.DespawnEntity = (entityId) =>
        {
            BlitPacket p = new BlitPacket();
            p.Append(entityId);
            // Despawn is packet 20 and carries only the entity id.
            tcpServer.RelayAll(20, p.ToArray());
        };

        EntityManager.DespawnEntityTo = (entityId, targetNameId) =>
        {
            BlitPacket p = new BlitPacket();
            p.Append(entityId);
            tcpServer.RelayTo(20, PlayerManager.GetIdFromUsername(targetNameId), p.ToArray());
        };

    }

    public static void Simulate()
    {
        // Drains the queue completely on each call, relaying every queued packet to all clients as
        // packet 11 before RunChecks.
        while (Submanager.SendCount() != 0)
        {
            byte[] p = Submanager.PopSendQueue();
            tcpServer.RelayAll(11, p);
        }
        Submanager.RunChecks();
    }
}
