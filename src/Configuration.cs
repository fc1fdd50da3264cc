/// <summary>
/// Loads server settings from the key=value file server.conf into Config.Runtime.Values, creating
/// the file first when it is absent. ReadConfigFile pulls each setting through a typed LoadProperty
/// overload. Each overload adds a missing key with its default and sets the shared FailedToLoad
/// flag. When the flag is set, the whole dictionary, including keys read from disk, is written back
/// so the file gains the defaults. On a first run, Read skips the generated header, every key takes
/// its default, and the rewrite replaces the header with only key=value lines.
/// </summary>
public static class Configuration {
    /// <summary>
    /// Shared by all LoadProperty calls and not cleared by Load, so once any key has fallen back to
    /// a default, every later Load rewrites the file.
    /// </summary>
    public static bool FailedToLoad = false;

    public static void Load() {
        Bratevan.Logging.Log ("Loading Properties...");
        if (System.IO.File.Exists ("server.conf")) {
            Bratevan.Logging.Log ("server.conf found! Reading...");
            Configuration.ReadConfigFile ();
        } else {
            Bratevan.Logging.Log ("server.conf not found! Generating Defaults...");
            Configuration.GenerateConfigFile ();
            Configuration.ReadConfigFile ();
        }
        Bratevan.Logging.Log ("Successfully Loaded Properties!");
    }

    /// <summary>
    /// On a missing key the default goes both into the target and into properties, so
    /// ReadConfigFile can persist it.
    /// </summary>
    private static void LoadProperty(ref string value, string key, ref System.Collections.Generic.Dictionary<string, string> properties, string defaultValue) {
        if (properties.ContainsKey (key)) {
            value = properties [key];
            Bratevan.Logging.Log ("Loaded: '" + key + "' as '" + value + "'.");
        } else {
            properties.Add(key, defaultValue);
            value = defaultValue;
            Bratevan.Logging.Log ("Failed to Load: '" + key + "' use default: '" + defaultValue + "'.");
            Configuration.FailedToLoad = true;
        }
    }

    private static void LoadProperty(ref int value, string key, ref System.Collections.Generic.Dictionary<string, string> properties, int defaultValue) {
        if (properties.ContainsKey (key)) {
            // int.Parse throws on text that is not an integer, such as the empty value from
            // "HOST_TCP_PORT=", so a bad value stops loading instead of falling back to the
            // default.
            value = int.Parse(properties [key]);
            Bratevan.Logging.Log ("Loaded: '" + key + "' as '" + value + "'.");
        } else {
            properties.Add(key, string.Concat(defaultValue));
            value = defaultValue;
            Bratevan.Logging.Log ("Failed to Load: '" + key + "' use default: '" + defaultValue + "'.");
            Configuration.FailedToLoad = true;
        }
    }

    private static void LoadProperty(ref float value, string key, ref System.Collections.Generic.Dictionary<string, string> properties, float defaultValue) {
        if (properties.ContainsKey (key)) {
            value = float.Parse(properties [key]);
            Bratevan.Logging.Log ("Loaded: '" + key + "' as '" + value + "'.");
        } else {
            properties.Add(key, string.Concat(defaultValue));
            value = defaultValue;
            Bratevan.Logging.Log ("Failed to Load: '" + key + "' use default: '" + defaultValue + "'.");
            Configuration.FailedToLoad = true;
        }
    }

    private static void ReadConfigFile() {
        // Returns an empty dictionary when the file is absent, and then every key below takes its
        // default.
        System.Collections.Generic.Dictionary<string, string> properties = Configuration.ConfigIO.Read ("server.conf");

        Configuration.LoadProperty (ref Config.Runtime.Values.HostAddress, "HOST_ADDRESS", ref properties, "0.0.0.0");
        Configuration.LoadProperty (ref Config.Runtime.Values.HostTcpPort, "HOST_TCP_PORT", ref properties, 4444);
        Configuration.LoadProperty (ref Config.Runtime.Values.HostUdpPort, "HOST_UDP_PORT", ref properties, 5555);
        Configuration.LoadProperty (ref Config.Runtime.Values.WorldPath, "WORLD_NAME", ref properties, "world");
        // Must follow WORLD_NAME, because CheckSeed looks under the WorldPath just loaded; with
        // the default "world" it checks "world/seed".
        Configuration.CheckSeed (ref properties);

        if (Configuration.FailedToLoad) {
            Configuration.ConfigIO.Write ("server.conf", properties);
        }
    }

    private static void CheckSeed(ref System.Collections.Generic.Dictionary<string, string> properties) {
        // When a seed file exists, GENERATION_SEED is neither loaded nor added as a default, and
        // it cannot set FailedToLoad.
        if (System.IO.File.Exists (Config.Runtime.Values.WorldPath + "/seed"))
            return;
        Configuration.LoadProperty (ref Config.Runtime.Values.GenerationSeed, "GENERATION_SEED", ref properties, 0);
    }

    private static void GenerateConfigFile() {
        string[] values = new string[1] {
            "#Migblock Server Configuration-File."
        };
        System.Collections.Generic.List<string> stringList = new System.Collections.Generic.List<string>(values);
        Configuration.ConfigIO.Write ("server.conf", stringList);
    }

    public static class ConfigIO {
        public static System.Collections.Generic.Dictionary<string, string> Read(string filePath) {
            System.Collections.Generic.Dictionary<string, string> returnDict = new System.Collections.Generic.Dictionary<string, string>();
            if (!System.IO.File.Exists (filePath))
                return returnDict;
            foreach (string str in System.IO.File.ReadAllLines(filePath)) {
                // Skips blank lines, lines whose first character is '#', and lines without '='.
                // Whitespace is kept, so "KEY = v" yields key "KEY " and value " v".
                if ((!(str == "") && str [0] != '#') && str.Contains("=")) {
                    // Only the first two pieces survive the split, so "A=b=c" stores "b". Add
                    // throws on a repeated key.
                    string[] pair = str.Split(new char[1] {'='});
                    returnDict.Add(pair[0], pair[1]);
                }
            }
            return returnDict;
        }

        public static void Write(string filePath, System.Collections.Generic.Dictionary<string, string> values) {
            if (System.IO.File.Exists (filePath))
                System.IO.File.Delete (filePath);
            // The first pair creates the file and later pairs are appended after a newline, so
            // there is no trailing newline. An empty dictionary leaves no file.
            foreach (System.Collections.Generic.KeyValuePair<string, string> keyValuePair in values) {
                if (System.IO.File.Exists(filePath))
                    System.IO.File.AppendAllText(filePath, System.Environment.NewLine + keyValuePair.Key + "=" + keyValuePair.Value);
                else
                    System.IO.File.WriteAllText(filePath, keyValuePair.Key + "=" + keyValuePair.Value);
            }
        }

        public static void Write(string filePath, System.Collections.Generic.List<string> values) {
            if (System.IO.File.Exists (filePath))
                System.IO.File.Delete (filePath);
            System.IO.File.WriteAllLines (filePath, values.ToArray ());
        }
    }
}
