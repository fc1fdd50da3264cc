/*
 * Defines the coal ore block kind as constant overrides of BlockData: a solid, selectable stone
 * block with stone sounds and strength 4 that is neither flammable nor erodable. Only its Id, Name
 * and UV tile set it apart from the other ore kinds, which share every other value.
 */
using Torlelix.Meshing;

public class Ore_Coal : BlockData
{
    public override ushort Id
    {
        get
        {
            return BlockId.Ore_Coal;
        }
    }
    public override string Name
    {
        get
        {
            return "Coal Ore Block";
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
    /// <summary>
    /// False, while the two mushroom kinds return true.
    /// </summary>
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
    /// All six faces get the same tile (0, 9), so the block looks the same from every side; a new
    /// set is built on each read.
    /// </summary>
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet()
            {
                PX_X = 0,
                PX_Y = 9,
                NX_X = 0,
                NX_Y = 9,
                PY_X = 0,
                PY_Y = 9,
                NY_X = 0,
                NY_Y = 9,
                PZ_X = 0,
                PZ_Y = 9,
                NZ_X = 0,
                NZ_Y = 9
            };
        }
    }
}
