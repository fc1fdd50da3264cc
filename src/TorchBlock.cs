/*
 * Defines the torch block kind on EntityBlockBase rather than BlockData, as a non-solid,
 * selectable, erodable wood block with wood sounds and strength 1. It has no UVSet override, so
 * its look comes from the base class.
 */
using System;
using UnityEngine;
using Torlelix.Data;
using BlitzBit;
using Torlelix.Core;
using Torlelix.Meshing;

public class TorchBlock : EntityBlockBase
{
    public override ushort Id
    {
        get
        {
            return BlockId.TorchBlock;
        }
    }

    public override string Name
    {
        get
        {
            return "Torch Block";
        }
    }

    public override BlockType Type
    {
        get
        {
            return BlockType.Wood;
        }
    }

    public override SoundType Sound
    {
        get
        {
            return SoundType.Wood;
        }
    }

    public override bool Erodable
    {
        get
        {
            return true;
        }
    }

    public override bool Flamable
    {
        get
        {
            return false;
        }
    }

    public override bool Solid
    {
        get
        {
            return false;
        }
    }

    public override bool Selectable
    {
        get
        {
            return true;
        }
    }

    public override bool CanBePlacedOn
    {
        get
        {
            return false;
        }
    }

    public override float Strength
    {
        get
        {
            return 1f;
        }
    }
}
