/*
 * Drives one arena character. Initialize builds a child model from the prefab chosen for its
 * colour. Each frame the character then moves by keyboard (Player1 to Player4), by chasing a
 * nearby character of another colour (Com1 to Com4), or by walking straight on a random heading
 * that is redrawn every 0.8 to 2.5 seconds (NPC). Each hit from another character costs one hp,
 * and at zero the character takes the other's colour, which ApplyColor shows through material,
 * animator controller and health tint.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Character : MonoBehaviour
{
    /// <summary>
    /// Blank has no prefab and no tint; ApplyColor changes nothing for it, and GameController uses
    /// it to mean a draw.
    /// </summary>
    public enum CharacterColor
    {
        Red,
        Blue,
        Green,
        Yellow,
        Blank
    }

    /// <summary>
    /// Player1 to Player4 are keyboard seats, Com1 to Com4 are the same seats run by the chase code
    /// in Update, and NPC covers every other character.
    /// </summary>
    public enum Player
    {
        Player1,
        Player2,
        Player3,
        Player4,
        Com1,
        Com2,
        Com3,
        Com4,
        NPC
    }

    public CharacterColor characterColor;
    public Player player;
    /// <summary>
    /// Units per second, used by the Translate moves and by the Com chase.
    /// </summary>
    public float speed;
    /// <summary>
    /// Read at hp - 1 after each hit, so it needs at least four sprites: hp 3 shows health[2], and
    /// a reset to 4 shows health[3].
    /// </summary>
    public Sprite[] health;
    Animator anim;
    MeshRenderer ren;
    Rigidbody2D rb;
    /// <summary>
    /// Seconds since the last heading or target change; the NPC and Com branches compare it with
    /// pathResetInterval.
    /// </summary>
    float pathResetTimer;
    /// <summary>
    /// Starts at 0, so a Com searches for a target on its first Update; ApplyNewPath and
    /// FindNewTarget redraw it between 0.8 and 2.5 seconds.
    /// </summary>
    float pathResetInterval;
    float targetRotation;
    float smoothDampRoatation;
    /// <summary>
    /// The Transform a Com walks toward; it is kept until a later scan finds a different one.
    /// </summary>
    Transform followTarget;
    int hp = 4;
    colorinformation ci;
    SpriteRenderer healthnow;
    /// <summary>
    /// Must run after characterColor and player are set and after colorinformation has a valid
    /// index for every colour. A Blank colour would leave model null.
    /// </summary>
    public void Initialize()
    {
        ci = colorinformation.Instance;
        ren = GetComponent<MeshRenderer>();
        rb = GetComponent<Rigidbody2D>();
        healthnow =GetComponentInChildren<SpriteRenderer>();
        GameObject model = null;
        // Each colour maps through colorinformation to one entry of characterInfoList, so all
        // characters of a colour share that prefab.
        switch (characterColor)
        {
            case CharacterColor.Red:
                model = Instantiate(ci.characterInfoList[ci.redIndex].prefab);
                break;
            case CharacterColor.Blue:
                model = Instantiate(ci.characterInfoList[ci.blueIndex].prefab);
                break;
            case CharacterColor.Green:
                model = Instantiate(ci.characterInfoList[ci.greenIndex].prefab);
                break;
            case CharacterColor.Yellow:
                model = Instantiate(ci.characterInfoList[ci.yellowIndex].prefab);
                break;
        }
        // Parenting with a zero local position keeps the model on the character as it moves; anim
        // is then read from the new child.
        model.transform.parent = transform;
        model.transform.localPosition = Vector3.zero;
        anim = GetComponentInChildren<Animator>();
        ApplyColor();

        // Only NPCs get a heading here; Com seats start chasing through FindNewTarget on their
        // first Update.
        if (player != Player.NPC)
        {
            hp = 4;
        }
        else
        {
            ApplyNewPath();
            hp = 4;
        }

        
    }
    void Start()
    {
        

    }
    void Update()
    {
        // Com seats run this chase and then also reach HandlePlayerInput below, where none of the
        // four seat branches matches them.
        if(player == Player.Com1 || player == Player.Com2 || player == Player.Com3 || player == Player.Com4)
        {
            pathResetTimer += Time.deltaTime;
            if (pathResetTimer >= pathResetInterval)
            {
                FindNewTarget();
            }
            if (followTarget != null)
            {
                // MoveTowards moves at most speed times the frame time per frame and never
                // overshoots the target position.
                transform.position = Vector3.MoveTowards(transform.position, followTarget.position, speed * Time.deltaTime);
            }
        }
        if (player != Player.NPC)
        {
            HandlePlayerInput();

        }
        else
        {
            // Translate uses local space by default, so local up walks the way the NPC faces.
            transform.Translate(Vector3.up * speed * Time.deltaTime);
            pathResetTimer += Time.deltaTime;
            if (pathResetTimer >= pathResetInterval)
            {
                ApplyNewPath();
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        // When both objects carry Character, each runs this handler, so one touch costs both sides
        // one hp.
        if (col.gameObject.tag == "Character")
        {
            hp--;
            if (hp == 0)
            {
                characterColor = col.gameObject.GetComponent<Character>().characterColor;
                ApplyColor();
                hp = 4;

            }
            // Four hits give hp 3, 2, 1 and then a reset to 4, showing health[2], health[1],
            // health[0] and then health[3].
            healthnow.sprite = health[hp - 1];
            if (player == Player.NPC)
            {
                // A bump also gives an NPC a new random heading.
                ApplyNewPath();
            }

        }

        if (col.gameObject.tag == "Obstacle")
        {
            if (player == Player.NPC)
            {
                ApplyNewPath();
            }
        }
    }
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "Obstacle")
        {
            // Adds three times the step time for every physics step of contact, so an NPC pressed
            // against an obstacle redraws its heading well before its interval.
            pathResetTimer += 3f * Time.deltaTime;
        }
    }

    void ApplyRandomRotation()
    {
        // The int overload of Random.Range excludes 360, giving whole degrees 0 to 359; this sets
        // the local up that the NPC walks along in Update.
        GetComponent<Rigidbody2D>().rotation = Random.Range(0, 360);
    }

    void ApplyNewPath()
    {
        ApplyRandomRotation();
        pathResetTimer = 0f;
        pathResetInterval = Random.Range(0.8f, 2.5f);
    }

    private void FindNewTarget()
    {
        pathResetTimer = 0f;
        pathResetInterval = Random.Range(0.8f, 2.5f);
        // Scans a 3-unit radius. The character's own collider fails the colour test. When several
        // colliders match, the last one in the array wins, and with no match followTarget stays as
        // it was.
        Collider2D[] colls = Physics2D.OverlapCircleAll(transform.position, 3f);
        if (colls.Length > 0)
        {
            foreach (Collider2D col in colls)
            {
                if (col.tag == "Character" && col.GetComponent<Character>().characterColor != characterColor)
                {
                    followTarget = col.transform;
                }
            }
        }
    }


    private void HandlePlayerInput()
    {
        // Each seat reads its own four keys; opposite keys cancel, and two perpendicular keys give
        // a diagonal step of about 1.41 times speed.
        if (player == Player.Player1)
        {
            if (Input.GetKey(KeyCode.W))
            {
                MoveUp();
            }
            if (Input.GetKey(KeyCode.A))
            {
                MoveLeft();
            }
            if (Input.GetKey(KeyCode.S))
            {
                MoveDown();
            }
            if (Input.GetKey(KeyCode.D))
            {
                MoveRight();
            }
        }
        if (player == Player.Player2)
        {
            if (Input.GetKey(KeyCode.I))
            {
                MoveUp();
            }
            if (Input.GetKey(KeyCode.J))
            {
                MoveLeft();
            }
            if (Input.GetKey(KeyCode.K))
            {
                MoveDown();
            }
            if (Input.GetKey(KeyCode.L))
            {
                MoveRight();
            }
        }
        if (player == Player.Player3)
        {
            if (Input.GetKey(KeyCode.UpArrow))
            {
                MoveUp();
            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                MoveLeft();
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                MoveDown();
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                MoveRight();
            }
        }
        if (player == Player.Player4)
        {
            if (Input.GetKey(KeyCode.Keypad8))
            {
                MoveUp();
            }
            if (Input.GetKey(KeyCode.Keypad4))
            {
                MoveLeft();
            }
            if (Input.GetKey(KeyCode.Keypad5))
            {
                MoveDown();
            }
            if (Input.GetKey(KeyCode.Keypad6))
            {
                MoveRight();
            }
        }
    }

    void ApplyColor()
    {
        // Unity's overloaded null check, so a destroyed Animator also triggers the lookup.
        if (!anim)
        {
            anim = GetComponentInChildren<Animator>();
        }
        // Only the animator controller is swapped, not the child model, so a converted character
        // keeps its first model with the new colour's animations.
        switch (characterColor)
        {
            case CharacterColor.Red:
                ren.material = GameController.Instance.mat_red;
                anim.runtimeAnimatorController = ci.characterInfoList[ci.redIndex].prefab.GetComponentInChildren<Animator>().runtimeAnimatorController;
                healthnow.color = Color.red;
                break;
            case CharacterColor.Blue:
                ren.material = GameController.Instance.mat_blue;
                anim.runtimeAnimatorController = ci.characterInfoList[ci.blueIndex].prefab.GetComponentInChildren<Animator>().runtimeAnimatorController;
                healthnow.color = Color.blue;
                break;
            case CharacterColor.Yellow:
                ren.material = GameController.Instance.mat_yellow;
                anim.runtimeAnimatorController = ci.characterInfoList[ci.yellowIndex].prefab.GetComponentInChildren<Animator>().runtimeAnimatorController;
                healthnow.color = Color.yellow;
                break;
            case CharacterColor.Green:
                ren.material = GameController.Instance.mat_green;
                anim.runtimeAnimatorController = ci.characterInfoList[ci.greenIndex].prefab.GetComponentInChildren<Animator>().runtimeAnimatorController;
                healthnow.color = Color.green;
                break;
            default:
                break;
        }
    }
    void MoveUp()
    {
        transform.Translate(Vector3.up * speed * Time.deltaTime);
    }
    void MoveDown()
    {
        transform.Translate(-Vector3.up * speed * Time.deltaTime);
    }
    void MoveLeft()
    {
        transform.Translate(-Vector3.right * speed * Time.deltaTime);
    }
    void MoveRight()
    {
        transform.Translate(Vector3.right * speed * Time.deltaTime);
    }
}
