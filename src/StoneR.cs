/*
 * Defines a second repeating block with the same flags as CobbleR (solid, selectable, not
 * flammable, not erodable, cannot be placed on). Its Draw also goes through
 * BaseMeshing.RepeatingBlock, and Type, Sound, Strength and Extendable fall back to BlockData.
 */
using Torlelix.Data;
using Torlelix.Meshing;
using Torlelix.Core;

public class StoneR : BlockData
{
    /// <summary>
    /// The Id is 444, not 44; 44 belongs to CobbleR.
    /// </summary>
    public override ushort Id {
        get {
            return BlockId.StoneR;
        }
    }
    public override string Name {
        get {
            return "StoneR Block";
        }
    }
    public override bool Erodable {
        get {
            return false;
        }
    }
    public override bool Flamable {
        get {
            return false;
        }
    }
    public override bool Solid {
        get {
            return true;
        }
    }
    public override bool Selectable {
        get {
            return true;
        }
    }
    public override bool CanBePlacedOn {
        get {
            return false;
        }
    }

    /// <summary>
    /// Every face uses tile (16, 0), where CobbleR uses (8, 0).
    /// </summary>
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet()
            {
                PX_X = 16,
                PX_Y = 0,
                NX_X = 16,
                NX_Y = 0,
                PY_X = 16,
                PY_Y = 0,
                NY_X = 16,
                NY_Y = 0,
                PZ_X = 16,
                PZ_Y = 0,
                NZ_X = 16,
                NZ_Y = 0
            };
        }
    }

    /// <summary>
    /// Same as CobbleR.Draw: it passes the position and this block's UVSet to RepeatingBlock and
    /// adds no other mesh work.
    /// </summary>
    public override void Draw(Chunk chunk, int x, int y, int z)
    {
        BaseMeshing.RepeatingBlock(chunk, x, y, z, UVSet);
    }
}
