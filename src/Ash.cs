/*
 * Defines ash, Id 19: a solid, selectable block of soil type that plays the sand sound and has a
 * low Strength. It keeps the CanBePlacedOn and Extendable pairing of the stone blocks.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

public class Ash : BlockData
{
    public override ushort Id { get { return BlockId.Ash; } }
    public override string Name { get { return "Ash Block"; } }
    public override BlockType Type { get { return BlockType.Soil; } }
    /// <summary>
    /// Type and Sound are chosen independently: the block is soil-typed, but it plays the sand
    /// sound.
    /// </summary>
    public override SoundType Sound { get { return SoundType.Sand; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    public override bool Solid { get { return true; } }
    public override bool Selectable { get { return true; } }
    public override bool CanBePlacedOn { get { return false; } }
    public override bool Extendable { get { return true; } }
    public override float Strength { get { return 0.50f; } }
    public override MeshUVSet UVSet
    {
        get
        {
            // All six pairs hold (3, 3), and a fresh set is made on each read.
            return new MeshUVSet()
            {
                PX_X = 3, PX_Y = 3,
                NX_X = 3, NX_Y = 3,
                PY_X = 3, PY_Y = 3,
                NY_X = 3, NY_Y = 3,
                PZ_X = 3, PZ_Y = 3,
                NZ_X = 3, NZ_Y = 3
            };
        }
    }
}
