/*
 * Stand-in for the client engine's renderer, which blocks call from Draw. The headless server
 * builds no meshes, so these draw nothing.
 */
namespace Torlelix.Meshing
{
    public class Chunk
    {
    }

    public static class BaseMeshing
    {
        public static void BasicLiquid(Chunk chunk, int x, int y, int z, MeshUVSet uvSet, ushort id, float height)
        {
        }

        public static void RepeatingBlock(Chunk chunk, int x, int y, int z, MeshUVSet uvSet)
        {
        }
    }
}
