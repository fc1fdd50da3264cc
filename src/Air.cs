/*
 * Defines air, Id 0: the empty cell. It is not solid and not selectable, and it is erodable, so
 * water flows into it.
 */
public class Air : BlockData
{
    public override ushort Id { get { return BlockId.Air; } }
    public override string Name { get { return "Air Block"; } }
    public override BlockType Type { get { return BlockType.Other; } }
    public override SoundType Sound { get { return SoundType.None; } }
    public override bool Erodable { get { return true; } }
    public override bool Flamable { get { return false; } }
    public override bool Solid { get { return false; } }
    public override bool Selectable { get { return false; } }
    public override bool CanBePlacedOn { get { return true; } }
    public override bool Extendable { get { return false; } }
    public override float Strength { get { return 0.00f; } }
}
