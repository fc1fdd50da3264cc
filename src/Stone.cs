/*
 * Defines the basic stone block kind as a solid, selectable, extendable stone block with stone
 * sounds that is neither flammable nor erodable. Unlike Sandstone and the ores, it has no Strength
 * override, so strength comes from BlockData.
 */
using System;
using Bratevan;
using Torlelix.Data;
using Torlelix.Meshing;
using UnityEngine;
using Torlelix.Core;
using Config;
public class Stone : BlockData
{
    public override ushort Id
    {
        get
        {
            return BlockId.Stone;
        }
    }
    public override string Name
    {
        get
        {
            return "Stone Block";
        }
    }
    public override BlockType Type
    {
        get
        {
            return BlockType.Stone;
        }
    }
    public override SoundType Sound
    {
        get
        {
            return SoundType.Stone;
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
            return true;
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

    /// <summary>
    /// True, so stone has the same Extendable value as the ores and Sandstone.
    /// </summary>
    public override bool Extendable
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// All six faces use tile (0, 0), the same pair the mushroom kinds use for their PY and NY
    /// faces.
    /// </summary>
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet()
            {
                PX_X = 0,
                PX_Y = 0,
                NX_X = 0,
                NX_Y = 0,
                PY_X = 0,
                PY_Y = 0,
                NY_X = 0,
                NY_Y = 0,
                PZ_X = 0,
                PZ_Y = 0,
                NZ_X = 0,
                NZ_Y = 0
            };
        }
    }
}
