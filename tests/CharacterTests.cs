/*
 * Drives the character select carousel, the character attachments and the in-game sound component
 * through the Scene harness, then reads back what they show. Each test starts a fresh scene with
 * Scene.Start. It then feeds script lines such as clicks, frames and sent messages through
 * Scene.Run or Scene.Output, and checks scene objects, the character manager and the store. Open
 * is the shared entry point: it starts the scene, clicks into the character select, runs any extra
 * lines and returns the carousel component.
 */
using System.Linq;
using Soomla.Store;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharacterSelectTests
{
    static string Text(string name) { return Scene.Find(name).GetComponent<TextMeshProUGUI>().text; }
    /// <summary>
    /// Relies on the implicit bool conversion of the found object, so a null result reads as not
    /// shown.
    /// </summary>
    static bool Shown(string name) { return Scene.Find(name); }
    static cCharacterManager Characters() { return cMasterManager.GetInstance().m_CharacterManager; }

    /// <summary>
    /// The extra lines run after the enter click, so callers can script moves before they get the
    /// carousel component.
    /// </summary>
    static cCharacterSelectScreen Open(params string[] lines)
    {
        Scene.Start();
        Scene.Run("click CHARACTER_SELECT_ENTER");
        Scene.Run(lines);
        return Scene.Find("Carousel").GetComponent<cCharacterSelectScreen>();
    }

    [Fact]
    public void OpeningLaysOutEveryCharacterAndOpensOnTheEquippedOne()
    {
        // The captain is given and equipped before entering, so the screen has to open on a
        // character other than the default one.
        Scene.Start();
        StoreInventory.GiveItem("character_captain", 1);
        Characters().EquipCharacter("character_captain");
        Scene.Run("click CHARACTER_SELECT_ENTER");

        Transform l_Container = Scene.Find("Characters").transform;
        // Expects four children, one per entry of m_Characters in the same order. Each must be on
        // the UI layer, tinted with its first team colour, with its first number and every
        // attachment off, and with a lock icon clone as its last child.
        Assert.Equal(4, l_Container.childCount);
        for (int i = 0; i < 4; ++i)
        {
            GameObject l_Character = l_Container.GetChild(i).gameObject;
            Assert.Equal(LayerMask.NameToLayer("UI"), l_Character.layer);
            Assert.Equal(Characters().m_Characters[i].m_TeamColours[0], l_Character.GetComponent<cCharacterColours>().m_TeamParts[0].material.color);
            Assert.False(l_Character.GetComponent<cCharacterNumbers>().m_Numbers[0].activeSelf);
            Assert.DoesNotContain(l_Character.GetComponent<cCharacterAttachments>().m_Attachments, a => a.activeSelf);
            Assert.Equal("LockIcon(Clone)", l_Character.transform.GetChild(l_Character.transform.childCount - 1).name);
        }
        Assert.True(Characters().m_Characters[2].m_Unlocked);
        // The counter is one-based, so index 2 shows 3\4.
        Assert.Equal("3\\4", Text("CharacterCount"));
        Assert.Equal("Captain", Text("CharacterName"));
        // An unlocked character shows Select and hides Purchase.
        Assert.True(Shown("SelectButton"));
        Assert.False(Shown("PurchaseButton"));
    }

    [Fact]
    public void WithoutAStoreTheScreenIsNotSetUpAndDoesNotRun()
    {
        // With the store manager removed before entering, the screen must be entered and run on
        // without any exception in the output.
        Scene.Start().m_StoreManager = null;
        Assert.DoesNotContain("exception", Scene.Output("click CHARACTER_SELECT_ENTER", "frame 2"));
    }

    [Fact]
    public void TheArrowsMoveOneCharacterPlayTheirSoundAndHideAtTheEnds()
    {
        Open();
        // At index 0 the left arrow is hidden.
        Assert.False(Shown("LeftButton"));
        string l_Output = Scene.Output("click RightButton", "frame 30");
        Assert.Contains("plays CHARACTER_SELECT_LEFT_RIGHT", l_Output);
        Assert.Equal("Keeper", Text("CharacterName"));
        // Keeper is locked in a fresh scene, so its price shows and Select is hidden.
        Assert.Equal("0.99", Text("CharacterPrice"));
        Assert.False(Shown("SelectButton"));

        // Two more moves reach the last index, 3, where the right arrow hides. One move back shows
        // both arrows again.
        Scene.Run("click RightButton", "frame 30", "click RightButton", "frame 30");
        Assert.Equal("4\\4", Text("CharacterCount"));
        Assert.False(Shown("RightButton"));
        Scene.Run("click LeftButton", "frame 30");
        Assert.Equal("3\\4", Text("CharacterCount"));
        Assert.True(Shown("LeftButton") && Shown("RightButton"));
    }

    [Fact]
    public void ADragSnapsToTheNearestCharacterAndAShortFlickMovesOne()
    {
        // Four characters map to normalized positions 0, 1/3, 2/3 and 1, so snapping to index 1
        // puts the scroll rect at 1/3.
        cCharacterSelectScreen l_Screen = Open("send Carousel OnDrag -200", "send Carousel OnDrag 0", "send Carousel DragEnd", "frame 90");
        Assert.Equal(1, l_Screen.GetCurrentCharacter());
        Assert.Equal(1.0f / 3.0f, l_Screen.GetComponent<ScrollRect>().horizontalNormalizedPosition, 3);

        // A drag of only -10 still advances one index, from 1 to 2, shown as 3\4.
        Scene.Run("send Carousel OnDrag -10", "send Carousel DragEnd", "frame 120");
        Assert.Equal(2, l_Screen.GetCurrentCharacter());
        Assert.Equal("3\\4", Text("CharacterCount"));
    }

    [Fact]
    public void TheCentreCharacterGrowsAndTurnsAndOnlyThoseInThePanelShow()
    {
        // After 45 frames the centre child is scaled to 300 and turned past 190 degrees about y.
        // Its neighbour stays at scale 200 and about 158 degrees, and the third child is inactive.
        Open("frame 45");
        Transform l_Container = Scene.Find("Characters").transform;
        Transform l_Centre = l_Container.GetChild(0), l_Next = l_Container.GetChild(1);

        Assert.Equal(300.0f, l_Centre.localScale.x);
        Assert.Equal(200.0f, l_Next.localScale.x);
        Assert.True(l_Centre.localEulerAngles.y > 190.0f);
        Assert.Equal(158.0f, l_Next.localEulerAngles.y, 1);
        Assert.True(l_Next.gameObject.activeSelf);
        Assert.False(l_Container.GetChild(2).gameObject.activeSelf);
        // The centre character is unlocked, so its lock icon (the last child) is hidden, while the
        // locked neighbour's icon shows.
        Assert.False(l_Centre.GetChild(l_Centre.childCount - 1).gameObject.activeSelf);
        Assert.True(l_Next.GetChild(l_Next.childCount - 1).gameObject.activeSelf);
    }

    [Fact]
    public void ACancelledPurchaseLeavesTheCharacterLocked()
    {
        Open("click RightButton", "frame 30");
        // Without BillingAnswersPaid set, the billing output reports keeper's purchase as
        // cancelled. Keeper stays locked, the waiting flag is cleared and Purchase stays visible.
        Assert.Contains("[Billing] character_keeper cancelled", Scene.Output("click PurchaseButton", "frame 1"));
        Assert.False(Characters().m_Characters[1].m_Unlocked);
        Assert.False(Characters().IsWaitingForPurchaseToComplete());
        Assert.True(Shown("PurchaseButton"));
    }

    [Fact]
    public void APaidPurchaseUnlocksTheCharacterAndShowsTheShare()
    {
        Open("click RightButton", "frame 30");
        // With billing answering paid, one frame completes the purchase. That unlocks keeper,
        // swaps the buttons and opens the character unlock share page.
        SoomlaStore.BillingAnswersPaid = true;
        Scene.Run("click PurchaseButton", "frame 1");
        Assert.True(Characters().m_Characters[1].m_Unlocked);
        Assert.True(Shown("SelectButton"));
        Assert.False(Shown("PurchaseButton"));
        Assert.True(cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.SHARE_CHARACTER_UNLOCK));
    }

    [Fact]
    public void AnEquippedCharacterIsSavedAndBecomesTheTitleModelALockedOneIsNotEquipped()
    {
        Open();
        // Equipping a character that is still locked is ignored, so classic stays equipped.
        Characters().EquipCharacter("character_legend");
        Assert.Equal("character_classic", Characters().m_EquippedCharacter.m_SoomlaID);

        // Once keeper is owned, selecting it and leaving saves its id under EquippedCharacter. The
        // player's single child becomes a keeper clone whose first number is on, unlike the
        // carousel copies.
        StoreInventory.GiveItem("character_keeper", 1);
        Scene.Run("click RightButton", "frame 30", "click SelectButton", "click CHARACTER_SELECT_LEAVE");
        Assert.Equal("character_keeper", PlayerPrefs.GetString("EquippedCharacter"));
        Transform l_Player = Scene.Find("Player").transform;
        Assert.Equal("Keeper(Clone)", l_Player.GetChild(l_Player.childCount - 1).name);
        Assert.Equal(1, l_Player.childCount);
        Assert.True(l_Player.GetChild(0).GetComponent<cCharacterNumbers>().m_Numbers[0].activeSelf);
    }

    [Fact]
    public void TheStoreGivesTheFreeGoodAndKnowsNamesAndPrices()
    {
        cStoreManager l_Store = Scene.Start().m_StoreManager;
        // A fresh store holds one classic, reports the captain's name and its price 1.99, and
        // returns 0.99 for classic.
        Assert.Equal(1, l_Store.GetItemBalance("character_classic"));
        Assert.Equal("Captain", l_Store.GetItemName("character_captain"));
        Assert.Equal("1.99", l_Store.GetItemCost("character_captain", "0.99"));
        Assert.Equal("0.99", l_Store.GetItemCost("character_classic", "0.99"));
        // Restoring purchases does not grant keeper.
        l_Store.RestorePurchases();
        Assert.Equal(0, l_Store.GetItemBalance("character_keeper"));
    }
}

