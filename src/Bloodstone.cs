/*
 * Defines bloodstone, Id 23: a solid, selectable block of stone type that plays the stone sound
 * and has Strength 3.5. Its flags are those of Bedrock; only Id, Name, Strength and texture
 * coordinates differ.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

public class Bloodstone : BlockData
{
    public override ushort Id { get { return BlockId.Bloodstone; } }
    public override string Name { get { return "Bloodstone Block"; } }
    public override BlockType Type { get { return BlockType.Stone; } }
    public override SoundType Sound { get { return SoundType.Stone; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    public override bool Solid { get { return true; } }
    public override bool Selectable { get { return true; } }
    /// <summary>
    /// CanBePlacedOn false with Extendable true, the same pairing used by Bedrock and Ash.
    /// </summary>
    public override bool CanBePlacedOn { get { return false; } }
    public override bool Extendable { get { return true; } }
    public override float Strength { get { return 3.50f; } }
    public override MeshUVSet UVSet
    {
        get
        {
            // Rebuilt on each read; all six pairs hold (1, 6).
            return new MeshUVSet()
            {
                PX_X = 1, PX_Y = 6,
                NX_X = 1, NX_Y = 6,
                PY_X = 1, PY_Y = 6,
                NY_X = 1, NY_Y = 6,
                PZ_X = 1, PZ_Y = 6,
                NZ_X = 1, NZ_Y = 6
            };
        }
    }
}
