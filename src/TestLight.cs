/*
 * Declares a test block kind on EntityBlockBase that is non-solid, selectable, not flammable and
 * not erodable. It sets no Type, Sound, Strength or UVSet, so those come from the base class. The
 * red, green and blue test kinds repeat it with other Ids.
 */
using UnityEngine;
using Torlelix.Data;
using BlitzBit;
using Torlelix.Core;
using Torlelix.Meshing;

public class TestLight : EntityBlockBase
{
    public override ushort Id
    {
        get
        {
            return BlockId.TestLight;
        }
    }

    public override string Name
    {
        get
        {
            return "TestLight Block";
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
