/*
 * Records the player's choice on two screens as analytics events. Each event goes through the
 * AnalyticsInterface component on the same object, with the screen's name and the choice's enum
 * name.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
// cAnalyticsManager
//------------------------------------------------------------------------------------
public class cAnalyticsManager : MonoBehaviour
{
    public enum eAdvertRemoval
    {
        Enable,
    }

    public enum eContinueRun
    {
        Stop_Run,
    }

    //------------------------------------------------------------------------------------
    public void LogAdvertRemovalScreen(eAdvertRemoval choice)
    {
        // The analytics plugin's bridge sits on this object.
        GetComponent<AnalyticsInterface>().LogEvent("Advert Removal Screen", choice.ToString());
    }

    //------------------------------------------------------------------------------------
    public void LogContinueRunScreen(eContinueRun choice)
    {
        // The value is the enum name as written, for example "Stop_Run".
        GetComponent<AnalyticsInterface>().LogEvent("Continue Run Screen", choice.ToString());
    }
}
