/*
 * Unity entry point for the server. Start logs details about the host, loads the configuration,
 * sets up the network, gameplay systems and entity system, then starts the network and the systems
 * and logs how long startup took. Update runs Systems.Tick and DriftureInterface.Simulate once per
 * frame, dropping the frame rate to 1 when nobody is online and raising it to 10 otherwise. Both
 * Application.quitting and OnDestroy lead to OnShutdown, which stops the network, saves regions,
 * entities and the block update index, and then stops the systems.
 */
using BlitzBit;
using System;
using System.Diagnostics;
using System.IO;
using Config;
using Drifture;
using Drifture.Net;
using UnityEngine;
using Bratevan;

public class Program : MonoBehaviour
{
    /// <summary>
    /// Static and never reset, so the work in OnShutdown runs at most once per process, even though
    /// two events call it.
    /// </summary>
    private static bool shutdown;

    private void Start()
    {
        var watchStarttime = new Stopwatch();
        watchStarttime.Start();
        Bratevan.Logging.StartNewLog();
        Bratevan.Logging.Log("Starting " + Application.productName + " Server.. Version: " + Application.version);
        Config.Runtime.Values.Version = Application.version;
        Bratevan.Logging.Log("--------------------------------------------------------");
        // Replaces "Unix" in the OS string with "GNU/Linux" for display; the machine type label
        // below depends only on the 64-bit flag.
        Bratevan.Logging.Log("OS: " + Environment.OSVersion.ToString().Replace("Unix", "GNU/Linux"));
        Bratevan.Logging.Log("Machine Type: " + (Environment.Is64BitOperatingSystem ? "amd64" : "i386"));
        Bratevan.Logging.Log("Machine Name: " + Environment.MachineName);
        Bratevan.Logging.Log("Running in CLI: " + Environment.CommandLine);
        Bratevan.Logging.Log("Running in C# Build: " + Environment.Version);
        Bratevan.Logging.Log("Working Set: " + Environment.WorkingSet.ToString());
        Bratevan.Logging.Log("Working in: " + Environment.CurrentDirectory);
        Bratevan.Logging.Log("--------------------------------------------------------");
        Bratevan.Logging.Log("Configure Shutdown-Event..");
        // Subscribed before any setup runs, so a quit that happens during the rest of startup
        // still reaches OnShutdown.
        Application.quitting += OnShutdown;

        Bratevan.Logging.Log("Loading Server Connfiguration..");
        Configuration.Load();

        Bratevan.Logging.Log("Setup Network..");
        Network.Setup();

        //Gameplay
        Bratevan.Logging.Log("Calling Systems.Setup..");
        Systems.Setup();

        // Drifture
        Bratevan.Logging.Log("Configure Entity-System..");
        DriftureInterface.ConfigureSubmanager();
        DriftureInterface.ConfigureEntityManager();

        Bratevan.Logging.Log("Start Network..");
        // The network is started only after every setup and configure call, including the entity
        // system configuration above.
        Network.Start();

        Bratevan.Logging.Log("Calling Systems.Start..");
        Systems.Start();

        watchStarttime.Stop();

        // Startups over 9999 ms are logged in seconds, so 12345 ms prints as 12.345 seconds;
        // shorter startups are logged in milliseconds.
        if (watchStarttime.Elapsed.TotalMilliseconds > 9999)
            Bratevan.Logging.Log("Finished! Server started in " + watchStarttime.Elapsed.TotalSeconds + " seconds..");
        else
            Bratevan.Logging.Log("Finished! Server started in " + watchStarttime.Elapsed.TotalMilliseconds + " ms..");

        // Writes the current local time to a file named init in the working directory, and
        // overwrites it on every start.
        File.WriteAllText("init", DateTime.Now.ToString());

        Bratevan.Logging.Log("TESTING ASDASD");
        // The server starts at one frame per second; Update raises this to 10 once PlayerManager
        // reports someone online.
        Application.targetFrameRate = 1;
    }

    private void Update()
    {
        if (PlayerManager.NoOneOnline())
        {
            Application.targetFrameRate = 1;
        }
        else
        {
            Application.targetFrameRate = 10;

        }
        Systems.Tick();
        DriftureInterface.Simulate();
    }

    private void OnDestroy()
    {
        OnShutdown();
    }

    private void OnShutdown()
    {
        if (shutdown)
            return;
        shutdown = true;

        Bratevan.Logging.Log("Shutting down..");
        Network.Stop();
        // Saving runs after Network.Stop. Serializing the block update index here is the
        // counterpart of the DeserializeAll call in BlockUpdateCore.Start.
        SaveManager.SaveRegions(true);
        SaveManager.SaveEntities(true);
        BlockUpdateIndex.SerializeAll(true);

        //Gameplay
        Systems.Stop();

        Bratevan.Logging.Log("Reached target: Shutdown.");
        Bratevan.Logging.Log("Exit.");
    }
}
