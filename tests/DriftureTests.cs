using System.Collections.Generic;
using BlitzBit;
using Drifture;
using UnityEngine;
using Xunit;

/// <summary>
/// The entity system's rules, in process: spawn and despawn to single players by range, and the
/// controller of each entity.
/// </summary>
[Collection("world")]
public class DriftureTests
{
    private readonly List<string> spawnedTo = new List<string>();
    private readonly List<string> despawnedTo = new List<string>();

    public DriftureTests()
    {
        EntityManager.SetEntityData(new Dictionary<ulong, Entity>());
        foreach (string name in new[] { "a", "b" })
        {
            Submanager.ClearPlayerCache(name);
            EntityManager.ClearPlayerCache(name);
        }
        while (Submanager.SendCount() != 0)
            Submanager.PopSendQueue();
        Submanager.SetRange(64);

        EntityManager.SpawnEntity = (id, type, pos, rot, metaData) => { };
        EntityManager.DespawnEntity = (id) => { };
        EntityManager.SpawnEntityTo = (id, type, pos, rot, metaData, name) => { lock (spawnedTo) spawnedTo.Add(id + ":" + name); };
        EntityManager.DespawnEntityTo = (id, name) => { lock (despawnedTo) despawnedTo.Add(id + ":" + name); };
    }

    private static void Move(string name, float x)
    {
        BlitPacket p = new BlitPacket();
        p.Append(name);
        p.Append(x);
        p.Append(0f);
        p.Append(0f);
        Submanager.UpdatePlayerPos(p.ToArray());
        Submanager.RunChecks();
    }

    private static string Controller(ulong id)
    {
        return EntityManager.GetEntityData()[id].controllerNameId;
    }

    [Fact]
    public void SpawnsToPlayerInRangeOnceAndDespawnsWhenLeaving()
    {
        ulong id = EntityManager.CreateEntity(1, new Vector3(0, 0, 0), new byte[0]);

        Move("a", 100);
        Assert.Empty(spawnedTo);

        Move("a", 10);
        Move("a", 20);
        Assert.Equal(new[] { id + ":a" }, spawnedTo);
        Assert.Empty(despawnedTo);

        Move("a", 100);
        Assert.Equal(new[] { id + ":a" }, despawnedTo);
    }

    [Fact]
    public void EntityCreatedInRangeIsNotSentAgain()
    {
        Move("a", 10);
        ulong id = EntityManager.CreateEntity(1, new Vector3(0, 0, 0), new byte[0]);
        Submanager.RunChecks();
        Assert.Empty(spawnedTo);

        Move("a", 100);
        Assert.Equal(new[] { id + ":a" }, despawnedTo);
    }

    [Fact]
    public void SpawnsAgainAfterClearPlayerCache()
    {
        ulong id = EntityManager.CreateEntity(1, new Vector3(0, 0, 0), new byte[0]);
        Move("a", 10);

        Submanager.ClearPlayerCache("a");
        EntityManager.ClearPlayerCache("a");
        Submanager.RunChecks();
        Move("a", 10);

        Assert.Equal(new[] { id + ":a", id + ":a" }, spawnedTo);
        Assert.Empty(despawnedTo);
    }

    [Fact]
    public void ControllerIsNearestPlayerInRange()
    {
        ulong id = EntityManager.CreateEntity(1, new Vector3(0, 0, 0), new byte[0]);
        Move("a", 30);
        Move("b", 5);
        Assert.Equal("b", Controller(id));

        Move("b", 200);
        Assert.Equal("a", Controller(id));

        Move("a", 200);
        Assert.Equal("", Controller(id));

        List<string> sent = new List<string>();
        while (Submanager.SendCount() != 0)
        {
            BlitPacket p = new BlitPacket(Submanager.PopSendQueue());
            sent.Add(p.GetUInt64() + ":" + p.GetString());
        }
        Assert.Equal(new[] { id + ":a", id + ":b", id + ":a", id + ":" }, sent);
    }

    [Fact]
    public void NewIdIsAboveLoadedIds()
    {
        Dictionary<ulong, Entity> data = new Dictionary<ulong, Entity>();
        data[500] = new Entity { entityId = 500 };
        EntityManager.SetEntityData(data);

        ulong id = EntityManager.CreateEntity(1, new Vector3(0, 0, 0), new byte[0]);

        Assert.True(id > 500);
        Assert.Equal(2, EntityManager.GetEntityData().Count);
    }
}
