/*
 * Keeps named first-in, first-out queues of grid cells that the block-update cycles append to and
 * pop from, and writes each queue to its own file under the world's meta folder. One mutex guards
 * the dictionary and the dirty flag, and every public call holds it for its whole body. Appends
 * and pops set the dirty flag, while SerializeAll and DeserializeAll clear it. DeserializeAll adds
 * keys instead of replacing them, so it has to run while the index holds none of the keys found on
 * disk.
 */
using Torlelix.Data.Storage.Structures;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BufferSharp;
using Config.Runtime;
using Bratevan.Compression;

public static class BlockUpdateIndex
{
    private static Mutex mutex = new Mutex();

    /// <summary>
    /// The key is the queue name (the cycles here use "dirt-to-grass", "grass-to-dirt" and
    /// "water-flow"). Each list is read from index 0 and appended at the end.
    /// </summary>
    private static Dictionary<string, List<GridCell>> index = new Dictionary<string, List<GridCell>>();

    private static bool changes = false;
    /// <summary>
    /// Built once when the class is initialised, so Values.WorldPath has to be set before first
    /// use, and later changes to it are not seen.
    /// </summary>
    private static string path = Values.WorldPath + "/meta/";

    public static bool ChangesToSave()
    {
        mutex.WaitOne();
        try
        {
            return changes;
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static bool IndexEmpty(string key)
    {
        mutex.WaitOne();
        try
        {
            if (!index.ContainsKey(key)) { return true; }
            return index[key].Count == 0;
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static int IndexCount(string key)
    {
        mutex.WaitOne();
        try
        {
            if (!index.ContainsKey(key)) { return 0; }
            return index[key].Count;
        }
        finally { mutex.ReleaseMutex(); }
    }

    /// <summary>
    /// Precondition: the key exists and its list is non-empty, otherwise the dictionary or list
    /// indexer throws. Callers bound their pops by IndexCount.
    /// </summary>
    public static GridCell PopIndex(string key)
    {
        mutex.WaitOne();
        try
        {
            changes = true;
            GridCell data = index[key][0];
            index[key].RemoveAt(0);
            return data;
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static void AppendIndex(string key, GridCell cell)
    {
        mutex.WaitOne();
        try
        {
            if (!index.ContainsKey(key))
            {
                index.Add(key, new List<GridCell>());
            }
            index[key].Add(cell);
            changes = true;
        }
        finally {mutex.ReleaseMutex();}
    }

    public static void SerializeAll(bool log)
    {
        mutex.WaitOne();
        try
        {
            if (log)
            {
                Bratevan.Logging.Log("Saved " + index.Count + " indexes..");
                foreach (var i in index)
                {
                    Bratevan.Logging.Log(i.Key + ", nodes: " + i.Value.Count);
                }
            }
            foreach (var i in index)
            {
                // Each queue goes to <key>.bui, e.g. "water-flow" becomes meta/water-flow.bui, and
                // empty queues are written too.
                File.WriteAllBytes(path + i.Key + ".bui", Bratevan.Serialization.Serialize(i.Value));
            }
            changes = false;
        }
        finally { mutex.ReleaseMutex(); }
    }

    public static void DeserializeAll()
    {
        mutex.WaitOne();
        try
        {
            // Only *.bui files are loaded, so other files in the same meta folder, such as the
            // furnace data, are skipped.
            string[] files = Directory.GetFiles(path, "*.bui");
            foreach (var file in files)
            {
                // Separators are normalised before the extension is cut, so a file such as
                // dirt-to-grass.bui gives back the key "dirt-to-grass".
                string f = file.Replace('\\', '/');
                f = Path.GetFileNameWithoutExtension(f);
                index.Add(f, (List<GridCell>)Bratevan.Serialization.Deserialize(File.ReadAllBytes(file)));
            }
            changes = false;
        }
        finally { mutex.ReleaseMutex(); }
    }

}
