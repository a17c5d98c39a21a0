using UnityEngine;
using System.IO;

/// <summary>
/// Sits on the UI camera; captures the screen to a file and hands it to the device's share sheet.
/// </summary>
public class cScreenShotHelper : MonoBehaviour
{
    public void TakeScreenshot(cButton.eButton button)
    {
        // One file per share button, so sharing a character does not overwrite a results shot.
        string l_FileName = button.ToString().ToLower() + ".png";
        ScreenCapture.CaptureScreenshot(l_FileName);
        ElneRex.FatApp.GetInstance().ShareImage(Path.Combine(Application.persistentDataPath, l_FileName));
    }
}
