using Torlelix.Data.Managers;
using Torlelix.Data.Serialization;

/// <summary>
/// Handles regions garbage collection.
/// </summary>
public static class RegionGarbageCollector
{
    static int collectionCounter = 300;

    public static void Tick()
    {
        //-- decrement

        collectionCounter--;

        //-- if need collect

        if (collectionCounter <= 0)
        {
            //-- reset

            collectionCounter = 300;

            //-- decide, dont collect if theres nothing

            if (ChunkManager.GetRegionCount() == 0)
                return;

            //-- collect

            ChunkManager.CollectGarbage();
        }
    }
}
