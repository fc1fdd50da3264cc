/*
 * Stand-in for the Drifture entity system (served by no registry): keeps all entities, gives out ids
 * and raises the spawn/despawn callbacks. It also keeps, per player, which entities that player has
 * been sent; Submanager.RunChecks uses it under the same lock. Callbacks are raised after the lock
 * is released, since a failed send can lead back here (disconnect clears the player's caches).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Drifture
{
    public static class EntityManager
    {
        //-- the one lock of the entity system, also taken by Submanager
        internal static readonly object sync = new object();

        internal static Dictionary<ulong, Entity> entities = new Dictionary<ulong, Entity>();
        static Dictionary<string, HashSet<ulong>> sentTo = new Dictionary<string, HashSet<ulong>>();
        static ulong nextId = 1;

        public static Action<ulong, int, Vector3, Quaternion, byte[]> SpawnEntity;
        public static Action<ulong, int, Vector3, Quaternion, byte[], string> SpawnEntityTo;
        public static Action<ulong> DespawnEntity;
        public static Action<ulong, string> DespawnEntityTo;

        public static ulong CreateEntity(int type, Vector3 pos, byte[] metaData)
        {
            Entity entity = new Entity();

            lock (sync)
            {
                entity.entityId = nextId++;
                entity.type = type;
                entity.position = pos;
                entity.rotation = new Quaternion(0, 0, 0, 1);
                entity.rotationChild = new Quaternion(0, 0, 0, 1);
                entity.metaData = metaData;
                entities.Add(entity.entityId, entity);

                //-- spawned to all, so sent to every known player (RunChecks despawns it where out of range)

                foreach (HashSet<ulong> sent in sentTo.Values)
                    sent.Add(entity.entityId);
            }

            SpawnEntity?.Invoke(entity.entityId, type, pos, entity.rotation, metaData);
            return entity.entityId;
        }

        public static void DeleteEntity(ulong entityId)
        {
            lock (sync)
            {
                if (!entities.Remove(entityId))
                    return;

                foreach (HashSet<ulong> sent in sentTo.Values)
                    sent.Remove(entityId);
            }

            DespawnEntity?.Invoke(entityId);
        }

        public static void UpdateTransform(ulong entityId, Vector3 position, Quaternion rotation, Quaternion rotationChild)
        {
            lock (sync)
            {
                Entity entity;
                if (!entities.TryGetValue(entityId, out entity))
                    return;

                entity.position = position;
                entity.rotation = rotation;
                entity.rotationChild = rotationChild;
            }
        }

        public static void UpdateMetaData(ulong entityId, byte[] metaData)
        {
            lock (sync)
            {
                Entity entity;
                if (entities.TryGetValue(entityId, out entity))
                    entity.metaData = metaData;
            }
        }

        public static Dictionary<ulong, Entity> GetEntityData()
        {
            lock (sync)
            {
                return new Dictionary<ulong, Entity>(entities);
            }
        }

        public static void SetEntityData(Dictionary<ulong, Entity> data)
        {
            lock (sync)
            {
                entities = new Dictionary<ulong, Entity>(data);

                //-- new ids stay above every loaded one

                foreach (ulong id in entities.Keys)
                    if (id >= nextId)
                        nextId = id + 1;
            }
        }

        public static void ClearPlayerCache(string username)
        {
            lock (sync)
            {
                sentTo.Remove(username);
            }
        }

        //-- the set of entities sent to a player; call under sync
        internal static HashSet<ulong> SentTo(string username)
        {
            HashSet<ulong> sent;
            if (!sentTo.TryGetValue(username, out sent))
            {
                sent = new HashSet<ulong>();
                sentTo.Add(username, sent);
            }
            return sent;
        }
    }
}
