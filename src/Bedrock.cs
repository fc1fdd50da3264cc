/*
 * Defines bedrock, Id 26: a solid, selectable stone block with the stone sound that is neither
 * erodable nor flamable. It is set apart by a Strength of 256, against 3.5 for Bloodstone and 0.5
 * for Ash.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

public class Bedrock : BlockData
{
    public override ushort Id { get { return BlockId.Bedrock; } }
    public override string Name { get { return "Bedrock Block"; } }
    public override BlockType Type { get { return BlockType.Stone; } }
    public override SoundType Sound { get { return SoundType.Stone; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    public override bool Solid { get { return true; } }
    public override bool Selectable { get { return true; } }
    public override bool CanBePlacedOn { get { return false; } }
    public override bool Extendable { get { return true; } }
    public override float Strength { get { return 256.00f; } }
    public override MeshUVSet UVSet
    {
        get
        {
            // A new MeshUVSet is built on every read of UVSet. All six X/Y pairs hold (3, 2), so
            // no pair differs from another.
            return new MeshUVSet()
            {
                PX_X = 3, PX_Y = 2,
                NX_X = 3, NX_Y = 2,
                PY_X = 3, PY_Y = 2,
                NY_X = 3, NY_Y = 2,
                PZ_X = 3, PZ_Y = 2,
                NZ_X = 3, NZ_Y = 2
            };
        }
    }
}
