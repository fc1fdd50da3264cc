/*
 * Stand-in for the Drifture entity system (served by no registry): knows the players' positions,
 * spawns and despawns entities to single players by range, and gives each entity to the nearest
 * player in range as its controller. Controller changes are queued as payloads
 * (BlitPacket: ulong entityId, string controllerName, "" for nobody).
 */
using System;
using System.Collections.Generic;
using BlitzBit;
using UnityEngine;

namespace Drifture
{
    public static class Submanager
    {
        static Dictionary<string, Vector3> positions = new Dictionary<string, Vector3>();
        static Queue<byte[]> sendQueue = new Queue<byte[]>();
        static float range;

        //-- payload: string username, float x, float y, float z
        public static void UpdatePlayerPos(byte[] data)
        {
            BlitPacket p = new BlitPacket(data);
            string username = p.GetString();
            Vector3 pos = new Vector3(p.GetSingle(), p.GetSingle(), p.GetSingle());

            lock (EntityManager.sync)
            {
                positions[username] = pos;
                EntityManager.SentTo(username); //-- known from now on, so a new entity counts as sent
            }
        }

        public static void SetRange(float value)
        {
            lock (EntityManager.sync)
            {
                range = value;
            }
        }

        public static int SendCount()
        {
            lock (EntityManager.sync)
            {
                return sendQueue.Count;
            }
        }

        public static byte[] PopSendQueue()
        {
            lock (EntityManager.sync)
            {
                return sendQueue.Dequeue();
            }
        }

        public static void ClearPlayerCache(string username)
        {
            lock (EntityManager.sync)
            {
                positions.Remove(username);
            }
        }

        public static void RunChecks()
        {
            List<Action> raise = new List<Action>();

            lock (EntityManager.sync)
            {
                float rangeSqr = range * range;

                foreach (Entity entity in EntityManager.entities.Values)
                {
                    string nearest = "";
                    float nearestSqr = float.MaxValue;

                    foreach (KeyValuePair<string, Vector3> player in positions)
                    {
                        float dx = entity.position.x - player.Value.x;
                        float dy = entity.position.y - player.Value.y;
                        float dz = entity.position.z - player.Value.z;
                        float distSqr = dx * dx + dy * dy + dz * dz;
                        HashSet<ulong> sent = EntityManager.SentTo(player.Key);

                        if (distSqr <= rangeSqr)
                        {
                            if (sent.Add(entity.entityId))
                                raise.Add(() => EntityManager.SpawnEntityTo?.Invoke(entity.entityId, entity.type, entity.position, entity.rotation, entity.metaData, player.Key));

                            if (distSqr < nearestSqr)
                            {
                                nearest = player.Key;
                                nearestSqr = distSqr;
                            }
                        }
                        else if (sent.Remove(entity.entityId))
                        {
                            raise.Add(() => EntityManager.DespawnEntityTo?.Invoke(entity.entityId, player.Key));
                        }
                    }

                    //-- controller change

                    if (entity.controllerNameId != nearest)
                    {
                        entity.controllerNameId = nearest;

                        BlitPacket p = new BlitPacket();
                        p.Append(entity.entityId);
                        p.Append(nearest);
                        sendQueue.Enqueue(p.ToArray());
                    }
                }
            }

            //-- outside the lock, as a failed send may disconnect a player

            foreach (Action action in raise)
                action();
        }
    }
}
