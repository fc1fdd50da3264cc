/*
 * Declares the red test light kind with exactly the values of TestLight: non-solid, selectable,
 * not flammable, not erodable, and cannot be placed on. Only Id 561 and the Name differ, and Type,
 * Sound, Strength and UVSet come from EntityBlockBase.
 */
using UnityEngine;
using Torlelix.Data;
using BlitzBit;
using Torlelix.Core;
using Torlelix.Meshing;

public class TestLightRed : EntityBlockBase
{
    public override ushort Id
    {
        get
        {
            return BlockId.TestLightRed;
        }
    }

    public override string Name
    {
        get
        {
            return "TestLightRed Block";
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
