// The example host. There are no engine scenes: this builds the game's scene in code (the objects,
// their components and the values an inspector would hold), then reads commands from standard
// input, runs frames and hands the player's input, the plugins' messages and new server data to
// the game. It holds no game logic; the tests build the same scene through it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ElneRex.RemoteData;

public static class Host
{
    /// <summary>
    /// Each frame that Execute runs is given this fixed step, so "frame 30" advances the game by 30
    /// × 1/30 = 1 second.
    /// </summary>
    public const float FRAME_TIME = 1.0f / 30.0f;

    // The sample in AdFrameworkManager.TestFakeData.
    public const string AD_SETTINGS = "{\"ads\":{\"locations\":[\"Startup\",\"Results\"],\"networks\":[\"fyber\",\"chartboost\"], \"premium\":[\"currency_gems\", \"currency_microfilms\"],\"nonpremium\":{\"exact_gems\":1234,\"exact_microfilms\":2}, \"adsstart\":0,\"adstimer\":10,\"noadspaid\":1}}";
    /// <summary>
    /// The FF message set's starting JSON, whose title, text and link fields match
    /// cRemoteDataManager.cFFMessage, which GetFFMessageContents parses it into.
    /// </summary>
    public const string FF_MESSAGE = "{\"title\":\"New pitch\",\"text\":\"The beach pitch is here.\",\"link\":\"https://example.com/news\"}";

    // Character IDs, names and prices; the first is free.
    static readonly string[,] CHARACTERS = {
        { "character_classic", "Classic", "" },
        { "character_keeper", "Keeper", "0.99" },
        { "character_captain", "Captain", "1.99" },
        { "character_legend", "Legend", "2.99" },
    };

    // Which page each button is on; the rest of the title page's buttons are listed for tap to play.
    static readonly cPage.ePage[] BUTTON_PAGES = {
        cPage.ePage.RESULTS_SCREEN_SUCCESS, cPage.ePage.RESULTS_SCREEN_FAILED, cPage.ePage.SHOW_ADS, cPage.ePage.GAME_TEXT,
        cPage.ePage.TITLE_SCREEN, cPage.ePage.FREE_GIFT_SCREEN, cPage.ePage.TITLE_SCREEN, cPage.ePage.CHARACTER_SELECT,
        cPage.ePage.TITLE_SCREEN, cPage.ePage.SETTINGS_SCREEN, cPage.ePage.SETTINGS_SCREEN, cPage.ePage.SETTINGS_SCREEN,
        cPage.ePage.SETTINGS_SCREEN, cPage.ePage.CREDITS_SCREEN, cPage.ePage.SETTINGS_SCREEN, cPage.ePage.TITLE_SCREEN,
        cPage.ePage.TITLE_SCREEN, cPage.ePage.LOCKER_SCREEN, cPage.ePage.RESULTS_SCREEN_FAILED, cPage.ePage.TITLE_SCREEN,
        cPage.ePage.RATE_ME_SCREEN, cPage.ePage.RATE_ME_SCREEN, cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN, cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN,
        cPage.ePage.FF_MESSAGE_SCREEN, cPage.ePage.FF_MESSAGE_SCREEN, cPage.ePage.SETTINGS_SCREEN, cPage.ePage.CONTINUE_WITH_VIDEO,
        cPage.ePage.CONTINUE_WITH_VIDEO, cPage.ePage.SHARE_CHARACTER_UNLOCK, cPage.ePage.SHARE_CHARACTER_UNLOCK, cPage.ePage.TITLE_SCREEN,
        cPage.ePage.PITCH_SELECT, cPage.ePage.TITLE_SCREEN,
    };

    // An optional argument names the platform to run as (a RuntimePlatform value); Android by default.
    public static void Main(string[] args)
    {
        // The scene is built before the platform is set, so any Awake or OnEnable that runs inside
        // BuildScene sees the default platform, and only later frames see the chosen one.
        BuildScene();
        if (args.Length > 0)
        {
            // Enum.Parse throws on a name that is not a RuntimePlatform member, which ends the
            // program before any command is read.
            Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
        }
        string l_Line;
        // Commands are read one per line until standard input closes and ReadLine returns null.
        while ((l_Line = Console.ReadLine()) != null)
        {
            Execute(l_Line);
        }
    }

