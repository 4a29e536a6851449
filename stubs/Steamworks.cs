/*
 * Stand-in for Steamworks.NET and the Steam client, which are not here: SteamManager reports Steam
 * initialized while its object lives, and SteamUserStats keeps the achievements of this run in memory,
 * starting with none when SteamManager awakes.
 */
using System.Collections.Generic;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	static SteamManager instance;

	public static bool Initialized { get { return instance; } }

	void Awake()
	{
		instance = this;
		Steamworks.SteamUserStats.achieved.Clear();
	}
}

namespace Steamworks
{
	public static class SteamUserStats
	{
		internal static readonly HashSet<string> achieved = new HashSet<string>();

		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			pbAchieved = achieved.Contains(pchName);
			return true;
		}

		public static bool SetAchievement(string pchName)
		{
			achieved.Add(pchName);
			return true;
		}

		public static bool StoreStats() { return true; }
	}
}
