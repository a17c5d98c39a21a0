/*
 * Keeps a table of pages keyed by cPage.ePage, filled through RegisterPage, and forwards show,
 * hide and query calls to the page found there. Every lookup goes through GetPage, which logs a
 * warning on an unknown key and returns null; each public method then falls back to doing nothing,
 * false or 0. IsTransitioning checks every registered page.
 */
using UnityEngine;
using System.Collections.Generic;

//------------------------------------------------------------------------------------
// cUIManager
//------------------------------------------------------------------------------------
public class cUIManager : MonoBehaviour
{
    //------------------------------------------------------------------------------------
    // Public Vars
    //------------------------------------------------------------------------------------
    public Camera m_UICamera;

    //------------------------------------------------------------------------------------
    // Private Vars
    //------------------------------------------------------------------------------------
    Dictionary<cPage.ePage, cPage> m_Pages = new Dictionary<cPage.ePage, cPage>();

    //------------------------------------------------------------------------------------
    //     Public Func
    //------------------------------------------------------------------------------------
    public void RegisterPage(cPage.ePage ePage, cPage page)
    {
        // The indexer replaces an earlier page for the same key instead of throwing as
        // Dictionary.Add would, so the last registration wins.
        m_Pages[ePage] = page;
    }

    //------------------------------------------------------------------------------------
    public void ShowPage(cPage.ePage ePage)
    {
        cPage l_Page = GetPage(ePage);
        if (l_Page != null)
        {
            l_Page.Show();
        }
    }

    //------------------------------------------------------------------------------------
    public void HidePage(cPage.ePage ePage)
    {
        cPage l_Page = GetPage(ePage);
        if (l_Page != null)
        {
            l_Page.Hide();
        }
    }

    //------------------------------------------------------------------------------------
    public bool IsPageActive(cPage.ePage ePage)
    {
        cPage l_Page = GetPage(ePage);
        // False for an unregistered page, after GetPage's warning.
        return l_Page != null && l_Page.IsPageActive();
    }

    //------------------------------------------------------------------------------------
    public int GetPageShownCount(cPage.ePage ePage)
    {
        cPage l_Page = GetPage(ePage);
        // An unregistered page counts as never shown, giving 0.
        return l_Page != null ? l_Page.GetShownCount() : 0;
    }

    //------------------------------------------------------------------------------------
    public bool IsTransitioning()
    {
        // True if any page is mid-transition; with no pages registered it returns false.
        foreach (cPage l_Page in m_Pages.Values)
        {
            if (l_Page.IsInTransition())
            {
                return true;
            }
        }
        return false;
    }

    //------------------------------------------------------------------------------------
    //     Private
    //------------------------------------------------------------------------------------
    cPage GetPage(cPage.ePage ePage)
    {
        cPage l_Page = null;
        // On a miss, TryGetValue leaves l_Page null, and that null is what the caller gets.
        if (!m_Pages.TryGetValue(ePage, out l_Page))
        {
            Debug.LogWarning("No page registered for " + ePage);
        }
        return l_Page;
    }
}