    /// <summary>
    /// Roots are made inactive and every field is wired before the roots are activated at the end,
    /// so components wake with their references already set. EngineHost.Reset comes first because
    /// this may run more than once in a process.
    /// </summary>
    public static void BuildScene()
    {
        EngineHost.Reset();

        // Master object: every manager, the audio manager, the analytics bridge and the remote data.
        GameObject master = Make("Master", null, false);
        // Master is still inactive, so adding components here does not run their Awake. That waits
        // for the activation loop at the end, after every field below is set.
        cMasterManager l_Master = master.AddComponent<cMasterManager>();
        master.AddComponent<cUIManager>();
        master.AddComponent<cGameManager>();
        master.AddComponent<cInputManager>();
        master.AddComponent<cBackButtonManager>();
        cStoreManager l_Store = master.AddComponent<cStoreManager>();
        cCharacterManager l_Characters = master.AddComponent<cCharacterManager>();
        master.AddComponent<cSaveDataComponent_Player>();
        master.AddComponent<cRateMeManager>().m_StoreURL = "market://details?id=com.example.game";
        master.AddComponent<cNotificationManager>();
        master.AddComponent<cAnalyticsManager>();
        cCameraManager l_Cameras = master.AddComponent<cCameraManager>();
        cPitchManager l_Pitches = master.AddComponent<cPitchManager>();
        cAudioManager l_Audio = master.AddComponent<cAudioManager>();
        // The music and sound sources are active children of Master and come up with it.
        // cAudioManager plays music through the first and menu sounds through the second.
        l_Audio.m_MusicSource = Make("Music", master, true).AddComponent<AudioSource>();
        l_Audio.m_MusicSource.clip = new AudioClip { name = "MUSIC" };
        l_Audio.m_SoundSource = Make("Sounds", master, true).AddComponent<AudioSource>();
        // The order must follow cAudioManager.eSound because TryPlaySound plays
        // m_Sounds[(int)sound]: BUTTON_PRESS is 0 and picks the first clip, and
        // CHARACTER_SELECT_LEFT_RIGHT is 1 and picks the second.
        l_Audio.m_Sounds = new[] { new AudioClip { name = "BUTTON_PRESS" }, new AudioClip { name = "CHARACTER_SELECT_LEFT_RIGHT" } };

        // The ad bridge has an object of its own: the plugin sends it DrainMessageQueue, and its
        // callbacks go to Master, where they reach the manager alone.
        GameObject adFramework = Make("AdFramework", null, false);
        AdFrameworkInterface l_Ads = adFramework.AddComponent<AdFrameworkInterface>();
        l_Ads.m_Android_FyberAppID = "android-fyber-app-id";
        l_Ads.m_Android_FyberToken = "android-fyber-token";
        l_Ads.m_Android_AdMobIAPUnitID = "android-admob-iap-unit";
        // These name the object and the methods that the bridge's callbacks are sent to, so they
        // must match the Master object's name and method names of a component on it.
        l_Ads.m_RewardCallbackObject = "Master";
        l_Ads.m_RewardQueuedFunction = "RewardQueuedCallBack";
        l_Ads.m_RewardGivenFunction = "RewardGivenCallBack";
        l_Ads.m_AdvertPurchaseFunction = "SetPaymentMade";
        l_Ads.m_AdvertHasAudioFunction = "AdvertHasAudioCallBack";
        AdFrameworkManager l_AdManager = master.AddComponent<AdFrameworkManager>();
        l_AdManager.m_AdNetworkInterface = l_Ads;
        // Must equal the m_Name of a set in m_RemoteDataSets below; GetRemoteDataSetWithName
        // returns null for a name that matches no set.
        l_AdManager.m_RemoteDataName = "AdSettings";
        AnalyticsInterface l_Analytics = master.AddComponent<AnalyticsInterface>();
        l_Analytics.m_ANDROID_FlurryAppID = "android-flurry-app-id";
        l_Analytics.m_ANDROID_CountlyServer = "https://countly.example.com";
        l_Analytics.m_ANDROID_CountlyAppKey = "android-countly-app-key";
        cRemoteDataManager l_RemoteData = master.AddComponent<cRemoteDataManager>();
        // Each set starts with its sample JSON. The command "send Master OnRemoteDataReceived
        // AdSettings {...}" replaces a set's JSON and raises cRemoteData.OnRemoteDataProcessed
        // with that set's name.
        l_RemoteData.m_RemoteDataSets = new[] {
            new cRemoteData { m_Name = "AdSettings", m_JsonString = AD_SETTINGS },
            new cRemoteData { m_Name = "FFMessage", m_JsonString = FF_MESSAGE },
        };
        // Points GetFFMessageContents at the second set; if no set had this name it would give
        // three empty strings.
        l_RemoteData.m_FFMessageDataName = "FFMessage";

        // Prefabs: kept under an inactive object, as assets outside the scene.
        GameObject prefabs = Make("Prefabs", null, false);
        // Prefabs is not in the final activation loop, so it stays inactive, and the lock icon and
        // the character prefabs under it stay inactive in the hierarchy with none of their
        // components woken.
        GameObject lockIcon = Make("LockIcon", prefabs, true);
        // Both arrays have one entry per CHARACTERS row, and row i fills entry i of each, so the
        // store item and the character at the same index share an ID.
        l_Characters.m_Characters = new cCharacterManager.cCharacterItem[CHARACTERS.GetLength(0)];
        l_Store.m_Items = new cStoreManager.cStoreItem[CHARACTERS.GetLength(0)];
        for (int i = 0; i < CHARACTERS.GetLength(0); ++i)
        {
            l_Store.m_Items[i] = new cStoreManager.cStoreItem { m_ID = CHARACTERS[i, 0], m_Name = CHARACTERS[i, 1], m_Price = CHARACTERS[i, 2] };
            // The row index sets two values. The first team colour's red is 0.1 × i and the select
            // multiplier is 1 + 0.1 × i, so Captain (i = 2) gets colour (0.2, 0.2, 0.8) and
            // multiplier 1.2. The second team colour is white from Grey(1.0f).
            l_Characters.m_Characters[i] = new cCharacterManager.cCharacterItem {
                m_SoomlaID = CHARACTERS[i, 0],
                m_CharacterPrefab = MakeCharacter(CHARACTERS[i, 1], prefabs),
                m_TeamColours = new[] { new Color(0.1f * i, 0.2f, 0.8f), Grey(1.0f) },
                m_SkinColour = new Color(0.9f, 0.7f, 0.6f),
                m_HairColour = new Color(0.2f, 0.1f, 0.05f),
                m_CharacterSelectMultiplier = 1.0f + 0.1f * i,
            };
        }

        // The world: the player (the title screen's model is made under it), pitches and cameras.
        GameObject player = Make("Player", null, false);
        cIngameSound l_Footsteps = player.AddComponent<cIngameSound>();
        l_Footsteps.m_AvailableSounds = new[] { new AudioClip { name = "FOOTSTEP_RIGHT" }, new AudioClip { name = "FOOTSTEP_LEFT" } };
        // The footsteps play through this source on the player, which starts with the first
        // footstep clip.
        player.AddComponent<AudioSource>().clip = l_Footsteps.m_AvailableSounds[0];
        // cCharacterManager.UpdateCharacterModel parents each new title-screen model under the
        // player.
        l_Characters.m_CharacterModelParent = player.transform;
        // Only the first pitch model starts active. These roots are made active or inactive here
        // directly and are not in the activation loop.
        l_Pitches.m_PitchModels = new[] { Make("Pitch_Classic", null, true), Make("Pitch_Beach", null, false) };
        // The main camera starts active and the first-person camera inactive, which matches
        // cCameraManager starting with first-person mode off; each toggle then flips both.
        l_Cameras.m_MainCamera = Make("MainCamera", null, true);
        l_Cameras.m_MainCamera.AddComponent<Camera>();
        l_Cameras.m_FirstPersonCamera = Make("FirstPersonCamera", null, false);
        l_Cameras.m_FirstPersonCamera.AddComponent<Camera>();

        // The UI camera and the canvas with one page per cPage.ePage.
        GameObject uiCamera = Make("UICamera", null, false);
        // Click later hands this camera to EngineHost.Click through cUIManager.m_UICamera.
        master.GetComponent<cUIManager>().m_UICamera = uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<cScreenShotHelper>();
        GameObject canvas = Make("Canvas", null, false);
        canvas.AddComponent<Canvas>();
        // The array is indexed by (int)ePage, so this relies on the page enum values running from
        // 0 to count − 1.
        GameObject[] l_Contents = new GameObject[Enum.GetValues<cPage.ePage>().Length];
        foreach (cPage.ePage ePage in Enum.GetValues<cPage.ePage>())
        {
            // Each page is named after its enum value, and its buttons go under a child named
            // Content rather than on the page itself.
            GameObject page = Make(ePage.ToString(), canvas, true);
            page.AddComponent<cPage>().m_Page = ePage;
            Animator l_Animator = page.AddComponent<Animator>();
            // Each page's animator maps the end of its TransitionIn and TransitionOut clips to the
            // message names TransitionInComplete and TransitionOutComplete.
            l_Animator.m_ClipEndEvents["TransitionIn"] = "TransitionInComplete";
            l_Animator.m_ClipEndEvents["TransitionOut"] = "TransitionOutComplete";
            l_Contents[(int)ePage] = Make("Content", page, true);
        }

        // One button per cButton.eButton, named like it; leave, close and later answer the back key.
        foreach (cButton.eButton eButton in Enum.GetValues<cButton.eButton>().Where(b => b != cButton.eButton.COUNT))
        {
            string l_Name = eButton.ToString();
            // BUTTON_PAGES is read by (int)eButton, so its entries must stay in eButton order. A
            // new button value needs its page added at the same position, or this index runs past
            // the array.
            cButton l_Button = Make(l_Name, l_Contents[(int)BUTTON_PAGES[(int)eButton]], true).AddComponent<cButton>();
            l_Button.m_Button = eButton;
            // The back key setting is chosen by name: a name ending in LEAVE or LATER, or
            // containing CLOSE anywhere, sets m_RespondToBackButton.
            l_Button.m_RespondToBackButton = l_Name.EndsWith("LEAVE") || l_Name.EndsWith("LATER") || l_Name.Contains("CLOSE");
            // The Button added here calls cButton.ButtonPressed on click, so "click NAME" and a
            // real press take the same path.
            Clicks(l_Button.gameObject, l_Button.ButtonPressed);
        }

        // Tap to play on the title page, with its buttons laid out in a row near the bottom.
        cButton[] l_TitleButtons = l_Contents[(int)cPage.ePage.TITLE_SCREEN].GetComponentsInChildren<cButton>(true);
        // BUTTON_PAGES has eight title-screen entries, so x runs from −420 for i = 0 to −420 + 120
        // × 7 = 420. That gives a row centred on zero at y = −800.
        for (int i = 0; i < l_TitleButtons.Length; ++i)
        {
            l_TitleButtons[i].transform.localPosition = new Vector3(-420.0f + 120.0f * i, -800.0f, 0.0f);
        }
        // cTapToPlay goes on the title page object, the Content's parent, and gets the
        // RectTransform of every title button.
        l_Contents[(int)cPage.ePage.TITLE_SCREEN].transform.parent.gameObject.AddComponent<cTapToPlay>().m_ButtonRect =
            l_TitleButtons.Select(b => (RectTransform)b.transform).ToArray();

        // The character select carousel.
        GameObject carousel = Make("Carousel", l_Contents[(int)cPage.ePage.CHARACTER_SELECT], true);
        ((RectTransform)carousel.transform).sizeDelta = new Vector2(600.0f, 800.0f);
        // The scroll content is the Characters child, sized to the same 600 × 800 as the carousel
        // panel.
        ScrollRect l_ScrollRect = carousel.AddComponent<ScrollRect>();
        cCharacterSelectScreen l_Screen = carousel.AddComponent<cCharacterSelectScreen>();
        l_Screen.m_Panel = (RectTransform)carousel.transform;
        l_Screen.m_CharacterContainer = Make("Characters", carousel, true);
        l_ScrollRect.content = (RectTransform)l_Screen.m_CharacterContainer.transform;
        l_ScrollRect.content.sizeDelta = new Vector2(600.0f, 800.0f);
        GameObject selectUI = l_Contents[(int)cPage.ePage.CHARACTER_SELECT];
        l_Screen.m_CharacterName = Make("CharacterName", selectUI, true).AddComponent<TextMeshProUGUI>();
        l_Screen.m_CharacterCount = Make("CharacterCount", selectUI, true).AddComponent<TextMeshProUGUI>();
        l_Screen.m_CharacterOwned = Make("CharacterOwned", selectUI, true).AddComponent<TextMeshProUGUI>();
        // Clicks returns the object it wires, so each of these fields holds the button's
        // GameObject, whose click calls the matching select-screen method.
        l_Screen.m_LeftButton = Clicks(Make("LeftButton", selectUI, true), l_Screen.MoveToPreviousCharacter);
        l_Screen.m_RightButton = Clicks(Make("RightButton", selectUI, true), l_Screen.MoveToNextCharacter);
        l_Screen.m_PurchaseButton = Clicks(Make("PurchaseButton", selectUI, true), l_Screen.PurchaseCharacter);
        // The price text is a child of the purchase button, so GameObject.Find sees it only while
        // that button is active; PrintState relies on this to print "owned" instead of a price.
        l_Screen.m_CharacterPrice = Make("CharacterPrice", l_Screen.m_PurchaseButton, true).AddComponent<TextMeshProUGUI>();
        l_Screen.m_SpecialPurchaseButton = Clicks(Make("SpecialPurchaseButton", selectUI, true), l_Screen.SpecialPurchaseCharacter);
        l_Screen.m_SelectButton = Clicks(Make("SelectButton", selectUI, true), l_Screen.EquipCharacter);
        l_Screen.m_DevCharacter = Make("DevCharacter", selectUI, false);
        l_Screen.m_LockIcon = lockIcon;
        l_Screen.m_StepSize = 300.0f;
        l_Screen.m_StartSnapSpeed = 1000.0f;
        l_Screen.m_RotationSpeed = 90.0f;
        l_Screen.m_RotationDelay = 1.0f;

        // Awake and OnEnable run as each part of the scene comes up, the master object first.
        foreach (GameObject root in new[] { master, adFramework, uiCamera, canvas, player })
        {
            // Master comes first, so the managers on it, which set their static instances in
            // Awake, exist before components on the later roots wake. The other roots follow this
            // array's order.
            root.SetActive(true);
        }
    }

