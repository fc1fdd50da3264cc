/*
 * Describes the marker block with Id 33 using the same constant flags as the passive markers. It
 * imports the Hostile entity namespace in place of the Passive one.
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

public class HostileEntitySpawn_Zombie : EntityBlockBase
{
    /// <summary>
    /// Id 33 comes between the passive markers (30 to 32) and HellZombie (34).
    /// </summary>
    public override ushort Id { get { return BlockId.HostileEntitySpawn_Zombie; } }
    public override string Name { get { return "HostileEntitySpawn_Zombie Block"; } }
    public override BlockType Type { get { return BlockType.Other; } }
    public override SoundType Sound { get { return SoundType.Unknown; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    public override bool Solid { get { return false; } }
    public override bool Selectable { get { return false; } }
    public override bool CanBePlacedOn { get { return true; } }
    public override bool Extendable { get { return false; } }
}
