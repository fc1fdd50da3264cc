/*
 * Declares the green test light kind as a copy of TestLight's overrides with Id 562 and its own
 * Name. It is non-solid, selectable, not flammable and not erodable, and it leaves Type, Sound,
 * Strength and UVSet to EntityBlockBase.
 */
using UnityEngine;
using Torlelix.Data;
using BlitzBit;
using Torlelix.Core;
using Torlelix.Meshing;

public class TestLightGreen : EntityBlockBase
{
    public override ushort Id
    {
        get
        {
            return BlockId.TestLightGreen;
        }
    }

    public override string Name
    {
        get
        {
            return "TestLightGreen Block";
        }
    }

    public override bool Erodable
    {
        get
        {
            return false;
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
}
