using System;
using System.Reflection;

namespace Torlelix.Data.Blocks
{
    /// <summary>
    /// Index of every block kind by its id.
    /// </summary>
    public static class Argosy
    {
        private static BlockData[] blocks = new BlockData[0];
        private static BlockData plain = new BlockData();

        /// <summary>
        /// Finds every BlockData kind and indexes it by Id, in a table as large as the largest Id.
        /// </summary>
        public static void InitializeBlocks()
        {
            BlockData[] table = new BlockData[0];

            foreach (Type type in Assembly.GetAssembly(typeof(BlockData)).GetTypes())
                if (type.IsClass && !type.IsAbstract && type.IsSubclassOf(typeof(BlockData)))
                {
                    BlockData block = (BlockData)Activator.CreateInstance(type);
                    if (block.Id >= table.Length)
                        Array.Resize(ref table, block.Id + 1);
                    table[block.Id] = block;
                }

            blocks = table;
            Bratevan.Logging.Log("Total Blocks Loaded: " + blocks.Length);
        }

        /// <summary>
        /// Returns the kind of the id, or a plain BlockData for an id with no kind.
        /// </summary>
        public static BlockData Get(ushort id)
        {
            BlockData[] table = blocks;
            if (id < table.Length && table[id] != null)
                return table[id];
            return plain;
        }
    }
}
