using System;
using System.Linq;
using Torlelix.Data.Blocks;
using Torlelix.Data.Storage.Structures;
using Torlelix.FloatingOrigin;
using UnityEngine;

namespace Torlelix.Core.Interaction
{
    /// <summary>
    /// Represents the result of a TorlelixRay. Contains a hit and a normal gridcell.
    /// </summary>
    public struct RayResult
    {
        /// <summary>
        /// The cell that was hit.
        /// </summary>
        public GridCell hit;

        /// <summary>
        /// The normal cell. This is an empty cell.
        /// </summary>
        public GridCell normal;

        /// <summary>
        /// Creates a RayResult out of given gridcells.
        /// </summary>
        /// <param name="hit">The hit cell</param>
        /// <param name="normal">The normal cell</param>
        public RayResult(GridCell hit, GridCell normal)
        {
            this.hit = hit;
            this.normal = normal;
        }
    }

    /// <summary>
    /// Manages Raycasts within Torlelix. Can cast a ray from a given position and direction.
    /// Caution: Calls Origin.UnityToOffset on the position to convert it to absolute positioning.
    /// </summary>
    public class TorlelixRay
    {
        /// <summary>
        /// Fires a raycast from a given position in a given direction. Returns a rayresult. Only works for selectable blocks.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        /// <param name="result"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public static bool Fire(Vector3 position, Vector3 rotation, out RayResult result, float range = 5f)
        {
            //Set range to zero
            float rLen = 0f;

            //Convert Unity position into Absolute position
            position = Origin.UnityToOffset(position);

            GridCell lastCell = GridCell.Zero;

            //Until a specific range is reached...
            while (rLen < range)
            {
                //get the "actual" position as an integer
                int posx = Mathf.RoundToInt(position.x);
                int posy = Mathf.RoundToInt(position.y);
                int posz = Mathf.RoundToInt(position.z);

                ushort block = World.data[posx, posy, posz];
                if (lastCell != new GridCell(posx, posy, posz, block))
                {
                    //... each "step" into the direction, if the tile is selectable, return a result
                    if (Argosy.Get(World.data[posx, posy, posz]).Selectable)
                    {
                        result = new RayResult(new GridCell(posx, posy, posz, World.data[posx, posy, posz]), lastCell);
                        return true;
                    }
                    lastCell = new GridCell(posx, posy, posz, block);
                }

                //increase the position based on its rotation.
                position += rotation * 0.25f;

                //increment range
                rLen += 0.25f;
            }
            result = new RayResult(GridCell.Zero, GridCell.Zero);
            return false;
        }
    }
}
