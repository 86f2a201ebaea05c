/*
 * Builds the object graph that GameController expects, gives it a new game's starting values, and
 * maps each typed command to a component and the handler its press calls. The constructor must run
 * first. Callers may change game's fields before Start, because GameController's Awake and Start
 * only run on the first simulated frame. Start and Command each run frames until no coroutine is
 * pending, then describe the screen through Display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The Unity player's part: builds GameController's scene with its Inspector values, runs the
// frames, turns typed commands into taps and button presses, and tells what the screen shows.
public class GameScene
{
    public const string usage = "usage: tap X Y | right | left | return | info | yes | no | item N (1..7) | quit";

    // The items in SaveData's order.
    private static readonly string[] itemNames =
    {
        "THEKEY", "SWORD", "AXE", "BROKENAXE", "HAMMER", "BROKENHAMMER", "BIRD_G", "BIRD_M",
        "BIRD_O", "REDKEY", "ONEBOOK", "TWOBOOK", "THREEBOOK", "FOURBOOK", "FIVEBOOK", "CAMERA"
    };

    public GameController game;

    /// <summary>
    /// Index 0 is the base layer and 1 to 9 are the overlays; View names them base and ol1 to ol9
    /// in that order.
    /// </summary>
    private SpriteRenderer[] layers = new SpriteRenderer[10];

    /// <summary>
    /// These are also registered in buttons as item 1 to item 7; Display lists the items only while
    /// the first box is active.
    /// </summary>
    private ItemBox[] itemBoxes = new ItemBox[7];

    private SpriteRenderer endScene;

    // Each button by its command, with what its onClick calls.
    private Dictionary<string, (Component button, Action press)> buttons = new Dictionary<string, (Component, Action)>();

    public GameScene()
    {
        // Clearing the previous scene's objects, behaviours and coroutines lets a second GameScene
        // run in the same process; PlayerPrefs are not touched, so saved values carry over.
        Player.Unload();
        // A request left over from an earlier scene would make Program stop after its first
        // command.
        SceneManager.sceneToLoad = null;
        // This matches the 600x1024 layout of TouchPoint; one test sets a larger size after
        // construction to check tap scaling.
        Screen.SetResolution(600, 1024, true);

        GameObject controller = new GameObject("GameController");
        for (int i = 0; i < 20; i++)
        {
            controller.AddComponent<AudioSource>();
        }
        // AddComponent enrolls GameController in the frame loop, but Awake and Start wait for the
        // first Frame, so fields set below or by a test before Start are already in place.
        game = controller.AddComponent<GameController>();

        game.currentScene = Make<SceneLayers>("CurrentScene");
        for (int i = 0; i < 10; i++)
        {
            layers[i] = Make<SpriteRenderer>("Layer" + i);
        }
        game.currentScene.baseLayer = layers[0].gameObject;
        game.currentScene.overLay1 = layers[1].gameObject;
        game.currentScene.overLay2 = layers[2].gameObject;
        game.currentScene.overLay3 = layers[3].gameObject;
        game.currentScene.overLay4 = layers[4].gameObject;
        game.currentScene.overLay5 = layers[5].gameObject;
        game.currentScene.overLay6 = layers[6].gameObject;
        game.currentScene.overLay7 = layers[7].gameObject;
        game.currentScene.overLay8 = layers[8].gameObject;
        game.currentScene.overLay9 = layers[9].gameObject;

        // Each popup is a SpriteRenderer object marked with Scene, except the alert, which carries
        // an Image; Display reads the sprites through exactly these component types.
        game.fadingMask = Make<SpriteRenderer>("FadingMask").gameObject.AddComponent<Scene>();
        game.thankYou = Make<SpriteRenderer>("ThankYou").gameObject.AddComponent<Scene>();
        game.informationWindow = Make<SpriteRenderer>("InformationWindow").gameObject.AddComponent<Scene>();
        game.alert = Make<Image>("Alert").gameObject.AddComponent<Scene>();
        endScene = Make<SpriteRenderer>("EndScene");
        // This places it a full screen height below the view; the ending test expects Display to
        // report it at y -20.
        endScene.gameObject.transform.position = new Vector3(0f, -1024f, 0f);
        new GameObject("INFOBASE");

        game.goRightButton = MakeButton("right", game.OnGoRightButtonClicked);
        game.goLeftButton = MakeButton("left", game.OnGoLeftButtonClicked);
        game.returnButton = MakeButton("return", game.OnReturnButtonClicked);
        game.informationButton = MakeButton("info", game.OnInformationButtonClicked);
        // The yes and no buttons carry an Image because Display names their sprites on the alert
        // line.
        game.leftButton = MakeButton("yes", game.OnLeftButtonClicked);
        game.leftButton.gameObject.AddComponent<Image>();
        game.rightButton = MakeButton("no", game.OnRightButtonClicked);
        game.rightButton.gameObject.AddComponent<Image>();

        Action[] itemBoxPresses =
        {
            game.OnItemBox1Clicked, game.OnItemBox2Clicked, game.OnItemBox3Clicked, game.OnItemBox4Clicked,
            game.OnItemBox5Clicked, game.OnItemBox6Clicked, game.OnItemBox7Clicked
        };
        Image[] itemBoxImages = new Image[7];
        for (int i = 0; i < 7; i++)
        {
            itemBoxes[i] = Make<ItemBox>("ItemBox" + (i + 1));
            itemBoxImages[i] = Make<Image>("ItemBoxImage" + (i + 1));
            // The ItemBox itself stands as the button component, so its activeSelf gates the
            // press; Buttons skips these keys.
            buttons["item " + (i + 1)] = (itemBoxes[i], itemBoxPresses[i]);
        }
        game.itemBox1 = itemBoxes[0];
        game.itemBox2 = itemBoxes[1];
        game.itemBox3 = itemBoxes[2];
        game.itemBox4 = itemBoxes[3];
        game.itemBox5 = itemBoxes[4];
        game.itemBox6 = itemBoxes[5];
        game.itemBox7 = itemBoxes[6];
        game.itemBoxImage1 = itemBoxImages[0];
        game.itemBoxImage2 = itemBoxImages[1];
        game.itemBoxImage3 = itemBoxImages[2];
        game.itemBoxImage4 = itemBoxImages[3];
        game.itemBoxImage5 = itemBoxImages[4];
        game.itemBoxImage6 = itemBoxImages[5];
        game.itemBoxImage7 = itemBoxImages[6];

        // Indices follow itemNames, so each item's position in game.item is its position in that
        // list.
        game.item = new Item[itemNames.Length];
        for (int i = 0; i < itemNames.Length; i++)
        {
            game.item[i] = MakeItem(itemNames[i]);
        }
        // Nothing in the code hands these two to the player: they start on the cabinet shelf.
        game.item[Array.IndexOf(itemNames, "ONEBOOK")].itemStatus = 2;
        // Status 2 is PLACED1 and 5 is PLACED4, so the books sit in shelf slots 1 and 4, shown as
        // BOOK1_1 and BOOK4_4.
        game.item[Array.IndexOf(itemNames, "FOURBOOK")].itemStatus = 5;
        // The item boxes show these by name: BLANK for an empty box, and RightArrow and LeftArrow
        // for paging.
        game.blankItem = MakeItem("BLANK");
        game.leftArrow = MakeItem("LeftArrow");
        game.rightArrow = MakeItem("RightArrow");
        game.ownItem = new Item[12];

        // Tests overwrite some of these before Start, e.g. directionName 1S to begin facing south.
        game.directionName = "1N";
        game.orangeDoorLock = game.magentaDoorLock = game.greenDoorLock = true;
        game.displayAxeLock = game.displayHammerLock = game.displayCameraLock = true;
        game.frameLock = game.cageLock = game.boxLock = game.secretShelfLock = true;
        game.dragonDoorLock = game.puddingLock = game.drawerLock = true;
        game.treasureDoorOpen = false;
        game.displayKeyPosition = 0;
    }

    private static T Make<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    private static Item MakeItem(string name)
    {
        Item item = new Item();
        item.itemName = name;
        item.itemImageSmall = new Sprite();
        item.itemImageSmall.name = name;
        return item;
    }

    private Button MakeButton(string command, Action press)
    {
        Button button = Make<Button>(command);
        buttons[command] = (button, press);
        return button;
    }

    // Awake and Start, then the entry's fade-in; returns the first screen.
    public string Start()
    {
        RunFrames();
        return Display();
    }

    public string Command(string line)
    {
        // Splitting on spaces and dropping empties normalizes the line, so " item   3 " becomes
        // "item 3" and matches its key.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = string.Join(" ", words);
        float x, y;
        // A tap needs exactly three words with both numbers parseable; "tap 300" fails here,
        // matches no button and gets the usage text.
        if (words.Length == 3 && words[0] == "tap" && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
        {
            Player.Tap(x, y);
        }
        else if (buttons.ContainsKey(command))
        {
            // A hidden button is refused without running frames, so nothing in the game changes.
            if (!buttons[command].button.gameObject.activeSelf)
            {
                return "the " + command + " button is not shown";
            }
            buttons[command].press();
        }
        else if (command == "quit")
        {
            // This returns at once: OnApplicationQuit runs and the prefs file is written, but no
            // further frame runs.
            Player.Quit();
            return "quit: the game is saved in PlayerPrefs.txt";
        }
        else
        {
            return usage;
        }
        // A tap is seen only by the next frame, and a press may start coroutines, so frames run
        // before the screen is read.
        RunFrames();
        return Display();
    }

    // Frames until the game's coroutines are done, at most 10 simulated seconds.
    private static void RunFrames()
    {
        // The do-while runs at least one frame, so a tap is delivered even with no coroutine
        // pending; the cap is 600 frames of 1/60 s.
        float end = Time.time + 10f;
        do
        {
            Player.Frame();
        }
        while (Player.coroutinesRunning && Time.time < end);
    }

    public string View()
    {
        List<string> shown = new List<string>();
        for (int i = 0; i < 10; i++)
        {
            if (layers[i].sprite != null)
            {
                shown.Add((i == 0 ? "base " : "ol" + i + " ") + layers[i].sprite.name);
            }
        }
        return string.Join(", ", shown);
    }

    public string Items()
    {
        List<string> names = new List<string>();
        foreach (ItemBox itemBox in itemBoxes)
        {
            names.Add(itemBox.isSelected ? "[" + itemBox.itemName + "]" : itemBox.itemName);
        }
        return string.Join(" ", names);
    }

    /// <summary>
    /// At the start this gives "right left info"; the item boxes are left to Items.
    /// </summary>
    public string Buttons()
    {
        List<string> shown = new List<string>();
        foreach (KeyValuePair<string, (Component button, Action press)> button in buttons)
        {
            if (button.Value.button.gameObject.activeSelf && !button.Key.StartsWith("item"))
            {
                shown.Add(button.Key);
            }
        }
        return string.Join(" ", shown);
    }

    /// <summary>
    /// The view and buttons lines are always present; the other lines appear only while their
    /// objects are active, or, for the end scene, once it has a sprite.
    /// </summary>
    public string Display()
    {
        string screen = "view: " + View();
        if (itemBoxes[0].gameObject.activeSelf)
        {
            screen += "\nitems: " + Items();
        }
        screen += "\nbuttons: " + Buttons();
        if (game.informationWindow.gameObject.activeSelf)
        {
            screen += "\ninformation: " + game.informationWindow.GetComponent<SpriteRenderer>().sprite.name;
        }
        if (game.alert.gameObject.activeSelf)
        {
            screen += "\nalert: " + game.alert.GetComponent<Image>().sprite.name
                + ", yes " + game.leftButton.GetComponent<Image>().sprite.name
                + ", no " + game.rightButton.GetComponent<Image>().sprite.name;
        }
        if (endScene.sprite != null)
        {
            screen += "\nend scene: " + endScene.sprite.name + " at y " + endScene.gameObject.transform.position.y
                + ", thank you: " + game.thankYou.GetComponent<SpriteRenderer>().sprite.name;
        }
        return screen;
    }
}
