/*
 * Switches between the main and first-person camera objects, so that after each toggle exactly one
 * of them is active.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
// cCameraManager
//------------------------------------------------------------------------------------
public class cCameraManager : MonoBehaviour
{
    public GameObject m_MainCamera;
    public GameObject m_FirstPersonCamera;

    /// <summary>
    /// Starts false, so the first toggle turns the first-person camera on and the main camera off.
    /// </summary>
    bool m_bFirstPersonMode = false;

    //------------------------------------------------------------------------------------
    public void ToggleFirstPersonMode()
    {
        // One camera is on at a time.
        m_bFirstPersonMode = !m_bFirstPersonMode;
        m_MainCamera.SetActive(!m_bFirstPersonMode);
        m_FirstPersonCamera.SetActive(m_bFirstPersonMode);
    }
}
