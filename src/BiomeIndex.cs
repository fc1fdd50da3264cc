/*
 * Finds every concrete BiomeData subclass in the assembly by reflection when the game loads, then
 * builds a table of numbered biomes from them. InitializeBiomeData fills a temporary buffer.
 * InitializeBiomes must run after it: it gives consecutive ushort ids to the entries whose Ignore
 * is false, then empties the buffer. Get serves lookups from that table and falls back to a fresh
 * base biome of height 0 for an id it lacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Bratevan;

using UnityEngine;
using Torlelix.Data.Storage.Containers;

/// <summary>
/// Base biome.
/// </summary>
public class BiomeData
{
    public virtual string Name { get { return "Unknown Biome"; } }
    public virtual bool Ignore { get { return true; } }

    public virtual int GetHeight(int wx, int wz)
    {
        return 0;
    }

    public virtual void FillStack(ChunkData chunk, int x, int z, int height)
    {

    }

    public static int RNG(int min, int max)
    {
        return TerrainGenerator.RNG(min, max);
    }
}

public static class BiomeIndex
{
    public static BiomeData[] biomeDataBuffer;

    [RuntimeInitializeOnLoadMethod]
    public static void InitializeBiomeData()
    {
        //----  index all biomedata

        List<BiomeData> index = new List<BiomeData>();

        // The base biome goes in first but has Ignore true, so InitializeBiomes never gives it an
        // id.
        index.Add(new BiomeData());

        foreach (Type type in Assembly.GetAssembly(typeof(BiomeData)).GetTypes())
            if (type.IsClass && !type.IsAbstract && type.IsSubclassOf(typeof(BiomeData)))
                index.Add((BiomeData)Activator.CreateInstance(type));

        biomeDataBuffer = index.ToArray();
    }

    public static BiomeData Get(ushort biomeId)
    {
        if (biomeData.ContainsKey(biomeId))
            return biomeData[biomeId];

        return new BiomeData();
    }

    public static Dictionary<ushort, BiomeData> biomeData = new Dictionary<ushort, BiomeData>();

    public static void InitializeBiomes()
    {
        //---- if already calculated, dont again

        if (biomeData.Count != 0)
            return;

        //---- calculate id -> biome pairs

        ushort biomeId = 0;

        // Ids follow buffer order and skip ignored entries: a buffer of [base, A, B (ignored), C]
        // gives A id 0 and C id 1.
        for (int i = 0; i < biomeDataBuffer.Length; i++)
            if (!biomeDataBuffer[i].Ignore)
                biomeData.Add(biomeId++, biomeDataBuffer[i]);

        //-- log

        Logging.Log("Total Biomes Loaded: " + biomeData.Count);

        //-- reset buffer

        biomeDataBuffer = new BiomeData[0];
    }
}
