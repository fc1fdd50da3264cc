/*
 * Declares the blue test light kind, the last of the TestLight group, with Id 563 and its own
 * Name. It keeps the same flags (non-solid, selectable, not flammable, not erodable, cannot be
 * placed on), and the base class supplies the rest.
 */
using UnityEngine;
using Torlelix.Data;
using BlitzBit;
using Torlelix.Core;
using Torlelix.Meshing;

public class TestLightBlue : EntityBlockBase
{
    public override ushort Id
    {
        get
        {
            return BlockId.TestLightBlue;
        }
    }

    public override string Name
    {
        get
        {
            return "TestLightBlue Block";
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
