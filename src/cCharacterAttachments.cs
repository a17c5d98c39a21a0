using UnityEngine;

public class cCharacterAttachments : MonoBehaviour {

    public GameObject[] m_Attachments;

    //These don't need to match the Attachments list size, the attachment weightings are locally configurable to be input after the script is added to a character.
    public int[] m_Weightings;

    private void Awake() {

        //Setup accessories
        SetupPlayerAttachement(true);    // Randomly equip players accessories/attachments
    }

    //Called on Awake by default, can be called at anytime to equip random attachments on demand or remove any attachments.
    public void SetupPlayerAttachement( bool useAttachments ) {

        int length = m_Attachments.Length;
        //If useAttachments = false, then disable all attachments.
        if (!useAttachments) {
            for (int i = 0; i < length; i++) {
                m_Attachments[i].SetActive(false);
            }
        } else {

            //Randomize attachment that will be used if possible
            int totalWeighting = 0;
            for (int i = 0; i < m_Weightings.Length; i++) {
                totalWeighting += m_Weightings[i];
            }

            // Range with ints excludes the maximum, so choice falls in 0 to total minus one; a
            // total of zero gives 0.
            int choice = UnityEngine.Random.Range(0, totalWeighting);

            int chosenSum = 0;
            bool attachmentEnabled = false;
            // Attachments past the end of m_Weightings add nothing, so they are only picked if
            // choice is still below the running sum from earlier entries.
            for (int i = 0; i < length; i++) {

                //If we have weightings for this item
                if (m_Weightings.Length > i) {
                    chosenSum += m_Weightings[i];
                }

                //Only enable one attachment
                if (choice < chosenSum && !attachmentEnabled) {
                    m_Attachments[i].SetActive(true);
                    attachmentEnabled = true;
                } else {
                    // Every attachment not chosen is switched off, so a zero total leaves none
                    // active.
                    m_Attachments[i].SetActive(false);
                }
            }

        }


    }



}
