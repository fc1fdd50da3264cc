/*
 * Describes the marker block with Id 34, the highest marker Id. Apart from Id and Name, its
 * overrides of EntityBlockBase match those of the zombie marker.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

using Torlelix.Entities.Hostile;

public class HostileEntitySpawn_HellZombie : EntityBlockBase
{
    public override ushort Id { get { return BlockId.HostileEntitySpawn_HellZombie; } }
    public override string Name { get { return "HostileEntitySpawn_HellZombie Block"; } }
    public override BlockType Type { get { return BlockType.Other; } }
    public override SoundType Sound { get { return SoundType.Unknown; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    /// <summary>
    /// Solid false and Selectable false, with CanBePlacedOn true and Extendable false, repeated in
    /// all five marker classes.
    /// </summary>
    public override bool Solid { get { return false; } }
    public override bool Selectable { get { return false; } }
    public override bool CanBePlacedOn { get { return true; } }
    public override bool Extendable { get { return false; } }
}
