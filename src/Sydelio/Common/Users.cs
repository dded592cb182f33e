/*
 * Stores each completed level as the value 1 under the prefix plus the level name, so level "A"
 * uses the key completed_level_A. A missing key, or any other value, reads as not completed.
 */
using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// The player's completed levels, kept in PlayerPrefs.
    /// </summary>
    public static class Users
    {
        private const string CompletedLevelKey = "completed_level_";

        public static bool IsCompletedLevel(string levelName)
        {
            return PlayerPrefs.GetInt(CompletedLevelKey + levelName, 0) == 1;
        }

        public static void SetLevelComplete(string levelName)
        {
            PlayerPrefs.SetInt(CompletedLevelKey + levelName, 1);
        }
    }
}
