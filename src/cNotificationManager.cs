/*
 * Stores the player's answer to the notifications question in PlayerPrefs; either method
 * overwrites any earlier answer, so the latest one counts.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
// cNotificationManager
//------------------------------------------------------------------------------------
public class cNotificationManager : MonoBehaviour
{
    // The player's answer: 1 allowed, 0 denied; no key until asked.
    const string ALLOW_NOTIFICATIONS_KEY = "AllowNotifications";

    //------------------------------------------------------------------------------------
    public void PlayerResponse_AllowNotifications()
    {
        PlayerPrefs.SetInt(ALLOW_NOTIFICATIONS_KEY, 1);
    }

    //------------------------------------------------------------------------------------
    public void PlayerResponse_DenyNotifications()
    {
        // Written as 0 rather than deleting the key, so a denial can be told apart from never
        // having been asked.
        PlayerPrefs.SetInt(ALLOW_NOTIFICATIONS_KEY, 0);
    }
}
