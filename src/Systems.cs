/// <summary>
/// Setup initializes subsystems in a fixed order, with indexes, players, blocks and saving before
/// the world, clock and packet handlers. Start launches the clock and block updates, Tick drives
/// saving, region cleanup and block updates, and Stop halts only the clock.
/// </summary>
public static class Systems
{
    public static void Setup()
    {
        Skindex.Setup();
        PlayerManager.Setup();
        BiomeIndex.InitializeBiomes();
        Torlelix.Data.Blocks.Argosy.InitializeBlocks();
        SaveManager.Setup();
        WorldManager.Setup();
        DayClock.Setup();
        EventRelay.Setup();
        ChestSystem.Setup();
        FurnaceSystem.Setup();
        GameChat.Setup();
        CommandEngine.Setup();
        PlayerData.Setup();
    }

    public static void Start()
    {
        DayClock.Start();
        BlockUpdateCore.Start();
    }

    public static void Stop()
    {
        DayClock.Stop();
    }

    public static void Tick()
    {
        SaveManager.Tick();
        RegionGarbageCollector.Tick();
        BlockUpdateCore.Tick();
    }
}
