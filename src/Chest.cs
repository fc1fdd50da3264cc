/*
 * Defines the chest, Id 7: a solid, selectable block of wood type with the wood sound and Strength
 * 3, marked as fuel. It matches CraftingTable in every flag and value except Id, Name and texture
 * coordinates.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

public class Chest : BlockData
{
    public override ushort Id { get { return BlockId.Chest; } }
    public override string Name { get { return "Chest Block"; } }
    public override BlockType Type { get { return BlockType.Wood; } }
    public override SoundType Sound { get { return SoundType.Wood; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    public override bool Solid { get { return true; } }
    public override bool Selectable { get { return true; } }
    public override bool CanBePlacedOn { get { return false; } }
    /// <summary>
    /// Extendable is false here, as in every other wood block and both furnaces, while the stone,
    /// bloodstone and ash blocks return true.
    /// </summary>
    public override bool Extendable { get { return false; } }
    public override float Strength { get { return 3.00f; } }
    /// <summary>
    /// IsFuel true together with FuelStrength 0.00, the same pair of values CraftingTable returns.
    /// </summary>
    public override bool IsFuel { get { return true; } }
    public override float FuelStrength { get { return 0.00f; } }
    public override MeshUVSet UVSet
    {
        get
        {
            // Four pairs use (0, 4) and the PY and NY pairs use (0, 5), so two of the six pairs
            // differ from the rest.
            return new MeshUVSet()
            {
                PX_X = 0, PX_Y = 4,
                NX_X = 0, NX_Y = 4,
                PY_X = 0, PY_Y = 5,
                NY_X = 0, NY_Y = 5,
                PZ_X = 0, PZ_Y = 4,
                NZ_X = 0, NZ_Y = 4
            };
        }
    }
}
