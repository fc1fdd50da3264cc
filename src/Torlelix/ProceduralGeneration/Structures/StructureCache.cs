using System.Collections.Generic;

using Torlelix.Data.Managers;
using Torlelix.Data.Storage.Structures;

namespace Torlelix.ProceduralGeneration.Structures
{
    /// <summary>
    /// Places the cells of trees and cacti. A cell in a generated chunk is set at once; a cell in a
    /// chunk not generated yet waits here until TerrainGenerator makes that chunk.
    /// Called during generation, with ChunkManager's lock held; that lock is always taken before ours.
    /// </summary>
    public static class StructureCache
    {
        static readonly object sync = new object();
        static Dictionary<ChunkLoc, List<GridCell>> pending = new Dictionary<ChunkLoc, List<GridCell>>();

        public static void Add(int x, int y, int z, ushort value)
        {
            ChunkLoc loc = new ChunkLoc(x >> 5, y >> 5, z >> 5);

            //-- chunk exists: set now

            if (ChunkManager.IsGenerated(loc))
            {
                ChunkManager.SetWorldValue(x, y, z, value);
                return;
            }

            //-- otherwise keep for later

            lock (sync)
            {
                if (!pending.TryGetValue(loc, out List<GridCell> cells))
                {
                    cells = new List<GridCell>();
                    pending.Add(loc, cells);
                }
                cells.Add(new GridCell(x, y, z, value));
            }
        }

        /// <summary>
        /// Removes and returns the waiting cells of a chunk, in the order they were added.
        /// </summary>
        public static List<GridCell> Take(ChunkLoc loc)
        {
            lock (sync)
            {
                if (!pending.TryGetValue(loc, out List<GridCell> cells))
                    return new List<GridCell>();

                pending.Remove(loc);
                return cells;
            }
        }
    }
}
