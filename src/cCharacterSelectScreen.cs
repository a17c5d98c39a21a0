/*
 * Builds a horizontally scrolling carousel of character models, one per entry in the character
 * manager's array, and keeps its display in step with the ScrollRect every frame. Setup runs once:
 * it sizes the container to fit every model, spaces the models m_StepSize apart and gives each a
 * lock icon. OnEnable then jumps to the equipped character. Update finds the character nearest the
 * scroll position, snaps to it once a released drag slows, scales and spins the models by their
 * distance from screen centre, hides those outside m_Panel, and refreshes the name, count and
 * buy/select buttons. The drag callbacks, Scroll and SetScrollIndex share m_Target, m_LerpH,
 * m_DragInit, m_StartedSnap and m_ForceIndex, which decide what moves the scroll position on a
 * given frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;
using TMPro;


public class cCharacterSelectScreen : MonoBehaviour
{


    //------------------------------------------------------------------------------------
    // Public Vars.
    //------------------------------------------------------------------------------------
    public RectTransform m_Panel;
    /// <summary>
    /// Parent of every instantiated model; Setup widens it so the scroll content spans all
    /// characters.
    /// </summary>
    public GameObject m_CharacterContainer = null;
    public TextMeshProUGUI m_CharacterName = null;
    public TextMeshProUGUI m_CharacterCount = null;

    public GameObject m_LeftButton = null;
    public GameObject m_RightButton = null;
    public GameObject m_PurchaseButton = null;
    public GameObject m_SpecialPurchaseButton = null;
    public GameObject m_SelectButton = null;
    public GameObject m_DevCharacter = null;
    public TextMeshProUGUI m_CharacterPrice = null;
    public TextMeshProUGUI m_CharacterOwned = null;
   
    /// <summary>
    /// Lerp factor per second for snapping; at 4 and 60 fps each frame closes about 6.7% of the
    /// remaining gap.
    /// </summary>
    public float m_SnapSpeed = 4.0f;
    /// <summary>
    /// StartSnap only starts an eased snap when this is true.
    /// </summary>
    public bool m_SnapInH = true;
    /// <summary>
    /// Fraction of half the screen width beyond which a model is drawn at m_SmallScale; nearer
    /// models grow toward m_LargeScale.
    /// </summary>
    public float m_ScalePercentage = 0.4f;
    /// <summary>
    /// m_SmallScale and m_LargeScale are absolute uniform localScale values, replacing the scale of
    /// 1 that Setup assigns.
    /// </summary>
    public int m_SmallScale = 200;
    public int m_LargeScale = 300;
    public int m_SpaceAddition = 20;
    /// <summary>
    /// Horizontal gap, in container local units, between neighbouring models.
    /// </summary>
    public float m_StepSize = 10.0f;
    /// <summary>
    /// Horizontal scroll speed below which a released drag begins snapping.
    /// </summary>
    public float m_StartSnapSpeed;

    /// <summary>
    /// Degrees per second added to the yaw of the centred model.
    /// </summary>
    public float m_RotationSpeed;
    /// <summary>
    /// Seconds the centred model must stay still before it starts to spin.
    /// </summary>
    public float m_RotationDelay;

    
    /// <summary>
    /// Prefab cloned once per character.
    /// </summary>
    public GameObject m_LockIcon;

    //------------------------------------------------------------------------------------
    // Private Vars.
    //------------------------------------------------------------------------------------
    Canvas m_Canvas;
    UnityEngine.UI.ScrollRect m_ScrollRect;
    /// <summary>
    /// Distance from the first model to the last, m_StepSize * (count - 1);
    /// GetCharacterPositionPercentage divides by it.
    /// </summary>
    float m_TotalWidth;
    /// <summary>
    /// True while Update eases the scroll position toward m_TargetH.
    /// </summary>
    bool m_LerpH = false;
    /// <summary>
    /// Normalized scroll target, always m_Target / (count - 1).
    /// </summary>
    float m_TargetH;
    /// <summary>
    /// Index the carousel is heading to or resting on; GetCurrentCharacter returns it.
    /// </summary>
    int m_Target;
    /// <summary>
    /// True when no drag is in progress; OnDrag clears it on the first drag event and DragEnd sets
    /// it again.
    /// </summary>
    bool m_DragInit = true;
    /// <summary>
    /// Nearest index when the drag began; StartSnap uses it so a short flick still moves one
    /// character.
    /// </summary>
    int m_DragStartNearest;
    /// <summary>
    /// Stops StartSnap running more than once per release; OnDrag clears it.
    /// </summary>
    bool m_StartedSnap = false;
    /// <summary>
    /// Allows the idle spin; OnDrag clears it while the user drags.
    /// </summary>
    bool m_bRotating = false;
    /// <summary>
    /// Still time built up so far, compared against m_RotationDelay.
    /// </summary>
    float m_fRotationDelayed;
    /// <summary>
    /// Seconds since the last reset; Update wraps it to zero once it reaches 1, and
    /// OnCharacterUnlocked sets it straight to 1.
    /// </summary>
    float m_fLockCheckTimer;
    /// <summary>
    /// Makes Setup run only once and keeps Update idle until it has run.
    /// </summary>
    bool m_HasBeenSetup = false;

    /// <summary>
    /// Update and RefreshElements use the same index i for this list, m_LockIcons and the manager's
    /// character array.
    /// </summary>
    List<GameObject> m_Characters = new List<GameObject>();
    List<GameObject> m_LockIcons  = new List<GameObject>();

    /// <summary>
    /// Previous nearest index; the move sound plays only when the nearest index changes.
    /// </summary>
    int m_LastNearest;
    /// <summary>
    /// Index Update keeps pinning the scroll to while idle; -1 means none. OnEnable sets it, and
    /// OnDrag and Scroll clear it.
    /// </summary>
    int m_ForceIndex = -1;


    /// <summary>
    /// Store ID of the character on show, written by RefreshElements and passed to the purchase and
    /// equip calls.
    /// </summary>
    string m_SelectedSoomlaID = string.Empty;

    //------------------------------------------------------------------------------------
    // Public Funcs.
    //------------------------------------------------------------------------------------
    void Setup()
    {
        // Later enables reuse the models built on the first pass.
        if (m_HasBeenSetup)
        {
            return;
        }
        m_HasBeenSetup = true;

        m_Canvas = GetComponentInParent<Canvas>();
        m_ScrollRect = gameObject.GetComponent<UnityEngine.UI.ScrollRect>();
        m_ScrollRect.inertia = true;

        cCharacterManager.cCharacterItem[] l_Characters = cMasterManager.GetInstance().m_CharacterManager.m_Characters;
        int l_nListLength = l_Characters.Length;

        // calc panel width based on number of characters.
        RectTransform l_Panel = GetComponent<RectTransform>();
        RectTransform l_CharacterContainerPanel = m_CharacterContainer.GetComponent<RectTransform>();
        // With 5 characters and a step of 10 this is 40; adding the viewport width lets the first
        // and the last model each reach the centre.
        m_TotalWidth = m_StepSize * (l_nListLength - 1);
        l_CharacterContainerPanel.sizeDelta = new Vector2((m_TotalWidth + l_Panel.rect.width), l_CharacterContainerPanel.rect.height);

        // Models are centred on the container origin: with 5 characters and a step of 10 they sit
        // at x = -20, -10, 0, 10, 20.
        float l_fXStart = (m_TotalWidth / 2.0f) * -1.0f;
        float l_fY = -89.0f;
        Vector3 l_vSize = new Vector3(1.0f, 1.0f, 1.0f);
        int l_nUILayer = LayerMask.NameToLayer("UI");


        for (int i = 0; i < l_nListLength; ++i)
        {
            // Instantiate character.
            cCharacterManager.cCharacterItem l_CharacterItem = cMasterManager.GetInstance().m_CharacterManager.m_Characters[i];
            GameObject l_CharacterInstance = Instantiate(l_CharacterItem.m_CharacterPrefab);
            // A failed instantiate adds nothing to either list and does not advance x.
            if (l_CharacterInstance == null)
                continue;

            Transform characterTransform = l_CharacterInstance.transform;
            characterTransform.SetParent(m_CharacterContainer.transform, true);
            characterTransform.localPosition = new Vector3(l_fXStart, l_fY, -200.0f);
            characterTransform.localScale = l_vSize;
            // Yaw 158 is the rest angle that Update eases non-spinning models back to.
            characterTransform.localEulerAngles = new Vector3(270.0f, 158.0f, 0.0f);

            // Setup colours.
            cCharacterColours l_CharacterColours = l_CharacterInstance.GetComponent<cCharacterColours>();
            if (l_CharacterColours != null)
            {
                l_CharacterColours.UpdateColours(l_CharacterItem.m_TeamColours, l_CharacterItem.m_SkinColour, l_CharacterItem.m_HairColour);
            }

            // Setup numbers.
            cCharacterNumbers l_Numbers = l_CharacterInstance.GetComponent<cCharacterNumbers>();
            if (l_Numbers)
            {
                l_Numbers.SetupMainCharacter(false);
            }

            // Setup Face and decal.
            cCharacterAttachments l_Attachments = l_CharacterInstance.GetComponent<cCharacterAttachments>();
            if (l_Attachments)
            {
                l_Attachments.SetupPlayerAttachement(false);
            }

            // Set layer.
            SetLayerRecursively(l_CharacterInstance, l_nUILayer);

            // Add to list.
            m_Characters.Add(l_CharacterInstance);


            // Create lock icon.
            GameObject l_LockIconInstance = Instantiate(m_LockIcon);
            if (l_LockIconInstance != null)
            {
                Transform t = l_LockIconInstance.transform;

                // Parenting to the model makes the icon follow its position and scale, and it
                // hides along with the model.
                t.SetParent(characterTransform, true);
                t.localPosition = new Vector3(0.352f, -0.944f, 0.6f);
                t.localScale = new Vector3(0.4f, 0.4f, 0.4f);

                // add icon.
                m_LockIcons.Add(l_LockIconInstance);
            }



            // new position.
            l_fXStart += m_StepSize;
        }
    }

    //------------------------------------------------------------------------------------
    void OnEnable()
    {
        // Without a store manager the screen is not set up at all, and Update skips it.
        if (cMasterManager.GetInstance().m_StoreManager == null)
        {
            return;
        }

        // update number of unlocked characters.
        cMasterManager.GetInstance().m_CharacterManager.RecalculateNumUnlockedCharacters();

        // do a one time setup
        Setup();

        // Reset our rotation vars.
        m_bRotating = true;
        m_fRotationDelayed = 0.0f;
        m_fLockCheckTimer = 0.0F;

        // get character list.
        cCharacterManager.cCharacterItem[] l_Characters = cMasterManager.GetInstance().m_CharacterManager.m_Characters;
        int l_nListLength = l_Characters.Length;

        // used to determine selected character.
        string l_SelectedSoomlaID = cMasterManager.GetInstance().m_CharacterManager.m_EquippedCharacter.m_SoomlaID;
        // Stays 0 when no character matches the equipped ID.
        int l_nIndex = 0;

        for (int i=0; i<l_nListLength; ++i)
        {
            // A result of 0 means the two IDs are equal.
            int l_nCompareResult = string.Compare(cMasterManager.GetInstance().m_CharacterManager.m_Characters[i].m_SoomlaID, l_SelectedSoomlaID);

            if (l_nCompareResult == 0)
            {
                l_nIndex = i;
                break;
            }
        }

        // Setting this first stops Update playing the move sound for the jump to the equipped
        // character.
        m_LastNearest = l_nIndex;
        // SetScrollIndex jumps without easing; Update then keeps re-applying m_ForceIndex on idle
        // frames until a drag or Scroll clears it.
        SetScrollIndex(l_nIndex);
        m_ForceIndex = m_Target;
        RefreshElements(m_Target);

        cMasterManager.GetInstance().m_CharacterManager.EnterCharacterScreen();
    }


    void Update()
    {
        // Setup is skipped when OnEnable returns early because there is no store manager.
        if (!m_HasBeenSetup)
        {
            return;
        }

        int l_nIndex = FindNearest();
        if (l_nIndex != m_LastNearest)
        {
            cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.CHARACTER_SELECT_LEFT_RIGHT);
            m_LastNearest = l_nIndex;
        }



        // Are we rotating character?
        bool l_bRotating = (Mathf.Abs(m_ScrollRect.velocity.x) < 1.0f && m_bRotating == true
             && cMasterManager.GetInstance().m_CharacterManager.m_Characters[l_nIndex].m_Unlocked == true);
        if (l_bRotating)
        {
            // Only rotate after "delay".
            if (m_fRotationDelayed < m_RotationDelay)
            {
                m_fRotationDelayed += Time.deltaTime;
            }
            if (m_fRotationDelayed < m_RotationDelay)
            {
                l_bRotating = false;
            }
        }
        else
        {
            m_fRotationDelayed = 0.0f;
        }


        if (m_LerpH)
        {
            // Lerp covers a fraction of the gap each frame, so the easing ends only once
            // Approximately treats the two values as equal.
            m_ScrollRect.horizontalNormalizedPosition = Mathf.Lerp(m_ScrollRect.horizontalNormalizedPosition, m_TargetH, m_SnapSpeed * Time.deltaTime);
            if (Mathf.Approximately(m_ScrollRect.horizontalNormalizedPosition, m_TargetH))
            {
                m_LerpH = false;
            }
        }
        else
        {
            bool l_bSnapChecked = false;

            // After a release and before a snap has started, wait for the speed to drop below
            // m_StartSnapSpeed. Inside the range, StartSnap chooses the target; at 0 or 1 the
            // nearest index is adopted without easing.
            if (m_DragInit == true && !m_StartedSnap)
            {
                if (Mathf.Abs(m_ScrollRect.velocity.x) < m_StartSnapSpeed)
                {
                    if (m_ScrollRect.horizontalNormalizedPosition > 0f && m_ScrollRect.horizontalNormalizedPosition < 1f)
                    {
                        StartSnap();
                    }
                    else
                    {
                        m_Target = l_nIndex;
                    }
                    // Skips the force-index pass on the frame the snap check ran.
                    l_bSnapChecked = true;
                }
            }

            if (!l_bSnapChecked && m_ForceIndex >= 0)
            {
                SetScrollIndex(m_ForceIndex);
            }
        }


        // Check if characters are locked.
        bool l_bCheckLockStatus = m_fLockCheckTimer >= 1.0f;
        if (l_bCheckLockStatus)
        {
            m_fLockCheckTimer = 0.0f;
        }
        else
        {
            m_fLockCheckTimer += Time.deltaTime;
        }

        int l_nNumCharacters = m_Characters.Count;
        Camera l_Cam = cMasterManager.GetInstance().m_UIMAnager.m_UICamera;
        int l_nScreenWidth = Screen.width;
        float l_fPanelWidth = GetPanelWidth();

        // Update scales.
        for (int i=0; i<l_nNumCharacters; ++i)
        {
            // Calc percentage from centre.
            float l_fPosition = l_Cam.WorldToScreenPoint(m_Characters[i].transform.position).x;
            float l_fDistFromCentre = Mathf.Abs(l_fPosition - l_nScreenWidth / 2.0f);
            float l_fPercentage = l_fDistFromCentre / (l_nScreenWidth / 2.0f);

            // Calc scale.
            if (l_fPercentage >= m_ScalePercentage)
            {
                m_Characters[i].transform.localScale = Vector3.one * m_SmallScale;
            }
            else
            {
                // calc percentage between min and max scale.
                float l_fScaleLerp = 1.0f - (l_fPercentage / m_ScalePercentage);

                // apply ease function.
                l_fScaleLerp = Mathf.SmoothStep(0.0f, 1.0f, l_fScaleLerp);

                // get character scale multiplier.
                float l_fMultiplier = cMasterManager.GetInstance().m_CharacterManager.m_Characters[i].m_CharacterSelectMultiplier;
                // A zero or negative multiplier counts as 1; a multiplier above 1 can push the
                // scale past m_LargeScale.
                if (l_fMultiplier <= 0.0f)
                {
                    l_fMultiplier = 1.0f;
                }

                float l_fScale = (float)m_SmallScale + ((float)m_LargeScale - (float)m_SmallScale) * l_fScaleLerp * l_fMultiplier;
                m_Characters[i].transform.localScale = Vector3.one * l_fScale;
            }




            // Calc rotation.
            float l_fRot = m_Characters[i].transform.localEulerAngles.y;

            // The centred model spins while rotation is allowed; every other model eases its yaw
            // toward 158, with x and z held at 270 and 0.
            if (l_bRotating && i == l_nIndex)
            {
                l_fRot += m_RotationSpeed * Time.deltaTime;
            }
            else
            {
                l_fRot = Mathf.Lerp(l_fRot, 158.0f, Time.deltaTime * 5.0f);
            }

            m_Characters[i].transform.localEulerAngles = new Vector3(270.0f, l_fRot, 0.0f);
 



            // Check character is within bounds of panel (for lock icon).
            if (l_fPosition < (Screen.width / 2))
            {
                l_fPosition += 25.0f;
            }
            else
            {
                l_fPosition -= 25.0f;
            }


            // Tested at the vertical middle of the screen, so only the horizontal position
            // decides.
            bool l_bContain = RectTransformUtility.RectangleContainsScreenPoint(m_Panel, new Vector2(l_fPosition, Screen.height / 2), l_Cam);

            // Activate character when in panel.
            m_Characters[i].SetActive(l_bContain);


            if (l_bContain)
            {
                // Inside the panel, the icon shows only for locked characters.
                m_LockIcons[i].SetActive(!cMasterManager.GetInstance().m_CharacterManager.m_Characters[i].m_Unlocked);
            }
            else
            {
                m_LockIcons[i].SetActive(false);
            }


          
        }

        // Refresh display elements.  
        RefreshElements(l_nIndex);
    }

    //------------------------------------------------------------------------------------
    void SetLayerRecursively(GameObject obj, int newLayer)
    {
        // Depth-first, so every descendant gets the new layer.
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        Transform t = obj.transform;
        int childCount = t.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (child != null)
            {
                SetLayerRecursively(child.gameObject, newLayer);
            }
        }
    }

    //------------------------------------------------------------------------------------
    public void DragEnd()
    {
        // Re-arms the snap check in Update and allows spinning again.
        m_DragInit = true;
        m_bRotating = true;
    }

    //------------------------------------------------------------------------------------
    public void OnDrag()
    {
        // Only the first drag event of a gesture records the start index; every event cancels
        // easing, snapping, forcing and spinning so the user controls the scroll.
        if (m_DragInit == true)
        {
            m_DragStartNearest = FindNearest();
            m_DragInit = false;
        }

        m_LerpH = false;
        m_StartedSnap = false;
        m_ForceIndex = -1;
        m_bRotating = false;
    }


    //------------------------------------------------------------------------------------
    public void SelectCharacter()
    {
       
    }

    //------------------------------------------------------------------------------------
    public void UnlockedCharacter()
    {
       
    }

    //------------------------------------------------------------------------------------
    public void SpecialPurchaseCharacter()
    {
       
    }

    //------------------------------------------------------------------------------------
    public void Scroll(bool bLeft)
    {
        if (bLeft)
        {
            // Moves one step and stops at either end. At the ends only the rotation reset below
            // applies. Example: 5 characters, going from 2 to 3 gives a target of 3/4 = 0.75.
            if (m_Target > 0)
            {
                m_Target--;
                m_TargetH = (float)m_Target / (float)(m_Characters.Count - 1);
                m_LerpH = true;
                m_ForceIndex = -1;
            }
        }
        else
        {
            if (m_Target < m_Characters.Count - 1)
            {
                m_Target++;
                m_TargetH = (float)m_Target / (float)(m_Characters.Count - 1);
                m_LerpH = true;
                m_ForceIndex = -1;
            }
        }


        // reset rotation.
        m_bRotating = true;
        m_fRotationDelayed = 0.0f;
    }

    //------------------------------------------------------------------------------------
    public int GetCurrentCharacter()
    {
        return m_Target;
    }

    //------------------------------------------------------------------------------------
    public float GetPanelWidth()
    {
        // Panel width less 6 units, converted to pixels by its x scale and the canvas scale
        // factor; for example (406 - 6) * 1 * 2 = 800.
        return ((m_Panel.rect.width - 6.0f) * m_Panel.transform.localScale.x * m_Canvas.scaleFactor);
    }

    //------------------------------------------------------------------------------------
    public void OnCharacterUnlocked()
    {
        // Check if now unlocked.
        m_fLockCheckTimer = 1.0f;
    }

    //------------------------------------------------------------------------------------
    //     Private
    //------------------------------------------------------------------------------------
    void StartSnap()
    {
        // When the nearest index is still the drag start, move one neighbour in the drag
        // direction: negative x velocity goes to the next index, velocity above 1 to the previous
        // one, anything between leaves it. The result is clamped.
        m_Target = FindNearest();

        if (m_Target == m_DragStartNearest)
        {
            if (m_ScrollRect.velocity.x < 0)
            {
                m_Target = m_DragStartNearest + 1;
            }
            else if (m_ScrollRect.velocity.x > 1)
            {
                m_Target = m_DragStartNearest - 1;
            }
            m_Target = Mathf.Clamp(m_Target, 0, m_Characters.Count - 1);
        }
        else
        {

            // Threshold is a quarter of one step; with 5 characters a step is 0.25 and the
            // threshold 0.0625. While moving left, a target more than that behind the current
            // position advances by one more.
            float l_fPercentage = (float)m_Target / (float)(m_Characters.Count - 1);
            float l_fSnapThreshold = 1.0f / (m_Characters.Count - 1);
            l_fSnapThreshold *= 0.25f;
            if (m_ScrollRect.velocity.x < 0)
            {
                if (l_fPercentage < m_ScrollRect.horizontalNormalizedPosition - l_fSnapThreshold)
                {
                    m_Target++;
                }
            }
            else if (m_ScrollRect.velocity.x > 1)
            {
                if (l_fPercentage > m_ScrollRect.horizontalNormalizedPosition + l_fSnapThreshold)
                {
                    m_Target--;
                }
            }

        }

        // Eases only for a horizontal scroll with m_SnapInH set and a position strictly inside
        // 0..1; otherwise m_Target changes but the view stays put.
        if (m_ScrollRect.horizontal && m_SnapInH)
        {
            if (m_ScrollRect.horizontalNormalizedPosition > 0f && m_ScrollRect.horizontalNormalizedPosition < 1f)
            {
                m_TargetH = (float)m_Target / (float)(m_Characters.Count - 1);
                m_LerpH = true;
            }
        }

        // Stops Update calling this again until the next drag.
        m_StartedSnap = true;
    }

    //------------------------------------------------------------------------------------
    int FindNearest()
    {
        // Shifts each normalized model position by the first one's so the range becomes 0..1, then
        // matches it against the scroll position. Example: 5 models at -0.5..0.5 map to 0, 0.25,
        // 0.5, 0.75, 1; a scroll of 0.6 picks index 2 (distance 0.1). Ties keep the lower index.
        float l_fScrollPos = m_ScrollRect.horizontalNormalizedPosition;

        float l_fHalfPos = GetCharacterPositionPercentage(0);
        int l_nNearestIndex = 0;
        float l_fNearestDistance = float.PositiveInfinity;

        int l_nNumCharacters = m_Characters.Count;
        for (int i=0; i<l_nNumCharacters; ++i)
        {
            float l_fDistance = Mathf.Abs(GetCharacterPositionPercentage(i) - l_fHalfPos - l_fScrollPos);
            if (l_fDistance < l_fNearestDistance)
            {
                l_fNearestDistance = l_fDistance;
                l_nNearestIndex = i;
            }
        }

        return l_nNearestIndex;
    }

    //------------------------------------------------------------------------------------
    float GetCharacterPositionPercentage(int Index)
    {
        // Local x divided by the total width; for an interior model with a step of 10 and 5
        // models, 10 / 40 = 0.25.
        return m_Characters[Index].GetComponent<Transform>().localPosition.x / m_TotalWidth;
    }

    //------------------------------------------------------------------------------------
    public void RefreshElement(string SoomlaID, bool isOwned)
    {
        // Unowned reports are ignored; an owned one refreshes the UI only when it is the character
        // on show.
        if (!isOwned)
        {
            return;
        }

        // loop through characters to see if the SoomlaID exists.
        int l_nNumCharacters = m_Characters.Count;
        for (int i = 0; i < l_nNumCharacters; ++i)
        {
            try
            {
                int l_nCompareResult = string.Compare(SoomlaID, cMasterManager.GetInstance().m_CharacterManager.m_Characters[i].m_SoomlaID);
                if (l_nCompareResult == 0)
                {
                    // Found SoomlaID so update button status.
                    if (m_Target == i)
                    {
                        RefreshElements(m_Target);
                    }
                    break;
                }
            }
            catch
            {
                Debug.LogWarning("Need to reload Soomla Store!");
                SoomlaStore.RefreshInventory();
                break;
            }
        }
    }

    //------------------------------------------------------------------------------------
    void RefreshElements(int Index)
    {
        // store current soomla ID.
        m_SelectedSoomlaID = cMasterManager.GetInstance().m_CharacterManager.m_Characters[Index].m_SoomlaID;

        // Refresh number.
        m_CharacterCount.text = (Index + 1) + "\\" + m_Characters.Count;

        // Refresh name.
        m_CharacterName.text = cMasterManager.GetInstance().m_StoreManager.GetItemName(m_SelectedSoomlaID);
        if (m_CharacterOwned != null)
        {
            m_CharacterOwned.text = "Owned";
        }

        // check if it's owned.
        bool l_bOwned = cMasterManager.GetInstance().m_StoreManager.GetItemBalance(m_SelectedSoomlaID) > 0;

        // Buttons
        if (Index == 0)
        {
            m_LeftButton.SetActive(false);
            m_RightButton.SetActive(true);
        }
        else if (Index == m_Characters.Count - 1)
        {
            m_LeftButton.SetActive(true);
            m_RightButton.SetActive(false);
        }
        else
        {
            m_LeftButton.SetActive(true);
            m_RightButton.SetActive(true);
        }

        // Buy and Select buttons.
        if (l_bOwned)
        {
            // is owned.
            cMasterManager.GetInstance().m_CharacterManager.m_Characters[Index].m_Unlocked = true;
            m_SelectButton.SetActive(true);
            m_SelectButton.GetComponent<Button>().enabled = true;
            m_PurchaseButton.SetActive(false);
            if (m_SpecialPurchaseButton != null)
            {
                m_SpecialPurchaseButton.SetActive(false);
            }


            if (m_DevCharacter != null)
                m_DevCharacter.SetActive(false);
        }
        else
        {
            // not owned.
            m_SelectButton.SetActive(false);

            if (m_DevCharacter != null)
                m_DevCharacter.SetActive(false);

            if (m_SpecialPurchaseButton != null)
            {
                m_SpecialPurchaseButton.SetActive(false);
            }

            m_PurchaseButton.SetActive(true);
            m_PurchaseButton.GetComponent<Button>().enabled = true;

            // Refresh selection price.
            if (m_CharacterPrice != null && m_CharacterPrice.gameObject.activeSelf)
            {
                m_CharacterPrice.text = cMasterManager.GetInstance().m_StoreManager.GetItemCost(m_SelectedSoomlaID, "0.99");
            }
        }
    }

    //------------------------------------------------------------------------------------
    void SetScrollIndex(int Index)
    {
        // Out-of-range indexes are ignored.
        if (Index >= 0 && Index < m_Characters.Count)
        {
            m_Target = Index;

            // The ends are set to exactly 0 and 1; interior indexes use Index / (count - 1).
            if (Index == 0)
            {
                m_ScrollRect.horizontalNormalizedPosition = 0.0f;
            }
            else if (Index == m_Characters.Count - 1)
            {
                m_ScrollRect.horizontalNormalizedPosition = 1.0f;
            }
            else
            {
                m_ScrollRect.horizontalNormalizedPosition = (float)m_Target / (float)(m_Characters.Count - 1);
            }


            // Setting m_DragInit and m_StartedSnap keeps Update from starting a snap until the
            // next drag.
            m_LerpH = false;
            m_DragInit = true;
            m_StartedSnap = true;
        }
    }

    //------------------------------------------------------------------------------------
    public void MoveToNextCharacter()
    {
        // account for flipped scroll.
        Scroll(false);
    }

    //------------------------------------------------------------------------------------
    public void MoveToPreviousCharacter()
    {
        // account for flipped scroll.
        Scroll(true);
    }

    //------------------------------------------------------------------------------------
    public void PurchaseCharacter()
    {
        // Sends the ID of the character on show, together with this screen, to the character
        // manager.
        cMasterManager.GetInstance().m_CharacterManager.PurchaseCharacter(m_SelectedSoomlaID, this);
    }

    //------------------------------------------------------------------------------------
    public void EquipCharacter()
    {
        cMasterManager.GetInstance().m_CharacterManager.EquipCharacter(m_SelectedSoomlaID);
    }
}
