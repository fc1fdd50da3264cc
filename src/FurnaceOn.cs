/*
 * Defines the lit furnace, Id 10, with the same type, sound and flags as Furnace, Id 9. Only Name
 * and the four side texture pairs differ.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

public class FurnaceOn : BlockData
{
    public override ushort Id { get { return BlockId.FurnaceOn; } }
    public override string Name { get { return "FurnaceOn Block"; } }
    public override BlockType Type { get { return BlockType.Stone; } }
    public override SoundType Sound { get { return SoundType.Stone; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    public override bool Solid { get { return true; } }
    public override bool Selectable { get { return true; } }
    public override bool CanBePlacedOn { get { return false; } }
    public override bool Extendable { get { return false; } }
    /// <summary>
    /// Built fresh on each read; the sides use (3, 4) in place of the (2, 4) of Furnace.
    /// </summary>
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet()
            {
                PX_X = 3, PX_Y = 4,
                NX_X = 3, NX_Y = 4,
                PY_X = 0, PY_Y = 0,
                NY_X = 1, NY_Y = 2,
                PZ_X = 3, PZ_Y = 4,
                NZ_X = 3, NZ_Y = 4
            };
        }
    }
}
