/*
 * Reads and writes each value straight through PlayerPrefs on every call, with nothing cached;
 * cSaveData stores a setting as 1 or 0 and reads any other stored number as false.
 */
using UnityEngine;

/// <summary>
/// The player's settings and run stats, kept through PlayerPrefs under their enum names.
/// </summary>
public class cSaveDataComponent_Player : MonoBehaviour
{
    public enum eStats
    {
        RETRIES,
    }

    public enum ePlayerSettings
    {
        PLAYER_HAS_ENABLED_REPLAYKIT,
        PLAYER_HAS_DISBLED_MUSIC,
        PLAYER_HAS_LIKED_FB_PAGE,
    }

    public class cSaveData
    {
        public bool GetPlayerSetting(ePlayerSettings setting)
        {
            return PlayerPrefs.GetInt(setting.ToString(), 0) == 1;
        }

        public void SetPlayerSetting(ePlayerSettings setting, bool bValue)
        {
            PlayerPrefs.SetInt(setting.ToString(), bValue ? 1 : 0);
        }
    }

    private cSaveData m_SaveData = new cSaveData();

    public cSaveData GetSaveData()
    {
        return m_SaveData;
    }

    public void IncreaseRunStat(eStats stat, int nAmount)
    {
        // Reads, adds and writes back, starting from 0 when the key is missing: RETRIES at 3 with
        // nAmount 1 becomes 4, and a negative amount lowers it.
        PlayerPrefs.SetInt(stat.ToString(), PlayerPrefs.GetInt(stat.ToString(), 0) + nAmount);
    }
}
