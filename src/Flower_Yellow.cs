/*
 * Defines a yellow flower, Id 22, with the same type, grass sound, flags and zero Strength as
 * Flower_Blue. It can be selected but is not solid.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

public class Flower_Yellow : BlockData
{
    public override ushort Id { get { return BlockId.Flower_Yellow; } }
    public override string Name { get { return "Flower_Yellow Block"; } }
    public override BlockType Type { get { return BlockType.Soil; } }
    public override SoundType Sound { get { return SoundType.Grass; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    public override bool Solid { get { return false; } }
    public override bool Selectable { get { return true; } }
    public override bool CanBePlacedOn { get { return true; } }
    public override bool Extendable { get { return false; } }
    /// <summary>
    /// 0.00 Strength, the lowest value set by any block here.
    /// </summary>
    public override float Strength { get { return 0.00f; } }
    public override MeshUVSet UVSet
    {
        get
        {
            // The side pairs use (0, 3) against (0, 2) in Flower_Blue; PY and NY both stay at (0,
            // 0).
            return new MeshUVSet()
            {
                PX_X = 0, PX_Y = 3,
                NX_X = 0, NX_Y = 3,
                PY_X = 0, PY_Y = 0,
                NY_X = 0, NY_Y = 0,
                PZ_X = 0, PZ_Y = 3,
                NZ_X = 0, NZ_Y = 3
            };
        }
    }
}
