/*
 * Passes each Escape key press, which is the back button, to registered listeners. Listeners are
 * asked from the most recently registered down, and asking stops at the first that reports it
 * handled the press.
 */
using UnityEngine;
using System.Collections.Generic;
using ElneRex.UI;

//------------------------------------------------------------------------------------
// cBackButtonManager
//------------------------------------------------------------------------------------
public class cBackButtonManager : MonoBehaviour
{
    //------------------------------------------------------------------------------------
    // Private Vars
    //------------------------------------------------------------------------------------
    List<IUIBackButtonListener> m_Listeners = new List<IUIBackButtonListener>();

    //------------------------------------------------------------------------------------
    //     Public Func
    //------------------------------------------------------------------------------------
    public void RegisterBackButton(IUIBackButtonListener listener)
    {
        // A listener that is already registered keeps its old place; registering it again does not
        // move it to the front.
        if (!m_Listeners.Contains(listener))
        {
            m_Listeners.Add(listener);
        }
    }

    //------------------------------------------------------------------------------------
    public void DeRegisterBackButton(IUIBackButtonListener listener)
    {
        // Removing a listener that is not registered does nothing.
        m_Listeners.Remove(listener);
    }

    //------------------------------------------------------------------------------------
    void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }

        // The press is offered to the newest listener first, until one takes it.
        for (int i = m_Listeners.Count - 1; i >= 0; --i)
        {
            // With A registered before B, B is asked first, and A is asked only if B returns
            // false.
            if (m_Listeners[i].BackButtonPressed())
            {
                break;
            }
        }
    }
}
