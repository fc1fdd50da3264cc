/*
 * Defines the gold ore block kind through constant BlockData overrides that match the other ores:
 * a solid, selectable stone block with stone sounds and strength 4 that is not flammable and not
 * erodable. Only the Id 38, the Name and the UV tile differ.
 */
using Torlelix.Meshing;

public class Ore_Gold : BlockData
{
    public override ushort Id
    {
        get
        {
            return BlockId.Ore_Gold;
        }
    }
    public override string Name
    {
        get
        {
            return "Gold Ore Block";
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

    public override bool Extendable
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// Strength 4, the same as the other ores and above Sandstone (3.6) and Plank_Oak (3).
    /// </summary>
    public override float Strength
    {
        get
        {
            return 4f;
        }
    }
    /// <summary>
    /// All six faces share tile (0, 7), so there is no separate top or bottom texture.
    /// </summary>
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet()
            {
                PX_X = 0,
                PX_Y = 7,
                NX_X = 0,
                NX_Y = 7,
                PY_X = 0,
                PY_Y = 7,
                NY_X = 0,
                NY_Y = 7,
                PZ_X = 0,
                PZ_Y = 7,
                NZ_X = 0,
                NZ_Y = 7
            };
        }
    }
}
