/*
 * Defines the crafting table, Id 8: a solid, selectable wood block with the wood sound and
 * Strength 3, marked as fuel. Its flags mirror Chest.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

public class CraftingTable : BlockData
{
    public override ushort Id { get { return BlockId.CraftingTable; } }
    public override string Name { get { return "CraftingTable Block"; } }
    public override BlockType Type { get { return BlockType.Wood; } }
    public override SoundType Sound { get { return SoundType.Wood; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    public override bool Solid { get { return true; } }
    public override bool Selectable { get { return true; } }
    public override bool CanBePlacedOn { get { return false; } }
    public override bool Extendable { get { return false; } }
    public override float Strength { get { return 3.00f; } }
    /// <summary>
    /// Same fuel pair as Chest: IsFuel true and FuelStrength 0.00.
    /// </summary>
    public override bool IsFuel { get { return true; } }
    public override float FuelStrength { get { return 0.00f; } }
    public override MeshUVSet UVSet
    {
        get
        {
            // The four side pairs use (1, 4), PY uses (1, 5) and NY uses (4, 2), which gives three
            // different sets of coordinates.
            return new MeshUVSet()
            {
                PX_X = 1, PX_Y = 4,
                NX_X = 1, NX_Y = 4,
                PY_X = 1, PY_Y = 5,
                NY_X = 4, NY_Y = 2,
                PZ_X = 1, PZ_Y = 4,
                NZ_X = 1, NZ_Y = 4
            };
        }
    }
}
