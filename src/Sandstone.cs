/*
 * Defines the sandstone block kind as a solid, selectable stone block with stone sounds that is
 * extendable, not flammable and not erodable. All values are constants, and its strength sits just
 * under that of the ores.
 */
using Torlelix.Meshing;

public class Sandstone : BlockData
{
    public override ushort Id
    {
        get
        {
            return BlockId.Sandstone;
        }
    }
    public override string Name
    {
        get
        {
            return "Sandstone Block";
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
    /// Strength 3.6 lies between Plank_Oak (3) and the ore kinds (4).
    /// </summary>
    public override float Strength
    {
        get
        {
            return 3.6f;
        }
    }
    /// <summary>
    /// Written on one line, but like the ores it gives all six faces a single tile, here (2, 2).
    /// </summary>
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet() { PX_X = 2, PX_Y = 2, NX_X = 2, NX_Y = 2, PY_X = 2, PY_Y = 2, NY_X = 2, NY_Y = 2, PZ_X = 2, PZ_Y = 2, NZ_X = 2, NZ_Y = 2 };
        }
    }
}
