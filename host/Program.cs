// The start program, doing Unity's part and no more: it registers the scenes "Title" and "Gameplay",
// builds in code what each holds, turns each line of standard input into held keys for some frames and
// prints one line of what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Index i of nameTexts and arrowImages belongs to seats[i], and Shown prints the seats in this
    /// order.
    /// </summary>
    static readonly Character.Player[] seats = { Character.Player.Player1, Character.Player.Player2, Character.Player.Player3, Character.Player.Player4 };
    static Text[] nameTexts;
    static Image[] arrowImages;
    /// <summary>
    /// Step accepts button words only while this object is active; Title sets it to null, so a
    /// panel left from an earlier Gameplay load takes no clicks.
    /// </summary>
    static GameObject gameoverPanel;
    /// <summary>
    /// Set by either scene builder, which runs inside Engine.LoadPendingScene, and cleared before
    /// each frame; true after the last frame means a scene built at that frame's end has not run
    /// yet.
    /// </summary>
    static bool loadedThisLine;
    /// <summary>
    /// The game-over panel's buttons, each wired to GameController as the scene would wire it.
    /// </summary>
    static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>
    {
        ["PlayAgain"] = () => GameController.Instance.OnPlayAgainButtonClicked(),
        ["Return"] = () => GameController.Instance.OnReturnButtonClicked(),
    };

    public static void Main()
    {
        // Makes the "0.00" formats in Shown print a dot as the decimal separator on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Step(line));
        }
    }

    public static void Start()
    {
        Engine.scenes["Title"] = Title;
        Engine.scenes["Gameplay"] = Gameplay;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
        // LoadScene only records the name; loading here builds the title and sends Awake before
        // the first input line, and Start follows in that line's first frame.
        Engine.LoadPendingScene();
    }

    /// <summary>
    /// One line: the KeyCode names held, pressed at the first frame, optionally ending with a count of
    /// frames (default 1). A button's name clicks it while its panel shows. Returns what the screen shows.
    /// </summary>
    public static string Step(string line)
    {
        List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        if (words.Count > 0 && int.TryParse(words[words.Count - 1], out int count))
        {
            frames = count;
            words.RemoveAt(words.Count - 1);
        }
        List<KeyCode> keys = new List<KeyCode>();
        List<Action> clicks = new List<Action>();
        foreach (string word in words)
        {
            // Key names are matched case-sensitively and before buttons, so a word is a button
            // only when it names no KeyCode.
            if (Enum.GetNames<KeyCode>().Contains(word))
            {
                keys.Add(Enum.Parse<KeyCode>(word));
            }
            else if (gameoverPanel && gameoverPanel.activeSelf && buttons.ContainsKey(word))
            {
                clicks.Add(buttons[word]);
            }
            else
            {
                // Returning before any click or frame leaves the game untouched by a line with a
                // bad word.
                return "unknown key or button: " + word;
            }
        }
        // Clicks run before the frames; a scene they ask for loads at the end of the first frame,
        // so "PlayAgain" alone reports only the scene name.
        clicks.ForEach(click => click());
        for (int frame = 0; frame < frames; frame++)
        {
            // Only frame 0 is the press, so GetKeyDown fires once per line while GetKey holds on
            // every frame.
            Input.Feed(keys, frame == 0);
            loadedThisLine = false;
            Engine.Frame();
        }
        return Shown();
    }

    static string Shown()
    {
        // A scene loaded at the end of this line's last frame has not run a frame yet.
        if (Engine.sceneName != "Gameplay" || loadedThisLine)
        {
            return Engine.sceneName;
        }
        GameController gc = GameController.Instance;
        // A running round comes first; a null WinnerList then means no round has ended, which
        // leaves the join screen.
        if (gc.gameStarted)
        {
            // One volume per track, in build order: red, blue, green, yellow.
            string volumes = string.Join(" ", gc.wsp.childas.Select(a => a.volume.ToString("0.00")));
            return $"Gameplay round: time {gc.TimeRemain:0.00} red {gc.RedCount} blue {gc.BlueCount} green {gc.GreenCount} yellow {gc.YellowCount} volumes {volumes}";
        }
        if (gc.WinnerList != null)
        {
            return $"Gameplay over: winner {gc.WinnerColor} [{string.Join(" ", gc.WinnerList)}]";
        }
        // Each seat shows its name text, its selected sprite's name and "arrows" while its arrow
        // image is enabled, as in " | Player1 'Character1' Character1 sprite arrows".
        return "Gameplay join:" + string.Concat(seats.Select((seat, i) =>
            $" | {seat} '{nameTexts[i].text}' {colorinformation.Instance.SelectedMemeSprite(seat).name}{(arrowImages[i].enabled ? " arrows" : "")}"));
    }

    /// <summary>
    /// The tests recognise sounds, sprites and materials by these names alone.
    /// </summary>
    static T Blank<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    static IEnumerable<GameObject> Title()
    {
        loadedThisLine = true;
        gameoverPanel = null;
        GameObject title = new GameObject("TitleSceneController");
        title.AddComponent<TitleSceneController>();
        return new[] { title };
    }

    static IEnumerable<GameObject> Gameplay()
    {
        loadedThisLine = true;
        List<GameObject> roots = new List<GameObject>();
        GameObject Root(string name)
        {
            GameObject root = new GameObject(name);
            roots.Add(root);
            return root;
        }
        string[] characterNames = { "Character1", "Character2", "Character3", "Character4", "Chicken" };

        GameObject sound = Root("winsoundplayer");
        sound.AddComponent<AudioSource>();
        winsoundplayer wsp = sound.AddComponent<winsoundplayer>();
        // The tracks are children of the sound object, so Engine.Join brings them into the scene
        // with it.
        wsp.childas = new[] { "red", "blue", "green", "yellow" }.Select(colour =>
        {
            GameObject track = new GameObject(colour + " track");
            track.transform.parent = sound.transform;
            return track.AddComponent<AudioSource>();
        }).ToArray();

        colorinformation ci = Root("colorinformation").AddComponent<colorinformation>();
        ci.characterInfoList = characterNames.Select(name =>
        {
            GameObject model = new GameObject(name + " model");
            model.AddComponent<Animator>().runtimeAnimatorController = Blank<RuntimeAnimatorController>(name + " animation");
            model.AddComponent<SpriteRenderer>().sprite = Blank<Sprite>(name + " sprite");
            return new colorinformation.CharacterInfo { name = name, prefab = model, clip1 = Blank<AudioClip>(name + " song"), clip2 = Blank<AudioClip>(name + " final song") };
        }).ToArray();
        ci.emptySprite = Blank<Sprite>("empty sprite");
        ci.chickenSprite = Blank<Sprite>("chicken sprite");
        ci.selectClip = Blank<AudioClip>("select");
        ci.joinClip = Blank<AudioClip>("join");

        // Not a root: the template's behaviours never run, and only copies made by Instantiate
        // join the scene.
        GameObject prefab = new GameObject("Character") { tag = "Character" };
        Character character = prefab.AddComponent<Character>();
        character.speed = 3;
        // "health 1" to "health 4" sit at indexes 0 to 3, so the Health child starts at the full
        // "health 4".
        character.health = Enumerable.Range(1, 4).Select(hp => Blank<Sprite>("health " + hp)).ToArray();
        prefab.AddComponent<MeshRenderer>();
        prefab.AddComponent<Rigidbody2D>();
        // Two characters touch once their centres are less than 0.5 + 0.5 = 1 apart.
        prefab.AddComponent<Collider2D>().radius = 0.5f;
        GameObject health = new GameObject("Health");
        health.transform.parent = prefab.transform;
        health.AddComponent<SpriteRenderer>().sprite = character.health[3];
        health.AddComponent<rotateback>();

        gameoverPanel = Root("GameoverPanel");
        gameoverPanel.SetActive(false);
        GameController gc = Root("GameController").AddComponent<GameController>();
        gc.numOfChracter = 12;
        gc.fieldWidth = 16;
        gc.fieldHeight = 9;
        gc.timecount = 60;
        gc.mat_red = Blank<Material>("red");
        gc.mat_blue = Blank<Material>("blue");
        gc.mat_green = Blank<Material>("green");
        gc.mat_yellow = Blank<Material>("yellow");
        gc.characterPrefab = prefab;
        gc.readyPanel = Root("ReadyPanel");
        gc.gameoverPanel = gameoverPanel;
        gc.wsp = wsp;

        // Obstacles beyond each edge of the spawn area (x -8 to 8, y -5.25 to 3.75).
        foreach (Vector3 place in new[] { new Vector3(-9.5f, -0.75f, 0), new Vector3(9.5f, -0.75f, 0), new Vector3(0, 5.25f, 0), new Vector3(0, -6.75f, 0) })
        {
            // Each obstacle of radius 1 sits 1.5 past its spawn edge (9.5 − 8, 5.25 − 3.75), so a
            // character of radius 0.5 right on the edge does not touch it, since Overlaps needs a
            // distance below the sum of radii.
            GameObject obstacle = Root("Obstacle");
            obstacle.tag = "Obstacle";
            obstacle.transform.position = place;
            obstacle.AddComponent<Collider2D>().radius = 1;
        }
        // After GameController, so that the seats show this frame's choice.
        nameTexts = new Text[4];
        arrowImages = new Image[4];
        // Shown reads the Image and Text added beside the behaviour whose player is seats[i].
        for (int i = 0; i < 4; i++)
        {
            GameObject arrow = Root("ArrowImage" + (i + 1));
            arrowImages[i] = arrow.AddComponent<Image>();
            arrow.AddComponent<ArrowImage>().player = seats[i];
            GameObject nameText = Root("CharacterNameText" + (i + 1));
            nameTexts[i] = nameText.AddComponent<Text>();
            nameText.AddComponent<CharacterNameText>().player = seats[i];
        }
        return roots;
    }
}
