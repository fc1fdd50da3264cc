/*
 * Stores and reads byte blobs as files named by a hashkey under dataBasePath. Every access first
 * goes through ResolvePath, which rejects keys that would land outside that directory. Setting a
 * key replaces any existing file, while reading returns null when the key is rejected or no file
 * exists.
 */
using System;
using System.IO;

namespace EigenschaftkeitServer
{
    public static class EigenschaftkeitDatabaseSortieren
    {
        public static string dataBasePath = "./playerdata/skins/";

        public static void EnsureDataBase()
        {
            //Generates missing directories
            if (!Directory.Exists(dataBasePath))
            {
                Directory.CreateDirectory(dataBasePath);
            }
        }

        private static string ResolvePath(string hashkey)
        {
            // A null or empty dataBasePath falls back to the current directory. The root gets a
            // trailing separator so the prefix check cannot match a sibling directory such as
            // skins2.
            string root = Path.GetFullPath(string.IsNullOrEmpty(dataBasePath) ? "." : dataBasePath);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }

            string fullPath = Path.GetFullPath(dataBasePath + hashkey);
            // The file must lie strictly below root. A key like "../x" resolves outside it and an
            // empty key resolves to root itself, so both give null.
            if (fullPath.Length <= root.Length || !fullPath.StartsWith(root, StringComparison.Ordinal))
            {
                return null;
            }
            return fullPath;
        }

        public static void DataBaseSet(string hashkey, byte[] data)
        {
            EnsureDataBase();

            string path = ResolvePath(hashkey);
            if (path == null)
            {
                throw new ArgumentException("Invalid hashkey.", nameof(hashkey));
            }

            //Delete old files
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            //Write new
            File.WriteAllBytes(path, data);
        }

        public static byte[] DataBaseGet(string hashkey)
        {
            string path = ResolvePath(hashkey);

            //if this isn't a data outlet, return null
            if (path == null || !File.Exists(path))
            {
                return null;
            }

            //Returns the data as byte array.
            return File.ReadAllBytes(path);
        }

        public static bool CheckDataBase(string hashkey)
        {
            string path = ResolvePath(hashkey);
            return path != null && File.Exists(path);
        }
    }
}
