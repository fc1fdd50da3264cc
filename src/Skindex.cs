/*
 * Serves and stores skin data by hash. A TCP handler for packet 3 reads a string from the request
 * and looks it up, then replies only to the sender with packet 4, which holds the hash followed by
 * the data. SkinCached and CacheSkin check and update the same store. One static Mutex serializes
 * all three paths, and each path releases it in a finally block.
 */
using BlitzBit;
using EigenschaftkeitServer;
using Bratevan;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using UnityEngine;


public static class Skindex {

	static Mutex mutex = new Mutex();

	public static void Setup() {
		EigenschaftkeitDatabaseSortieren.dataBasePath = "skindex/";

		Network.tcpServer.AddPacket(3, (senderId, e) => {

			mutex.WaitOne();
			try {

				BlitPacket p = new BlitPacket(e);

				// The lookup starts while the mutex is held; the reply is built inside the
				// callback, with the hash written before the bytes.
				EigenschaftkeitManager.RequestData(p.GetString(), (string hash, byte[] data) => {
					BlitPacket respond = new BlitPacket();
					respond.Append(hash);
					respond.Append(data);

					Network.tcpServer.RelayTo(4, senderId, respond.ToArray());
				});
			}
			finally  {
				mutex.ReleaseMutex ();
			}

		});
	}

	public static bool SkinCached(string hash) {

		mutex.WaitOne();
		try {
			return EigenschaftkeitDatabaseSortieren.CheckDataBase(hash);
		}
		finally  {
			mutex.ReleaseMutex();
		}
	}
	public static void CacheSkin(string hash, byte[] data) {
		mutex.WaitOne();
		try {
			// A result of -1 is logged as a size-limit failure. The early return still passes
			// through the finally block, so the mutex is released.
			if (EigenschaftkeitManager.UpdateData(hash, data) == -1) {
				Bratevan.Logging.Log("Failed to cache skin! '"+data.Length+"' exceeds the size limit!");
				return;
			}
			Bratevan.Logging.Log("Cached new skin: '" + hash + "', size of '" + data.Length + "'.");

		} finally  {
			mutex.ReleaseMutex();
		}
	}
}
