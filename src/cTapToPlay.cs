/*
 * Starts a run from the title menu when the player presses outside the listed button rectangles.
 * Each frame, Update reads the press position from the shared input manager and asks TappedToPlay
 * whether the press missed every active button. It still refuses while any of four overlay pages
 * is showing or the UI is transitioning.
 */
using UnityEngine;

public class cTapToPlay : MonoBehaviour {

	public RectTransform[] m_ButtonRect;

	// Update is called once per frame
	void Update() {

        if (cMasterManager.GetInstance().m_GameManager.m_State != cGameManager.eState.TITLE_SCREEN_MENU) {
            return;
        }

        float fXInput = 0.0f;
        float fYInput = 0.0f;

        if (cMasterManager.GetInstance().m_InputManager.IsPressed(out fXInput, out fYInput)) {
            Vector2 inputPos = new Vector2(fXInput, fYInput);

            if (TappedToPlay(inputPos) == true) {
                if (cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.SHARE_CHARACTER_UNLOCK)) {
                    return;
                }
                if (cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.CHARACTER_SELECT)) {
                    return;
                }
                if (cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.RESULTS_SCREEN_FAILED)) {
                    return;
                }
                if (cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.FREE_GIFT_SCREEN)) {
                    return;
                }
                if (cMasterManager.GetInstance().m_UIMAnager.IsTransitioning()) {
                    return;
                }


                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_GAME_START);
            }
        }
    }


    /// <summary>
    /// Returns true when the point lies in none of the active rectangles. Null and inactive entries
    /// are skipped, so an empty array makes every press count as a tap to play.
    /// </summary>
    public bool TappedToPlay(Vector2 inputPos) {

        int iButtonCount = m_ButtonRect.Length;
        for (int i = 0; i < iButtonCount; ++i) {
            if (m_ButtonRect[i] == null) {
                continue;
            }
            if (m_ButtonRect[i].gameObject.activeSelf == false) {
                continue;
            }

            if (RectTransformUtility.RectangleContainsScreenPoint(m_ButtonRect[i], inputPos, cMasterManager.GetInstance().m_UIMAnager.m_UICamera)) {
                return false;
            }
        }
        return true;
    }


}
