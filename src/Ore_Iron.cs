/*
 * Defines the iron ore block kind with the shared ore values: solid, selectable, stone type and
 * sound, strength 4, extendable, and neither flammable nor erodable. Its Id is 36, which lies
 * between coal (35) and diamond (37), and its UV tile is its own.
 */
using Torlelix.Meshing;

public class Ore_Iron : BlockData
{
    public override ushort Id
    {
        get
        {
            return BlockId.Ore_Iron;
        }
    }
    public override string Name
    {
        get
        {
            return "Iron Ore Block";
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
    public override float Strength
    {
        get
        {
            return 4f;
        }
    }
    /// <summary>
    /// Each face uses tile (0, 6), which completes the ore column with coal at 9, diamond at 8 and
    /// gold at 7.
    /// </summary>
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet()
            {
                PX_X = 0,
                PX_Y = 6,
                NX_X = 0,
                NX_Y = 6,
                PY_X = 0,
                PY_Y = 6,
                NY_X = 0,
                NY_Y = 6,
                PZ_X = 0,
                PZ_Y = 6,
                NZ_X = 0,
                NZ_Y = 6
            };
        }
    }
}
