using UnityEngine;

public class cCharacterNumbers : MonoBehaviour {

    public GameObject[] m_Numbers;

    //The shirt numbers show only on the main character, not on the select screen's copies.
    public void SetupMainCharacter( bool isMainCharacter ) {

        for (int i = 0; i < m_Numbers.Length; i++) {
            m_Numbers[i].SetActive(isMainCharacter);
        }
    }
}
