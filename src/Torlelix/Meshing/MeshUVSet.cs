/*
 * Holds integer X and Y texture coordinates for each of the six block faces, one pair per face. It
 * is a struct, so assigning it copies it.
 */
namespace Torlelix.Meshing
{
    /// <summary>
    /// A collection of UV coordinates of for each block face, used in meshing.
    /// </summary>
    public struct MeshUVSet
    {
        #region Sides

        public int PX_X;
        public int PX_Y;

        public int NX_X;
        public int NX_Y;

        public int PY_X;
        public int PY_Y;

        public int NY_X;
        public int NY_Y;

        public int PZ_X;
        public int PZ_Y;

        public int NZ_X;
        public int NZ_Y;

        #endregion Sides
    }
}
