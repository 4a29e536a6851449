/*
 * Unlocks a Steam achievement by its API name, only when the Steam manager reports it is
 * initialized and Steam says the achievement is not yet set. The status is read into the shared
 * static field unlockTest before it is checked.
 */
using UnityEngine;
using Steamworks;
public static class SteamAchievement {

    private static bool unlockTest = false;

    public static void UnlockAchievement(string steamID) {
        if (!SteamManager.Initialized)
            return;

        if(!GetSteamAchievementStatus(steamID))
        {
            SteamUserStats.SetAchievement(steamID);
            SteamUserStats.StoreStats();
            Debug.Log("Unlockig Achievement "+steamID);
        }
    }

    static bool GetSteamAchievementStatus(string steamID)
    {
        TestSteamAchivment(steamID);
        return unlockTest;
    }
    static void TestSteamAchivment(string steamID)
    {
        SteamUserStats.GetAchievement(steamID, out unlockTest);
    }
}
