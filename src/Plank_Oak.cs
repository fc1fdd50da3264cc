/*
 * Defines the oak plank block kind: a solid, selectable wood block with wood sounds and strength 3
 * that is flammable and can also serve as fuel. Every value is a constant returned by an override
 * of BlockData.
 */
using Torlelix.Meshing;

public class Plank_Oak : BlockData
{
    public override ushort Id
    {
        get
        {
            return BlockId.Plank_Oak;
        }
    }
    public override string Name
    {
        get
        {
            return "Oak Plank Block";
        }
    }
    public override BlockType Type
    {
        get
        {
            return BlockType.Wood;
        }
    }
    public override SoundType Sound
    {
        get
        {
            return SoundType.Wood;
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
            return true;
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
            return 3f;
        }
    }
    public override bool IsFuel
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// A fuel value of 1.2, paired with IsFuel above.
    /// </summary>
    public override float FuelStrength
    {
        get
        {
            return 1.2f;
        }
    }
    /// <summary>
    /// Every face uses the same tile (4, 2), and a new set is built on each read.
    /// </summary>
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet()
            {
                PX_X = 4,
                PX_Y = 2,
                NX_X = 4,
                NX_Y = 2,
                PY_X = 4,
                PY_Y = 2,
                NY_X = 4,
                NY_Y = 2,
                PZ_X = 4,
                PZ_Y = 2,
                NZ_X = 4,
                NZ_Y = 2
            };
        }
    }
}
