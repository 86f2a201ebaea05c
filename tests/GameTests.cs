/*
 * Runs the example's scene under xUnit and checks View, Items, Buttons, Display, PlayerPrefs and
 * console output after scripted commands. The constructor empties PlayerPrefs, builds a fresh
 * GameScene and captures standard output. Each test may then set game fields, owned items or
 * prefs, and only then call Start, because GameController wakes on the first frame. Helpers turn
 * item names into item-box presses and fail a test when a command is refused.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene, may set its Inspector values or the save as a scene or a
// saved game would, and then plays through GameController with the example's commands.
public class GameTests : IDisposable
{
    /// <summary>
    /// The resume test replaces this with a second GameScene built in the same process.
    /// </summary>
    private GameScene scene;

    private TextWriter console = Console.Out;

    /// <summary>
    /// Captures what the game prints, such as the ad and URL lines that the menu and hint tests
    /// look for.
    /// </summary>
    private StringWriter output = new StringWriter();

    public GameTests()
    {
        // Emptying the prefs before the scene is built keeps values saved by an earlier test from
        // leaking in; a prefs file, if present, is read and then dropped.
        PlayerPrefs.DeleteAll();
        scene = new GameScene();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    private Item Item(string name)
    {
        return Array.Find(scene.game.item, item => item.itemName == name);
    }

    /// <summary>
    /// Status 1 is OWNED; setting it before Start means the item boxes already hold these items.
    /// </summary>
    private void Own(params string[] names)
    {
        foreach (string name in names)
        {
            Item(name).itemStatus = 1;
        }
    }

    /// <summary>
    /// A usage or not-shown reply fails the test, so a mistyped command or a press of a hidden
    /// button cannot pass silently.
    /// </summary>
    private void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            string screen = scene.Command(command);
            Assert.DoesNotContain("usage", screen);
            Assert.DoesNotContain("not shown", screen);
        }
    }

    /// <summary>
    /// Each tap is its own command, so frames run between taps and every tap is handled separately.
    /// </summary>
    private void Tap(float x, float y, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Do("tap " + x + " " + y);
        }
    }

    // Presses the item box that shows the item.
    private void Select(string name)
    {
        // The box number is the name's index in Items plus one, e.g. "TWOBOOK THREEBOOK ..." gives
        // item 2 for THREEBOOK; a missing or bracketed name gives index -1, then item 0, and Do
        // fails on the usage reply.
        Do("item " + (Array.IndexOf(scene.Items().Split(' '), name) + 1));
    }

    [Fact]
    public void NewGameShowsTheNorthWallAndSavesChapterOne()
    {
        scene.Start();

        Assert.Equal("base Room/1N, ol1 Room/1N_BIRD", scene.View());
        Assert.Equal("right left info", scene.Buttons());
        // The new game has saved its chapter by the end of Start, before any command.
        Assert.Equal(1, PlayerPrefs.GetInt("CHAPTERNUM"));
    }

    [Fact]
    public void RightAndLeftTurnRoundTheCompass()
    {
        scene.Start();

        // Right turns N, E, S, W and back to N; left runs the same ring backwards.
        foreach (string direction in new[] { "1E", "1S", "1W" })
        {
            Do("right");
            Assert.Equal("base Room/" + direction, scene.View());
        }
        Do("right");
        Assert.Equal("base Room/1N, ol1 Room/1N_BIRD", scene.View());
        foreach (string direction in new[] { "1W", "1S", "1E" })
        {
            Do("left");
            Assert.Equal("base Room/" + direction, scene.View());
        }
    }

    [Fact]
    public void DoorUnlocksThenLeadsToCloseUpsAndReturnGoesBack()
    {
        scene.Start();

        // The first tap on the door opens it and the second enters; two returns bring back the
        // room and its buttons.
        Tap(300, 600);
        Assert.Equal("base Room/1N_OPEN, ol1 Room/1N_BIRD", scene.View());
        Tap(300, 600);
        Assert.StartsWith("base CloseUp/TREASUREROOM_BOOK,", scene.View());
        Assert.Equal("return info", scene.Buttons());
        Tap(330, 535);
        Assert.Equal("base CloseUp/DISPLAYBOOK_BOOK", scene.View());
        Do("return", "return");
        Assert.Equal("base Room/1N_OPEN, ol1 Room/1N_BIRD", scene.View());
        Assert.Equal("right left info", scene.Buttons());
    }

    [Fact]
    public void FloorGivesTheOrangeBird()
    {
        scene.Start();

        Tap(500, 600);
        Assert.Equal("base CloseUp/FLOOR_BIRD", scene.View());
        // Taking the bird shows its close-up, fills the first box and saves status 1 under the
        // item's name.
        Tap(300, 700);
        Assert.Equal("base Item/BIRD_O", scene.View());
        Assert.Equal("BIRD_O BLANK BLANK BLANK BLANK BLANK BLANK", scene.Items());
        Assert.Equal(1, PlayerPrefs.GetInt("BIRD_O"));
        Do("return");
        Assert.Equal("base CloseUp/FLOOR", scene.View());
    }

    [Fact]
    public void ItemBoxesSelectOpenPageAndThrowAwayTheBrokenAxe()
    {
        Own("BROKENAXE", "HAMMER", "BIRD_G", "BIRD_M", "BIRD_O", "REDKEY", "TWOBOOK", "CAMERA");
        scene.Start();

        // Eight owned items need two pages: six items and RightArrow, then LeftArrow and the other
        // two, in itemNames order.
        Assert.Equal("BROKENAXE HAMMER BIRD_G BIRD_M BIRD_O REDKEY RightArrow", scene.Items());
        Do("item 7");
        Assert.Equal("LeftArrow TWOBOOK CAMERA BLANK BLANK BLANK BLANK", scene.Items());
        Do("item 1");
        Assert.Equal("BROKENAXE HAMMER BIRD_G BIRD_M BIRD_O REDKEY RightArrow", scene.Items());

        // The first press selects a box and the second shows the item; showing BROKENAXE and
        // returning throws it away with status 9, and the rest move up.
        Do("item 2");
        Assert.Equal("BROKENAXE [HAMMER] BIRD_G BIRD_M BIRD_O REDKEY RightArrow", scene.Items());
        Do("item 2");
        Assert.Equal("base Item/HAMMER", scene.View());
        Do("return", "item 1", "item 1");
        Assert.Equal("base Item/BROKENAXE", scene.View());
        Do("return");
        Assert.Equal("base Room/1N", scene.View());
        Assert.Equal("HAMMER BIRD_G BIRD_M BIRD_O REDKEY TWOBOOK CAMERA", scene.Items());
        Assert.Equal(9, PlayerPrefs.GetInt("BROKENAXE"));
    }

    [Fact]
    public void OrangeBirdOpensTheSouthDoor()
    {
        scene.game.directionName = "1S";
        Own("BIRD_O");
        scene.Start();

        Tap(300, 600);
        Assert.Equal("base Room/1S", scene.View());
        Do("item 1");
        Tap(300, 600);
        Assert.Equal("base Room/1S_OPEN", scene.View());
        Tap(300, 600);
        Assert.Equal("base CloseUp/SOUTHROOM", scene.View());
    }

    [Fact]
    public void DrawerOpensOnFourThreeSixEight()
    {
        scene.game.directionName = "1S";
        scene.game.orangeDoorLock = false;
        scene.Start();

        Tap(300, 600);
        Tap(300, 550);
        Tap(300, 550);
        // The tap at x 80 opens the lock; once the four wheels read 4, 3, 6 and 8 after that many
        // taps each, the same tap opens the drawer.
        Tap(80, 720);
        Assert.StartsWith("base CloseUp/LOCK, ol1 CloseUp/NUM1_0,", scene.View());
        Tap(210, 720, 4);
        Tap(320, 720, 3);
        Tap(420, 720, 6);
        Tap(520, 720, 8);
        Assert.Equal("base CloseUp/LOCK, ol1 CloseUp/NUM1_4, ol2 CloseUp/NUM2_3, ol3 CloseUp/NUM3_6, ol4 CloseUp/NUM4_8", scene.View());
        Tap(80, 720);
        Assert.Equal("base CloseUp/DESK_OPEN_BOOK", scene.View());
        Assert.Equal("False", PlayerPrefs.GetString("DRAWERLOCK"));
    }

    [Fact]
    public void BirdBoxOpensOnFiveSixSix()
    {
        scene.game.directionName = "1E";
        scene.game.magentaDoorLock = false;
        scene.game.displayKeyPosition = 1;
        scene.Start();

        Tap(300, 600);
        Tap(100, 600);
        Tap(300, 700);
        Tap(300, 835);
        // Tap counts set the wheels, which read 5, 6, 5 before one last tap on the third wheel
        // opens the box.
        Tap(300, 835, 5);
        Tap(300, 720, 6);
        Tap(300, 600, 5);
        Assert.Equal("base CloseUp/BIRDBOX, ol1 CloseUp/BOX1_5, ol2 CloseUp/BOX2_6, ol3 CloseUp/BOX3_5", scene.View());
        Tap(300, 600);
        Assert.Equal("base CloseUp/BIRDBOX_OPEN_KEY", scene.View());
        Assert.Equal("False", PlayerPrefs.GetString("BOXLOCK"));
    }

    [Fact]
    public void PuddingOpensOnTwoThreeOne()
    {
        scene.game.directionName = "1W";
        scene.game.greenDoorLock = false;
        scene.Start();

        Tap(300, 600);
        Tap(470, 700);
        Tap(300, 700);
        // The wheels, set by tap counts, read M, O, M; two more taps at y 540 open the pudding.
        Tap(300, 820, 2);
        Tap(300, 540, 2);
        Tap(300, 680, 3);
        Assert.Equal("base CloseUp/PUDDING_OPEN, ol1 CloseUp/1_M, ol2 CloseUp/2_O, ol3 CloseUp/3_M", scene.View());
        Tap(300, 540, 2);
        Assert.Equal("base CloseUp/PUDDING_FULLOPEN_BOOK", scene.View());
        Assert.Equal("False", PlayerPrefs.GetString("PUDDINGLOCK"));
    }

    [Fact]
    public void SouthWindowsLeftLeftRightLeftRightOpenTheFrame()
    {
        scene.game.directionName = "1S";
        scene.game.orangeDoorLock = false;
        scene.game.drawerLock = false;
        scene.Start();

        Tap(300, 600);
        // The first four window taps leave the frame locked; the next five, left left right left
        // right, unlock it.
        Tap(130, 880);
        Tap(470, 880);
        Tap(130, 880);
        Tap(470, 880);
        Assert.Equal("True", PlayerPrefs.GetString("FRAMELOCK"));
        Tap(130, 880);
        Tap(130, 880);
        Tap(470, 880);
        Tap(130, 880);
        Tap(470, 880);
        Assert.Equal("False", PlayerPrefs.GetString("FRAMELOCK"));
        Tap(300, 745);
        Tap(300, 700);
        Assert.Equal("base CloseUp/FRAME_OPEN_BIRD", scene.View());
    }

    [Fact]
    public void BooksInTheirSlotsOpenTheSecretShelf()
    {
        scene.game.directionName = "1E";
        scene.game.magentaDoorLock = false;
        scene.game.dragonDoorLock = false;
        scene.game.displayKeyPosition = 1;
        Own("TWOBOOK", "THREEBOOK", "FIVEBOOK");
        scene.Start();

        Tap(300, 600);
        Tap(100, 600);
        Tap(300, 700);
        Tap(300, 660);
        // ONEBOOK and FOURBOOK already sit in slots 1 and 4, where GameScene places them.
        Assert.Equal("base CloseUp/BOOKS, ol1 CloseUp/BOOK1_1, ol4 CloseUp/BOOK4_4", scene.View());
        // Slot taps run from x 132 to 468 in steps of 84; placing a book on a filled slot sends
        // that slot's book back to the boxes, which lets the following Select find it.
        Select("FIVEBOOK");
        Tap(132, 700);
        Select("ONEBOOK");
        Tap(384, 700);
        Select("TWOBOOK");
        Tap(216, 700);
        Select("THREEBOOK");
        Tap(300, 700);
        Select("FOURBOOK");
        Tap(468, 700);
        Assert.Equal("base CloseUp/BOOKS, ol1 CloseUp/BOOK5_1, ol2 CloseUp/BOOK4_5, ol3 CloseUp/BOOK2_2, ol4 CloseUp/BOOK1_4, ol5 CloseUp/BOOK3_3", scene.View());
        Tap(216, 700);
        Select("TWOBOOK");
        Tap(384, 700);
        Select("ONEBOOK");
        Tap(216, 700);
        Assert.StartsWith("base CloseUp/CABINET_SSOPEN_SWORD,", scene.View());
        Assert.Equal("False", PlayerPrefs.GetString("SECRETSHELFLOCK"));
    }

    [Fact]
    public void CameraKeepsTheLastTwoPhotos()
    {
        Own("CAMERA");
        scene.Start();

        // Photos are taken facing north and then east; browsing shows the east photo first, then
        // the north one, then the camera again.
        Do("item 1");
        Tap(300, 700);
        Do("right", "item 1");
        Tap(300, 700);
        Do("item 1", "item 1");
        Assert.Equal("base Item/CAMERA", scene.View());
        Tap(300, 700);
        Assert.Equal("base Room/1E, ol9 Item/PHOTOFRAME", scene.View());
        Tap(300, 700);
        Assert.Equal("base Room/1N, ol1 Room/1N_BIRD, ol9 Item/PHOTOFRAME", scene.View());
        Tap(300, 700);
        Assert.Equal("base Item/CAMERA", scene.View());
    }

    [Fact]
    public void SwordOpensTheDragonDoorToTheEnding()
    {
        scene.game.directionName = "1W";
        scene.game.greenDoorLock = false;
        scene.game.dragonDoorLock = false;
        Own("SWORD");
        scene.Start();

        Tap(300, 600);
        Do("item 1");
        Tap(300, 600);
        Assert.Equal("base CloseUp/WESTROOM_FULLOPEN", scene.View());
        Tap(300, 600);
        // The ending hides the items line, leaves only the info button and finishes every
        // coroutine within the frame cap.
        Assert.EndsWith("\nbuttons: info\nend scene: ETC/ENDSCENE at y -20, thank you: ETC/THANKYOU", scene.Display());
        Assert.DoesNotContain("items:", scene.Display());
        Assert.False(Player.coroutinesRunning);
    }

    [Fact]
    public void InformationMenuPagesLanguageLinkTitleAndClose()
    {
        scene.Start();

        Do("info");
        Assert.EndsWith("\ninformation: ETC/INFOLIST", scene.Display());
        // Five taps page through HOW1 to HOW5, and the fifth returns to the list.
        Tap(230, 600);
        for (int page = 1; page <= 5; page++)
        {
            Assert.EndsWith("\ninformation: ETC/HOW" + page, scene.Display());
            Tap(300, 600);
        }
        Assert.EndsWith("\ninformation: ETC/INFOLIST", scene.Display());
        Tap(370, 750);
        Assert.EndsWith("\ninformation: ETC/SELECTLANGUAGE", scene.Display());
        // Choosing Japanese is saved as a string and switches the pages to their _J names.
        Tap(300, 700);
        Assert.Equal("True", PlayerPrefs.GetString("JAPANMODE"));
        Tap(230, 600);
        Assert.EndsWith("\ninformation: ETC/HOW1_J", scene.Display());
        Tap(300, 600, 5);
        Tap(370, 600);
        Assert.Contains("[open URL] https://", output.ToString());
        // The Title request is only recorded in sceneToLoad, so the test keeps playing the same
        // scene.
        Tap(230, 750);
        Assert.Equal("Title", SceneManager.sceneToLoad);
        // Closing the menu shows the interstitial, which closes at once, and the room buttons
        // return.
        Tap(500, 880);
        Assert.Contains("[interstitial ad shown]", output.ToString());
        Assert.Equal("right left info", scene.Buttons());
    }

    [Fact]
    public void HintsInJapaneseModeAfterTheVideo()
    {
        // Set after the constructor's DeleteAll and before Start, so the game starts in Japanese
        // mode.
        PlayerPrefs.SetString("JAPANMODE", "True");
        Own("BIRD_O");
        scene.Start();

        Do("item 1", "item 1");
        Assert.Equal("base Item/BIRD_O, ol1 Item/BIRD_O_PANEL", scene.View());
        Tap(300, 700);
        Assert.EndsWith("\nbuttons: yes no\nalert: ETC/TIPSSELECT_J, yes ETC/YES_J, no ETC/NO_J", scene.Display());
        // The video plays to its end at once, so the first hint page follows in the same command.
        Do("yes");
        Assert.Contains("[maio video ad shown]", output.ToString());
        Assert.EndsWith("\ninformation: Tips/TIPS0", scene.Display());
        Tap(300, 600);
        Assert.EndsWith("\ninformation: Tips/TIPS1", scene.Display());
        Tap(200, 400);
        Assert.EndsWith("\ninformation: Tips/TIPS101", scene.Display());
        Tap(500, 880);
        // Answering no this time returns to the north wall with the room buttons.
        Tap(300, 700);
        Do("no");
        Assert.Equal("base Room/1N", scene.View());
        Assert.Equal("right left info", scene.Buttons());
    }

    [Fact]
    public void QuitSavesAndTheNextStartResumes()
    {
        scene.Start();
        Tap(500, 600);
        Tap(300, 700);
        Do("return", "return");
        Tap(300, 600);
        Do("info");
        Tap(370, 750);
        Tap(300, 700);
        Tap(500, 880);
        // Quit writes PlayerPrefs.txt; the second GameScene keeps the in-memory prefs, since only
        // the test constructor empties them, and resumes facing east with the door open and the
        // bird owned.
        Do("right", "quit");

        scene = new GameScene();
        scene.Start();

        Assert.Equal("base Room/1E", scene.View());
        Do("left");
        Assert.Equal("base Room/1N_OPEN", scene.View());
        Do("item 1", "item 1");
        Assert.Equal("base Item/BIRD_O, ol1 Item/BIRD_O_PANEL", scene.View());
    }

    [Fact]
    public void TapsAreScaledToTheLayoutAndTheLowerBandIsNoSceneTap()
    {
        scene.game.directionName = "1S";
        scene.game.orangeDoorLock = false;
        // The screen is doubled after construction and before Start, so taps use twice the layout
        // coordinates: (600, 1200) is the layout's (300, 600).
        Screen.SetResolution(1200, 2048, true);
        scene.Start();

        Tap(600, 1200);
        Tap(600, 900);
        Assert.Equal("base CloseUp/DESK", scene.View());
        Do("return", "return");
        Do("left", "left");
        Tap(1000, 1200);
        // A tap at layout y 400 leaves the floor close-up unchanged, while one at y 420 takes the
        // bird.
        Tap(600, 800);
        Assert.Equal("base CloseUp/FLOOR_BIRD", scene.View());
        Tap(600, 840);
        Assert.Equal("base Item/BIRD_O", scene.View());
    }
}
