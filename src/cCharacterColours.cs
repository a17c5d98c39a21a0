using UnityEngine;

public class cCharacterColours : MonoBehaviour {

    // Team colour i goes to the i-th team part; extra parts or colours are left as they are.
    public Renderer[] m_TeamParts;
    public Renderer[] m_SkinParts;
    public Renderer[] m_HairParts;

    public void UpdateColours( Color[] teamColours, Color skinColour, Color hairColour ) {

        for (int i = 0; i < m_TeamParts.Length && i < teamColours.Length; i++) {
            m_TeamParts[i].material.color = teamColours[i];
        }
        for (int i = 0; i < m_SkinParts.Length; i++) {
            m_SkinParts[i].material.color = skinColour;
        }
        for (int i = 0; i < m_HairParts.Length; i++) {
            m_HairParts[i].material.color = hairColour;
        }
    }
}
