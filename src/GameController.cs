/*
 * Runs one match in three phases tracked by gameStarted and gameEnded. In the ready phase, Update
 * passes each seat's keys to colorinformation to register, browse and confirm a character, and
 * Space spawns the characters. While playing, it counts colours each frame and calls Gameover when
 * one colour holds every character or the timer runs out; after that, Space reloads the scene.
 * InitiateGame fills any unchosen colour indexes before each Character.Initialize, because
 * Initialize reads them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; Character.ApplyColor reads the colour materials through it.
    /// </summary>
    public static GameController Instance;
    public winsoundplayer wsp;
    public Material mat_red;
    public Material mat_blue;
    public Material mat_green;
    public Material mat_yellow;
    public GameObject characterPrefab;
    /// <summary>
    /// Total characters spawned, split into four colour ranges by integer division.
    /// </summary>
    public int numOfChracter;
    /// <summary>
    /// Null until InitiateGame, which is why the count properties return 0 before the match starts.
    /// </summary>
    Character[] characters;
    public int fieldWidth;
    public int fieldHeight;
    public GameObject gameoverPanel;
    public GameObject readyPanel;
    /// <summary>
    /// Match length in seconds, copied into timeRemain at start.
    /// </summary>
    public int timecount;
    colorinformation ci;
    public bool gameStarted;
    bool gameEnded;
    /// <summary>
    /// Set when that seat confirms in the ready phase; an unconfirmed seat is played by its Com.
    /// </summary>
    bool player1Register = false;
    bool player2Register = false;
    bool player3Register = false;
    bool player4Register = false;
    float timeRemain;
    public int RedCount
    {
        get
        {
            // Each count walks every character, so Update and Gameover make several full passes
            // per call; once gameEnded is set, the counts stay live.
            if (!gameStarted && !gameEnded)
            {
                return 0;
            }
            int count = 0;
            foreach (Character c in characters)
            {
                if (c.characterColor == Character.CharacterColor.Red)
                {
                    count++;
                }
            }

            return count;
        }
    }
    public int BlueCount
    {
        get
        {
            if (!gameStarted && !gameEnded)
            {
                return 0;
            }
            int count = 0;
            foreach (Character c in characters)
            {
                if (c.characterColor == Character.CharacterColor.Blue)
                {
                    count++;
                }
            }

            return count;
        }
    }
    public int GreenCount
    {
        get
        {
            if (!gameStarted && !gameEnded)
            {
                return 0;
            }
            int count = 0;
            foreach (Character c in characters)
            {
                if (c.characterColor == Character.CharacterColor.Green)
                {
                    count++;
                }
            }

            return count;
        }
    }
    public int YellowCount
    {
        get
        {
            if (!gameStarted && !gameEnded)
            {
                return 0;
            }
            int count = 0;
            foreach (Character c in characters)
            {
                if (c.characterColor == Character.CharacterColor.Yellow)
                {
                    count++;
                }
            }

            return count;
        }
    }
    public bool Player1Register
    {
        get
        {
            return player1Register;
        }
    }
    public bool Player2Register
    {
        get
        {
            return player2Register;
        }
    }
    public bool Player3Register
    {
        get
        {
            return player3Register;
        }
    }
    public bool Player4Register
    {
        get
        {
            return player4Register;
        }
    }

    /// <summary>
    /// Counts down from timecount while playing and is clamped at 0 when time runs out.
    /// </summary>
    public float TimeRemain
    {
        get
        {
            return timeRemain;
        }
    }
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // The ready panel shows until Space starts the match; the game-over panel stays hidden
        // until Gameover.
        gameoverPanel.SetActive(false);
        readyPanel.SetActive(true);
        // Read in Start, after every Awake in the scene has run, so colorinformation.Instance is
        // already set.
        ci = colorinformation.Instance;

    }

    // Update is called once per frame
    void Update()
    {
        if (gameStarted)
        {
            // Checked before the timer so a full sweep ends the match on the frame it happens; the
            // return keeps Gameover from running a second time that frame.
            if (RedCount == numOfChracter || BlueCount == numOfChracter || GreenCount == numOfChracter || YellowCount == numOfChracter)
            {
                Gameover();
                return;
            }
            timeRemain -= Time.deltaTime;
            // Gameover clears gameStarted, so this branch is reached only once.
            if (timeRemain <= 0)
            {
                timeRemain = 0;
                Gameover();
            }
        }
        else
        {
            // gameStarted is false both before and after the match; gameEnded tells the two apart.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (gameEnded)
                {
                    SceneManager.LoadScene("Gameplay");
                }
                else
                {

                    readyPanel.SetActive(false);
                    wsp.gameObject.SetActive(true);
                    // The wsp object is activated before its AudioSource plays joinClip.
                    wsp.GetComponent<AudioSource>().PlayOneShot(ci.joinClip);
                    InitiateGame();
                }
            }
            // Per seat, the up key registers, the down key confirms, and left and right browse;
            // these are also the seat's movement keys, but this branch runs only while gameStarted
            // is false.
            if (Input.GetKeyDown(KeyCode.W))
            {
                ci.RedRegister();
            }
            if (Input.GetKeyDown(KeyCode.S))
            {
                // The confirm counts only when no other colour holds that entry; on success, a
                // human plays the seat.
                if (ci.RedConfirm())
                {
                    player1Register = true;
                }
            }
            if (Input.GetKeyDown(KeyCode.A))
            {
                ci.RedSwitchLeft();
            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                ci.RedSwitchRight();
            }
            if (Input.GetKeyDown(KeyCode.I))
            {
                ci.BlueRegister();
            }
            if (Input.GetKeyDown(KeyCode.K))
            {
                if (ci.BlueConfirm())
                {
                    player2Register = true;
                }
            }
            if (Input.GetKeyDown(KeyCode.J))
            {
                ci.BlueSwitchLeft();
            }
            if (Input.GetKeyDown(KeyCode.L))
            {
                ci.BlueSwitchRight();
            }

            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                ci.GreenRegister();
            }
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (ci.GreenConfirm())
                {
                    player3Register = true;
                }
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                ci.GreenSwitchLeft();
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                ci.GreenSwitchRight();
            }
            if (Input.GetKeyDown(KeyCode.Keypad8))
            {
                ci.YellowRegister();
            }
            if (Input.GetKeyDown(KeyCode.Keypad5))
            {
                if (ci.YellowConfirm())
                {
                    player4Register = true;
                }
            }
            if (Input.GetKeyDown(KeyCode.Keypad4))
            {
                ci.YellowSwitchLeft();
            }
            if (Input.GetKeyDown(KeyCode.Keypad6))
            {
                ci.YellowSwitchRight();
            }
        }
    }
    /// <summary>
    /// Splits numOfChracter into quarters: red, blue, green, then yellow. With 12 characters, 0 to
    /// 2 are red, 3 to 5 blue, 6 to 8 green and 9 to 11 yellow.
    /// </summary>
    void InitiateGame()
    {
        characters = new Character[numOfChracter];
        for (int i = 0; i < numOfChracter; i++)
        {
            GameObject characterObject = Instantiate(characterPrefab);
            characterObject.transform.position = RandomPosition();
            Character ch = characterObject.GetComponent<Character>();
            // With 10 characters, the bounds are 2, 5 and 6, so red gets 0 to 1, blue 2 to 4,
            // green only 5 and yellow 6 to 9, with seats at 1, 4, 5 and 9.
            if (i < numOfChracter / 4)
            {
                ch.characterColor = Character.CharacterColor.Red;
            }
            else if (i < numOfChracter / 2)
            {
                ch.characterColor = Character.CharacterColor.Blue;
            }
            else if (i < numOfChracter / 4 * 3)
            {
                ch.characterColor = Character.CharacterColor.Green;
            }
            else
            {
                ch.characterColor = Character.CharacterColor.Yellow;
            }
            // The last character of each quarter is that seat's human or Com. With 12 these are
            // indexes 2, 5, 8 and 11.
            if (i == numOfChracter / 4 - 1)
            {
                if (player1Register)
                {
                    ch.player = Character.Player.Player1;
                }
                else
                {
                    ch.player = Character.Player.Com1;
                }
            }
            else if (i == numOfChracter / 2 - 1)
            {
                if (player2Register)
                {
                    ch.player = Character.Player.Player2;
                }
                else
                {
                    ch.player = Character.Player.Com2;
                }
            }
            else if (i == numOfChracter / 4 * 3 - 1)
            {
                if (player3Register)
                {
                    ch.player = Character.Player.Player3;
                }
                else
                {
                    ch.player = Character.Player.Com3;
                }
            }
            else if (i == numOfChracter - 1)
            {
                if (player4Register)
                {
                    ch.player = Character.Player.Player4;
                }
                else
                {
                    ch.player = Character.Player.Com4;
                }
            }
            else
            {
                // Every other index is an NPC.
                ch.player = Character.Player.NPC;
            }
            // A colour whose seat never confirmed gets the lowest index no other colour holds,
            // filled in the order red, blue, green, yellow. Example: blue 0 and green 2 with red
            // and yellow unset gives red 1 and yellow 3. All four unset become 0 to 3, so
            // characterInfoList needs at least four entries. After the first pass, no index is -1.
            if (ci.redIndex == -1)
            {
                ci.redIndex = 0;
                while (ci.redIndex == ci.blueIndex || ci.redIndex == ci.greenIndex || ci.redIndex == ci.yellowIndex)
                {
                    ci.redIndex++;
                }
            }
            if (ci.blueIndex == -1)
            {
                ci.blueIndex = 0;
                while (ci.blueIndex == ci.redIndex || ci.blueIndex == ci.greenIndex || ci.blueIndex == ci.yellowIndex)
                {
                    ci.blueIndex++;
                }
            }
            if (ci.greenIndex == -1)
            {
                ci.greenIndex = 0;
                while (ci.greenIndex == ci.blueIndex || ci.greenIndex == ci.redIndex || ci.greenIndex == ci.yellowIndex)
                {
                    ci.greenIndex++;
                }
            }
            if (ci.yellowIndex == -1)
            {
                ci.yellowIndex = 0;
                while (ci.yellowIndex == ci.blueIndex || ci.yellowIndex == ci.greenIndex || ci.yellowIndex == ci.redIndex)
                {
                    ci.yellowIndex++;
                }
            }
            // Called only after colour, player and all four indexes are set, as Initialize
            // requires.
            ch.Initialize();
            characters[i] = ch;
        }
        winsoundplayer.Instance.SetClip1();
        timeRemain = timecount;
        // Set last, so Update counts colours only once characters is full.
        gameStarted = true;

    }
    /// <summary>
    /// A colour wins only with a strict lead over all three others. A tie sets drawFlag and
    /// winnerColor to Blank, so WinnerList stays empty.
    /// </summary>
    void Gameover()
    {
        wsp.playfinalsong();
        gameoverPanel.SetActive(true);
        winnerList = new List<Character.Player>();
        if (RedCount > BlueCount && RedCount > GreenCount && RedCount > YellowCount)
        {
            Debug.Log("Red Win");
            winnerColor = Character.CharacterColor.Red;
        }
        else if (BlueCount > RedCount && BlueCount > GreenCount && BlueCount > YellowCount)
        {
            Debug.Log("Blue Win");
            winnerColor = Character.CharacterColor.Blue;
        }
        else if (GreenCount > BlueCount && GreenCount > RedCount && GreenCount > YellowCount)
        {
            Debug.Log("Green Win");
            winnerColor = Character.CharacterColor.Green;
        }
        else if (YellowCount > BlueCount && YellowCount > GreenCount && YellowCount > RedCount)
        {
            Debug.Log("Yellow Win");
            winnerColor = Character.CharacterColor.Yellow;
        }
        else
        {
            Debug.Log("Draw");
            drawFlag = true;
            winnerColor = Character.CharacterColor.Blank;
        }
        // Com seats count too, so a winning colour lists its seat whoever played it; with a Blank
        // winner no character matches, since characters only ever hold the four real colours.
        foreach (Character ch in characters)
        {
            if (ch.player != Character.Player.NPC && ch.characterColor == winnerColor)
            {
                winnerList.Add(ch.player);
            }
        }
        gameStarted = false;
        gameEnded = true;
    }
    Vector3 RandomPosition()
    {
        // Picks a point in a field centred on the origin and shifted down 0.75, with z left at 0;
        // with fieldWidth 20, x falls between -10 and 10.
        return new Vector3()
        {
            x = Random.Range(-fieldWidth / 2f, fieldWidth / 2f),
            y = Random.Range(-fieldHeight / 2f, fieldHeight / 2f) - 0.75f
        };
    }
    /// <summary>
    /// Same strict-lead rule as Gameover, on live counts and without side effects; before the match
    /// all counts are 0, so it returns Blank.
    /// </summary>
    public Character.CharacterColor winningcolor()
    {
        if (RedCount > BlueCount && RedCount > GreenCount && RedCount > YellowCount)
        {
            return Character.CharacterColor.Red;
        }
        if (BlueCount > RedCount && BlueCount > GreenCount && BlueCount > YellowCount)
        {
            return Character.CharacterColor.Blue;
        }
        if (GreenCount > BlueCount && GreenCount > RedCount && GreenCount > YellowCount)
        {
            return Character.CharacterColor.Green;
        }
        if (YellowCount > BlueCount && YellowCount > GreenCount && YellowCount > RedCount)
        {
            return Character.CharacterColor.Yellow;
        }
        return Character.CharacterColor.Blank;
    }
    bool drawFlag;
    /// <summary>
    /// Holds the enum default, Red, until Gameover sets it.
    /// </summary>
    Character.CharacterColor winnerColor;
    public Character.CharacterColor WinnerColor
    {
        get
        {
            return winnerColor;
        }
    }
    /// <summary>
    /// Null until Gameover creates it.
    /// </summary>
    List<Character.Player> winnerList;
    public List<Character.Player> WinnerList
    {
        get
        {
            return winnerList;
        }
    }
    public void OnPlayAgainButtonClicked()
    {
        Debug.Log("Play again button clicked");
        // Reloading Gameplay runs Start again, so the ready panel comes back.
        SceneManager.LoadScene("Gameplay");
    }
    public void OnReturnButtonClicked()
    {
        Debug.Log("Return button clicked");
        SceneManager.LoadScene("Title");
    }
}
