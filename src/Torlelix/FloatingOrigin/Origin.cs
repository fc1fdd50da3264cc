using UnityEngine;

namespace Torlelix.FloatingOrigin
{
    /// <summary>
    /// The floating origin: positions in the scene are shifted by offset from the absolute world positions.
    /// </summary>
    public static class Origin
    {
        public static Vector3 offset;

        public static Vector3 UnityToOffset(Vector3 position)
        {
            return position + offset;
        }
    }
}
