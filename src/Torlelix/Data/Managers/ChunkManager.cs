using System.Collections.Generic;
using Torlelix.Data.Serialization;
using Torlelix.Data.Storage.Containers;
using Torlelix.Data.Storage.Structures;

namespace Torlelix.Data.Managers
{
    /// <summary>
    /// Keeps the world's chunks in memory, grouped in regions of 4x4x4 chunks. A chunk is read from
    /// its region file or, if never seen before, made by the terrain generator. Regions with new or
    /// changed chunks stay unsaved until SaveAll; unused regions are saved and dropped by CollectGarbage.
    /// </summary>
    public static class ChunkManager
    {
        class Region
        {
            public ChunkData[] chunks = new ChunkData[Serializer.REGION_CHUNKS];
            public bool unsaved = false;
            public bool used = true;
        }

        //-- one reentrant lock: the generator calls back into IsGenerated and SetWorldValue
        static readonly object sync = new object();

        //-- keyed by region coordinates (chunk coordinates floor-divided by 4)
        static Dictionary<ChunkLoc, Region> regions = new Dictionary<ChunkLoc, Region>();

        public static ushort[] GetChunkValues(ChunkLoc loc)
        {
            lock (sync)
            {
                return (ushort[])LoadChunk(loc).values.Clone();
            }
        }

        /// <summary>
        /// With load false a chunk that is not in memory reads as 0 (air).
        /// </summary>
        public static ushort GetWorldValue(int x, int y, int z, bool load)
        {
            lock (sync)
            {
                ChunkLoc loc = ChunkOf(x, y, z);
                ChunkData chunk;
                if (load)
                {
                    chunk = LoadChunk(loc);
                }
                else
                {
                    Region region = GetRegion(loc, false, false);
                    chunk = region == null ? null : region.chunks[Slot(loc)];
                }
                if (chunk == null)
                    return 0;
                return chunk[x & 31, y & 31, z & 31];
            }
        }

        public static void SetWorldValue(int x, int y, int z, ushort value)
        {
            lock (sync)
            {
                ChunkLoc loc = ChunkOf(x, y, z);
                LoadChunk(loc)[x & 31, y & 31, z & 31] = value;
                GetRegion(loc, false, false).unsaved = true;
            }
        }

        /// <summary>
        /// True when the chunk is in memory or stored in a region file.
        /// </summary>
        public static bool IsGenerated(ChunkLoc loc)
        {
            lock (sync)
            {
                Region region = GetRegion(loc, true, false);
                return region != null && region.chunks[Slot(loc)] != null;
            }
        }

        public static int GetRegionCount()
        {
            lock (sync)
            {
                return regions.Count;
            }
        }

        public static int GetUnsavedCount()
        {
            lock (sync)
            {
                int count = 0;
                foreach (Region region in regions.Values)
                    if (region.unsaved)
                        count++;
                return count;
            }
        }

        public static void SaveAll()
        {
            lock (sync)
            {
                foreach (KeyValuePair<ChunkLoc, Region> pair in regions)
                    if (pair.Value.unsaved)
                        Save(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Saves and unloads the regions not read or written since the previous call.
        /// </summary>
        public static void CollectGarbage()
        {
            lock (sync)
            {
                List<ChunkLoc> unused = new List<ChunkLoc>();
                foreach (KeyValuePair<ChunkLoc, Region> pair in regions)
                {
                    if (pair.Value.used)
                        pair.Value.used = false;
                    else
                        unused.Add(pair.Key);
                }

                foreach (ChunkLoc key in unused)
                {
                    if (regions[key].unsaved)
                        Save(key, regions[key]);
                    regions.Remove(key);
                }
            }
        }

        //---- helpers (called with the lock held)
        //- shifts and masks floor-divide, so negative coordinates work

        static ChunkLoc ChunkOf(int x, int y, int z)
        {
            return new ChunkLoc(x >> 5, y >> 5, z >> 5);
        }

        static int Slot(ChunkLoc loc)
        {
            return (loc.X & 3) + 4 * ((loc.Y & 3) + 4 * (loc.Z & 3));
        }

        static Region GetRegion(ChunkLoc loc, bool fromDisk, bool create)
        {
            ChunkLoc key = new ChunkLoc(loc.X >> 2, loc.Y >> 2, loc.Z >> 2);
            if (!regions.TryGetValue(key, out Region region) && fromDisk)
            {
                ushort[][] stored = Serializer.ReadRegion(key.X, key.Y, key.Z);
                if (stored != null || create)
                {
                    region = new Region();
                    for (int i = 0; stored != null && i < stored.Length; i++)
                    {
                        if (stored[i] == null)
                            continue;
                        ChunkData chunk = new ChunkData(new ChunkLoc(key.X * 4 + i % 4, key.Y * 4 + i / 4 % 4, key.Z * 4 + i / 16));
                        chunk.values = stored[i];
                        region.chunks[i] = chunk;
                    }
                    regions.Add(key, region);
                }
            }
            if (region != null)
                region.used = true;
            return region;
        }

        static ChunkData LoadChunk(ChunkLoc loc)
        {
            Region region = GetRegion(loc, true, true);
            ChunkData chunk = region.chunks[Slot(loc)];
            if (chunk == null)
            {
                chunk = new ChunkData(loc);
                TerrainGenerator.Generate(chunk);
                region.chunks[Slot(loc)] = chunk;
                region.unsaved = true;
            }
            return chunk;
        }

        static void Save(ChunkLoc key, Region region)
        {
            ushort[][] values = new ushort[Serializer.REGION_CHUNKS][];
            for (int i = 0; i < values.Length; i++)
                if (region.chunks[i] != null)
                    values[i] = region.chunks[i].values;
            Serializer.WriteRegion(key.X, key.Y, key.Z, values);
            region.unsaved = false;
        }
    }
}
