/*
 * Describes an invisible marker block with Id 32. Every property is a constant override of
 * EntityBlockBase, so each read returns the same value and nothing is stored per instance.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

using Torlelix.Entities.Passive;

public class PassiveEntitySpawn_Cow : EntityBlockBase
{
    public override ushort Id { get { return BlockId.PassiveEntitySpawn_Cow; } }
    public override string Name { get { return "PassiveEntitySpawn_Cow Block"; } }
    public override BlockType Type { get { return BlockType.Other; } }
    public override SoundType Sound { get { return SoundType.Unknown; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    /// <summary>
    /// Solid and Selectable are false while CanBePlacedOn is true; all five marker blocks, Ids 30
    /// to 34, share this combination.
    /// </summary>
    public override bool Solid { get { return false; } }
    public override bool Selectable { get { return false; } }
    public override bool CanBePlacedOn { get { return true; } }
    public override bool Extendable { get { return false; } }
}