    // Runs one command and the frames after it, then prints the state and the active pages.
    public static void Execute(string line)
    {
        // At most four words are split off, so the fourth word keeps its spaces. "send Master
        // OnRemoteDataReceived FFMessage {...}" passes "FFMessage {...}" as one argument, which
        // OnRemoteDataReceived splits at its first space.
        string[] l_Words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (l_Words.Length == 0)
        {
            // A blank line runs no frame and prints nothing.
            return;
        }
        // Every command but frame runs one frame after it. "frame N" runs N frames and nothing
        // else, so "frame 0" runs none but still prints the state.
        int l_nFrames = 1;
        try
        {
            switch (l_Words[0])
            {
                case "frame": l_nFrames = int.Parse(l_Words[1]); break;
                // A missing coordinate throws IndexOutOfRangeException, which is caught below like
                // any other failure.
                case "tap": EngineHost.Touch(float.Parse(l_Words[1]), float.Parse(l_Words[2])); break;
                case "back": EngineHost.PressBack(); break;
                case "click": Click(l_Words[1]); break;
                // The optional argument is sent as a string, or null when the line has only three
                // words; Find throws if no active object has that name.
                case "send": Find(l_Words[1]).SendMessage(l_Words[2], l_Words.Length > 3 ? l_Words[3] : null); break;
                case "pause": EngineHost.SendApplicationPause(true); break;
                case "resume": EngineHost.SendApplicationPause(false); break;
                case "quit": EngineHost.SendApplicationQuit(); break;
                // An unknown command returns before any frame runs and without printing the state.
                default: Console.WriteLine("[Host] unknown command: " + line); return;
            }
            for (int i = 0; i < l_nFrames; ++i)
            {
                EngineHost.RunFrame(FRAME_TIME);
            }
        }
        catch (Exception e)
        {
            // If the command throws, no frame runs; if a frame throws, the remaining frames are
            // skipped. Either way the state is still printed below.
            Console.WriteLine("[Host] exception: " + e);
        }
        PrintState();
    }