public class AttachmentTests
{
    [Fact]
    public void OnAwakeExactlyOneAttachmentIsOn()
    {
        Scene.Start();
        // Passing true includes inactive children; the first attachments component must have
        // exactly one active entry after Awake.
        Assert.Single(Scene.Find("Player").GetComponentsInChildren<cCharacterAttachments>(true)[0].m_Attachments, a => a.activeSelf);
    }

    [Theory]
    [InlineData(new[] { 0, 1 }, "Glasses")]
    [InlineData(new[] { 0, 0, 0 }, null)]
    public void TheWeightsChooseTheAttachmentAndNoneCanBeShown(int[] weights, string chosen)
    {
        GameObject l_Prefab = Scene.Start().m_CharacterManager.m_Characters[0].m_CharacterPrefab;
        // The weights are set on the prefab before Instantiate so the clone starts with them. With
        // {0, 1} the shown attachment is Glasses; with all weights zero none is shown.
        l_Prefab.GetComponent<cCharacterAttachments>().m_Weightings = weights;
        cCharacterAttachments l_Attachments = Object.Instantiate(l_Prefab).GetComponent<cCharacterAttachments>();
        Assert.Equal(chosen, l_Attachments.m_Attachments.SingleOrDefault(a => a.activeSelf)?.name);

        // SetupPlayerAttachement(false) leaves every attachment off, even with a nonzero weight.
        l_Attachments.m_Weightings = new[] { 1 };
        l_Attachments.SetupPlayerAttachement(false);
        Assert.DoesNotContain(l_Attachments.m_Attachments, a => a.activeSelf);
    }
}

