/*
 * Defines the diamond ore block kind with the same constant values as the other ores: solid,
 * selectable, stone type and sound, strength 4, not flammable, not erodable and extendable. Its Id
 * 37 and its UV tile are what tell it apart.
 */
using Torlelix.Meshing;

public class Ore_Diamond : BlockData
{
    public override ushort Id
    {
        get
        {
            return BlockId.Ore_Diamond;
        }
    }
    public override string Name
    {
        get
        {
            return "Diamond Ore Block";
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
    /// True for all ore kinds, for Plank_Oak, Sandstone and Stone; the mushroom kinds return false.
    /// </summary>
    public override bool Extendable
    {
        get
        {
            return true;
        }
    }
    public override float Strength
    {
        get
        {
            return 4f;
        }
    }
    /// <summary>
    /// Every face uses tile (0, 8), one row below coal's (0, 9) and one above gold's (0, 7). The
    /// set is rebuilt on each read.
    /// </summary>
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet()
            {
                PX_X = 0,
                PX_Y = 8,
                NX_X = 0,
                NX_Y = 8,
                PY_X = 0,
                PY_Y = 8,
                NY_X = 0,
                NY_Y = 8,
                PZ_X = 0,
                PZ_Y = 8,
                NZ_X = 0,
                NZ_Y = 8
            };
        }
    }
}