    static void Click(string name)
    {
        // As the event system does: only an active, enabled and interactable button is touched and clicked.
        GameObject l_Object = GameObject.Find(name);
        // GameObject.Find only finds active objects, so a button on a hidden page is reported as
        // missing rather than clicked.
        Button l_Button = l_Object ? l_Object.GetComponent<Button>() : null;
        if (l_Button && l_Button.interactable)
        {
            EngineHost.Click(l_Button, cMasterManager.GetInstance().m_UIMAnager.m_UICamera);
        }
        else
        {
            Console.WriteLine("[Host] " + name + " is not an active, interactable button");
        }
    }

    static GameObject Find(string name)
    {
        GameObject l_Object = GameObject.Find(name);
        if (!l_Object)
        {
            // Execute catches this exception, prints it and still prints the state.
            throw new ArgumentException("no active object named " + name);
        }
        return l_Object;
    }

    static void PrintState()
    {
        cUIManager l_UI = cMasterManager.GetInstance().m_UIMAnager;
        // Pages are listed in enum order, keeping those that cUIManager.IsPageActive reports as
        // active.
        Console.WriteLine("[Host] frame " + Time.frameCount + " state " + cMasterManager.GetInstance().m_GameManager.m_State + " pages " +
            string.Join(",", Enum.GetValues<cPage.ePage>().Where(l_UI.IsPageActive)));
        GameObject l_Count = GameObject.Find("CharacterCount");
        // The carousel line is printed only while CharacterCount is active in the hierarchy, that
        // is, while the character select page's content is up.
        if (l_Count)
        {
            GameObject l_Price = GameObject.Find("CharacterPrice");
            // The price is printed while CharacterPrice is found, and otherwise the word owned.
            // The equipped ID comes from cCharacterManager.m_EquippedCharacter.
            Console.WriteLine("[Host] carousel " + l_Count.GetComponent<TextMeshProUGUI>().text + " " + GameObject.Find("CharacterName").GetComponent<TextMeshProUGUI>().text +
                (l_Price ? " price " + l_Price.GetComponent<TextMeshProUGUI>().text : " owned") + " equipped " + cMasterManager.GetInstance().m_CharacterManager.m_EquippedCharacter.m_SoomlaID);
        }
    }

