/*
 * Shows the model of the equipped pitch and hides all the others, taking the equipped index from
 * PlayerPrefs.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
// cPitchManager
//------------------------------------------------------------------------------------
public class cPitchManager : MonoBehaviour
{
    public GameObject[] m_PitchModels;      // one per pitch, by index.

    const string EQUIPPED_PITCH_KEY = "EquippedPitch";

    //------------------------------------------------------------------------------------
    public void UpdatePitchModel()
    {
        // Only the equipped pitch's model is shown.
        int l_nEquipped = PlayerPrefs.GetInt(EQUIPPED_PITCH_KEY, 0);
        for (int i = 0; i < m_PitchModels.Length; ++i)
        {
            // With nothing stored, the index defaults to 0 and the first model shows; an index
            // outside the array hides every model.
            m_PitchModels[i].SetActive(i == l_nEquipped);
        }
    }
}
