// The engine's part, which Unity does on a phone: builds the game's two levels, runs the frames
// at 30 a second on a 720x1280 portrait screen, and takes the player's input from standard input,
// one line at a time. After each line it prints what the last frame's screen shows.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    const float frameTime = 1 / 30f;
    static readonly string[] ranks = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

    public static void Main()
    {
        Launch(0);
        string line;
        while (Engine.running && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
        // The end of the input leaves the app as the player would.
        if (Engine.running)
        {
            Application.Quit();
            Engine.Frame(frameTime);
        }
    }

    // Starts the app on a portrait screen at the given level.
    public static void Launch(int level)
    {
        Screen.width = 720;
        Screen.height = 1280;
        Engine.buildLevel = Build;
        Engine.LoadLevel(level);
    }

    // tap X Y, drag X1 Y1 X2 Y2, back or wait S, in screen points (origin top left); then one
    // frame more, so that the screen shows what the input did.
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] n = words.Skip(1).Select(float.Parse).ToArray();
        switch (words.FirstOrDefault())
        {
            case "tap":
                Mouse(true, n[0], n[1]);
                Mouse(false, n[0], n[1]);
                break;
            case "drag":
                for (int i = 0; i <= 4; i++)
                    Mouse(true, n[0] + (n[2] - n[0]) * i / 4, n[1] + (n[3] - n[1]) * i / 4);
                Mouse(false, n[2], n[3]);
                break;
            case "back":
                Input.escapeKey = true;
                Frame();
                Input.escapeKey = false;
                break;
            case "wait":
                for (int i = 0; i < n[0] / frameTime; i++)
                    Frame();
                break;
            default:
                return "tap X Y | drag X1 Y1 X2 Y2 | back | wait S";
        }
        Frame();
        return string.Join(" | ", GUI.texts);
    }

    static void Mouse(bool down, float x, float y)
    {
        Input.mouseButton = down;
        Input.mousePosition = new Vector2(x, Screen.height - y);
        Frame();
    }

    static void Frame()
    {
        if (Engine.running)
            Engine.Frame(frameTime);
    }

    // The scenes' objects, wired as the scenes wire them; every picture is a blank placeholder.
    static void Build(int level)
    {
        if (level == 0)
        {
            Splash splash = new GameObject().AddComponent<Splash>();
            splash.background = Blank("splash");
            splash.backgroundLandscape = Blank("splash-landscape");
            return;
        }
        GameObject main = new GameObject(), game = Inactive(), settings = Inactive(), popUp = Inactive(), sound = new GameObject();

        MainMenu menu = main.AddComponent<MainMenu>();
        menu.gameScreen = game;
        menu.settingScreen = settings;
        menu.skin = Skin();

        Solitaire solitaire = game.AddComponent<Solitaire>();
        solitaire.popUp = popUp;
        solitaire.settingScreen = settings;
        solitaire.MainScreen = main;
        solitaire.blackTransparent = Blank();
        solitaire.facebookButton = Blank("Facebook");
        solitaire.skin = Skin("Hint", "Undo", "Settings", "New game");
        solitaire.buttonskin = Skin();
        solitaire.greySkin = Skin();
        solitaire.facebookButtonSkin = Skin();

        Setting setting = settings.AddComponent<Setting>();
        setting.background = setting.blackImage = setting.greyImage = setting.greyDarkImage = setting.checkMark = Blank();
        setting.buttonSkin = Skin();
        setting.toggleSkin = Skin();
        setting.OkButtonSkin = Skin();
        setting.skin = Skin();
        setting.headingSkin = Skin();
        setting.style = new GUIStyle();
        setting.popUp = popUp;
        setting.mainScreen = main;
        setting.gameScreen = game;
        setting.textureON = Blank("[x]");
        setting.textureOFF = Blank("[ ]");

        PopUp pop = popUp.AddComponent<PopUp>();
        pop.blackImage = pop.greyImage = pop.darkGreyImage = pop.blackTransparent = Blank();
        pop.buttonSkin = Skin();
        pop.OkButtonskin = Skin();
        pop.toggleSkin = Skin();
        pop.skin = Skin();
        pop.buttonskinTrans = Skin();
        pop.alignskin = Skin();
        pop.greyskin = Skin();
        pop.style = new GUIStyle();
        pop.settingScreen = settings;
        pop.gameScreen = game;
        pop.backgroundTheme = Blanks(5);
        pop.backgroundLandScape = Blanks(5);
        pop.cardtype = Blanks(5);
        pop.textureON = setting.textureON;
        pop.textureOFF = setting.textureOFF;

        SoundPlay soundPlay = sound.AddComponent<SoundPlay>();
        soundPlay.buttonSource = new AudioSource { name = "button" };
        soundPlay.cardSource = new AudioSource { name = "card" };
        soundPlay.newGameSource = new AudioSource { name = "new game" };
        soundPlay.clickSource = new AudioSource { name = "click" };
        soundPlay.buttonClickSource = new AudioSource { name = "button click" };

        ImageDrawer images = sound.AddComponent<ImageDrawer>();
        images.cardFaces = Enumerable.Range(0, 52).Select(i => Card(ranks[i % 13] + "HSDC"[i / 13])).ToArray();
        images.cardBacks = Enumerable.Range(0, 5).Select(i => Card("#" + i)).ToArray();
        images.backgrounds = Blanks(5, "background");
        images.emptyPile = Blank("--");
        images.emptySuitPile = Blank("==");
        images.selectedEffect = Blank("**");
    }

    static GameObject Inactive()
    {
        GameObject gameObject = new GameObject();
        gameObject.SetActive(false);
        return gameObject;
    }

    // Blank placeholders; a named one shows its name where it is drawn.
    static Texture2D Blank(string name = null)
    {
        return new Texture2D(1, 1) { name = name };
    }

    static Texture[] Blanks(int count, string name = null)
    {
        return Enumerable.Range(0, count).Select(i => Blank(name == null ? null : name + i)).ToArray();
    }

    // Card pictures are 50 wide and 70 high, the card's shape.
    static Texture2D Card(string name)
    {
        return new Texture2D(50, 70) { name = name };
    }

    // Every skin has the custom styles that the scripts index; named ones show on text-less buttons.
    static GUISkin Skin(params string[] names)
    {
        GUISkin skin = new GUISkin { customStyles = Enumerable.Range(0, 10).Select(i => new GUIStyle()).ToArray() };
        for (int i = 0; i < names.Length; i++)
            skin.customStyles[i].name = names[i];
        return skin;
    }
}