    static GameObject Make(string name, GameObject parent, bool active)
    {
        GameObject l_Object = new GameObject(name);
        // The flag is set before parenting. An object made active under an inactive parent still
        // stays inactive in the hierarchy until that parent is activated.
        l_Object.SetActive(active);
        if (parent)
        {
            // worldPositionStays is false, so the object keeps its local position, rotation and
            // scale under the new parent.
            l_Object.transform.SetParent(parent.transform, false);
        }
        ((RectTransform)l_Object.transform).sizeDelta = new Vector2(100.0f, 100.0f);
        return l_Object;
    }

    static GameObject Clicks(GameObject obj, Action onClick)
    {
        // Returns the object rather than the Button, so callers can wrap Make in Clicks and still
        // keep the GameObject.
        obj.AddComponent<Button>().onClick.AddListener(onClick);
        return obj;
    }

    static Color Grey(float grey)
    {
        return new Color(grey, grey, grey);
    }

    // A character: coloured parts, shirt numbers and weighted attachments (a cap is twice as likely).
    static GameObject MakeCharacter(string name, GameObject prefabs)
    {
        // The character lives under the inactive Prefabs root; the title screen's model is an
        // Instantiate copy of it.
        GameObject character = Make(name, prefabs, true);
        // Each part is an active child with a Renderer whose material colour cCharacterColours
        // sets.
        Func<string, Renderer> part = n => Make(n, character, true).AddComponent<Renderer>();
        cCharacterColours l_Colours = character.AddComponent<cCharacterColours>();
        // Team colour i goes to team part i, so with BuildScene's two colours the shirt gets the
        // row's blue colour and the shorts get white.
        l_Colours.m_TeamParts = new[] { part("Shirt"), part("Shorts") };
        l_Colours.m_SkinParts = new[] { part("Skin") };
        l_Colours.m_HairParts = new[] { part("Hair") };
        character.AddComponent<cCharacterNumbers>().m_Numbers = new[] { Make("Numbers", character, true) };
        cCharacterAttachments l_Attachments = character.AddComponent<cCharacterAttachments>();
        l_Attachments.m_Attachments = new[] { Make("Cap", character, true), Make("Glasses", character, true), Make("Headband", character, true) };
        // Weights line up with m_Attachments by index. Out of a total of 2 + 1 + 1 = 4, the cap
        // has 2 and the glasses and headband 1 each.
        l_Attachments.m_Weightings = new[] { 2, 1, 1 };
        return character;
    }
}
