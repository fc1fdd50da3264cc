/*
 * Defines the unlit furnace, Id 9: a solid, selectable stone block with the stone sound. It
 * overrides neither Strength nor the fuel members, so those values come from BlockData.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

public class Furnace : BlockData
{
    public override ushort Id { get { return BlockId.Furnace; } }
    public override string Name { get { return "Furnace Block"; } }
    public override BlockType Type { get { return BlockType.Stone; } }
    public override SoundType Sound { get { return SoundType.Stone; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    public override bool Solid { get { return true; } }
    public override bool Selectable { get { return true; } }
    public override bool CanBePlacedOn { get { return false; } }
    /// <summary>
    /// Extendable is false like the wood blocks, while the other stone-typed blocks return true.
    /// </summary>
    public override bool Extendable { get { return false; } }
    public override MeshUVSet UVSet
    {
        get
        {
            // Sides use (2, 4), PY (0, 0) and NY (1, 2). FurnaceOn keeps PY and NY and changes
            // only the side pairs.
            return new MeshUVSet()
            {
                PX_X = 2, PX_Y = 4,
                NX_X = 2, NX_Y = 4,
                PY_X = 0, PY_Y = 0,
                NY_X = 1, NY_Y = 2,
                PZ_X = 2, PZ_Y = 4,
                NZ_X = 2, NZ_Y = 4
            };
        }
    }
}
