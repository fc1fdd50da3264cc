/// <summary>
/// Static settings for the host address and its TCP and UDP ports, the generation seed, the version
/// and the world path. They can be changed at runtime and start as null or zero.
/// </summary>
namespace Config
{
    #region Categories

    namespace Runtime
    {
        #region Properties

        public static class Values
        {
            #region Values

            public static string HostAddress;
            public static int HostTcpPort;

            public static int HostUdpPort;

            public static int GenerationSeed;

            public static string Version;

            public static string WorldPath;

            #endregion
        }

        #endregion
    }

    #endregion
}
