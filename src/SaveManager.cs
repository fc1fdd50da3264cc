using System.IO;
using System.Collections.Generic;

using BufferSharp;
using Torlelix.Data.Managers;
using Bratevan;
using Torlelix.Data.Serialization;
using Drifture;

/// <summary>
/// Handles saving parts of the world including:
/// - Regions
/// - Entities
/// </summary>
public static class SaveManager
{
    //---- folder setup
    //- these methods check if any directory required to save is missing

    static void CheckDirectory(string directoryName)
    {
        if (!Directory.Exists(directoryName))
        {
            Logging.Log("Directory '" + directoryName + "' was missing! It was created.");
            Directory.CreateDirectory(directoryName);
        }
    }

    public static void Setup()
    {
        //-- set save path

        Serializer.savePath = Config.Runtime.Values.WorldPath + "/area/";

        //---- check directorys

        Logging.Log("Checking Save '" + Config.Runtime.Values.WorldPath + "'...");

        CheckDirectory(Config.Runtime.Values.WorldPath);
        CheckDirectory(Config.Runtime.Values.WorldPath + "/player");
        CheckDirectory(Config.Runtime.Values.WorldPath + "/entity");
        CheckDirectory(Config.Runtime.Values.WorldPath + "/area");
        CheckDirectory(Config.Runtime.Values.WorldPath + "/meta");
        CheckDirectory(Config.Runtime.Values.WorldPath + "/stow");

        //-- load seed

        LoadSeed();

        //-- done

        Logging.Log("Check successfull, save is ready!");

        //-- load entities

        LoadEntities(true);
    }

    public static void LoadSeed()
    {
        //-- path

        string path = Config.Runtime.Values.WorldPath + "/seed";

        //-- if exists loads

        if (File.Exists(path))
        {
            //-- write

            Config.Runtime.Values.GenerationSeed = System.BitConverter.ToInt32(File.ReadAllBytes(path), 0);

            //-- log

            Logging.Log("Loaded World Generation Seed: " + Config.Runtime.Values.GenerationSeed);
        }
        else
            File.WriteAllBytes(path, System.BitConverter.GetBytes(Config.Runtime.Values.GenerationSeed));
            
    }

    #region Data Saving

    static int saveCounter_Region = 150;
    static int saveCounter_Entity = 600;
    static int saveCounter_BlockUpdates = 600;

    public static void Tick()
    {
        //---- count

        saveCounter_Region--;
        saveCounter_Entity--;
        saveCounter_BlockUpdates--;

        //---- need save

        if (saveCounter_Region <= 0)
        {
            //-- reset

            saveCounter_Region = 150;

            //-- save regions

            SaveRegions(false);
        }

        if (saveCounter_Entity <= 0)
        {
            //-- reset

            saveCounter_Entity = 600;

            //-- save entities only if players are online

            if (!PlayerManager.NoOneOnline())
                SaveEntities(false);
        }

        if (saveCounter_BlockUpdates <= 0)
        {
            //-- reset

            saveCounter_BlockUpdates = 600;

            //-- save block updates

            if (BlockUpdateIndex.ChangesToSave())
                BlockUpdateIndex.SerializeAll(false);
        }
    }

    public static void SaveRegions(bool log)
    {
        //---- get unsaved count

        int saveCount  = ChunkManager.GetUnsavedCount();

        //-- save

        if (saveCount == 0)
            return;

        //---- save

        ChunkManager.SaveAll();

        //-- log

        if (log)
            Logging.Log("Saved Regions: " + saveCount);
    }
    #endregion

    #region Entity Saving

    //-- leaves save on their connections' threads and the tick saves too: one save at a time
    static readonly object sync = new object();

    public static void SaveEntities(bool log)
    {
        try
        {
            lock (sync)
            {
                //-- get

                Dictionary<ulong, Entity> data = EntityManager.GetEntityData();

                //-- write beside the old save, which stays until the new one is complete

                File.WriteAllBytes(Config.Runtime.Values.WorldPath + "/entity.dat.tmp", GenerateEntitySave());

                //-- remove

                if (File.Exists(Config.Runtime.Values.WorldPath + "/entity.dat"))
                    File.Delete(Config.Runtime.Values.WorldPath + "/entity.dat");

                //-- save

                File.Move(Config.Runtime.Values.WorldPath + "/entity.dat.tmp", Config.Runtime.Values.WorldPath + "/entity.dat");

                //-- log

                if (log)
                    Logging.Log("Saved Entites: " + data.Count);
            }
        }
        catch (System.Exception e)
        {
            Logging.Log("Failed to save entities: " + e.Message);
        }
    }

    static void LoadEntities(bool log)
    {
        //-- if missing

        if (!File.Exists(Config.Runtime.Values.WorldPath + "/entity.dat"))
            return;

        //-- read save

        Dictionary<ulong, Entity> data = ReadEntitySave(File.ReadAllBytes(Config.Runtime.Values.WorldPath + "/entity.dat"));

        //-- inject

        EntityManager.SetEntityData(data);

        //-- log

        if (log)
            Logging.Log("Loaded Entities: " + data.Count);
    }

    static byte[] GenerateEntitySave()
    {
        //-- get

        Dictionary<ulong, Entity> data = EntityManager.GetEntityData();

        //-- append

        BufferBuilder bb = new BufferBuilder();

        bb.Append(data.Count);

        foreach (Entity entity in data.Values)
        {
            //---- bank

            BufferBuilder bank = new BufferBuilder();

            //-- append

            bank.Append(entity.entityId);
            bank.Append(Serialization.Serialize(entity));

            //-- append bank

            bb.Append(bank.ToArray());
        }

        //-- compress and return

        return Bratevan.Compression.GZipCompression.Compress(bb.ToArray());
    }

    static Dictionary<ulong, Entity> ReadEntitySave(byte[] data)
    {
        //-- dict

        Dictionary<ulong, Entity> entities = new Dictionary<ulong, Entity>();

        //---- buffer

        BufferBuilder bb = new BufferBuilder(Bratevan.Compression.GZipCompression.Decompress(data));

        //-- count

        int entityCount = bb.GetInt32();

        for (int i = 0; i < entityCount; i++)
        {
            //-- read bank

            BufferBuilder bank = new BufferBuilder(bb.GetByteArray());

            //-- read

            ulong entityId = bank.GetUInt64();
            Entity entity = (Entity)Serialization.Deserialize(bank.GetByteArray());

            //-- player controller id to identify if it must be spawned
            //-- set as blank for world ones

            entity.controllerNameId = "";

            //-- add

            entities.Add(entityId, entity);
        }

        //-- return

        return entities;
    }

    #endregion
}
