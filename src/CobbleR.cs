/*
 * Defines a solid, selectable, non-flammable block whose Draw override meshes it through
 * BaseMeshing.RepeatingBlock instead of the base drawing path. Type, Sound, Strength and
 * Extendable are not overridden, so the BlockData values apply.
 */
using Torlelix.Data;
using Torlelix.Meshing;
using Torlelix.Core;

public class CobbleR : BlockData
{
    public override ushort Id {
        get {
            return BlockId.CobbleR;
        }
    }
    public override string Name {
        get {
            return "CobbleR Block";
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
    /// All faces share tile (8, 0). Draw reads this property once per call and passes the new set
    /// straight to RepeatingBlock.
    /// </summary>
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet()
            {
                PX_X = 8,
                PX_Y = 0,
                NX_X = 8,
                NX_Y = 0,
                PY_X = 8,
                PY_Y = 0,
                NY_X = 8,
                NY_Y = 0,
                PZ_X = 8,
                PZ_Y = 0,
                NZ_X = 8,
                NZ_Y = 0
            };
        }
    }

    /// <summary>
    /// Forwards the chunk and the x, y, z position unchanged, together with UVSet, so all mesh
    /// output for this block comes from RepeatingBlock.
    /// </summary>
    public override void Draw(Chunk chunk, int x, int y, int z)
    {
        BaseMeshing.RepeatingBlock(chunk, x, y, z, UVSet);
    }
}