public class IngameSoundTests
{
    [Fact]
    public void PlaySoundPlaysItsClipWithAPitchInRangeOnlyWhileAudioIsOn()
    {
        Scene.Start();
        cIngameSound l_Sound = Scene.Find("Player").GetComponent<cIngameSound>();
        AudioSource l_Source = l_Sound.GetComponent<AudioSource>();
        // With 0.0 and 0.1 as the last two arguments, the pitch is checked to land between 0.9 and
        // 1.0 and the clip named after the sound plays.
        l_Sound.PlaySound(cIngameSound.eSound.FOOTSTEP_LEFT, 0.0f, 0.1f);
        Assert.Equal("FOOTSTEP_LEFT", l_Source.clip.name);
        Assert.InRange(l_Source.pitch, 0.9f, 1.0f);
        Assert.True(l_Source.isPlaying);

        // Turning global sounds off stops the playing source, and a later PlaySound neither swaps
        // the clip nor plays.
        cAudioManager.GetInstance().ToggleSoundsGlobal(false);
        Assert.False(l_Source.isPlaying);
        l_Sound.PlaySound(cIngameSound.eSound.FOOTSTEP_RIGHT);
        Assert.Equal("FOOTSTEP_LEFT", l_Source.clip.name);
        Assert.False(l_Source.isPlaying);
    }

    [Fact]
    public void PauseReachesItAndEnablingResumesOnlyWhileAudioIsOn()
    {
        Scene.Start();
        GameObject l_Player = Scene.Find("Player");
        AudioSource l_Source = l_Player.GetComponent<AudioSource>();
        l_Source.Play();
        // The pause and resume script lines stop and restart the player's source.
        Scene.Run("pause");
        Assert.False(l_Source.isPlaying);
        Scene.Run("resume");
        Assert.True(l_Source.isPlaying);

        // Re-enabling the player object restarts a stopped source only while audio is on.
        l_Source.Stop();
        l_Player.SetActive(false);
        l_Player.SetActive(true);
        Assert.True(l_Source.isPlaying);
        cAudioManager.GetInstance().ToggleSoundsGlobal(false);
        l_Player.SetActive(false);
        l_Player.SetActive(true);
        Assert.False(l_Source.isPlaying);
    }
}
