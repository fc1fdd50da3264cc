/*
 * Defines lava, Id 29: a block of Other type that is not solid and not selectable and plays the
 * water sound. Draw is overridden, so meshing for this block goes through BaseMeshing.BasicLiquid
 * and not through the base drawing.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

public class Lava : BlockData
{
    public override ushort Id { get { return BlockId.Lava; } }
    public override string Name { get { return "Lava Block"; } }
    public override BlockType Type { get { return BlockType.Other; } }
    public override SoundType Sound { get { return SoundType.Water; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    /// <summary>
    /// Not solid and not selectable, the same flags as the marker blocks, though Lava also
    /// overrides UVSet and Draw.
    /// </summary>
    public override bool Solid { get { return false; } }
    public override bool Selectable { get { return false; } }
    public override bool CanBePlacedOn { get { return true; } }
    public override bool Extendable { get { return false; } }
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet()
            {
                PX_X = 3, PX_Y = 1,
                NX_X = 3, NX_Y = 1,
                PY_X = 3, PY_Y = 1,
                NY_X = 3, NY_Y = 1,
                PZ_X = 3, PZ_Y = 1,
                NZ_X = 3, NZ_Y = 1
            };
        }
    }

    /// <summary>
    /// Hands the cell coordinates, this block's UVSet and Id, and the constant 0.32f to
    /// BaseMeshing.BasicLiquid. Since UVSet builds a new MeshUVSet on every read, each Draw call
    /// makes one.
    /// </summary>
    public override void Draw(Chunk chunk, int x, int y, int z)
    {
        BaseMeshing.BasicLiquid(chunk, x, y, z, UVSet, Id, 0.32f);
    }
}
