/*
 * Runs the game from typed text. Start registers BuildScene as scene 0, loads it and runs one
 * frame. Play then turns each line into an Escape frame, a run of 0.1-second frames, or a
 * reflective call on an active script followed by one frame. Screen renders what is up after each
 * step by finding objects through the paths BuildScene gives them, so the names in both places
 * must agree. All state lives in the engine's static lists, so Start must run before Play and
 * Screen; Main wraps them in a console loop, and the tests call them directly.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds scene 0, runs frames and turns typed lines into clicks.
/// </summary>
public static class Program
{
    /// <summary>
    /// The order here fixes the order of the "Up:" list, because Screen filters this array rather
    /// than the scene; the tests compare that line exactly.
    /// </summary>
    static readonly string[] Screens = { "HomeScreen", "SoundOn", "SoundOff", "FakeScore", "ExitScreen", "GameScreen", "PauseScreen", "GameOver" };

    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(Play(line));
            }
            catch (Exception)
            {
                // Any exception ends up here and the loop goes on: an empty line (words[0] out of
                // range), a name that no active script has, a non-numeric argument, or a throw
                // from the invoked method.
                Console.WriteLine("No such button, or a wrong number: " + line);
            }
        }
    }

    /// <summary>
    /// Loads scene 0 and runs the first frame.
    /// </summary>
    public static string Start()
    {
        Engine.Scenes[0] = BuildScene;
        Engine.Load(0);
        Engine.Frame(0.1f);
        return Screen();
    }

    /// <summary>
    /// Scene 0, with the names the scripts look up.
    /// </summary>
    static void BuildScene()
    {
        new GameObject("Banner").AddComponent<BannerShow>();
        new GameObject("FullAds").AddComponent<FullAds>();
        new GameObject("GameCenter").AddComponent<GameCenter>();

        Home home = new GameObject("HomeScreen").AddComponent<Home>();
        home.HomeScreen = home.gameObject;
        Add("FakeScore", home.HomeScreen);
        home.SoundOn = Add("SoundOn", home.HomeScreen);
        home.SoundOff = Add("SoundOff", home.HomeScreen);
        home.ExitScreen = Add("ExitScreen", null, false);
        home.GameScreen = Add("GameScreen", null, false);

        // GameScreen starts inactive, so Engine.Scripts skips this controller, and it gets no
        // Awake or Start until its object is activated.
        GameController game = home.GameScreen.AddComponent<GameController>();
        // Screen reports each tile as its index in this array, 0 to 4, and gives -1 for any colour
        // not in it.
        game.ButtonColors = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0), new Color(1, 0, 1) };
        GameObject ui = Add("UI", home.GameScreen);
        Add("Image", Add("Color", ui)).AddComponent<Image>();
        Add("Text", Add("Timer", ui)).AddComponent<Text>();
        Add("Text", Add("Score", ui)).AddComponent<Text>();
        GameObject board = Add("Board", home.GameScreen);
        for (int i = 0; i < 25; i++)
        {
            GameObject tile = Add("Tile" + i, board);
            tile.AddComponent<Image>();
            tile.AddComponent<Animation>();
        }
        foreach (string name in new[] { "YesSounds", "NoSounds", "ClearSounds", "GameOverSounds" })
        {
            GameObject sound = Add(name, home.GameScreen);
            sound.AddComponent<ClickSound>();
            sound.AddComponent<AudioSource>();
        }
        game.PauseScreen = Add("PauseScreen", home.GameScreen, false);
        game.GameOverScreen = Add("GameOver", home.GameScreen, false);
        GameObject box = Add("box", Add("bg", game.GameOverScreen));
        Add("score", box).AddComponent<Text>();
        Add("best", box).AddComponent<Text>();
    }

    static GameObject Add(string name, GameObject parent, bool active = true)
    {
        GameObject child = new(name);
        child.transform.SetParent(parent?.transform);
        child.SetActive(active);
        return child;
    }

    /// <summary>
    /// Plays a typed line, "NAME [number]", "Escape" or "wait SECONDS", and returns the screen after it.
    /// </summary>
    public static string Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "Escape")
        {
            Engine.Frame(0.1f, true);
        }
        else if (words[0] == "wait")
        {
            // Time passes in 0.1-second frames: "wait 1" runs 10, "wait 11" runs 110, "wait 0.1"
            // runs one, and a value below 0.05 runs none.
            for (int frames = (int)Math.Round(double.Parse(words[1]) * 10); frames > 0; frames--)
            {
                Engine.Frame(0.1f);
            }
        }
        else
        {
            // Only scripts on active objects are searched, in the order their objects were
            // created, so a button on a hidden screen cannot be pressed, and the first script with
            // a public method of that name is the one called.
            MonoBehaviour script = Engine.Scripts().First(s => s.GetType().GetMethod(words[0]) != null);
            // Each further word becomes an int argument, so "ButtonPress 7" calls ButtonPress(7);
            // an argument count that does not fit the method throws into Main's catch.
            script.GetType().GetMethod(words[0]).Invoke(script, words.Skip(1).Select(word => (object)int.Parse(word)).ToArray());
            Engine.Frame(0.1f);
        }
        return Screen();
    }

    /// <summary>
    /// The screens and icons up, the target, board, timer and score, and the game over box.
    /// </summary>
    public static string Screen()
    {
        // Find matches path endings among active objects only, so "SoundOn" finds
        // HomeScreen/SoundOn, and a hidden screen drops out of the list.
        string text = "Up: " + string.Join(", ", Screens.Where(name => GameObject.Find(name)));
        GameObject game = GameObject.Find("GameScreen");
        if (game)
        {
            Color[] colors = game.GetComponent<GameController>().ButtonColors;
            int Colour(GameObject tile) => Array.IndexOf(colors, tile.GetComponent<Image>().color);
            text += "\nTarget " + Colour(GameObject.Find("UI/Color/Image")) + ", board:";
            for (int i = 0; i < 25; i++)
            {
                // A new indented row starts at every fifth tile, giving a 5 by 5 grid with tiles 0
                // to 4 on the first row.
                text += (i % 5 == 0 ? "\n  " : " ") + Colour(GameObject.Find("Board").transform.GetChild(i).gameObject);
            }
            text += "\nTimer " + Text("UI/Timer/Text") + ", score " + Text("UI/Score/Text");
        }
        if (GameObject.Find("GameOver"))
        {
            text += "\nGame over: score " + Text("GameOver/bg/box/score") + ", best " + Text("GameOver/bg/box/best");
        }
        return text;
    }

    static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;
}
