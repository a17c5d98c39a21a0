/*
 * Reports the screen position of a touch that began this frame, and lets a caller use up the
 * frame's input so every later IsPressed call in the same frame returns false.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
// cInputManager
//------------------------------------------------------------------------------------
public class cInputManager : MonoBehaviour
{
    //------------------------------------------------------------------------------------
    // Private Vars
    //------------------------------------------------------------------------------------
    int m_nResetFrame = -1;

    //------------------------------------------------------------------------------------
    //     Public Func
    //------------------------------------------------------------------------------------
    public bool IsPressed(out float fX, out float fY)
    {
        fX = 0.0f;
        fY = 0.0f;

        // Only a touch that began this frame counts, and not once this frame's input was reset.
        if (Input.touchCount == 0 || m_nResetFrame == Time.frameCount)
        {
            return false;
        }

        // Only the first touch is read; further fingers are ignored.
        Touch l_Touch = Input.GetTouch(0);
        if (l_Touch.phase != TouchPhase.Began)
        {
            return false;
        }

        fX = l_Touch.position.x;
        fY = l_Touch.position.y;
        return true;
    }

    //------------------------------------------------------------------------------------
    public void ResetInput()
    {
        // Stored as a frame number, so the block ends by itself on the next frame without any
        // clearing call.
        m_nResetFrame = Time.frameCount;
    }
}
