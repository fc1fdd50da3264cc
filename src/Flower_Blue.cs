/*
 * Defines a blue flower, Id 21: a soil-typed block with the grass sound that is selectable but not
 * solid, with Strength 0 and CanBePlacedOn true. It matches Flower_Yellow except for Id, Name and
 * the side coordinates.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

public class Flower_Blue : BlockData
{
    public override ushort Id { get { return BlockId.Flower_Blue; } }
    public override string Name { get { return "Flower_Blue Block"; } }
    public override BlockType Type { get { return BlockType.Soil; } }
    public override SoundType Sound { get { return SoundType.Grass; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    /// <summary>
    /// Not solid, but unlike the marker blocks and Lava it stays selectable.
    /// </summary>
    public override bool Solid { get { return false; } }
    public override bool Selectable { get { return true; } }
    public override bool CanBePlacedOn { get { return true; } }
    public override bool Extendable { get { return false; } }
    public override float Strength { get { return 0.00f; } }
    public override MeshUVSet UVSet
    {
        get
        {
            // The four side pairs use (0, 2) and the PY and NY pairs use (0, 0). Flower_Yellow
            // differs only in its side row, (0, 3).
            return new MeshUVSet()
            {
                PX_X = 0, PX_Y = 2,
                NX_X = 0, NX_Y = 2,
                PY_X = 0, PY_Y = 0,
                NY_X = 0, NY_Y = 0,
                PZ_X = 0, PZ_Y = 2,
                NZ_X = 0, NZ_Y = 2
            };
        }
    }
}
