/*
 * Describes the marker block with Id 31 through constant overrides of EntityBlockBase. It differs
 * from the pig and cow markers only in Id and Name, so a change to a shared flag has to be
 * repeated in each marker.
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

public class PassiveEntitySpawn_Chicken : EntityBlockBase
{
    public override ushort Id { get { return BlockId.PassiveEntitySpawn_Chicken; } }
    /// <summary>
    /// Name is the class name followed by " Block", the pattern every block here follows.
    /// </summary>
    public override string Name { get { return "PassiveEntitySpawn_Chicken Block"; } }
    public override BlockType Type { get { return BlockType.Other; } }
    public override SoundType Sound { get { return SoundType.Unknown; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    public override bool Solid { get { return false; } }
    public override bool Selectable { get { return false; } }
    public override bool CanBePlacedOn { get { return true; } }
    public override bool Extendable { get { return false; } }
}
