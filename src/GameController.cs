/*
 * Runs a single-room escape puzzle in Unity. Taps become scene changes, item pickups and lock
 * solutions, and progress is stored in PlayerPrefs. Update sends each tap release either to the
 * information window handlers or to CheckAction, which reads the direction, close-up scene, lock
 * flags and item statuses, changes them, and usually ends in SetScene. SetScene rebuilds a base
 * sprite and nine overlay sprites from that shared state, then refreshes the turn and return
 * buttons and the seven-box inventory. Puzzle animations are coroutines that set disabledUI while
 * they run, then clear a lock or change an item status, redraw and save. An interstitial ad is
 * requested at startup and whenever the information window opens, and a Maio ad can run before the
 * hint pages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class GameController : MonoBehaviour
{

    /// <summary>
    /// Touch positions are scaled into this 600 by 1024 reference space before CheckTouchPos
    /// compares them with the rectangles built in SetPos.
    /// </summary>
    private const float refWidth = 600f;
    private const float refHeight = 1024f;
    /// <summary>
    /// Values of informationStatus; they choose which page DisplayInformation draws and which areas
    /// CheckInformation tests.
    /// </summary>
    private const int COVER = 0;
    private const int HOWTO = 1;
    private const int LANGUAGE = 2;
    private const int TIPS = 3;
    /// <summary>
    /// Values of alertNum, read by ShowAlert and by the alert's yes and no handlers.
    /// </summary>
    private const int TIPS_SELECT = 1;
    private const int TIPS_ERROR = 2;
    /// <summary>
    /// Item statuses kept in Item.itemStatus and saved under each item's name. ORIGIN means the
    /// item is still drawn in its scene, OWNED puts it in the inventory, PLACED1 to PLACED5 mean a
    /// book stands in that cabinet slot, and DISPOSED means it has been used up. ORIGIN is 0, so an
    /// item with no saved value loads as untouched.
    /// </summary>
    private const int ORIGIN = 0;
    private const int OWNED = 1;
    private const int PLACED1 = 2;
    private const int PLACED2 = 3;
    private const int PLACED3 = 4;
    private const int PLACED4 = 5;
    private const int PLACED5 = 6;
    private const int DISPOSED = 9;
    /// <summary>
    /// Passed to Maio.Start at the end of Start's ad setup.
    /// </summary>
    public const string MEDIA_ID = "YOUR_MAIO_MEDIA_ID";

    /// <summary>
    /// Current interstitial; RequestInterstitial replaces it, and CheckInformation shows it when
    /// the information window closes.
    /// </summary>
    private InterstitialAd interstitial;
    private AdRequest request;
    /// <summary>
    /// Set by HandleAdClosed and cleared each time a new interstitial is requested.
    /// </summary>
    private bool is_close_interstitial;

    /// <summary>
    /// Last pointer position in screen pixels; CheckTouchPos overwrites it on every test.
    /// </summary>
    private Vector3 touchPos;

    //Game Data

    public string directionName;

    /// <summary>
    /// Close-up currently shown. "BLANK" means the room view, which is drawn from directionName;
    /// that name keeps its first character and uses N, E, S or W as its second.
    /// </summary>
    public string sceneName;

    /// <summary>
    /// Name of the item selected in an inventory box, used on the scene as a key, tool or bird;
    /// "BLANK" when nothing is selected.
    /// </summary>
    public string hotItemName;

    /// <summary>
    /// Item whose close-up is drawn while itemMode is true.
    /// </summary>
    public string currentItemName;

    /// <summary>
    /// While true, Update ignores scene taps and every button handler that checks it returns at
    /// once; animations, alerts and the information window set it for their duration.
    /// </summary>
    public bool disabledUI;

    /// <summary>
    /// True while an item close-up replaces the scene; SetScene then draws "Item/" plus
    /// currentItemName.
    /// </summary>
    public bool itemMode;

    /// <summary>
    /// Set by GotItemProcedure so that the next SetScene plays getSound once and then clears it.
    /// </summary>
    public bool gotItem;

    /// <summary>
    /// Selects the Japanese label overlays and how-to pages, and turns on the hint path in the
    /// BIRD_O close-up.
    /// </summary>
    public bool japanMode;

    /// <summary>
    /// Set when the ending starts. From then on ChangeDirectionButton leaves the buttons alone, and
    /// closing the information window brings back only the information button.
    /// </summary>
    public bool endFlag;

    /// <summary>
    /// Records the last SwitchButtons call; it is saved and loaded with the other progress.
    /// </summary>
    public bool buttonStat;

    /// <summary>
    /// 0 before the first save. LoadData sets it to 1 on the first run, and EndAnime sets it to 2.
    /// LoadData uses 0 to tell a first run from a saved game.
    /// </summary>
    public int chapterNum;

    /// <summary>
    /// Kind of alert currently shown, read by OnLeftButtonClicked and OnRightButtonClicked.
    /// </summary>
    public int alertNum;



    //UI

    public Button goRightButton;

    public Button goLeftButton;

    public Button returnButton;

    public Button informationButton;

    /// <summary>
    /// Holds the base layer and nine overlay GameObjects; Start caches their SpriteRenderers as
    /// layers 0 to 9.
    /// </summary>
    public SceneLayers currentScene;

    /// <summary>
    /// Multipliers from screen pixels to reference units. AdjustTouchPoint recomputes them before
    /// every touch test, so a change of screen size is picked up.
    /// </summary>
    private float adjustWidth;
    private float adjustHeight;

    /// <summary>
    /// Full-screen mask whose alpha is faded for the entry fade, the camera flash and the sword
    /// cross-fade. The flash reloads the white sprite because the sword animation leaves a scene
    /// image on this mask.
    /// </summary>
    public Scene fadingMask;

    /// <summary>
    /// Ending image. Start sets it fully transparent, and it stays that way until EndAnimeNext
    /// fades it in.
    /// </summary>
    public Scene thankYou;

    /// <summary>
    /// Window on which DisplayInformation draws the cover, how-to, language and hint pages.
    /// </summary>
    public Scene informationWindow;

    /// <summary>
    /// Current alpha of the mask; each fade loop recomputes it on every frame as remaining time
    /// over total time.
    /// </summary>
    public float fadingAlpha;
    public float overWrapAlpha;
    public float fadeTime;
    public float counter;

    //SpriteRenderer

    private SpriteRenderer baseSprite;

    /// <summary>
    /// ol1Sprite to ol9Sprite are overlay layers 1 to 9. Layer 8 also carries short animation
    /// frames, and layer 9 carries the photo frame in the camera view.
    /// </summary>
    private SpriteRenderer ol1Sprite;

    private SpriteRenderer ol2Sprite;

    private SpriteRenderer ol3Sprite;

    private SpriteRenderer ol4Sprite;

    private SpriteRenderer ol5Sprite;

    private SpriteRenderer ol6Sprite;

    private SpriteRenderer ol7Sprite;

    private SpriteRenderer ol8Sprite;

    private SpriteRenderer ol9Sprite;

    private SpriteRenderer fadingSprite;

    private SpriteRenderer thankYouSprite;

    private SpriteRenderer informationSprite;

    private SpriteRenderer endSceneSprite;

    /// <summary>
    /// Ending panel, found by name at startup; EndEndAnime slides it upward.
    /// </summary>
    private GameObject endScene;

    /// <summary>
    /// Backdrop shown and hidden together with the information window.
    /// </summary>
    private GameObject infoBase;


    /// <summary>
    /// Left and right buttons of the alert; on the hint prompt the left one is yes and the right
    /// one is no.
    /// </summary>
    public Button leftButton;

    public Button rightButton;

    public Scene alert;

    private Image leftButtonImage;

    private Image rightButtonImage;

    private Image alertImage;

    /// <summary>
    /// time and fadetime are shared by every fade loop, so two fades running at once would
    /// overwrite each other's timing.
    /// </summary>
    private float time;

    public float fadetime;


    //Item

    public Item[] item;

    /// <summary>
    /// Seven inventory slots. Each stores the name of the item it shows and whether it is selected.
    /// </summary>
    public ItemBox itemBox1;
    public ItemBox itemBox2;
    public ItemBox itemBox3;
    public ItemBox itemBox4;
    public ItemBox itemBox5;
    public ItemBox itemBox6;
    public ItemBox itemBox7;

    /// <summary>
    /// Slot images, shown and hidden by SwitchButtons. Start caches their Image components as
    /// itemImage1 to itemImage7, and DisplayItems fills those.
    /// </summary>
    public Image itemBoxImage1;
    public Image itemBoxImage2;
    public Image itemBoxImage3;
    public Image itemBoxImage4;
    public Image itemBoxImage5;
    public Image itemBoxImage6;
    public Image itemBoxImage7;
    private Image itemImage1;
    private Image itemImage2;
    private Image itemImage3;
    private Image itemImage4;
    private Image itemImage5;
    private Image itemImage6;
    private Image itemImage7;

    /// <summary>
    /// Empty entry whose itemName must be "BLANK": ClearOwnItems fills ownItem with it,
    /// ListUpOwnItems looks for that name to find a free entry, and the box handlers ignore taps on
    /// it.
    /// </summary>
    public Item blankItem;

    /// <summary>
    /// Arrow entries placed in box 1 or box 7 when more items are owned than seven boxes hold.
    /// Their itemName values must be "LeftArrow" and "RightArrow" to match the checks in the box
    /// handlers.
    /// </summary>
    public Item leftArrow;

    public Item rightArrow;

    /// <summary>
    /// Owned items in item-array order, rebuilt by ListUpOwnItems. DisplayItems reads indexes up to
    /// 11, so it needs at least twelve entries.
    /// </summary>
    public Item[] ownItem;


    /// <summary>
    /// True shows the first inventory page and false the second; it only matters when eight or more
    /// items are owned.
    /// </summary>
    private bool itemBoxPage;

    /// <summary>
    /// While true, Update sends taps to the information window instead of CheckAction.
    /// </summary>
    private bool informationMode;

    public int informationStatus;

    /// <summary>
    /// Current how-to page, 0 to 4.
    /// </summary>
    public int howtoPage;



    /// <summary>
    /// Resource paths that the last SetScene built for layers 0 to 9, or "BLANK" for an empty
    /// layer. CameraFlashAnime copies them as a photo.
    /// </summary>
    private string baseStr;

    private string ol1Str;

    private string ol2Str;

    private string ol3Str;

    private string ol4Str;

    private string ol5Str;

    private string ol6Str;

    private string ol7Str;

    private string ol8Str;

    private string ol9Str;


    /// <summary>
    /// photoImg0 to photoImg8 hold the newest photo's layer paths, and photoImg10 to photoImg18
    /// hold the photo before it. A slot never filled is "BLANK". They are not saved, so Start
    /// clears them on every launch.
    /// </summary>
    private string photoImg0;

    private string photoImg1;

    private string photoImg2;

    private string photoImg3;

    private string photoImg4;

    private string photoImg5;

    private string photoImg6;

    private string photoImg7;

    private string photoImg8;

    private string photoImg10;

    private string photoImg11;

    private string photoImg12;

    private string photoImg13;

    private string photoImg14;

    private string photoImg15;

    private string photoImg16;

    private string photoImg17;

    private string photoImg18;


    /// <summary>
    /// Open state of the current close-up, such as an opened drawer, box or shelf. Turning clears
    /// both flags; Return clears them unless it lands on CABINET.
    /// </summary>
    public bool sceneLook;

    public bool sceneLook2;

    /// <summary>
    /// Cleared whenever an item view closes or a selected box is opened.
    /// </summary>
    public bool itemLook;

    /// <summary>
    /// Back stack of scenes. StockScene pushes sceneName into sceneStock1 and shifts the rest down;
    /// Return pops sceneStock1 into sceneName. A fifth push drops whatever was in sceneStock4.
    /// </summary>
    public string sceneStock1;
    public string sceneStock2;
    public string sceneStock3;
    public string sceneStock4;
    /// <summary>
    /// Set when the broken axe or broken hammer close-up is drawn; the next Return from item mode
    /// then disposes that broken item.
    /// </summary>
    public bool checkHammer;
    public bool checkAxe;

    //ギミックトリガー

    public int gimmickTrigger;

    /// <summary>
    /// gimmickTrigger counts the south-room window sequence described in CheckAction; Return resets
    /// both triggers.
    /// </summary>
    public int gimmickTrigger2;

    /// <summary>
    /// Camera view page: 0 shows the camera itself, 1 the newest photo and 2 the older photo.
    /// </summary>
    public int nowPhoto;

    /// <summary>
    /// Dial values shared by the LOCK, BIRDBOX and PUDDING close-ups; Start and Return reset all
    /// four to 0.
    /// </summary>
    public int num1;

    public int num2;

    public int num3;

    public int num4;


    /// <summary>
    /// Where the display case stands. At 0 it is drawn in the cabinet close-up, at 1 it is on the
    /// south-room wall behind glass, and at 2 the glass is broken so THEKEY can be taken.
    /// </summary>
    public int displayKeyPosition;


    /// <summary>
    /// tipsNum is the hint page shown: 0 is the prompt page, 1 to 9 are hints, 100 plus a hint is
    /// its follow-up page, and -1 is set after the common close. nowTips is the hint chosen from
    /// puzzle progress before the prompt appears.
    /// </summary>
    public int tipsNum;

    public int nowTips;


    /// <summary>
    /// Lock flags: true means locked, and each solving animation sets its flag to false.
    /// treasureDoorOpen works the other way, becoming true once the door is opened, and is saved
    /// under the TREASUREDOORLOCK key.
    /// </summary>
    public bool orangeDoorLock;
    public bool magentaDoorLock;
    public bool greenDoorLock;
    public bool treasureDoorOpen;
    public bool displayAxeLock;
    public bool displayHammerLock;
    public bool displayCameraLock;
    public bool frameLock;
    public bool cageLock;
    public bool boxLock;
    public bool secretShelfLock;
    public bool dragonDoorLock;
    public bool puddingLock;
    public bool drawerLock;


    //Sound

    private AudioSource breakSound;
    /// <summary>
    /// Each sound is assigned by SetSound from the AudioSource components, in their order on this
    /// GameObject.
    /// </summary>
    private AudioSource cameraSound;
    private AudioSource clickSound;
    private AudioSource closeDoorSound;
    private AudioSource crackSound;
    private AudioSource lockedDoorSound;
    private AudioSource drawerSound;
    private AudioSource getSound;
    private AudioSource howlSound;
    private AudioSource howl2Sound;
    private AudioSource dropSound;
    private AudioSource keyChainSound;
    private AudioSource popBgmSound;
    private AudioSource sceneChangeSound;
    private AudioSource searchSound;
    private AudioSource shelfOpenSound;
    private AudioSource throwSound;
    private AudioSource unlockSound;
    private AudioSource unlock2Sound;
    private AudioSource gadgetSound;

    //Touch

    TouchPoint allPos;
    /// <summary>
    /// Tap rectangles in reference units; SetPos builds all of them before any tap is handled.
    /// </summary>
    TouchPoint windowClosePos;
    TouchPoint titlePos;
    TouchPoint howtoPos;
    TouchPoint languagePos;
    TouchPoint windowAllPos;
    TouchPoint japanesePos;
    TouchPoint englishPos;
    TouchPoint morePos;
    TouchPoint resultPos;

    TouchPoint doorPos;
    TouchPoint rightPos;
    TouchPoint leftPos;
    TouchPoint displayHPos;
    TouchPoint displayAPos;
    TouchPoint displayCPos;
    TouchPoint deskPos;
    TouchPoint drawerPos;
    TouchPoint windowRPos;
    TouchPoint windowLPos;
    TouchPoint windowCPos;
    TouchPoint displayBookPos;
    TouchPoint keyHolePos;
    TouchPoint framePos;
    TouchPoint cabinetPos;
    TouchPoint cagePos;
    TouchPoint cabinetFramePos;
    TouchPoint cabinet1Pos;
    TouchPoint cabinet2Pos;
    TouchPoint cabinet3Pos;
    TouchPoint book1Pos;
    TouchPoint book2Pos;
    TouchPoint book3Pos;
    TouchPoint book4Pos;
    TouchPoint book5Pos;
    TouchPoint boxNum1Pos;
    TouchPoint boxNum2Pos;
    TouchPoint boxNum3Pos;
    TouchPoint puddingPos;
    TouchPoint pud1Pos;
    TouchPoint pud2Pos;
    TouchPoint pud3Pos;
    TouchPoint wallPos;
    TouchPoint buttonPos;
    TouchPoint num1Pos;
    TouchPoint num2Pos;
    TouchPoint num3Pos;
    TouchPoint num4Pos;

    // Use this for initialization
    void Start()
    {

        // The Maio callbacks only write log lines; the SDK is started after they are attached.
        Maio.OnInitialized += () => { Debug.Log("Maio.OnInitialized"); };
        Maio.OnChangedCanShow += (string zoneId, bool newValue) =>
        {
            Debug.Log(string.Format("Maio.OnChangedCanShow('{0}', {1})", zoneId, newValue));
        };
        Maio.OnStartAd += (string zoneId) =>
        {
            Debug.Log(string.Format("Maio.OnStartAd('{0}')", zoneId));
        };
        Maio.OnFinishedAd += (string zoneId, int playtime, bool skipped, string rewardParam) =>
        {
            Debug.Log(string.Format("Maio.OnFinishedAd('{0}', {1}, {2}, '{3}')", zoneId, playtime, skipped, rewardParam));
        };
        Maio.OnClickedAd += (string zoneId) => { Debug.Log(string.Format("Maio.OnClickedAd('{0}')", zoneId)); };
        Maio.OnClosedAd += (string zoneId) =>
        {
            Debug.Log(string.Format("Maio.OnClosedAd('{0}')", zoneId));
        };
        Maio.OnFailed += (string zoneId, Maio.FailReason reason) =>
        {
            Debug.Log(string.Format("Maio.OnFailed('{0}', {1}", zoneId, reason));
        };
        Maio.Start(MEDIA_ID);





        // Caches the base and nine overlay renderers; SetSceneImage and ClearSceneImage address
        // them by layer number 0 to 9.
        baseSprite = currentScene.baseLayer.GetComponent<SpriteRenderer>(); //initialize sprite component

        ol1Sprite = currentScene.overLay1.GetComponent<SpriteRenderer>();

        ol2Sprite = currentScene.overLay2.GetComponent<SpriteRenderer>();

        ol3Sprite = currentScene.overLay3.GetComponent<SpriteRenderer>();

        ol4Sprite = currentScene.overLay4.GetComponent<SpriteRenderer>();

        ol5Sprite = currentScene.overLay5.GetComponent<SpriteRenderer>();

        ol6Sprite = currentScene.overLay6.GetComponent<SpriteRenderer>();

        ol7Sprite = currentScene.overLay7.GetComponent<SpriteRenderer>();

        ol8Sprite = currentScene.overLay8.GetComponent<SpriteRenderer>();

        ol9Sprite = currentScene.overLay9.GetComponent<SpriteRenderer>();

        fadingSprite = fadingMask.GetComponent<SpriteRenderer>();

        thankYouSprite = thankYou.GetComponent<SpriteRenderer>();

        informationSprite = informationWindow.GetComponent<SpriteRenderer>();

        // GameObject.Find only returns active objects, so EndScene and INFOBASE must be active
        // when the scene loads; INFOBASE is hidden a few lines below.
        endScene = GameObject.Find("EndScene");

        endSceneSprite = endScene.GetComponent<SpriteRenderer>();

        infoBase = GameObject.Find("INFOBASE");

        leftButtonImage = leftButton.GetComponent<Image>();

        rightButtonImage = rightButton.GetComponent<Image>();

        alertImage = alert.GetComponent<Image>();

        fadingAlpha = 0.0f;

        // The ending image starts fully transparent.
        thankYouSprite.material.color = new Color(1f, 1f, 1f, 0f);

        informationWindow.gameObject.SetActive(false);

        infoBase.SetActive(false);

        disabledUI = informationMode = false;

        itemImage1 = itemBoxImage1.GetComponent<Image>();

        itemImage2 = itemBoxImage2.GetComponent<Image>();

        itemImage3 = itemBoxImage3.GetComponent<Image>();

        itemImage4 = itemBoxImage4.GetComponent<Image>();

        itemImage5 = itemBoxImage5.GetComponent<Image>();

        itemImage6 = itemBoxImage6.GetComponent<Image>();

        itemImage7 = itemBoxImage7.GetComponent<Image>();

		// Sounds, touch scaling and tap areas are set up and progress is loaded before
		// SwitchButtons(true), because that call runs SetScene, which draws from the loaded state
		// and fills the inventory.
		SetSound();

        AdjustTouchPoint();

        SetPos();

        // Fills item statuses, lock flags, direction and scene from PlayerPrefs; on a first run it
        // writes the current values out instead.
        LoadData();

        SwitchButtons(true);

        ClearSelectedItemBox();

        ClearAlert();


        itemBoxPage = true;

        informationMode = false;

        howtoPage = 0;

        gotItem = false;

        endFlag = false;

        // After loading, no item is selected or open.
        currentItemName = hotItemName = "BLANK";

        sceneStock1 = sceneStock2 = sceneStock3 = sceneStock4 = "BLANK";

        // The loaded scene name is replaced here, so the game always resumes in the room view,
        // facing the saved direction.
        sceneName = "BLANK";


        itemMode = false;

        sceneLook = sceneLook2 = itemLook = false;

        checkAxe = checkHammer = false;

        gimmickTrigger = gimmickTrigger2 = nowPhoto = 0;

        num1 = num2 = num3 = num4 = 0;

        // Photos live only in memory, so every launch starts with an empty camera.
        photoImg0 = "BLANK";

        photoImg1 = "BLANK";

        photoImg2 = "BLANK";

        photoImg3 = "BLANK";

        photoImg4 = "BLANK";

        photoImg5 = "BLANK";

        photoImg6 = "BLANK";

        photoImg7 = "BLANK";

        photoImg8 = "BLANK";


        photoImg10 = "BLANK";

        photoImg11 = "BLANK";

        photoImg12 = "BLANK";

        photoImg13 = "BLANK";

        photoImg14 = "BLANK";

        photoImg15 = "BLANK";

        photoImg16 = "BLANK";

        photoImg17 = "BLANK";

        photoImg18 = "BLANK";


        // オブジェクト処理を囲って、Delayさせる

        StartCoroutine(EntryProcedure());
    }

    /// <summary>
    /// Runs after Start's field resets. It draws the scene with the white sprite on the mask, waits
    /// 0.3 seconds, plays the scene-change sound and fades the mask out over 0.2 seconds.
    /// </summary>
    private IEnumerator EntryProcedure()
    {

        fadingSprite.sprite = Resources.Load<Sprite>("ETC/WHITE");

        SetScene();

        yield return new WaitForSeconds(0.3f);

        sceneChangeSound.Play();

        StartCoroutine(FadeIn(0.2f));

    }

    /// <summary>
    /// Handles one tap on each release of the primary mouse button. The information window takes
    /// priority over the scene, and scene taps are dropped while disabledUI is set.
    /// </summary>
    void Update()
    {

        if (Input.GetMouseButtonUp(0))
        {
            touchPos = Input.mousePosition;
            Debug.Log("X= " + touchPos.x + " Y= " + touchPos.y);

            if (informationMode)
            {
                // tipsNum is -1 only after the common close in CheckInformation. The first tap
                // after the window reopens then only resets it to 0 and redraws the page; that tap
                // is not checked against any area.
                if (tipsNum < 0)
                {
                    tipsNum = 0;
                    DisplayInformation();
                }
                else
                {
                    CheckInformation();
                }
            }
            else if (!disabledUI)
            {
                CheckAction();
            }
        }

    }

    /// <summary>
    /// Awake runs before Start, so the first interstitial begins loading before the scene is set
    /// up.
    /// </summary>
    void Awake()
    {
        RequestInterstitial();
    }

    /// <summary>
    /// Progress is also saved on quit, on top of the saves after each puzzle step.
    /// </summary>
    void OnApplicationQuit()
    {
        popBgmSound.Stop();
        SaveData();
    }

    /// <summary>
    /// Replaces the interstitial with a new one and starts loading it. It runs on Awake and each
    /// time the information window opens, so an ad can be ready when that window closes.
    /// </summary>
    public void RequestInterstitial()

    {
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

        // The previous interstitial is destroyed before it is replaced, whether it was shown or not.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        // Create an empty ad request.
        this.request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);

        // The close handler is attached to each new instance because the previous one was
        // destroyed.
        interstitial.OnAdClosed += HandleAdClosed;

        is_close_interstitial = false;
    }

    /// <summary>
    /// Records that the interstitial was closed.
    /// </summary>
    void HandleAdClosed(object sender, System.EventArgs e)
    {
        is_close_interstitial = true;
    }

    //For Common Part

    private IEnumerator MomentStop()
    {

        // Blocks scene taps and the guarded buttons for 0.3 seconds.
        disabledUI = true;

        yield return new WaitForSeconds(0.3f);

        disabledUI = false;

    }

    /// <summary>
    /// Turns clockwise by replacing the second character of directionName: N becomes E, E becomes
    /// S, S becomes W and W becomes N, so "1W" becomes "1N". Any other letter is kept. The
    /// open-state flags are cleared, then the room view is redrawn.
    /// </summary>
    public void OnGoRightButtonClicked()
    {

        if (disabledUI) { return; }

        searchSound.Play();

        string secondStr = directionName.Substring(1, 1);

        if (secondStr == "N")
        {
            secondStr = "E";
        }
        else if (secondStr == "E")
        {
            secondStr = "S";
        }
        else if (secondStr == "S")
        {
            secondStr = "W";
        }
        else if (secondStr == "W")
        {
            secondStr = "N";
        }

        sceneLook = sceneLook2 = false;

        directionName = directionName.Substring(0, 1) + secondStr;

        SetScene();
    }

    /// <summary>
    /// Turns the other way: N becomes W, W becomes S, S becomes E and E becomes N, so "1N" becomes
    /// "1W".
    /// </summary>
    public void OnGoLeftButtonClicked()
    {

        if (disabledUI) { return; }
        searchSound.Play();

        string secondStr = directionName.Substring(1, 1);

        if (secondStr == "N")
        {
            secondStr = "W";
        }
        else if (secondStr == "W")
        {
            secondStr = "S";
        }
        else if (secondStr == "S")
        {

            secondStr = "E";

        }
        else if (secondStr == "E")
        {
            secondStr = "N";
        }

        sceneLook = sceneLook2 = false;

        directionName = directionName.Substring(0, 1) + secondStr;

        SetScene();
    }

    /// <summary>
    /// Return has two roles. In an item close-up it closes the view, disposing a broken axe or
    /// hammer that was looked at; anywhere else it pops one scene off the back stack.
    /// </summary>
    public void OnReturnButtonClicked()
    {

        if (disabledUI) { return; }


        if (itemMode)
        {

            // checkAxe is set only once the BROKENAXE close-up has been drawn, so the broken axe
            // leaves the inventory after it has been examined and closed.
            if (checkAxe && GetItemStatus("BROKENAXE") == OWNED)
            {

                SetItemStatus("BROKENAXE", DISPOSED, true);

                SaveData();
            }

            if (checkHammer && GetItemStatus("BROKENHAMMER") == OWNED)
            {

                SetItemStatus("BROKENHAMMER", DISPOSED, true);

                SaveData();
            }

            itemMode = false;

            hotItemName = currentItemName = "BLANK";

            itemLook = false;

            ClearSelectedItemBox();

        }

        else
        {

            // Example pop: in CABINET with the stack holding EASTROOM and then BLANK, one Return
            // gives EASTROOM and a second gives BLANK, the room view. Every pop also resets the
            // dials and the window sequence.
            gimmickTrigger = gimmickTrigger2 = 0;

            sceneName = sceneStock1;

            sceneStock1 = sceneStock2;

            sceneStock2 = sceneStock3;

            sceneStock3 = sceneStock4;

            sceneStock4 = "BLANK";

            num1 = num2 = num3 = num4 = 0;

            // The cabinet keeps its open state, so its opened doors and placed books still show
            // after backing out of BIRDBOX, BOOKS or SECRETSHELF.
            if (sceneName != "CABINET")
            {
                sceneLook = sceneLook2 = false;
            }
        }

        searchSound.Play();

        SetScene();

    }


    //For Scene Methods

    public void SetScene()
    {

        // Redraws everything from state. All ten layers are cleared and their path fields reset to
        // "BLANK", a path is chosen for each layer, a folder prefix is added, and only layers with
        // a path are loaded. The method then plays the pickup sound if one is due, updates the
        // buttons and the inventory, and unloads assets no longer referenced.
        for (int i = 0; i <= 9; i++)
        {
            ClearSceneImage(i);
        }

        baseStr = "BLANK";
        ol1Str = "BLANK";
        ol2Str = "BLANK";
        ol3Str = "BLANK";
        ol4Str = "BLANK";
        ol5Str = "BLANK";
        ol6Str = "BLANK";
        ol7Str = "BLANK";
        ol8Str = "BLANK";
        ol9Str = "BLANK";

        if (itemMode)
        {

            // Item views use paths under Item/. The camera view replaces them with a stored photo,
            // whose paths already carry their folder prefix, and adds the photo frame on layer 9.
            baseStr = "Item/" + currentItemName;

            if (currentItemName == "CAMERA")
            {

                if (nowPhoto == 1)
                {

                    // Photo slot 0 is "BLANK" when nothing has been shot yet, and the dark image
                    // is drawn instead.
                    if (photoImg0 == "BLANK")
                    {
                        baseStr = "ETC/DARK";
                    }
                    else
                    {
                        baseStr = photoImg0;
                    }

                    ol1Str = photoImg1;

                    ol2Str = photoImg2;

                    ol3Str = photoImg3;

                    ol4Str = photoImg4;

                    ol5Str = photoImg5;

                    ol6Str = photoImg6;

                    ol7Str = photoImg7;

                    ol8Str = photoImg8;

                    ol9Str = "Item/PHOTOFRAME";

                }

                else if (nowPhoto == 2)
                {

                    // Page 2 is reached only when photoImg10 holds a photo; CheckAction skips it
                    // otherwise.
                    baseStr = photoImg10;

                    ol1Str = photoImg11;

                    ol2Str = photoImg12;

                    ol3Str = photoImg13;

                    ol4Str = photoImg14;

                    ol5Str = photoImg15;

                    ol6Str = photoImg16;

                    ol7Str = photoImg17;

                    ol8Str = photoImg18;

                    ol9Str = "Item/PHOTOFRAME";
                }

            }

            // Viewing a broken axe or hammer sets up its disposal on the next Return.
            if (currentItemName == "BROKENAXE")
            {

                checkAxe = true;

            }

            if (currentItemName == "BROKENHAMMER")
            {

                checkHammer = true;

            }
            if (currentItemName == "BIRD_O" && japanMode)
            {

                ol1Str = "Item/BIRD_O_PANEL";

            }

        }

        else if (sceneName == "BLANK")
        {

            // Room view: the base image is the direction name, such as "1E", or its _OPEN variant
            // once that door is open. The north wall also shows the bird overlay while BIRD_O is
            // still there.
            baseStr = directionName;

            if (directionName == "1N")
            {
                if (treasureDoorOpen)
                {

                    baseStr = "1N_OPEN";

                }

                if (GetItemStatus("BIRD_O") == ORIGIN)
                {

                    ol1Str = "1N_BIRD";

                }

            }

            else if (directionName == "1E")
            {
                if (!magentaDoorLock)
                {

                    baseStr = "1E_OPEN";

                }

            }

            else if (directionName == "1W")
            {
                if (!greenDoorLock)
                {

                    baseStr = "1W_OPEN";

                }

            }

            else if (directionName == "1S")
            {
                if (!orangeDoorLock)
                {

                    baseStr = "1S_OPEN";

                }

            }

            // Room paths get the Room/ prefix; "BLANK" layers stay unprefixed so the load step at
            // the end can skip them.
            if (baseStr != "BLANK")
            {
                baseStr = "Room/" + baseStr;
            }
            if (ol1Str != "BLANK")
            {
                ol1Str = "Room/" + ol1Str;
            }
            if (ol2Str != "BLANK")
            {
                ol2Str = "Room/" + ol2Str;
            }
            if (ol3Str != "BLANK")
            {
                ol3Str = "Room/" + ol3Str;
            }
            if (ol4Str != "BLANK")
            {
                ol4Str = "Room/" + ol4Str;
            }
            if (ol5Str != "BLANK")
            {
                ol5Str = "Room/" + ol5Str;
            }
            if (ol6Str != "BLANK")
            {
                ol6Str = "Room/" + ol6Str;
            }
            if (ol7Str != "BLANK")
            {
                ol7Str = "Room/" + ol7Str;
            }
            if (ol8Str != "BLANK")
            {
                ol8Str = "Room/" + ol8Str;
            }
            if (ol9Str != "BLANK")
            {
                ol9Str = "Room/" + ol9Str;
            }

        }

        else
        {
            // Close-ups start with the scene name as the base image; each case below swaps in a
            // variant or adds overlays based on lock flags and item statuses.
            baseStr = sceneName;

            // Each glass case shows glass while locked and the tool while it is still there; once
            // the tool is taken, nothing is added.
            if (sceneName == "TREASUREROOM")
            {

                if (displayHammerLock)
                {

                    ol1Str = "TREASUREROOM_GLASSH";

                }
                else if (GetItemStatus("HAMMER") == ORIGIN)
                {

                    ol1Str = "TREASUREROOM_HAMMER";

                }

                if (displayAxeLock)
                {

                    ol2Str = "TREASUREROOM_GLASSA";

                }
                else if (GetItemStatus("AXE") == ORIGIN)
                {

                    ol2Str = "TREASUREROOM_AXE";

                }

                if (displayCameraLock)
                {

                    ol3Str = "TREASUREROOM_GLASSC";

                }
                else if (GetItemStatus("CAMERA") == ORIGIN)
                {

                    ol3Str = "TREASUREROOM_CAMERA";

                }

                // While THREEBOOK is untouched, the book on the display is drawn as a variant of
                // the base image.
                if (GetItemStatus("THREEBOOK") == ORIGIN)
                {

                    baseStr = "TREASUREROOM_BOOK";

                }

            }

            if (sceneName == "EASTROOM")
            {
                // The display case appears in the east room only while it stands in front of the
                // cabinet, at displayKeyPosition 0.
                if (displayKeyPosition == 0)
                {

                    ol2Str = "EASTROOM_DISPLAY";

                }

                if (!cageLock)
                {
                    if (GetItemStatus("BIRD_G") == ORIGIN)
                    {

                        ol3Str = "EASTROOM_CAGEOPEN_BIRD";

                    }
                    else
                    {

                        ol3Str = "EASTROOM_CAGEOPEN";

                    }
                }
            }

            if (sceneName == "WESTROOM")
            {
                // After the dragon door opens, the base is OPEN5 until the sword is used and
                // FULLOPEN after that.
                if (!dragonDoorLock)
                {

                    if (GetItemStatus("SWORD") == DISPOSED)
                    {

                        baseStr = "WESTROOM_FULLOPEN";
                    }
                    else
                    {

                        baseStr = "WESTROOM_OPEN5";
                    }
                }

            }
            if (sceneName == "SOUTHROOM")
            {
                // The south room shows the glass case at position 1. At position 2 it shows the
                // case with the key until THEKEY is taken.
                if (displayKeyPosition == 1)
                {

                    ol2Str = "SOUTHROOM_DISPLAY_GLASS";

                }
                else if (displayKeyPosition >= 2)
                {

                    if (GetItemStatus("THEKEY") == ORIGIN)
                    {

                        ol2Str = "SOUTHROOM_DISPLAY_KEY";

                    }
                    else
                    {

                        ol2Str = "SOUTHROOM_DISPLAY";
                    }
                }
            }
            if (sceneName == "WALL")
            {

                if (japanMode)
                {

                    ol1Str = "KEY_J";

                }

                if (displayKeyPosition == 1)
                {

                    baseStr = "WALL_DISPLAY_GLASS";

                }
                else if (displayKeyPosition >= 2)
                {

                    if (GetItemStatus("THEKEY") == ORIGIN)
                    {

                        baseStr = "WALL_DISPLAY_KEY";

                    }
                    else
                    {
                        baseStr = "WALL_DISPLAY";
                    }
                }
            }
            // LOCK draws one digit image per dial, such as "NUM1_4" when num1 is 4.
            if (sceneName == "LOCK")
            {

                ol1Str = "NUM1_" + num1;

                ol2Str = "NUM2_" + num2;

                ol3Str = "NUM3_" + num3;

                ol4Str = "NUM4_" + num4;

            }

            // The cabinet has three states: blocked by the display case at position 0, closed, and
            // opened (sceneLook). The opened state also shows the books placed in slots 1 to 5 and
            // the secret shelf.
            if (sceneName == "CABINET")
            {
                if (displayKeyPosition == 0)
                {

                    if (japanMode)
                    {

                        ol1Str = "KEY_J";

                    }

                    baseStr = "CABINET_DISPLAY";

                }
                else if (sceneLook)
                {

                    // A book PLACED1..PLACED5 is drawn in cabinet slot 1..5. ORIGIN, OWNED and
                    // DISPOSED draw nothing here.
                    switch (GetItemStatus("ONEBOOK"))
                    {

                        case PLACED1:
                            ol1Str = "CABINET_BOOK1_1";
                            break;
                        case PLACED2:
                            ol2Str = "CABINET_BOOK1_2";
                            break;
                        case PLACED3:
                            ol3Str = "CABINET_BOOK1_3";
                            break;
                        case PLACED4:
                            ol4Str = "CABINET_BOOK1_4";
                            break;
                        case PLACED5:
                            ol5Str = "CABINET_BOOK1_5";
                            break;
                        default:
                            break;

                    }

                    switch (GetItemStatus("TWOBOOK"))
                    {

                        case PLACED1:
                            ol1Str = "CABINET_BOOK2_1";
                            break;
                        case PLACED2:
                            ol2Str = "CABINET_BOOK2_2";
                            break;
                        case PLACED3:
                            ol3Str = "CABINET_BOOK2_3";
                            break;
                        case PLACED4:
                            ol4Str = "CABINET_BOOK2_4";
                            break;
                        case PLACED5:
                            ol5Str = "CABINET_BOOK2_5";
                            break;
                        default:
                            break;

                    }

                    switch (GetItemStatus("THREEBOOK"))
                    {
                        case PLACED1:
                            ol1Str = "CABINET_BOOK3_1";
                            break;
                        case PLACED2:
                            ol2Str = "CABINET_BOOK3_2";
                            break;
                        case PLACED3:
                            ol3Str = "CABINET_BOOK3_3";
                            break;
                        case PLACED4:
                            ol4Str = "CABINET_BOOK3_4";
                            break;
                        case PLACED5:
                            ol5Str = "CABINET_BOOK3_5";
                            break;
                        default:
                            break;

                    }

                    switch (GetItemStatus("FOURBOOK"))
                    {

                        case PLACED1:
                            ol1Str = "CABINET_BOOK4_1";
                            break;
                        case PLACED2:
                            ol2Str = "CABINET_BOOK4_2";
                            break;
                        case PLACED3:
                            ol3Str = "CABINET_BOOK4_3";
                            break;
                        case PLACED4:
                            ol4Str = "CABINET_BOOK4_4";
                            break;
                        case PLACED5:
                            ol5Str = "CABINET_BOOK4_5";
                            break;
                        default:
                            break;

                    }

                    switch (GetItemStatus("FIVEBOOK"))
                    {
                        case PLACED1:
                            ol1Str = "CABINET_BOOK5_1";
                            break;
                        case PLACED2:
                            ol2Str = "CABINET_BOOK5_2";
                            break;
                        case PLACED3:
                            ol3Str = "CABINET_BOOK5_3";
                            break;
                        case PLACED4:
                            ol4Str = "CABINET_BOOK5_4";
                            break;
                        case PLACED5:
                            ol5Str = "CABINET_BOOK5_5";
                            break;
                        default:
                            break;

                    }

                    // While secretShelfLock is true the base is CABINET_OPEN; once unlocked, the
                    // secret shelf is drawn with or without the sword.
                    if (secretShelfLock)
                    {

                        baseStr = "CABINET_OPEN";

                    }
                    else if (GetItemStatus("SWORD") == ORIGIN)
                    {

                        baseStr = "CABINET_SSOPEN_SWORD";

                    }
                    else
                    {

                        baseStr = "CABINET_SSOPEN";

                    }
                }
            }

            // In the books close-up each slot has its own layer: slots 1 to 5 use layers 1, 3, 5,
            // 4 and 2. A book at PLACED3 is drawn as "BOOKn_3" on layer 5, and no two slots share
            // a layer.
            if (sceneName == "BOOKS")
            {

                baseStr = "BOOKS";

                switch (GetItemStatus("ONEBOOK"))
                {

                    case PLACED1:
                        ol1Str = "BOOK1_1";
                        break;
                    case PLACED2:
                        ol3Str = "BOOK1_2";
                        break;
                    case PLACED3:
                        ol5Str = "BOOK1_3";
                        break;
                    case PLACED4:
                        ol4Str = "BOOK1_4";
                        break;
                    case PLACED5:
                        ol2Str = "BOOK1_5";
                        break;
                    default:
                        break;

                }

                switch (GetItemStatus("TWOBOOK"))
                {

                    case PLACED1:
                        ol1Str = "BOOK2_1";
                        break;
                    case PLACED2:
                        ol3Str = "BOOK2_2";
                        break;
                    case PLACED3:
                        ol5Str = "BOOK2_3";
                        break;
                    case PLACED4:
                        ol4Str = "BOOK2_4";
                        break;
                    case PLACED5:
                        ol2Str = "BOOK2_5";
                        break;
                    default:
                        break;

                }

                switch (GetItemStatus("THREEBOOK"))
                {
                    case PLACED1:
                        ol1Str = "BOOK3_1";
                        break;
                    case PLACED2:
                        ol3Str = "BOOK3_2";
                        break;
                    case PLACED3:
                        ol5Str = "BOOK3_3";
                        break;
                    case PLACED4:
                        ol4Str = "BOOK3_4";
                        break;
                    case PLACED5:
                        ol2Str = "BOOK3_5";
                        break;
                    default:
                        break;

                }

                switch (GetItemStatus("FOURBOOK"))
                {

                    case PLACED1:
                        ol1Str = "BOOK4_1";
                        break;
                    case PLACED2:
                        ol3Str = "BOOK4_2";
                        break;
                    case PLACED3:
                        ol5Str = "BOOK4_3";
                        break;
                    case PLACED4:
                        ol4Str = "BOOK4_4";
                        break;
                    case PLACED5:
                        ol2Str = "BOOK4_5";
                        break;
                    default:
                        break;

                }

                switch (GetItemStatus("FIVEBOOK"))
                {
                    case PLACED1:
                        ol1Str = "BOOK5_1";
                        break;
                    case PLACED2:
                        ol3Str = "BOOK5_2";
                        break;
                    case PLACED3:
                        ol5Str = "BOOK5_3";
                        break;
                    case PLACED4:
                        ol4Str = "BOOK5_4";
                        break;
                    case PLACED5:
                        ol2Str = "BOOK5_5";
                        break;
                    default:
                        break;

                }

            }

            // The pudding close-up goes from closed, to open (sceneLook), to fully open
            // (sceneLook2). The fully open state shows TWOBOOK until it is taken.
            if (sceneName == "PUDDING")
            {

                if (sceneLook2)
                {
                    if (GetItemStatus("TWOBOOK") == ORIGIN)
                    {

                        baseStr = "PUDDING_FULLOPEN_BOOK";

                    }
                    else
                    {

                        baseStr = "PUDDING_FULLOPEN";

                    }
                }
                else if (sceneLook)
                {

                    baseStr = "PUDDING_OPEN";

                    // While locked, num1 to num3 each pick a color image: 0 R, 1 G, 2 M and 3 O.
                    // The dials start at 0 but cycle from 1 to 3 once tapped.
                    if (puddingLock)
                    {
                        switch (num1)
                        {
                            case 0:
                                ol1Str = "1_R";
                                break;
                            case 1:
                                ol1Str = "1_G";
                                break;
                            case 2:
                                ol1Str = "1_M";
                                break;
                            case 3:
                                ol1Str = "1_O";
                                break;
                            default:
                                break;
                        }

                        switch (num2)
                        {
                            case 0:
                                ol2Str = "2_R";
                                break;
                            case 1:
                                ol2Str = "2_G";
                                break;
                            case 2:
                                ol2Str = "2_M";
                                break;
                            case 3:
                                ol2Str = "2_O";
                                break;
                            default:
                                break;
                        }

                        switch (num3)
                        {
                            case 0:
                                ol3Str = "3_R";
                                break;
                            case 1:
                                ol3Str = "3_G";
                                break;
                            case 2:
                                ol3Str = "3_M";
                                break;
                            case 3:
                                ol3Str = "3_O";
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {

                        // Once solved, the dials are drawn at the winning setting 2, 3, 1, which
                        // the table above maps to M, O and G.
                        ol1Str = "1_M";
                        ol2Str = "2_O";
                        ol3Str = "3_G";

                    }

                }
            }

            // BIRDBOX shows three dial images, "BOX1_" plus num1 and so on, until it is opened.
            // The open box shows REDKEY while it is still there.
            if (sceneName == "BIRDBOX")
            {

                if (sceneLook)
                {
                    if (GetItemStatus("REDKEY") == ORIGIN)
                    {

                        baseStr = "BIRDBOX_OPEN_KEY";

                    }
                    else
                    {

                        baseStr = "BIRDBOX_OPEN";

                    }
                }
                else
                {

                    ol1Str = "BOX1_" + num1;

                    ol2Str = "BOX2_" + num2;

                    ol3Str = "BOX3_" + num3;

                }

            }

            // The cage is drawn open once cageLock is cleared, with BIRD_G inside until it is
            // taken.
            if (sceneName == "CAGE")
            {
                if (!cageLock)
                {
                    if (GetItemStatus("BIRD_G") == ORIGIN)
                    {

                        baseStr = "CAGE_OPEN_BIRD";

                    }
                    else
                    {

                        baseStr = "CAGE_OPEN";

                    }
                }
            }

            // Japanese mode adds a label on layer 1. The base then shows the glass, the hammer, or
            // the empty case.
            if (sceneName == "DISPLAYHAMMER")
            {

                if (japanMode)
                {

                    ol1Str = "HAMMER_J";

                }

                if (displayHammerLock)
                {

                    baseStr = "DISPLAYHAMMER_GLASS";

                }
                else if (GetItemStatus("HAMMER") == ORIGIN)
                {

                    baseStr = "DISPLAYHAMMER_HAMMER";

                }
            }

            if (sceneName == "DISPLAYAXE")
            {

                if (japanMode)
                {

                    ol1Str = "AXE_J";

                }

                if (displayAxeLock)
                {

                    baseStr = "DISPLAYAXE_GLASS";

                }
                else if (GetItemStatus("AXE") == ORIGIN)
                {

                    baseStr = "DISPLAYAXE_AXE";

                }

            }

            if (sceneName == "DISPLAYCAMERA")
            {
                if (japanMode)
                {

                    ol1Str = "CAMERA_J";

                }

                if (displayCameraLock)
                {

                    baseStr = "DISPLAYCAMERA_GLASS";

                }
                else if (GetItemStatus("CAMERA") == ORIGIN)
                {
                    baseStr = "DISPLAYCAMERA_CAMERA";
                }
            }

            if (sceneName == "DISPLAYBOOK")
            {
                if (GetItemStatus("THREEBOOK") == ORIGIN)
                {

                    baseStr = "DISPLAYBOOK_BOOK";
                }
            }
            // The desk shows its drawer open when sceneLook is set, with FIVEBOOK inside until it
            // is taken.
            if (sceneName == "DESK")
            {

                if (sceneLook)
                {

                    if (GetItemStatus("FIVEBOOK") == ORIGIN)
                    {

                        baseStr = "DESK_OPEN_BOOK";

                    }
                    else
                    {

                        baseStr = "DESK_OPEN";

                    }
                }
            }

            // The frame opens on sceneLook and shows BIRD_M until it is taken.
            if (sceneName == "FRAME")
            {
                if (sceneLook)
                {
                    if (GetItemStatus("BIRD_M") == ORIGIN)
                    {
                        baseStr = "FRAME_OPEN_BIRD";

                    }
                    else
                    {
                        baseStr = "FRAME_OPEN";
                    }


                }

            }
            // The secret shelf shows the sword, and its Japanese label, until the sword is taken.
            if (sceneName == "SECRETSHELF")
            {
                if (GetItemStatus("SWORD") == ORIGIN)
                {

                    baseStr = "SECRETSHELF_SWORD";

                    if (japanMode)
                    {

                        ol1Str = "SWORD_J";
                    }

                }
                else
                {

                    baseStr = "SECRETSHELF";

                }

            }

            // The floor shows the bird while BIRD_O is still there.
            if (sceneName == "FLOOR")
            {

                if (GetItemStatus("BIRD_O") == ORIGIN)
                {

                    baseStr = "FLOOR_BIRD";

                }

            }

            //再アタッチ

            if (baseStr != "BLANK")
            {
                // Close-up paths get the CloseUp/ prefix, again leaving "BLANK" untouched.
                baseStr = "CloseUp/" + baseStr;
            }
            if (ol1Str != "BLANK")
            {
                ol1Str = "CloseUp/" + ol1Str;
            }
            if (ol2Str != "BLANK")
            {
                ol2Str = "CloseUp/" + ol2Str;
            }
            if (ol3Str != "BLANK")
            {
                ol3Str = "CloseUp/" + ol3Str;
            }
            if (ol4Str != "BLANK")
            {
                ol4Str = "CloseUp/" + ol4Str;
            }
            if (ol5Str != "BLANK")
            {
                ol5Str = "CloseUp/" + ol5Str;
            }
            if (ol6Str != "BLANK")
            {
                ol6Str = "CloseUp/" + ol6Str;
            }
            if (ol7Str != "BLANK")
            {
                ol7Str = "CloseUp/" + ol7Str;
            }
            if (ol8Str != "BLANK")
            {
                ol8Str = "CloseUp/" + ol8Str;
            }
            if (ol9Str != "BLANK")
            {
                ol9Str = "CloseUp/" + ol9Str;
            }
        }

        // Only layers with a path are loaded; the others stay cleared from the loop at the top.
        if (baseStr != "BLANK")
        {
            SetSceneImage(baseStr, 0);
        }
        if (ol1Str != "BLANK")
        {
            SetSceneImage(ol1Str, 1);
        }
        if (ol2Str != "BLANK")
        {
            SetSceneImage(ol2Str, 2);
        }
        if (ol3Str != "BLANK")
        {
            SetSceneImage(ol3Str, 3);
        }
        if (ol4Str != "BLANK")
        {
            SetSceneImage(ol4Str, 4);
        }
        if (ol5Str != "BLANK")
        {
            SetSceneImage(ol5Str, 5);
        }
        if (ol6Str != "BLANK")
        {
            SetSceneImage(ol6Str, 6);
        }
        if (ol7Str != "BLANK")
        {
            SetSceneImage(ol7Str, 7);
        }
        if (ol8Str != "BLANK")
        {
            SetSceneImage(ol8Str, 8);
        }
        if (ol9Str != "BLANK")
        {
            SetSceneImage(ol9Str, 9);
        }

        // gotItem is used up here, so the pickup sound plays only on the first redraw after
        // GotItemProcedure.
        if (gotItem)
        {

            getSound.Play();

            gotItem = false;
        }

        Debug.Log("BASE=" + baseStr);

        // Button visibility and the inventory follow from the state just drawn.
        ChangeDirectionButton();

        DisplayItems();

        // Frees sprites that the cleared layers no longer reference.
        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// Handles one scene tap. Branches that finish an action return early. Branches that only
    /// change sceneName fall through to the final SetScene, which draws the new scene. Branches
    /// that start an animation also return, so the final redraw does not wipe the frame the
    /// animation just put on a layer.
    /// </summary>
    public void CheckAction()
    {

        if (itemMode)
        {

            if (currentItemName == "CAMERA")
            {
                // Each tap moves the camera view through pages 0, 1, 2 and back to 0. Page 2 is
                // skipped while there is no older photo, so with one photo the cycle is 0, 1, 0.
                if (CheckTouchPos(allPos))
                {
                    nowPhoto++;

                    if (nowPhoto == 2 && photoImg10 == "BLANK")
                    {
                        nowPhoto = 0;
                    }
                    else if (nowPhoto >= 3)
                    {
                        nowPhoto = 0;
                    }
                }
            }

            // In Japanese mode, a tap on the BIRD_O close-up offers a hint when a Maio ad can be
            // shown. The hint is the first unsolved step in this order: drawer, frame, axe, box,
            // hammer, pudding, third book, secret shelf, and otherwise hint 9. For example, with
            // the drawer and frame solved and AXE not yet disposed, nowTips is 3.
            if (currentItemName == "BIRD_O")
            {
                if (CheckTouchPos(allPos))
                {
                    if (japanMode)
                    {
                        if (Maio.CanShow())
                        {
                            tipsNum = 0;
                            searchSound.Play();
                            if (drawerLock)
                            {
                                nowTips = 1;
                            }
                            else if (frameLock)
                            {
                                nowTips = 2;
                            }
                            else if (GetItemStatus("AXE") != DISPOSED)
                            {
                                nowTips = 3;
                            }
                            else if (boxLock)
                            {
                                nowTips = 4;
                            }
                            else if (GetItemStatus("HAMMER") != DISPOSED)
                            {
                                nowTips = 5;
                            }
                            else if (puddingLock)
                            {
                                nowTips = 6;
                            }
                            else if (GetItemStatus("THREEBOOK") == ORIGIN)
                            {
                                nowTips = 7;
                            }
                            else if (secretShelfLock)
                            {
                                nowTips = 8;
                            }
                            else
                            {
                                nowTips = 9;
                            }
                            ShowAlert(TIPS_SELECT);
                            return;
                        }

                    }

                }

            }
        }
        else
        {
            // While the camera is selected, any tap in the scene area takes a photo instead of
            // acting on the scene.
            if (hotItemName == "CAMERA")
            {
                if (CheckTouchPos(allPos))
                {
                    StartCoroutine(CameraFlashAnime());
                    return;
                }
            }

            if (sceneName == "BLANK")
            {
                // The north door opens on the first tap and leads into TREASUREROOM on later taps.
                // The right part of that wall leads to FLOOR while BIRD_O lies there.
                if (directionName == "1N")
                {
                    if (CheckTouchPos(doorPos))
                    {
                        if (treasureDoorOpen)
                        {
                            sceneName = "TREASUREROOM";
                        }
                        else
                        {
                            unlockSound.Play();

                            treasureDoorOpen = true;

                            SetScene();

                            SaveData();

                            // Returns after its own redraw and save, skipping the shared redraw.
                            return;
                        }

                    }
                    else if (CheckTouchPos(rightPos))
                    {

                        if (GetItemStatus("BIRD_O") == ORIGIN)
                        {

                            sceneName = "FLOOR";

                        }
                    }
                }
                else if (directionName == "1E")
                {
                    // Each colored door opens with the bird of its color selected: magenta with
                    // BIRD_M, green with BIRD_G and orange with BIRD_O. Without that bird, the
                    // locked image flashes on layer 8 for 0.3 seconds.
                    if (CheckTouchPos(doorPos))
                    {
                        if (magentaDoorLock)
                        {
                            if (hotItemName == "BIRD_M")
                            {

                                StartCoroutine(CircleDoorAnime());
                                return;

                            }
                            else
                            {

                                lockedDoorSound.Play();

                                StartCoroutine(MomentAnime("Room/1E_LOCKED", 0.3f));
                                return;

                            }
                        }
                        else
                        {

                            // Doors change sceneName without pushing the back stack.
                            sceneName = "EASTROOM";
                        }
                    }
                }
                else if (directionName == "1W")
                {
                    if (CheckTouchPos(doorPos))
                    {
                        if (greenDoorLock)
                        {
                            if (hotItemName == "BIRD_G")
                            {

                                StartCoroutine(CircleDoorAnime());
                                return;

                            }
                            else
                            {
                                lockedDoorSound.Play();

                                StartCoroutine(MomentAnime("Room/1W_LOCKED", 0.3f));
                                return;
                            }
                        }
                        else
                        {

                            sceneName = "WESTROOM";
                        }
                    }
                }
                else if (directionName == "1S")
                {
                    if (CheckTouchPos(doorPos))
                    {
                        if (orangeDoorLock)
                        {

                            if (hotItemName == "BIRD_O")
                            {

                                StartCoroutine(CircleDoorAnime());
                                return;

                            }
                            else
                            {

                                lockedDoorSound.Play();

                                StartCoroutine(MomentAnime("Room/1S_LOCKED", 0.3f));
                                return;

                            }
                        }
                        else
                        {

                            sceneName = "SOUTHROOM";
                        }
                    }
                }
            }
            else
            {
                // LOCK: the button checks the code 4-3-6-8. Each of the four digit areas advances
                // its dial from 0 to 9 and wraps, so 9 becomes 0.
                if (sceneName == "LOCK")
                {
                    if (CheckTouchPos(buttonPos))
                    {
                        clickSound.Play();

                        // The pressed-button image shows on layer 8 whether or not the code is
                        // right; if it is right, DrawerAnime runs alongside it.
                        StartCoroutine(MomentAnime("CloseUp/LOCK_ON", 0.3f));

                        if (num1 == 4 && num2 == 3 && num3 == 6 && num4 == 8)
                        {
                            StartCoroutine(DrawerAnime());
                        }
                        return;
                    }
                    else if (CheckTouchPos(num1Pos))
                    {
                        clickSound.Play();

                        num1++;

                        if (num1 > 9) { num1 = 0; }

                        SetScene();
                        return;
                    }
                    else if (CheckTouchPos(num2Pos))
                    {
                        clickSound.Play();

                        num2++;

                        if (num2 > 9)
                        {
                            num2 = 0;
                        }

                        SetScene();
                        return;
                    }
                    else if (CheckTouchPos(num3Pos))
                    {
                        clickSound.Play();

                        num3++;

                        if (num3 > 9)
                        {
                            num3 = 0;
                        }

                        SetScene();
                        return;
                    }
                    else if (CheckTouchPos(num4Pos))
                    {
                        clickSound.Play();

                        num4++;

                        if (num4 > 9) { num4 = 0; }

                        SetScene();
                        return;
                    }
                }
                if (sceneName == "FLOOR")
                {

                    if (CheckTouchPos(allPos))
                    {
                        if (GetItemStatus("BIRD_O") == ORIGIN)
                        {

                            GotItemProcedure("BIRD_O", true);
                            return;

                        }
                    }
                }
                if (sceneName == "SECRETSHELF")
                {

                    if (CheckTouchPos(allPos))
                    {
                        if (GetItemStatus("SWORD") == ORIGIN)
                        {

                            GotItemProcedure("SWORD", true);
                            return;

                        }
                    }
                }
                // WALL: at position 1 the hammer breaks the glass, and at position 2 the key can
                // be taken.
                if (sceneName == "WALL")
                {
                    if (displayKeyPosition == 1)
                    {
                        if (CheckTouchPos(allPos))
                        {
                            if (hotItemName == "HAMMER")
                            {
                                StartCoroutine(HammerAnime());
                                return;
                            }
                        }
                    }
                    else if (displayKeyPosition >= 2)
                    {

                        if (CheckTouchPos(allPos))
                        {
                            if (GetItemStatus("THEKEY") == ORIGIN)
                            {

                                GotItemProcedure("THEKEY", true);
                                return;

                            }
                        }
                    }
                }
                // BOOKS accepts book moves only while the secret shelf is locked. After each
                // successful move the shelf opens if ONEBOOK, TWOBOOK, THREEBOOK, FOURBOOK and
                // FIVEBOOK stand in slots 2, 4, 3, 5 and 1 and the dragon door is already open.
                if (sceneName == "BOOKS")
                {

                    if (secretShelfLock)
                    {
                        // book1Pos to book5Pos are five side-by-side columns for slots 1 to 5,
                        // from left to right.
                        if (CheckTouchPos(book1Pos))
                        {
                            if (SortBook(PLACED1))
                            {

                                dropSound.Play();

                                if ((GetItemStatus("ONEBOOK") == PLACED2)
                                    && (GetItemStatus("TWOBOOK") == PLACED4)
                                    && (GetItemStatus("THREEBOOK") == PLACED3)
                                    && (GetItemStatus("FOURBOOK") == PLACED5)
                                    && (GetItemStatus("FIVEBOOK") == PLACED1) && !dragonDoorLock)
                                {
                                    StartCoroutine(SecretShelfAnime());

                                }
                                return;
                            }
                        }
                        else if (CheckTouchPos(book2Pos))
                        {
                            if (SortBook(PLACED2))
                            {
                                dropSound.Play();
                                if ((GetItemStatus("ONEBOOK") == PLACED2)
                                    && (GetItemStatus("TWOBOOK") == PLACED4)
                                    && (GetItemStatus("THREEBOOK") == PLACED3)
                                    && (GetItemStatus("FOURBOOK") == PLACED5)
                                    && (GetItemStatus("FIVEBOOK") == PLACED1) && !dragonDoorLock)
                                {
                                    StartCoroutine(SecretShelfAnime());

                                }
                                return;
                            }
                        }
                        else if (CheckTouchPos(book3Pos))
                        {
                            if (SortBook(PLACED3))
                            {
                                dropSound.Play();
                                if ((GetItemStatus("ONEBOOK") == PLACED2)
                                    && (GetItemStatus("TWOBOOK") == PLACED4)
                                    && (GetItemStatus("THREEBOOK") == PLACED3)
                                    && (GetItemStatus("FOURBOOK") == PLACED5)
                                    && (GetItemStatus("FIVEBOOK") == PLACED1) && !dragonDoorLock)
                                {
                                    StartCoroutine(SecretShelfAnime());

                                }
                                return;
                            }
                        }
                        else if (CheckTouchPos(book4Pos))
                        {
                            if (SortBook(PLACED4))
                            {
                                dropSound.Play();
                                if ((GetItemStatus("ONEBOOK") == PLACED2)
                                    && (GetItemStatus("TWOBOOK") == PLACED4)
                                    && (GetItemStatus("THREEBOOK") == PLACED3)
                                    && (GetItemStatus("FOURBOOK") == PLACED5)
                                    && (GetItemStatus("FIVEBOOK") == PLACED1) && !dragonDoorLock)
                                {
                                    StartCoroutine(SecretShelfAnime());

                                }
                                return;
                            }
                        }
                        else if (CheckTouchPos(book5Pos))
                        {
                            if (SortBook(PLACED5))
                            {
                                dropSound.Play();
                                if ((GetItemStatus("ONEBOOK") == PLACED2)
                                    && (GetItemStatus("TWOBOOK") == PLACED4)
                                    && (GetItemStatus("THREEBOOK") == PLACED3)
                                    && (GetItemStatus("FOURBOOK") == PLACED5)
                                    && (GetItemStatus("FIVEBOOK") == PLACED1) && !dragonDoorLock)
                                {
                                    StartCoroutine(SecretShelfAnime());

                                }
                                return;
                            }

                        }

                    }

                }
                // BIRDBOX: while locked, each of three rows advances its dial from 1 to 6 and
                // wraps to 1; a dial at 0 goes to 1 on its first tap. The code 5-6-6 is checked
                // after every tap in this scene, including taps that miss the rows.
                if (sceneName == "BIRDBOX")
                {
                    if (boxLock)
                    {
                        if (CheckTouchPos(boxNum1Pos))
                        {
                            num1++;

                            if (num1 >= 7) { num1 = 1; }

                            clickSound.Play();

                            SetScene();

                        }
                        else if (CheckTouchPos(boxNum2Pos))
                        {
                            num2++;

                            if (num2 >= 7) { num2 = 1; }

                            clickSound.Play();

                            SetScene();


                        }
                        else if (CheckTouchPos(boxNum3Pos))
                        {

                            num3++;

                            if (num3 >= 7) { num3 = 1; }

                            clickSound.Play();

                            SetScene();

                        }
                        else
                        {

                            searchSound.Play();

                        }

                        if (num1 == 5 && num2 == 6 && num3 == 6)
                        {
                            StartCoroutine(BoxAnime());

                        }
                        return;
                    }
                    else
                    {

                        if (CheckTouchPos(allPos))
                        {

                            // Unlocked: the first tap opens the box and the next one takes REDKEY.
                            if (sceneLook)
                            {
                                if (GetItemStatus("REDKEY") == ORIGIN)
                                {

                                    GotItemProcedure("REDKEY", true);
                                    return;

                                }
                            }
                            else
                            {

                                sceneLook = true;

                                drawerSound.Play();

                                SetScene();
                                return;

                            }
                        }
                    }

                }
                // CABINET: at position 0 the axe breaks the display case. Otherwise the top strip
                // leads to CABINETFRAME while the box is locked, a tap elsewhere opens the doors,
                // and once they are open the three rows lead to BIRDBOX, BOOKS or SECRETSHELF,
                // depending on progress.
                if (sceneName == "CABINET")
                {
                    if (displayKeyPosition == 0)
                    {
                        if (CheckTouchPos(allPos))
                        {
                            if (hotItemName == "AXE")
                            {
                                StartCoroutine(AxeAnime());
                                return;
                            }
                        }
                    }
                    else
                    {
                        // The frame strip is tested first, so while the box is locked it takes
                        // priority over the door and shelf areas.
                        if (CheckTouchPos(cabinetFramePos) && boxLock)
                        {

                            StockScene();

                            sceneName = "CABINETFRAME";

                        }
                        else if (!sceneLook)
                        {

                            if (CheckTouchPos(allPos))
                            {

                                sceneLook = true;

                                shelfOpenSound.Play();

                                SetScene();
                                return;
                            }

                        }
                        else
                        {

                            if (CheckTouchPos(cabinet1Pos))
                            {
                                if (GetItemStatus("REDKEY") == ORIGIN)
                                {

                                    StockScene();

                                    // sceneLook is shared, so BIRDBOX starts closed, and the
                                    // cabinet shows whatever value BIRDBOX leaves behind when
                                    // Return comes back to it.
                                    sceneLook = false;

                                    sceneName = "BIRDBOX";
                                }
                            }
                            else if (CheckTouchPos(cabinet2Pos))
                            {

                                if (secretShelfLock)
                                {

                                    StockScene();

                                    sceneName = "BOOKS";

                                }

                            }
                            else if (CheckTouchPos(cabinet3Pos))
                            {
                                if (!secretShelfLock)
                                {

                                    if (GetItemStatus("SWORD") == ORIGIN)
                                    {

                                        StockScene();

                                        sceneName = "SECRETSHELF";

                                    }

                                }
                            }

                        }

                    }

                }
                // DESK: while the drawer is locked, a tap jumps to LOCK without pushing the stack,
                // so Return from LOCK skips the desk. Once unlocked, the first tap opens the
                // drawer and the next takes FIVEBOOK.
                if (sceneName == "DESK")
                {

                    if (CheckTouchPos(drawerPos))
                    {

                        if (drawerLock)
                        {
                            lockedDoorSound.Play();
                            sceneName = "LOCK";
                            SetScene();
                            return;

                        }
                        else
                        {

                            if (sceneLook)
                            {
                                if (GetItemStatus("FIVEBOOK") == ORIGIN)
                                {

                                    GotItemProcedure("FIVEBOOK", true);
                                    return;

                                }

                            }
                            else
                            {
                                drawerSound.Play();
                                sceneLook = true;

                                SetScene();
                                return;
                            }

                        }

                    }


                }
                // CAGE: with REDKEY selected the cage unlocks, and any other tap rattles the lock.
                // Once open, a tap takes BIRD_G.
                if (sceneName == "CAGE")
                {

                    if (CheckTouchPos(allPos))
                    {
                        if (cageLock)
                        {
                            if (hotItemName == "REDKEY")
                            {
                                StartCoroutine(CageAnime());
                                return;
                            }
                            else
                            {
                                keyChainSound.Play();

                                StartCoroutine(MomentAnime("CloseUp/CAGE_LOCKED", 0.3f));
                                return;
                            }
                        }
                        else
                        {

                            if (GetItemStatus("BIRD_G") == ORIGIN)
                            {

                                GotItemProcedure("BIRD_G", true);
                                return;

                            }

                        }

                    }


                }
                // PUDDING: the first tap opens it. While puddingLock is set, each of three rows
                // advances a dial from 1 to 3 and wraps, and 2-3-1 solves it, checked after every
                // tap. Once solved, a tap opens it fully and the next one takes TWOBOOK.
                if (sceneName == "PUDDING")
                {

                    if (sceneLook)
                    {
                        if (sceneLook2)
                        {
                            if (CheckTouchPos(allPos))
                            {
                                if (GetItemStatus("TWOBOOK") == ORIGIN)
                                {

                                    GotItemProcedure("TWOBOOK", true);
                                    return;

                                }

                            }
                        }
                        else
                        {

                            if (puddingLock)
                            {

                                if (CheckTouchPos(pud1Pos))
                                {
                                    clickSound.Play();
                                    num1++;
                                    if (num1 >= 4)
                                    {
                                        num1 = 1;
                                    }
                                    SetScene();

                                }
                                else if (CheckTouchPos(pud2Pos))
                                {
                                    clickSound.Play();
                                    num2++;
                                    if (num2 >= 4)
                                    {
                                        num2 = 1;
                                    }
                                    SetScene();

                                }
                                else if (CheckTouchPos(pud3Pos))
                                {
                                    clickSound.Play();
                                    num3++;
                                    if (num3 >= 4)
                                    {
                                        num3 = 1;
                                    }
                                    SetScene();

                                }

                                else
                                {

                                    searchSound.Play();

                                }

                                if (num1 == 2 && num2 == 3 && num3 == 1)
                                {
                                    StartCoroutine(PuddingAnime());
                                }
                                return;
                            }
                            else
                            {

                                if (CheckTouchPos(allPos))
                                {

                                    shelfOpenSound.Play();

                                    sceneLook2 = true;

                                    SetScene();
                                    return;
                                }


                            }
                        }

                    }
                    else
                    {
                        if (CheckTouchPos(allPos))
                        {

                            shelfOpenSound.Play();

                            sceneLook = true;

                            SetScene();
                            return;
                        }

                    }
                }
                // FRAME: only after frameLock is cleared and while BIRD_M is still there, the
                // first tap opens the frame and the next takes the bird.
                if (sceneName == "FRAME")
                {

                    if (!frameLock)
                    {

                        if (CheckTouchPos(allPos) && GetItemStatus("BIRD_M") == ORIGIN)
                        {
                            if (sceneLook)
                            {

                                GotItemProcedure("BIRD_M", true);
                                return;

                            }
                            else
                            {

                                shelfOpenSound.Play();

                                sceneLook = true;

                                SetScene();
                                return;
                            }
                        }

                    }

                }
                // Each glass case opens when a bird is used on its keyhole: the hammer case with
                // BIRD_G, the axe case with BIRD_M and the camera case with BIRD_O. DisplayAnime
                // picks which flag to clear from sceneName.
                if (sceneName == "DISPLAYHAMMER")
                {

                    if (displayHammerLock)
                    {

                        if (CheckTouchPos(keyHolePos))
                        {
                            if (hotItemName == "BIRD_G")
                            {

                                StartCoroutine(DisplayAnime());
                                return;

                            }
                        }

                    }
                    else
                    {

                        if (CheckTouchPos(allPos))
                        {
                            if (GetItemStatus("HAMMER") == ORIGIN)
                            {

                                GotItemProcedure("HAMMER", true);
                                return;

                            }
                        }
                    }
                }
                if (sceneName == "DISPLAYAXE")
                {

                    if (displayAxeLock)
                    {
                        if (CheckTouchPos(keyHolePos))
                        {
                            if (hotItemName == "BIRD_M")
                            {

                                StartCoroutine(DisplayAnime());
                                return;

                            }
                        }
                    }
                    else
                    {

                        if (CheckTouchPos(allPos))
                        {
                            if (GetItemStatus("AXE") == ORIGIN)
                            {

                                GotItemProcedure("AXE", true);
                                return;

                            }
                        }
                    }
                }
                if (sceneName == "DISPLAYCAMERA")
                {

                    if (displayCameraLock)
                    {
                        if (CheckTouchPos(keyHolePos))
                        {
                            if (hotItemName == "BIRD_O")
                            {

                                StartCoroutine(DisplayAnime());
                                return;

                            }
                        }
                    }
                    else
                    {

                        if (CheckTouchPos(allPos))
                        {
                            if (GetItemStatus("CAMERA") == ORIGIN)
                            {

                                GotItemProcedure("CAMERA", true);
                                return;

                            }
                        }

                    }

                }
                if (sceneName == "DISPLAYBOOK")
                {

                    if (CheckTouchPos(allPos))
                    {
                        if (GetItemStatus("THREEBOOK") == ORIGIN)
                        {

                            GotItemProcedure("THREEBOOK", true);
                            return;

                        }
                    }
                }
                // TREASUREROOM: each display area leads to its close-up only while its item is
                // still there.
                if (sceneName == "TREASUREROOM")
                {
                    if (CheckTouchPos(displayBookPos) && GetItemStatus("THREEBOOK") == ORIGIN)
                    {

                        StockScene();
                        sceneName = "DISPLAYBOOK";
                    }
                    else if (CheckTouchPos(displayHPos) && GetItemStatus("HAMMER") == ORIGIN)
                    {

                        StockScene();
                        sceneName = "DISPLAYHAMMER";

                    }
                    else if (CheckTouchPos(displayAPos) && GetItemStatus("AXE") == ORIGIN)
                    {

                        StockScene();
                        sceneName = "DISPLAYAXE";

                    }
                    else if (CheckTouchPos(displayCPos) && GetItemStatus("CAMERA") == ORIGIN)
                    {
                        StockScene();
                        sceneName = "DISPLAYCAMERA";

                    }

                }
                // EASTROOM: taps lead to the cabinet, or to the cage while BIRD_G is inside; the
                // window images flash only while puddingLock is set.
                if (sceneName == "EASTROOM")
                {

                    if (CheckTouchPos(cabinetPos))
                    {
                        StockScene();
                        sceneName = "CABINET";
                    }
                    else if (CheckTouchPos(cagePos))
                    {
                        if (GetItemStatus("BIRD_G") == ORIGIN)
                        {
                            StockScene();
                            sceneName = "CAGE";
                        }
                    }
                    else if (CheckTouchPos(windowCPos))
                    {

                        if (puddingLock)
                        {
                            StartCoroutine(WindowAnime("EASTROOM_CWINDOW"));
                            return;
                        }


                    }
                    else
                    {

                        if (CheckTouchPos(windowRPos))
                        {
                            if (puddingLock)
                            {
                                StartCoroutine(WindowAnime("EASTROOM_RWINDOW"));
                                shelfOpenSound.Play();
                                return;
                            }

                        }

                    }
                }
                // WESTROOM: the windows flash only while the dragon door is locked. The pudding
                // area is tested before the door, so it wins where the two overlap, between x 380
                // and 390.
                if (sceneName == "WESTROOM")
                {
                    if (CheckTouchPos(windowLPos) && dragonDoorLock)
                    {
                        StartCoroutine(WindowAnime("WESTROOM_LWINDOW"));
                        shelfOpenSound.Play();
                        return;
                    }
                    if (CheckTouchPos(windowRPos) && dragonDoorLock)
                    {
                        StartCoroutine(WindowAnime("WESTROOM_RWINDOW"));
                        shelfOpenSound.Play();
                        return;
                    }
                    if (CheckTouchPos(puddingPos) && GetItemStatus("TWOBOOK") == ORIGIN)
                    {
                        StockScene();
                        sceneName = "PUDDING";
                    }
                    else if (CheckTouchPos(doorPos))
                    {
                        // The dragon door opens with THEKEY. Once it is open, selecting the sword
                        // throws it at the door, and after that a tap on the door starts the
                        // ending.
                        if (dragonDoorLock)
                        {
                            if (hotItemName == "THEKEY")
                            {
                                StartCoroutine(DragonDoorAnime());
                                return;
                            }
                            else
                            {
                                lockedDoorSound.Play();
                                StartCoroutine(MomentAnime("CloseUp/WESTROOM_LOCKED", 0.3f));
                                return;
                            }
                        }

                        else
                        {
                            if (hotItemName == "SWORD")
                            {
                                StartCoroutine(SwordAnime());
                                return;
                            }
                            else if (GetItemStatus("SWORD") == DISPOSED)
                            {

                                EndAnime();
                                return;

                            }
                            else
                            {

                                howlSound.Play();
                                return;

                            }
                        }
                    }
                }
                // SOUTHROOM: the desk is reachable until the frame is solved, or while FIVEBOOK
                // remains. The frame is reachable while the box is locked, and the wall while the
                // display case is there and THEKEY remains.
                if (sceneName == "SOUTHROOM")
                {

                    if (CheckTouchPos(deskPos))
                    {
                        if (frameLock || GetItemStatus("FIVEBOOK") == ORIGIN)
                        {
                            StockScene();
                            sceneName = "DESK";
                        }

                    }
                    else if (CheckTouchPos(windowLPos))
                    {

                        // While puddingLock is set, the two windows form a sequence tracked in
                        // gimmickTrigger. Left moves 0 to 1, 1 or 2 to 2, 3 to 4, and 4 to 1.
                        // Right moves 2 to 3, fires FrameAnime from 4 if the frame is locked and
                        // the drawer open, and otherwise goes back to 0. So left, left, right,
                        // left, right solves it, while left, right resets to 0.
                        if (puddingLock)
                        {
                            StartCoroutine(WindowAnime("SOUTHROOM_LWINDOW"));

                            if (gimmickTrigger == 0)
                            {

                                gimmickTrigger = 1;

                            }
                            else if (gimmickTrigger == 1 || gimmickTrigger == 2)
                            {

                                gimmickTrigger = 2;

                            }
                            else if (gimmickTrigger == 3)
                            {

                                gimmickTrigger = 4;

                            }
                            else
                            {

                                gimmickTrigger = 1;

                            }
                            return;
                        }


                    }
                    else if (CheckTouchPos(windowRPos))
                    {
                        if (puddingLock)
                        {

                            StartCoroutine(WindowAnime("SOUTHROOM_RWINDOW"));

                            if (gimmickTrigger == 2)
                            {

                                gimmickTrigger = 3;

                            }
                            else if (gimmickTrigger == 4 && frameLock && !drawerLock)
                            {

                                gimmickTrigger = 0;

                                StartCoroutine(FrameAnime());

                            }
                            else
                            {

                                gimmickTrigger = 0;

                            }
                            return;
                        }


                    }
                    else if (CheckTouchPos(framePos))
                    {

                        if (boxLock)
                        {

                            StockScene();

                            sceneName = "FRAME";

                        }

                    }
                    else if (CheckTouchPos(wallPos))
                    {

                        if (displayKeyPosition >= 1)
                        {

                            if (GetItemStatus("THEKEY") == ORIGIN)
                            {

                                StockScene();

                                sceneName = "WALL";

                            }
                        }


                    }
                }
            }
        }

        // Every tap that gets this far redraws, and a tap in the scene area also plays the search
        // sound.
        if (CheckTouchPos(allPos))
        {
            searchSound.Play();
        }
        SetScene();
    }

    /// <summary>
    /// Moves books for the slot touched. First, a book already in that slot goes back to the
    /// inventory; then, if a book is selected, it is placed there. With FIVEBOOK in slot 1 and
    /// ONEBOOK selected, tapping slot 1 returns FIVEBOOK and places ONEBOOK. Returns false when the
    /// slot was empty and no book was selected; nothing is then saved or redrawn.
    /// </summary>
    private bool SortBook(int place)
    {

        bool result = false;

        if (GetItemStatus("ONEBOOK") == place)
        {

            SetItemStatus("ONEBOOK", OWNED, false);
            result = true;

        }
        else if (GetItemStatus("TWOBOOK") == place)
        {

            SetItemStatus("TWOBOOK", OWNED, false);
            result = true;

        }
        else if (GetItemStatus("THREEBOOK") == place)
        {

            SetItemStatus("THREEBOOK", OWNED, false);
            result = true;

        }
        else if (GetItemStatus("FOURBOOK") == place)
        {

            SetItemStatus("FOURBOOK", OWNED, false);
            result = true;

        }
        else if (GetItemStatus("FIVEBOOK") == place)
        {

            SetItemStatus("FIVEBOOK", OWNED, false);
            result = true;

        }

        // hotItemName can only name items listed in the inventory, and books in slots are not
        // listed, so a selected book is never already in a slot.
        if (hotItemName == "ONEBOOK")
        {

            SetItemStatus("ONEBOOK", place, false);
            result = true;

        }
        else if (hotItemName == "TWOBOOK")
        {

            SetItemStatus("TWOBOOK", place, false);
            result = true;

        }
        else if (hotItemName == "THREEBOOK")
        {

            SetItemStatus("THREEBOOK", place, false);
            result = true;

        }
        else if (hotItemName == "FOURBOOK")
        {

            SetItemStatus("FOURBOOK", place, false);
            result = true;

        }
        else if (hotItemName == "FIVEBOOK")
        {

            SetItemStatus("FIVEBOOK", place, false);
            result = true;

        }
        if (result)
        {

            ClearSelectedItemBox();

            SaveData();

            SetScene();
        }

        return result;
    }

    /// <summary>
    /// After the right code: a 0.5 second pause, the unlock sound, one more second, then the drawer
    /// opens and the view changes straight from LOCK to the open DESK.
    /// </summary>
    private IEnumerator DrawerAnime()
    {

        disabledUI = true;
        yield return new WaitForSeconds(0.5f);

        unlockSound.Play();

        yield return new WaitForSeconds(1f);

        disabledUI = false;

        drawerSound.Play();

        drawerLock = false;

        sceneLook = true;

        sceneName = "DESK";

        SetScene();

        SaveData();
    }

    /// <summary>
    /// Plays the thrown sword as four frames, 50 ms apart, on layer 8, switches the base to the
    /// door image and vibrates. It then cross-fades over 3 seconds: the mask is loaded with the old
    /// door image at full alpha over the new fully open base and faded out. Only after that is
    /// SWORD disposed, which makes the next door tap start the ending.
    /// </summary>
    private IEnumerator SwordAnime()
    {

        disabledUI = true;

        searchSound.Play();

        yield return new WaitForSeconds(0.5f);

        throwSound.Play();

        SetSceneImage("CloseUp/WESTROOM_SWORD1", 8);

        yield return new WaitForSeconds(0.05f);

        SetSceneImage("CloseUp/WESTROOM_SWORD2", 8);

        yield return new WaitForSeconds(0.05f);

        SetSceneImage("CloseUp/WESTROOM_SWORD3", 8);

        yield return new WaitForSeconds(0.05f);

        SetSceneImage("CloseUp/WESTROOM_SWORD4", 8);

        SetSceneImage("CloseUp/WESTROOM_OPEN5", 0);

        yield return new WaitForSeconds(0.05f);

        ClearSceneImage(8);

        Handheld.Vibrate();

        breakSound.Play();

        yield return new WaitForSeconds(0.7f);

        howl2Sound.Play();

        time = fadetime = 3f; // Seconds to fade over
        fadingAlpha = 1.0f; // Start value
        fadingSprite.sprite = Resources.Load<Sprite>("CloseUp/WESTROOM_OPEN5");
        SetSceneImage("CloseUp/WESTROOM_FULLOPEN", 0);
        fadingSprite.material.color = new Color(1f, 1f, 1f, fadingAlpha);
        while (fadingAlpha >= 0.0f)
        {
            time -= Time.deltaTime;

            yield return new WaitForSeconds(Time.deltaTime);

            fadingAlpha = time / fadetime;
            fadingSprite.material.color = new Color(1f, 1f, 1f, fadingAlpha);
        }

        disabledUI = false;

        SetItemStatus("SWORD", DISPOSED, true);

        SetScene();

        SaveData();
    }

    /// <summary>
    /// Unlocks the dragon door and uses up THEKEY. The opening frames show on layer 8 and are
    /// cleared before the redraw.
    /// </summary>
    private IEnumerator DragonDoorAnime()
    {

        disabledUI = true;

        unlock2Sound.Play();

        yield return new WaitForSeconds(1f);

        howlSound.Play();

        SetSceneImage("CloseUp/WESTROOM_OPEN1", 8);

        yield return new WaitForSeconds(0.01f);

        SetSceneImage("CloseUp/WESTROOM_OPEN2", 8);

        yield return new WaitForSeconds(0.01f);

        SetSceneImage("CloseUp/WESTROOM_OPEN3", 8);

        yield return new WaitForSeconds(0.01f);

        SetSceneImage("CloseUp/WESTROOM_OPEN4", 8);

        yield return new WaitForSeconds(1.5f);

        ClearSceneImage(8);

        disabledUI = false;

        shelfOpenSound.Play();

        dragonDoorLock = false;

        SetItemStatus("THEKEY", DISPOSED, true);

        SetScene();

        SaveData();

    }

    /// <summary>
    /// Shows a window image on the base layer for 0.5 seconds, then redraws.
    /// </summary>
    private IEnumerator WindowAnime(string windowName)
    {

        disabledUI = true;

        shelfOpenSound.Play();

        SetSceneImage("CloseUp/" + windowName, 0);

        yield return new WaitForSeconds(0.5f);

        disabledUI = false;

        shelfOpenSound.Play();

        SetScene();

    }

    /// <summary>
    /// Swaps AXE for BROKENAXE at once, then shows the display case breaking and moving away, and
    /// finally sets displayKeyPosition to 1 so the case appears on the south-room wall. The redraws
    /// inside SetItemStatus run before the frames, so each frame replaces what those redraws drew.
    /// </summary>
    private IEnumerator AxeAnime()
    {

        disabledUI = true;

        Handheld.Vibrate();

        breakSound.Play();

        SetItemStatus("AXE", DISPOSED, true);

        SetItemStatus("BROKENAXE", OWNED, true);

        SetScene();

        yield return new WaitForSeconds(1f);

        crackSound.Play();

        SetSceneImage("CloseUp/CABINET_DISPLAY_BREAK", 0);

        yield return new WaitForSeconds(1f);

        SetSceneImage("CloseUp/DISPLAYMOVE1", 0);
        // The Japanese label on layer 1 is cleared directly, because this frame is set without a
        // full redraw.
        ol1Sprite.sprite = null;

        yield return new WaitForSeconds(1f);

        sceneChangeSound.Play();

        SetSceneImage("CloseUp/DISPLAYMOVE1", 8);

        yield return new WaitForSeconds(0.01f);

        SetSceneImage("CloseUp/DISPLAYMOVE3", 8);

        yield return new WaitForSeconds(0.01f);

        SetSceneImage("CloseUp/DISPLAYMOVE5", 8);

        yield return new WaitForSeconds(0.01f);

        SetSceneImage("CloseUp/DISPLAYMOVE7", 8);

        yield return new WaitForSeconds(2f);

        disabledUI = false;

        displayKeyPosition = 1;

        SetScene();

        SaveData();

    }

    /// <summary>
    /// Swaps HAMMER for BROKENHAMMER, shows the glass breaking, then sets displayKeyPosition to 2
    /// so THEKEY can be taken from the wall.
    /// </summary>
    private IEnumerator HammerAnime()
    {

        disabledUI = true;

        Handheld.Vibrate();

        breakSound.Play();

        SetItemStatus("HAMMER", DISPOSED, true);

        SetItemStatus("BROKENHAMMER", OWNED, true);

        SetScene();

        yield return new WaitForSeconds(1f);

        crackSound.Play();

        SetSceneImage("CloseUp/WALL_DISPLAY_BREAK", 0);

        yield return new WaitForSeconds(1f);

        disabledUI = false;

        sceneChangeSound.Play();

        displayKeyPosition = 2;

        SetScene();

        SaveData();

    }

    /// <summary>
    /// Started by the window sequence. It shows the frame close-up and its movement, then returns
    /// to the south room with frameLock cleared.
    /// </summary>
    private IEnumerator FrameAnime()
    {

        disabledUI = true;

        yield return new WaitForSeconds(1f);

        SetSceneImage("CloseUp/FRAME", 0);

        yield return new WaitForSeconds(1f);

        unlock2Sound.Play();

        SetSceneImage("CloseUp/FRAME_MOVE", 0);

        yield return new WaitForSeconds(1f);

        disabledUI = false;

        sceneName = "SOUTHROOM";

        frameLock = false;

        SetScene();

        SaveData();

    }

    /// <summary>
    /// Unlocks the glass case of the current close-up, with sceneName deciding which flag is
    /// cleared. disabledUI keeps the scene from changing during the 1.2 second wait.
    /// </summary>
    private IEnumerator DisplayAnime()
    {

        disabledUI = true;

        yield return new WaitForSeconds(0.5f);

        unlock2Sound.Play();

        yield return new WaitForSeconds(0.7f);

        sceneChangeSound.Play();

        disabledUI = false;

        if (sceneName == "DISPLAYAXE")
        {

            displayAxeLock = false;

        }
        else if (sceneName == "DISPLAYHAMMER")
        {

            displayHammerLock = false;

        }
        else if (sceneName == "DISPLAYCAMERA")
        {

            displayCameraLock = false;

        }

        ClearSelectedItemBox();

        SetScene();

        SaveData();


    }

    /// <summary>
    /// Unlocks the colored door on the wall the player faces, chosen from directionName, then
    /// deselects the bird.
    /// </summary>
    private IEnumerator CircleDoorAnime()
    {

        disabledUI = true;

        yield return new WaitForSeconds(0.5f);

        unlock2Sound.Play();

        yield return new WaitForSeconds(0.7f);

        unlockSound.Play();

        disabledUI = false;

        if (directionName == "1E")
        {

            magentaDoorLock = false;

        }
        else if (directionName == "1W")
        {

            greenDoorLock = false;

        }
        else if (directionName == "1S")
        {

            orangeDoorLock = false;

        }

        ClearSelectedItemBox();

        SetScene();

        SaveData();
    }

    /// <summary>
    /// Opens the bird box after its code: the lock is cleared and sceneLook is set, so the redraw
    /// shows the open box.
    /// </summary>
    private IEnumerator BoxAnime()
    {

        disabledUI = true;

        yield return new WaitForSeconds(0.5f);

        unlock2Sound.Play();

        yield return new WaitForSeconds(0.7f);

        drawerSound.Play();

        disabledUI = false;

        boxLock = false;

        sceneLook = true;

        SetScene();

        SaveData();

    }

    /// <summary>
    /// Moves from BOOKS back to the cabinet, plays the mechanism sounds, clears secretShelfLock and
    /// empties the back stack, so Return from the cabinet then goes straight to the room view.
    /// </summary>
    private IEnumerator SecretShelfAnime()
    {

        disabledUI = true;

        yield return new WaitForSeconds(0.5f);

        sceneName = "CABINET";

        SetScene();

        unlock2Sound.Play();

        yield return new WaitForSeconds(1f);

        gadgetSound.Play();

        yield return new WaitForSeconds(1.5f);

        shelfOpenSound.Play();

        disabledUI = false;

        secretShelfLock = false;

        ClearStockScene();

        SetScene();

        SaveData();

    }

    /// <summary>
    /// Opens the pudding after its code; setting sceneLook2 shows it fully open.
    /// </summary>
    private IEnumerator PuddingAnime()
    {

        disabledUI = true;

        yield return new WaitForSeconds(0.5f);

        unlock2Sound.Play();

        yield return new WaitForSeconds(0.7f);

        shelfOpenSound.Play();

        disabledUI = false;

        puddingLock = false;

        sceneLook2 = true;

        SetScene();

        SaveData();

    }

    /// <summary>
    /// Opens the cage and uses up REDKEY.
    /// </summary>
    private IEnumerator CageAnime()
    {

        disabledUI = true;

        yield return new WaitForSeconds(0.5f);

        unlock2Sound.Play();

        yield return new WaitForSeconds(0.7f);

        keyChainSound.Play();

        disabledUI = false;

        cageLock = false;

        SetItemStatus("REDKEY", DISPOSED, true);

        SetScene();

        SaveData();

    }

    /// <summary>
    /// Flashes white over 0.5 seconds, then files the shot: the previous newest photo moves to
    /// slots 10 to 18, and the paths from the last SetScene become the newest. Layer 9 is not
    /// captured, because the camera view draws its frame there.
    /// </summary>
    private IEnumerator CameraFlashAnime()
    {
        disabledUI = true;

        cameraSound.Play();

        time = fadetime = 0.5f; // Seconds to fade in
        fadingAlpha = 1.0f; // Start value
        fadingSprite.sprite = Resources.Load<Sprite>("ETC/WHITE");
        fadingSprite.material.color = new Color(1f, 1f, 1f, fadingAlpha);
        while (fadingAlpha >= 0.0f)
        {
            time -= Time.deltaTime;

            yield return new WaitForSeconds(Time.deltaTime);

            fadingAlpha = time / fadetime;
            fadingSprite.material.color = new Color(1f, 1f, 1f, fadingAlpha);
        }

        disabledUI = false;

        // After two shots, A then B, slots 0 to 8 hold B and slots 10 to 18 hold A; a third shot C
        // drops A.
        photoImg10 = photoImg0;

        photoImg11 = photoImg1;

        photoImg12 = photoImg2;

        photoImg13 = photoImg3;

        photoImg14 = photoImg4;

        photoImg15 = photoImg5;

        photoImg16 = photoImg6;

        photoImg17 = photoImg7;

        photoImg18 = photoImg8;

        photoImg0 = baseStr;

        photoImg1 = ol1Str;

        photoImg2 = ol2Str;

        photoImg3 = ol3Str;

        photoImg4 = ol4Str;

        photoImg5 = ol5Str;

        photoImg6 = ol6Str;

        photoImg7 = ol7Str;

        photoImg8 = ol8Str;

        ClearSelectedItemBox();

        SaveData();

        SetScene();
    }

    /// <summary>
    /// Starts the ending. It marks the end in chapterNum and endFlag, loads the ending images and
    /// leaves the timing to EndAnimeNext. The ending coroutines do not clear disabledUI.
    /// </summary>
    private void EndAnime()
    {

        searchSound.Play();

        disabledUI = true;

        chapterNum = 2;

        endFlag = true;

        endSceneSprite.sprite = Resources.Load<Sprite>("ETC/ENDSCENE");

        thankYouSprite.sprite = Resources.Load<Sprite>("ETC/THANKYOU");

        StartCoroutine(EndAnimeNext());

    }

    /// <summary>
    /// After one second the door sound plays and the panel slide starts as a separate coroutine.
    /// The background music follows, then the thank-you image fades in over about 2 seconds, and
    /// finally the information button comes back.
    /// </summary>
    private IEnumerator EndAnimeNext()
    {

        yield return new WaitForSeconds(1f);

        closeDoorSound.Play();
        StartCoroutine(EndEndAnime());

        yield return new WaitForSeconds(0.5f);

        popBgmSound.Play();

        yield return new WaitForSeconds(2f);

        time = 0f;
        fadetime = 2f;
        float thankYouAlpha = 0f; // Start value
        // The loop stops once alpha passes 1, so the last value set is just above 1.
        while (thankYouAlpha <= 1f)
        {
            time += Time.deltaTime;

            yield return new WaitForSeconds(Time.deltaTime);

            thankYouAlpha = time / fadetime;
            thankYouSprite.material.color = new Color(1f, 1f, 1f, thankYouAlpha);
        }

        yield return new WaitForSeconds(1f);

        informationButton.gameObject.SetActive(true);

    }

    /// <summary>
    /// Hides the game buttons first. SwitchButtons(false) does not redraw, so the scene stays as it
    /// is under the sliding panel.
    /// </summary>
    private IEnumerator EndEndAnime()
    {

        SwitchButtons(false);

        Vector3 pos = endScene.transform.position;

        // This slides EndScene upward at 200 units per second until y = -20, clamping on the last
        // step. If it already starts at or above -20, it does not move.
        while (pos.y < -20f)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            // At 60 frames per second each step moves about 3.3 units, so a panel starting at y =
            // -420 takes about 2 seconds to arrive.
            pos.y += 200f * Time.deltaTime;
            if (pos.y >= -20f)
            {
                pos.y = -20f;
            }
            endScene.transform.position = pos;

        }

    }

    /// <summary>
    /// Shows one image on layer 8 for tm seconds, then redraws, which clears it. Callers return
    /// right after starting it so that CheckAction's own redraw does not clear the image at once.
    /// </summary>
    private IEnumerator MomentAnime(string imgName, float tm)
    {

        SetSceneImage(imgName, 8);
        yield return new WaitForSeconds(tm);
        SetScene();
    }

    /// <summary>
    /// Shows the yes/no alert and hides the game buttons; disabledUI blocks scene taps until
    /// ClearAlert.
    /// </summary>
    public void ShowAlert(int num)
    {

        alertNum = num;

        rightButton.gameObject.SetActive(true);

        leftButton.gameObject.SetActive(true);

        alertImage.gameObject.SetActive(true);

        SwitchButtons(false);

        disabledUI = true;

        switch (num)
        {

            case TIPS_SELECT:
                alertImage.sprite = Resources.Load<Sprite>("ETC/TIPSSELECT_J");
                rightButtonImage.sprite = Resources.Load<Sprite>("ETC/NO_J");
                leftButtonImage.sprite = Resources.Load<Sprite>("ETC/YES_J");
                break;

            case TIPS_ERROR:
                alertImage.sprite = Resources.Load<Sprite>("ETC/TIPSSELECT_J");
                rightButtonImage.sprite = Resources.Load<Sprite>("ETC/NO_J");
                leftButtonImage.sprite = Resources.Load<Sprite>("ETC/YES_J");
                break;

            default:
                break;

        }

    }

    /// <summary>
    /// SwitchButtons(true) also redraws the scene, which sets the turn or return buttons to match.
    /// </summary>
    public void ClearAlert()
    {

        rightButton.gameObject.SetActive(false);

        leftButton.gameObject.SetActive(false);

        alertImage.gameObject.SetActive(false);

        disabledUI = false;

        SwitchButtons(true);

    }

    /// <summary>
    /// Yes on the hint prompt opens the hint pages.
    /// </summary>
    public void OnLeftButtonClicked()
    {

        searchSound.Play();

        switch (alertNum)
        {

            case TIPS_SELECT:
                ShowTips();
                break;

            case TIPS_ERROR:

                break;

            default:
                break;

        }

    }

    /// <summary>
    /// No on the hint prompt closes the alert and the BIRD_O close-up.
    /// </summary>
    public void OnRightButtonClicked()
    {

        searchSound.Play();

        switch (alertNum)
        {

            case TIPS_SELECT:
                ClearAlert();

                itemMode = false;

                hotItemName = currentItemName = "BLANK";

                itemLook = false;

                ClearSelectedItemBox();

                SetScene();
                break;

            case TIPS_ERROR:

                break;

            default:
                break;

        }

    }

    /// <summary>
    /// Shows or hides every game button and inventory slot together. Showing ends with SetScene,
    /// whose ChangeDirectionButton then hides either the turn buttons or Return, whichever does not
    /// apply.
    /// </summary>
    private void SwitchButtons(bool show)
    {

        if (show)
        {

            buttonStat = true;

            goRightButton.gameObject.SetActive(true);

            goLeftButton.gameObject.SetActive(true);

            returnButton.gameObject.SetActive(true);

            itemBox1.gameObject.SetActive(true);

            itemBox2.gameObject.SetActive(true);

            itemBox3.gameObject.SetActive(true);

            itemBox4.gameObject.SetActive(true);

            itemBox5.gameObject.SetActive(true);

            itemBox6.gameObject.SetActive(true);

            itemBox7.gameObject.SetActive(true);

            itemBoxImage1.gameObject.SetActive(true);

            itemBoxImage2.gameObject.SetActive(true);

            itemBoxImage3.gameObject.SetActive(true);

            itemBoxImage4.gameObject.SetActive(true);

            itemBoxImage5.gameObject.SetActive(true);

            itemBoxImage6.gameObject.SetActive(true);

            itemBoxImage7.gameObject.SetActive(true);

            informationButton.gameObject.SetActive(true);

            SetScene();

        }
        else
        {

            buttonStat = false;

            goRightButton.gameObject.SetActive(false);

            goLeftButton.gameObject.SetActive(false);

            returnButton.gameObject.SetActive(false);

            itemBox1.gameObject.SetActive(false);

            itemBox2.gameObject.SetActive(false);

            itemBox3.gameObject.SetActive(false);

            itemBox4.gameObject.SetActive(false);

            itemBox5.gameObject.SetActive(false);

            itemBox6.gameObject.SetActive(false);

            itemBox7.gameObject.SetActive(false);

            itemBoxImage1.gameObject.SetActive(false);

            itemBoxImage2.gameObject.SetActive(false);

            itemBoxImage3.gameObject.SetActive(false);

            itemBoxImage4.gameObject.SetActive(false);

            itemBoxImage5.gameObject.SetActive(false);

            itemBoxImage6.gameObject.SetActive(false);

            itemBoxImage7.gameObject.SetActive(false);

            informationButton.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Empties one layer by index 0 to 9; any other index does nothing.
    /// </summary>
    private void ClearSceneImage(int i)
    {
        switch (i)
        {

            case 0:
                baseSprite.sprite = null;
                break;

            case 1:

                ol1Sprite.sprite = null;
                break;

            case 2:

                ol2Sprite.sprite = null;
                break;

            case 3:
                ol3Sprite.sprite = null;
                break;

            case 4:
                ol4Sprite.sprite = null;
                break;

            case 5:
                ol5Sprite.sprite = null;
                break;

            case 6:
                ol6Sprite.sprite = null;
                break;

            case 7:
                ol7Sprite.sprite = null;
                break;

            case 8:
                ol8Sprite.sprite = null;
                break;

            case 9:
                ol9Sprite.sprite = null;
                break;

        }

    }

    /// <summary>
    /// Loads a sprite from Resources and puts it on layer 0 to 9; any other index does nothing,
    /// though the load still happens.
    /// </summary>
    private void SetSceneImage(string imgName, int i)
    {

        Sprite img = Resources.Load<Sprite>(imgName);

        switch (i)
        {

            case 0:
                baseSprite.sprite = img;
                break;

            case 1:
                ol1Sprite.sprite = img;
                break;

            case 2:
                ol2Sprite.sprite = img;
                break;

            case 3:
                ol3Sprite.sprite = img;
                break;

            case 4:
                ol4Sprite.sprite = img;
                break;

            case 5:
                ol5Sprite.sprite = img;
                break;

            case 6:
                ol6Sprite.sprite = img;
                break;

            case 7:
                ol7Sprite.sprite = img;
                break;

            case 8:
                ol8Sprite.sprite = img;
                break;

            case 9:
                ol9Sprite.sprite = img;
                break;

        }

    }

    /// <summary>
    /// Picks an item up and opens its close-up. itemMode and currentItemName are set before
    /// SetItemStatus because that call redraws; the first redraw then already shows the item and
    /// plays the pickup sound.
    /// </summary>
    private void GotItemProcedure(string str, bool snd)
    {

        gotItem = snd;


        Debug.Log("CHk");
        currentItemName = str;

        hotItemName = "BLANK";

        itemMode = true;

        SetItemStatus(str, OWNED, true);

    }

    /// <summary>
    /// Sets the status of the first item with this name, optionally drops the current selection,
    /// then redraws and saves. An unknown name changes nothing but still causes a redraw and a
    /// save.
    /// </summary>
    public void SetItemStatus(string itemName, int val, bool clearSelect)
    {

        for (int i = 0; i < item.Length; i++)
        {

            if (item[i].itemName == itemName)
            {

                item[i].itemStatus = val;

                if (clearSelect)
                {

                    hotItemName = "BLANK";

                    ClearSelectedItemBox();
                }

                SetScene();
                SaveData();

                return;
            }

        }

        SetScene();
        SaveData();

    }

    /// <summary>
    /// Fades the mask from opaque to clear over tm seconds while blocking taps. Each step waits
    /// about one frame and sets alpha to remaining time over total time, so tm = 0.2 at 60 frames
    /// per second takes about 12 steps. The loop ends after the first value below zero.
    /// </summary>
    private IEnumerator FadeIn(float tm)
    {
        disabledUI = true;
        time = fadetime = tm; // Seconds to fade over
        fadingAlpha = 1.0f; // Start value
        fadingSprite.material.color = new Color(1f, 1f, 1f, fadingAlpha);
        while (fadingAlpha >= 0.0f)
        {
            time -= Time.deltaTime;

            yield return new WaitForSeconds(Time.deltaTime);

            fadingAlpha = time / fadetime;
            fadingSprite.material.color = new Color(1f, 1f, 1f, fadingAlpha);
        }
        disabledUI = false;

    }

    /// <summary>
    /// Pushes sceneName onto the four-deep back stack; callers set the new sceneName right
    /// afterwards.
    /// </summary>
    private void StockScene()
    {

        sceneStock4 = sceneStock3;

        sceneStock3 = sceneStock2;

        sceneStock2 = sceneStock1;

        sceneStock1 = sceneName;

    }

    /// <summary>
    /// Empties the back stack, so the next Return goes to the room view.
    /// </summary>
    private void ClearStockScene()
    {
        sceneStock4 = sceneStock3 = sceneStock2 = sceneStock1 = "BLANK";

    }

    /// <summary>
    /// Reads the status of the first item with this name.
    /// </summary>
    private int GetItemStatus(string str)
    {

        for (int j = 0; j < item.Length; j++)
        {

            if (item[j].itemName == str)
            {

                return item[j].itemStatus;

            }

        }

        // An unknown name reads as ORIGIN, the same as an untouched item.
        return ORIGIN;

    }

    /// <summary>
    /// The turn buttons show only in the room view outside an item close-up; everywhere else only
    /// Return shows. After the ending, the buttons are left as they are.
    /// </summary>
    private void ChangeDirectionButton()
    {

        // リターンボタンの表示切り替え

        if (endFlag) { return; }

        if (sceneName == "BLANK" && !itemMode)
        {

            // アイテム以外で、室内でのみ表示しているなら、表示変更を行う。
            goRightButton.gameObject.SetActive(true);

            goLeftButton.gameObject.SetActive(true);

            returnButton.gameObject.SetActive(false);

        }
        else
        {

            goRightButton.gameObject.SetActive(false);

            goLeftButton.gameObject.SetActive(false);

            returnButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Tests the current pointer against a rectangle in reference units. Screen pixels are scaled
    /// by 600 / width and 1024 / height, so on a 1080 by 1920 screen a tap at (540, 960) becomes
    /// (300, 512), which is inside doorPos. The bounds are exclusive, and a null rectangle becomes
    /// an empty one that nothing can hit.
    /// </summary>
    private bool CheckTouchPos(TouchPoint touchPoint)
    {

        if (touchPoint == null)
        {

            touchPoint = new TouchPoint(0f, 0f, 0f, 0f);

        }

        touchPos = Input.mousePosition;

        AdjustTouchPoint();

        if (touchPos.y * adjustHeight > touchPoint.startPoint.y
            && touchPos.y * adjustHeight < touchPoint.endPoint.y
            && touchPos.x * adjustWidth > touchPoint.startPoint.x
            && touchPos.x * adjustWidth < touchPoint.endPoint.x)
        {

            return true;

        }

        return false;

    }

    /// <summary>
    /// Scale factors from screen pixels to the reference space.
    /// </summary>
    private void AdjustTouchPoint()
    {

        adjustWidth = refWidth / Screen.width;

        adjustHeight = refHeight / Screen.height;

    }

    /// <summary>
    /// Only the exact text "True", which bool.ToString writes, counts as true. A missing key reads
    /// as an empty string and so as false.
    /// </summary>
    private bool StrToBool(string str)
    {
        if (str == "True")
        {

            return true;

        }

        return false;
    }

    /// <summary>
    /// A first tap selects the box's item for use on the scene, a second tap on the same box opens
    /// its close-up, and a tap on another box moves the selection. Box 1 may hold the left arrow,
    /// which goes back to the first inventory page.
    /// </summary>
    public void OnItemBox1Clicked()
    {

        if (itemBox1.itemName == "BLANK" || disabledUI)
        {
            return;
        }

        searchSound.Play();

        if (itemBox1.itemName == "LeftArrow")
        {

            itemBoxPage = true;

            hotItemName = "BLANK";

            ClearSelectedItemBox();

            SetScene();

            return;

        }

        if (itemBox1.isSelected)
        {

            itemBox1.isSelected = false;

            itemLook = false;

            DisplayCurrentItem();

        }
        else
        {

            ClearSelectedItemBox();

            itemBox1.isSelected = true;
            hotItemName = itemBox1.itemName;

        }

    }

    /// <summary>
    /// Same as box 1, without the arrow case.
    /// </summary>
    public void OnItemBox2Clicked()
    {

        if (itemBox2.itemName == "BLANK" || disabledUI)
        {
            return;
        }

        searchSound.Play();

        if (itemBox2.isSelected)
        {

            itemBox2.isSelected = false;

            itemLook = false;

            DisplayCurrentItem();

        }
        else
        {
            ClearSelectedItemBox();

            itemBox2.isSelected = true;
            hotItemName = itemBox2.itemName;

        }

    }

    public void OnItemBox3Clicked()
    {

        if (itemBox3.itemName == "BLANK" || disabledUI)
        {
            return;
        }

        searchSound.Play();

        if (itemBox3.isSelected)
        {

            itemBox3.isSelected = false;

            itemLook = false;

            DisplayCurrentItem();

        }
        else
        {
            ClearSelectedItemBox();

            itemBox3.isSelected = true;
            hotItemName = itemBox3.itemName;

        }

    }

    public void OnItemBox4Clicked()
    {

        if (itemBox4.itemName == "BLANK" || disabledUI)
        {
            return;
        }

        searchSound.Play();

        if (itemBox4.isSelected)
        {

            itemBox4.isSelected = false;

            itemLook = false;

            DisplayCurrentItem();

        }
        else
        {
            ClearSelectedItemBox();

            itemBox4.isSelected = true;
            hotItemName = itemBox4.itemName;
        }
    }

    public void OnItemBox5Clicked()
    {

        if (itemBox5.itemName == "BLANK" || disabledUI)
        {
            return;
        }

        searchSound.Play();

        if (itemBox5.isSelected)
        {

            itemBox5.isSelected = false;

            itemLook = false;

            DisplayCurrentItem();

        }
        else
        {

            ClearSelectedItemBox();

            itemBox5.isSelected = true;
            hotItemName = itemBox5.itemName;
        }
    }

    public void OnItemBox6Clicked()
    {

        if (itemBox6.itemName == "BLANK" || disabledUI)
        {
            return;
        }

        searchSound.Play();

        if (itemBox6.isSelected)
        {

            itemBox6.isSelected = false;

            itemLook = false;

            DisplayCurrentItem();

        }
        else
        {
            ClearSelectedItemBox();

            itemBox6.isSelected = true;
            hotItemName = itemBox6.itemName;

        }
    }

    /// <summary>
    /// Box 7 may hold the right arrow, which shows the second inventory page.
    /// </summary>
    public void OnItemBox7Clicked()
    {

        if (itemBox7.itemName == "BLANK" || disabledUI)
        {
            return;
        }

        searchSound.Play();

        if (itemBox7.itemName == "RightArrow")
        {

            itemBoxPage = false;

            hotItemName = "BLANK";

            ClearSelectedItemBox();

            SetScene();

            return;

        }

        if (itemBox7.isSelected)
        {

            itemBox7.isSelected = false;

            itemLook = false;

            DisplayCurrentItem();

        }
        else
        {
            ClearSelectedItemBox();

            itemBox7.isSelected = true;
            hotItemName = itemBox7.itemName;

        }
    }

    /// <summary>
    /// Opens the close-up of the selected item and clears the selection.
    /// </summary>
    private void DisplayCurrentItem()
    {

        currentItemName = hotItemName;

        hotItemName = "BLANK";

        itemMode = true;

        SetScene();

        SaveData();
    }

    /// <summary>
    /// Unselects every box and clears hotItemName.
    /// </summary>
    public void ClearSelectedItemBox()
    {

        itemBox1.isSelected = itemBox2.isSelected =
            itemBox3.isSelected = itemBox4.isSelected =
                itemBox5.isSelected = itemBox6.isSelected =
                    itemBox7.isSelected = false;

        hotItemName = "BLANK";

    }

    /// <summary>
    /// Fills every ownItem entry with the empty entry.
    /// </summary>
    void ClearOwnItems()
    {

        for (int i = 0; i < ownItem.Length; i++)
        {

            ownItem[i] = blankItem;

        }

    }

    /// <summary>
    /// Rebuilds ownItem from every OWNED item in item-array order; once ownItem is full, further
    /// owned items are not listed.
    /// </summary>
    void ListUpOwnItems()
    {

        ClearOwnItems();
        for (int i = 0; i < item.Length; i++)
        {

            if (item[i].itemStatus == OWNED)
            {

                for (int j = 0; j < ownItem.Length; j++)
                {

                    if (ownItem[j].itemName == "BLANK")
                    {

                        ownItem[j] = item[i];

                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets all seven boxes to the empty entry's name and small image.
    /// </summary>
    void ClearItems()
    {

        itemBox1.itemName = blankItem.itemName;

        itemBox2.itemName = blankItem.itemName;

        itemBox3.itemName = blankItem.itemName;

        itemBox4.itemName = blankItem.itemName;

        itemBox5.itemName = blankItem.itemName;

        itemBox6.itemName = blankItem.itemName;

        itemBox7.itemName = blankItem.itemName;

        itemImage1.sprite = blankItem.itemImageSmall;

        itemImage2.sprite = blankItem.itemImageSmall;

        itemImage3.sprite = blankItem.itemImageSmall;

        itemImage4.sprite = blankItem.itemImageSmall;

        itemImage5.sprite = blankItem.itemImageSmall;

        itemImage6.sprite = blankItem.itemImageSmall;

        itemImage7.sprite = blankItem.itemImageSmall;

    }

    /// <summary>
    /// Lays out the inventory. Up to seven owned items fill boxes 1 to 7 directly, which is the
    /// case while ownItem[7] is still BLANK. With eight or more, page one shows items 0 to 5 and a
    /// right arrow in box 7, and page two shows a left arrow in box 1 and items 6 to 11. With nine
    /// items, page two shows items 6, 7 and 8 and three empty boxes.
    /// </summary>
    public void DisplayItems()
    {

        ListUpOwnItems();
        ClearItems();

        if (ownItem[7].itemName == "BLANK")
        {

            itemBox1.itemName = ownItem[0].itemName;

            itemBox2.itemName = ownItem[1].itemName;

            itemBox3.itemName = ownItem[2].itemName;

            itemBox4.itemName = ownItem[3].itemName;

            itemBox5.itemName = ownItem[4].itemName;

            itemBox6.itemName = ownItem[5].itemName;

            itemBox7.itemName = ownItem[6].itemName;

            itemImage1.sprite = ownItem[0].itemImageSmall;

            itemImage2.sprite = ownItem[1].itemImageSmall;

            itemImage3.sprite = ownItem[2].itemImageSmall;

            itemImage4.sprite = ownItem[3].itemImageSmall;

            itemImage5.sprite = ownItem[4].itemImageSmall;

            itemImage6.sprite = ownItem[5].itemImageSmall;

            itemImage7.sprite = ownItem[6].itemImageSmall;
        }
        else if (itemBoxPage)
        {

            itemBox1.itemName = ownItem[0].itemName;

            itemBox2.itemName = ownItem[1].itemName;

            itemBox3.itemName = ownItem[2].itemName;

            itemBox4.itemName = ownItem[3].itemName;

            itemBox5.itemName = ownItem[4].itemName;

            itemBox6.itemName = ownItem[5].itemName;

            itemBox7.itemName = rightArrow.itemName;

            itemImage1.sprite = ownItem[0].itemImageSmall;

            itemImage2.sprite = ownItem[1].itemImageSmall;

            itemImage3.sprite = ownItem[2].itemImageSmall;

            itemImage4.sprite = ownItem[3].itemImageSmall;

            itemImage5.sprite = ownItem[4].itemImageSmall;

            itemImage6.sprite = ownItem[5].itemImageSmall;

            itemImage7.sprite = rightArrow.itemImageSmall;

        }
        else
        {
            itemBox1.itemName = leftArrow.itemName;

            itemBox2.itemName = ownItem[6].itemName;

            itemBox3.itemName = ownItem[7].itemName;

            itemBox4.itemName = ownItem[8].itemName;

            itemBox5.itemName = ownItem[9].itemName;

            itemBox6.itemName = ownItem[10].itemName;

            itemBox7.itemName = ownItem[11].itemName;

            itemImage1.sprite = leftArrow.itemImageSmall;

            itemImage2.sprite = ownItem[6].itemImageSmall;

            itemImage3.sprite = ownItem[7].itemImageSmall;

            itemImage4.sprite = ownItem[8].itemImageSmall;

            itemImage5.sprite = ownItem[9].itemImageSmall;

            itemImage6.sprite = ownItem[10].itemImageSmall;

            itemImage7.sprite = ownItem[11].itemImageSmall;
        }

    }

    /// <summary>
    /// Writes the status of the named item with the name itself as the key; an unknown name writes
    /// nothing.
    /// </summary>
    private void SaveItemData(string str)
    {

        for (int i = 0; i < item.Length; i++)
        {

            if (str == item[i].itemName)
            {

                PlayerPrefs.SetInt(str, item[i].itemStatus);

                break;
            }
        }
    }

    /// <summary>
    /// Reads the status for every item with that name; a missing key reads 0, which is ORIGIN.
    /// </summary>
    private void LoadItemData(string str)
    {

        for (int i = 0; i < item.Length; i++)
        {

            if (str == item[i].itemName)
            {

                item[i].itemStatus = PlayerPrefs.GetInt(str);

            }
        }

    }

    /// <summary>
    /// Opens the information window on its cover page and hides the game buttons. It also requests
    /// a fresh interstitial for when the window closes, starts the background music and saves.
    /// </summary>
    public void OnInformationButtonClicked()
    {

        searchSound.Play();

        informationMode = true;

        informationStatus = COVER;

        DisplayInformation();

        informationWindow.gameObject.SetActive(true);

        infoBase.SetActive(true);

        SwitchButtons(false);

        RequestInterstitial();

        popBgmSound.Play();

        SaveData();

    }

    /// <summary>
    /// Called from the alert's yes button. It shows a Maio ad if one is ready, then opens the hint
    /// prompt page with tipsNum 0.
    /// </summary>
    public void ShowTips()
    {

        searchSound.Play();

        ClearAlert();


        if (Maio.CanShow())
        {

            Maio.Show();

        }
        informationMode = true;

        tipsNum = 0;

        informationStatus = TIPS;

        DisplayInformation();

        informationWindow.gameObject.SetActive(true);

        infoBase.SetActive(true);

        SwitchButtons(false);

        SaveData();
    }

    /// <summary>
    /// Handles taps while the information window is open. Close works on every page except how-to.
    /// Closing stops the music unless the ending has started, restores the buttons, and shows the
    /// interstitial if one is loaded, except when closing from the hint pages.
    /// </summary>
    private void CheckInformation()
    {
        //共通Close
        if (CheckTouchPos(windowClosePos) && informationStatus != HOWTO)
        {
            searchSound.Play();

            if (!endFlag)
            {

                popBgmSound.Stop();

            }
            informationMode = false;

            disabledUI = false;

            informationWindow.gameObject.SetActive(false);

            infoBase.SetActive(false);

            // -1 marks a close through this path; Update checks for it when the window reopens.
            tipsNum = -1;

            if (!endFlag) { SwitchButtons(true); } else { informationButton.gameObject.SetActive(true); }

            // IsLoaded is checked because the request started when the window opened may not have
            // finished.
            if (interstitial.IsLoaded() && informationStatus != TIPS)
            {
                interstitial.Show();
            }

            return;
        }

        switch (informationStatus)
        {

            case COVER:

                Debug.Log("INFO");

                // The cover has four areas: the title screen, how-to, language, and one that opens
                // a web page.
                if (CheckTouchPos(titlePos))
                {

                    searchSound.Play();
                    SceneManager.LoadScene("Title");

                }
                else if (CheckTouchPos(howtoPos))
                {

                    searchSound.Play();
                    howtoPage = 0;
                    informationStatus = HOWTO;
                    DisplayInformation();

                }
                else if (CheckTouchPos(languagePos))
                {

                    searchSound.Play();
                    informationStatus = LANGUAGE;
                    DisplayInformation();

                }
                else if (CheckTouchPos(morePos))
                {

                    searchSound.Play();
                    Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");

                }

                break;

            // Each tap advances one page, and after page 4 the cover returns: a tap on page 4
            // gives 5, which resets to 0 and COVER.
            case HOWTO:

                if (CheckTouchPos(windowAllPos))
                {
                    searchSound.Play();

                    howtoPage++;

                    if (howtoPage >= 5)
                    {

                        howtoPage = 0;
                        informationStatus = COVER;

                    }
                    DisplayInformation();

                }
                break;

            // Either language choice is saved at once and goes back to the cover.
            case LANGUAGE:

                if (CheckTouchPos(japanesePos))
                {

                    searchSound.Play();

                    japanMode = true;

                    SaveData();

                    informationStatus = COVER;
                    DisplayInformation();

                }
                else if (CheckTouchPos(englishPos))
                {

                    searchSound.Play();

                    japanMode = false;

                    SaveData();

                    informationStatus = COVER;
                    DisplayInformation();

                }

                break;

            // From the prompt page, a tap shows the chosen hint nowTips. On hints 1, 2, 4, 6, 7
            // and 8 the result area adds 100 to show a follow-up page, so hint 4 leads to TIPS104.
            // Since 104 is not in the list, there is no further step.
            case TIPS:

                if (tipsNum == 0)
                {

                    if (CheckTouchPos(windowClosePos))
                    {

                        searchSound.Play();

                        popBgmSound.Stop();

                        informationMode = false;

                        disabledUI = false;

                        informationWindow.gameObject.SetActive(false);

                        infoBase.SetActive(false);

                        tipsNum = 0;

                        if (!endFlag) { SwitchButtons(true); } else { informationButton.gameObject.SetActive(true); }

                        return;

                    }
                    else
                    {

                        if (CheckTouchPos(windowAllPos))
                        {

                            searchSound.Play();

                            if (tipsNum == 0) { tipsNum = nowTips; }

                            DisplayInformation();

                        }

                    }

                }
                else
                {

                    if (CheckTouchPos(windowClosePos))
                    {

                        popBgmSound.Stop();

                        searchSound.Play();

                        informationMode = false;

                        disabledUI = false;

                        informationWindow.gameObject.SetActive(false);

                        infoBase.SetActive(false);

                        tipsNum = 0;

                        if (!endFlag) { SwitchButtons(true); } else { informationButton.gameObject.SetActive(true); }

                        return;

                    }
                    else if (CheckTouchPos(resultPos))
                    {

                        if (tipsNum == 1 || tipsNum == 2 || tipsNum == 4 || tipsNum == 6 || tipsNum == 7 || tipsNum == 8)
                        {

                            searchSound.Play();

                            tipsNum = tipsNum + 100;

                            DisplayInformation();

                        }
                    }

                }
                break;
        }

    }

    /// <summary>
    /// Loads the page for informationStatus onto the window and sets disabledUI; the close paths in
    /// CheckInformation clear it again.
    /// </summary>
    private void DisplayInformation()
    {

        Debug.Log("tipsNum =" + tipsNum);

        disabledUI = true;

        switch (informationStatus)
        {

            case COVER:

                informationSprite.sprite = Resources.Load<Sprite>("ETC/INFOLIST");
                break;

            // Japanese mode uses the _J variant of each how-to page.
            case HOWTO:

                if (japanMode == false)
                {
                    switch (howtoPage)
                    {

                        case 0:
                            informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW1");
                            break;
                        case 1:
                            informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW2");
                            break;
                        case 2:
                            informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW3");
                            break;
                        case 3:
                            informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW4");
                            break;
                        case 4:
                            informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW5");
                            break;

                    }
                }
                else
                {
                    switch (howtoPage)
                    {

                        case 0:
                            informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW1_J");
                            break;
                        case 1:
                            informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW2_J");
                            break;
                        case 2:
                            informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW3_J");
                            break;
                        case 3:
                            informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW4_J");
                            break;
                        case 4:
                            informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW5_J");
                            break;
                    }

                }
                break;

            case LANGUAGE:

                informationSprite.sprite = Resources.Load<Sprite>("ETC/SELECTLANGUAGE");
                break;


            // Hint pages load from "Tips/TIPS" plus tipsNum, such as "Tips/TIPS3" or
            // "Tips/TIPS104".
            case TIPS:

                if (tipsNum == 0)
                {

                    informationSprite.sprite = Resources.Load<Sprite>("Tips/TIPS0");

                }
                else
                {

                    informationSprite.sprite = Resources.Load<Sprite>("Tips/TIPS" + tipsNum);

                }

                break;

        }
    }


    //DATA

    public void LoadData()
    {

        // CHAPTERNUM is 0 only before the first save. A fresh install therefore keeps the
        // serialized lock flags, item statuses and direction and saves them straight away, while a
        // saved game restores them.
        chapterNum = PlayerPrefs.GetInt("CHAPTERNUM", ORIGIN);

        // The language setting is read before the branch, so it also applies on a first run.
        japanMode = StrToBool(PlayerPrefs.GetString("JAPANMODE"));

        if (chapterNum == ORIGIN)
        {

            chapterNum = 1;

            SaveData();
        }
        else
        {
            LoadItemData("THEKEY");

            LoadItemData("SWORD");

            LoadItemData("AXE");

            LoadItemData("BROKENAXE");

            LoadItemData("HAMMER");

            LoadItemData("BROKENHAMMER");

            LoadItemData("BIRD_G");

            LoadItemData("BIRD_M");

            LoadItemData("BIRD_O");

            LoadItemData("REDKEY");

            LoadItemData("ONEBOOK");

            LoadItemData("TWOBOOK");

            LoadItemData("THREEBOOK");

            LoadItemData("FOURBOOK");

            LoadItemData("FIVEBOOK");

            LoadItemData("CAMERA");

            orangeDoorLock = StrToBool(PlayerPrefs.GetString("ORANGEDOORLOCK"));

            magentaDoorLock = StrToBool(PlayerPrefs.GetString("MAGENTADOORLOCK"));

            greenDoorLock = StrToBool(PlayerPrefs.GetString("GREENDOORLOCK"));

            treasureDoorOpen = StrToBool(PlayerPrefs.GetString("TREASUREDOORLOCK"));

            displayAxeLock = StrToBool(PlayerPrefs.GetString("DISPLAYAXELOCK"));

            displayHammerLock = StrToBool(PlayerPrefs.GetString("DISPLAYHAMMERLOCK"));

            displayCameraLock = StrToBool(PlayerPrefs.GetString("DISPLAYCAMERALOCK"));

            frameLock = StrToBool(PlayerPrefs.GetString("FRAMELOCK"));

            cageLock = StrToBool(PlayerPrefs.GetString("CAGELOCK"));

            boxLock = StrToBool(PlayerPrefs.GetString("BOXLOCK"));

            secretShelfLock = StrToBool(PlayerPrefs.GetString("SECRETSHELFLOCK"));

            dragonDoorLock = StrToBool(PlayerPrefs.GetString("DRAGONDOORLOCK"));

            puddingLock = StrToBool(PlayerPrefs.GetString("PUDDINGLOCK"));

            drawerLock = StrToBool(PlayerPrefs.GetString("DRAWERLOCK"));

            displayKeyPosition = PlayerPrefs.GetInt("DISPLAYKEYPOSITION");

            directionName = PlayerPrefs.GetString("DIRECTION");

            // The saved scene is read here, but Start then sets sceneName to BLANK.
            sceneName = PlayerPrefs.GetString("SCENE");

            chapterNum = PlayerPrefs.GetInt("CHAPTERNUM");

            endFlag = StrToBool(PlayerPrefs.GetString("ENDFLAG"));

            buttonStat = StrToBool(PlayerPrefs.GetString("BUTTONSTAT"));

        }

    }


    public void SaveData()
    {

        // Writes item statuses, lock flags, position and settings with the same keys LoadData
        // reads. PlayerPrefs.Save is not called here, so writing to disk is left to Unity.
        SaveItemData("THEKEY");

        SaveItemData("SWORD");

        SaveItemData("AXE");

        SaveItemData("BROKENAXE");

        SaveItemData("HAMMER");

        SaveItemData("BROKENHAMMER");

        SaveItemData("BIRD_G");

        SaveItemData("BIRD_M");

        SaveItemData("BIRD_O");

        SaveItemData("REDKEY");

        SaveItemData("ONEBOOK");

        SaveItemData("TWOBOOK");

        SaveItemData("THREEBOOK");

        SaveItemData("FOURBOOK");

        SaveItemData("FIVEBOOK");

        SaveItemData("CAMERA");

        PlayerPrefs.SetString("ORANGEDOORLOCK", orangeDoorLock.ToString());

        PlayerPrefs.SetString("MAGENTADOORLOCK", magentaDoorLock.ToString());

        PlayerPrefs.SetString("GREENDOORLOCK", greenDoorLock.ToString());

        PlayerPrefs.SetString("TREASUREDOORLOCK", treasureDoorOpen.ToString());

        PlayerPrefs.SetString("DISPLAYAXELOCK", displayAxeLock.ToString());

        PlayerPrefs.SetString("DISPLAYHAMMERLOCK", displayHammerLock.ToString());

        PlayerPrefs.SetString("DISPLAYCAMERALOCK", displayCameraLock.ToString());

        PlayerPrefs.SetString("FRAMELOCK", frameLock.ToString());

        PlayerPrefs.SetString("CAGELOCK", cageLock.ToString());

        PlayerPrefs.SetString("BOXLOCK", boxLock.ToString());

        PlayerPrefs.SetString("SECRETSHELFLOCK", secretShelfLock.ToString());

        PlayerPrefs.SetString("DRAGONDOORLOCK", dragonDoorLock.ToString());

        PlayerPrefs.SetString("PUDDINGLOCK", puddingLock.ToString());

        PlayerPrefs.SetString("DRAWERLOCK", drawerLock.ToString());

        PlayerPrefs.SetInt("DISPLAYKEYPOSITION", displayKeyPosition);

        PlayerPrefs.SetString("DIRECTION", directionName);

        PlayerPrefs.SetString("SCENE", sceneName);

        PlayerPrefs.SetInt("CHAPTERNUM", chapterNum);

        PlayerPrefs.SetString("JAPANMODE", japanMode.ToString());

        PlayerPrefs.SetString("ENDFLAG", endFlag.ToString());

        PlayerPrefs.SetString("BUTTONSTAT", buttonStat.ToString());
    }

    // SOUND 

    private void SetSound()
    {
        // This GameObject must carry at least twenty AudioSource components in this order; with
        // fewer, the indexing throws.
        AudioSource[] audio = this.GetComponents<AudioSource>();
        breakSound = audio[0];
        cameraSound = audio[1];
        clickSound = audio[2];
        closeDoorSound = audio[3];
        crackSound = audio[4];
        lockedDoorSound = audio[5];
        drawerSound = audio[6];
        getSound = audio[7];
        howlSound = audio[8];
        howl2Sound = audio[9];
        dropSound = audio[10];
        keyChainSound = audio[11];
        popBgmSound = audio[12];
        sceneChangeSound = audio[13];
        searchSound = audio[14];
        shelfOpenSound = audio[15];
        throwSound = audio[16];
        unlockSound = audio[17];
        unlock2Sound = audio[18];
        gadgetSound = audio[19];

    }

    /// <summary>
    /// Builds every tap rectangle in the 600 by 1024 reference space. allPos starts at y = 410, so
    /// taps at or below that height never count as scene taps. Neighbouring rectangles share edges,
    /// and because CheckTouchPos uses strict bounds, a tap exactly on a shared edge hits neither.
    /// </summary>
    private void SetPos()
    {
        allPos = new TouchPoint(0f, 410f, refWidth, refHeight);
        windowClosePos = new TouchPoint(430f, 830f, 850f, 930f);
        titlePos = new TouchPoint(160f, 680f, 300f, 830f);
        howtoPos = new TouchPoint(160f, 530f, 300f, 680f);
        morePos = new TouchPoint(300f, 530f, 440f, 680f);
        languagePos = new TouchPoint(300f, 680f, 440f, 830f);
        windowAllPos = new TouchPoint(60f, 290f, 540f, 930f);
        japanesePos = new TouchPoint(120f, 610f, 480f, 760f);
        englishPos = new TouchPoint(120f, 460f, 480f, 610f);
        resultPos = new TouchPoint(100f, 350f, 300f, 500f);

        doorPos = new TouchPoint(210f, 460f, 390f, 870f);
        rightPos = new TouchPoint(390f, 460f, refWidth, 870f);
        leftPos = new TouchPoint(0f, 460f, 210f, 870f);
        displayHPos = new TouchPoint(30f, 450f, 210f, 780f);
        displayAPos = new TouchPoint(210f, 450f, 390f, 780f);
        displayCPos = new TouchPoint(390f, 450f, 570f, 780f);
        deskPos = new TouchPoint(180f, 410f, 420f, 690f);
        drawerPos = new TouchPoint(0f, 460f, refWidth, 680f);
        windowRPos = new TouchPoint(380f, 800f, 560f, 960f);
        windowLPos = new TouchPoint(40f, 800f, 220f, 960f);
        windowCPos = new TouchPoint(220f, 800f, 380f, 960f);
        displayBookPos = new TouchPoint(290f, 490f, 370f, 580f);
        keyHolePos = new TouchPoint(170f, 420f, 430f, 620f);
        framePos = new TouchPoint(180f, 690f, 420f, 800f);
        cabinetPos = new TouchPoint(0f, 410f, 200f, 800f);
        cagePos = new TouchPoint(310f, 540f, 460f, 680f);
        // cabinet3Pos covers y 410 to 570, cabinet2Pos 570 to 750, cabinet1Pos 750 to 920 and
        // cabinetFramePos 920 to 1020.
        cabinetFramePos = new TouchPoint(130f, 920f, 470f, 1020f);
        cabinet1Pos = new TouchPoint(130f, 750f, 470f, 920f);
        cabinet2Pos = new TouchPoint(130f, 570f, 470f, 750f);
        cabinet3Pos = new TouchPoint(130f, 410f, 470f, 570f);
        // Five equal columns, 84 units wide, from x = 90 to x = 510.
        book1Pos = new TouchPoint(90f, 410f, 174f, 1020f);
        book2Pos = new TouchPoint(174f, 410f, 258f, 1020f);
        book3Pos = new TouchPoint(258f, 410f, 342f, 1020f);
        book4Pos = new TouchPoint(342f, 410f, 426f, 1020f);
        book5Pos = new TouchPoint(426f, 410f, 510f, 1020f);
        boxNum1Pos = new TouchPoint(110f, 770f, 490f, 900f);
        boxNum2Pos = new TouchPoint(110f, 670f, 490f, 770f);
        boxNum3Pos = new TouchPoint(110f, 540f, 490f, 670f);
        puddingPos = new TouchPoint(380f, 610f, 560f, 800f);
        pud1Pos = new TouchPoint(70f, 750f, 530f, 890f);
        pud2Pos = new TouchPoint(70f, 610f, 530f, 750f);
        pud3Pos = new TouchPoint(70f, 470f, 530f, 610f);
        wallPos = new TouchPoint(420f, 460f, refWidth, 800f);
        // The lock button takes x 0 to 160, followed by four digit columns 105 units wide that end
        // at x = 580.
        buttonPos = new TouchPoint(0f, 660f, 160f, 790f);
        num1Pos = new TouchPoint(160f, 660f, 265f, 790f);
        num2Pos = new TouchPoint(265f, 660f, 370f, 790f);
        num3Pos = new TouchPoint(370f, 660f, 475f, 790f);
        num4Pos = new TouchPoint(475f, 660f, 580f, 790f);
    }
}
