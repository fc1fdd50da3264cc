using Torlelix.Meshing;

/// <summary>
/// Base block kind. A kind overrides what differs from these values; an id that has no kind of its
/// own gets a plain BlockData, which acts as solid, selectable ground.
/// </summary>
public class BlockData
{
    public virtual ushort Id { get { return BlockId.Unknown; } }
    public virtual string Name { get { return "Unknown Block"; } }
    public virtual BlockType Type { get { return BlockType.Other; } }
    public virtual SoundType Sound { get { return SoundType.Unknown; } }
    public virtual bool Erodable { get { return false; } }
    public virtual bool Flamable { get { return false; } }
    public virtual bool Solid { get { return true; } }
    public virtual bool Selectable { get { return true; } }
    public virtual bool CanBePlacedOn { get { return false; } }
    public virtual bool Extendable { get { return false; } }
    public virtual float Strength { get { return 3.00f; } }
    public virtual bool IsFuel { get { return false; } }
    public virtual float FuelStrength { get { return 0.00f; } }
    public virtual MeshUVSet UVSet { get { return new MeshUVSet(); } }

    /// <summary>
    /// Meshes the block into the chunk; the headless server draws nothing.
    /// </summary>
    public virtual void Draw(Chunk chunk, int x, int y, int z)
    {
    }
}

/// <summary>
/// Base of the blocks that stand for an entity in the world, such as the spawn markers and torches.
/// </summary>
public abstract class EntityBlockBase : BlockData
{
}
