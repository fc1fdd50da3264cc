/*
 * Describes the marker block with Id 30, the lowest of the five marker Ids, 30 to 34. All of its
 * members are fixed constants.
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

public class PassiveEntitySpawn_Pig : EntityBlockBase
{
    public override ushort Id { get { return BlockId.PassiveEntitySpawn_Pig; } }
    public override string Name { get { return "PassiveEntitySpawn_Pig Block"; } }
    public override BlockType Type { get { return BlockType.Other; } }
    public override SoundType Sound { get { return SoundType.Unknown; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    /// <summary>
    /// Not solid, not selectable, not erodable or flamable, yet CanBePlacedOn is true, the same
    /// flags as the other four markers.
    /// </summary>
    public override bool Solid { get { return false; } }
    public override bool Selectable { get { return false; } }
    public override bool CanBePlacedOn { get { return true; } }
    public override bool Extendable { get { return false; } }
}
