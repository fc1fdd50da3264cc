using System;
using System.Collections.Generic;

namespace EigenschaftkeitServer
{
    /// <summary>
    /// Eigenschaftkeit Manager to handle requests for player data.
    /// </summary>
    public static class EigenschaftkeitManager
    {
        private static List<string> hashQueue = new();
        private static List<Action<string, byte[]>> fetchQueue = new();

        /// <summary>
        /// Request data from the data array according to a player data hashkey. OnFetch is the method that should be invoked the moment the data has successfully been returned.
        /// </summary>
        /// <param name="playerHashkey"></param>
        /// <param name="onFetch"></param>
        public static void RequestData(string playerHashkey, Action<string, byte[]> onFetch)
        {
            //Try to fetch the database entry
            var data = EigenschaftkeitDatabaseSortieren.DataBaseGet(playerHashkey);
            if (data == null)
            {
                //add to cache if it didn't exist
                hashQueue.Add(playerHashkey);
                fetchQueue.Add(onFetch);
                return;
            }

            //Execute to fetch method if it did exist
            onFetch.Invoke(playerHashkey, data);
        }

        /// <summary>
        /// Update the data in the datasorter according to a player's hashkey
        /// </summary>
        /// <param name="playerHashkey"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int UpdateData(string playerHashkey, byte[] data)
        {
            if (data.Length > 56096)
            {
                return -1;
            }

            //Store Data into a database.
            EigenschaftkeitDatabaseSortieren.DataBaseSet(playerHashkey, data);

            //Build 2 lists with items to be removed
            List<string> removableHashKeys = new();
            List<Action<string, byte[]>> removableActions = new();
            {
                for (int i = 0; i < hashQueue.Count; i++)
                {
                    if (hashQueue[i] == playerHashkey)
                    {
                        fetchQueue[i].Invoke(playerHashkey, data);
                        removableHashKeys.Add(hashQueue[i]);
                        removableActions.Add(fetchQueue[i]);
                    }
                }
            }

            //Remove Items from the cache by their hashkey and action respectively
            {
                foreach(var t in removableHashKeys)
                {
                    hashQueue.Remove(t);
                }
                foreach (var t in removableActions)
                {
                    fetchQueue.Remove(t);
                }
            }

            return 0;
        }
    }
}
