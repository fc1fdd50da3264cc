/*
 * Defines water, Id 3: not solid and not selectable, with the water sound. It is not erodable, so
 * flowing water stops at water that is already there.
 */
public class Water : BlockData
{
    public override ushort Id { get { return BlockId.Water; } }
    public override string Name { get { return "Water Block"; } }
    public override BlockType Type { get { return BlockType.Other; } }
    public override SoundType Sound { get { return SoundType.Water; } }
    public override bool Erodable { get { return false; } }
    public override bool Flamable { get { return false; } }
    public override bool Solid { get { return false; } }
    public override bool Selectable { get { return false; } }
    public override bool CanBePlacedOn { get { return true; } }
    public override bool Extendable { get { return false; } }
}
