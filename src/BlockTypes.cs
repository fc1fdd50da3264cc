/// <summary>
/// Names the blocks that the plains and mountain biomes write.
/// </summary>
public static class BlockTypes
{
    public const ushort EMPTY = BlockId.Air;
    public const ushort Ground = BlockId.Dirt;
    public const ushort Sand = BlockId.Sand;
    public const ushort Grass = BlockId.Grass;
    public const ushort Water = BlockId.Water;
    public const ushort Dandelion = BlockId.Flower_Yellow;
    public const ushort Rose = BlockId.Flower_Blue;
    public const ushort Cow = BlockId.PassiveEntitySpawn_Cow;
    public const ushort Pig = BlockId.PassiveEntitySpawn_Pig;
    public const ushort Chicken = BlockId.PassiveEntitySpawn_Chicken;
}
