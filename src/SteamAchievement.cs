/*
 * Unlocks a Steam achievement by its API name, only when the Steam manager reports it is
 * initialized and Steam says the achievement is not yet set. The status is read into the shared
 * static field unlockTest before it is checked.
 */
using UnityEngine;
using Steamworks;
public static class SteamAchievement {

    private static bool unlockTest = false;

    public static void UnlockAchievement(string achievementID) {
        if (!SteamManager.Initialized)
            return;

        if(!GetSteamAchievementStatus(achievementID))
        {
            SteamUserStats.SetAchievement(achievementID);
            SteamUserStats.StoreStats();
            Debug.Log("Unlockig Achievement "+achievementID);
        }
    }

    static bool GetSteamAchievementStatus(string achievementID)
    {
        TestSteamAchievement(achievementID);
        return unlockTest;
    }
    static void TestSteamAchievement(string achievementID)
    {
        SteamUserStats.GetAchievement(achievementID, out unlockTest);
    }
}
