/// <summary>
/// Gives each kind of block a numeric ushort id, grouped into regions for out-of-bounds, entity
/// spawns, always-generated blocks, terrain and test blocks. The values are unique but not
/// contiguous. No constant uses 13, and several ids (404, 444, 4042, 561–563) sit far above the
/// main run of 0 to 38. A table indexed by block id would therefore need room for the largest
/// value. Air is 0, the default value of a ushort. These are const fields, so any code built
/// against them keeps the values that were in place at build time.
/// </summary>
public static class BlockId
{
    #region Out Of Bounds

    public const ushort Unknown = 404;
    public const ushort UnknownEntityBlock = 4042;

    #endregion

    #region Entities

    public const ushort HostileEntitySpawn_Zombie = 33;
    public const ushort HostileEntitySpawn_HellZombie = 34;

    public const ushort PassiveEntitySpawn_Pig = 30;
    public const ushort PassiveEntitySpawn_Chicken = 31;
    public const ushort PassiveEntitySpawn_Cow = 32;


    #endregion

    #region Always Generated

    public const ushort Bloodstone = 23;
    public const ushort Lava = 29;

    #endregion

    #region Terrain

    public const ushort Air = 0;

    public const ushort Ash = 19;
    public const ushort Bedrock = 26;
    public const ushort Cactus = 27;
    public const ushort Chest = 7;
    public const ushort Cobble = 4;
    public const ushort CraftingTable = 8;
    public const ushort Dirt = 1;
    public const ushort Flower_Blue = 21;
    public const ushort Flower_Yellow = 22;
    public const ushort Furnace = 9;
    public const ushort FurnaceOn = 10;
    public const ushort Grass = 2;
    public const ushort Leaves_Birch = 16;
    public const ushort Leaves_Oak = 17;
    public const ushort Leaves_Spruce = 18;
    public const ushort Log_Birch = 12;
    public const ushort Log_Oak = 11;
    public const ushort Log_Spruce = 14;
    public const ushort Mushroom_Brown = 24;
    public const ushort Mushroom_Red = 25;
    public const ushort Ore_Coal = 35;
    public const ushort Ore_Diamond = 37;
    public const ushort Ore_Gold = 38;
    public const ushort Ore_Iron = 36;
    public const ushort Plank_Oak = 15;
    public const ushort Sand = 5;
    public const ushort Sandstone = 28;
    public const ushort Stone = 6;
    public const ushort TorchBlock = 20;
    public const ushort Water = 3;
    public const ushort CobbleR = 44;
    public const ushort StoneR = 444;

    #endregion

    #region Test

    public const ushort TestLight = 56;
    public const ushort TestLightRed = 561;
    public const ushort TestLightGreen = 562;
    public const ushort TestLightBlue = 563;

    #endregion
}
