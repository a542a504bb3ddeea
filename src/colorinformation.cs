/*
 * Holds each seat's character choice through the ready phase and the match. Player1 to Player4 map
 * to red, blue, green and yellow. Each seat has a browsing cursor and a confirmed index, both -1
 * while unset. Register puts the cursor on entry 0, the switch methods wrap it around
 * characterInfoList until the seat confirms, and Confirm copies it into the confirmed index when
 * no other colour holds that entry. GameController drives these from keys and later fills unset
 * indexes; Character reads the confirmed indexes.
 */
using UnityEngine;

public class colorinformation : MonoBehaviour
{
   /// <summary>
   /// One selectable character; its prefab supplies the model, animator controller and preview
   /// sprite, and its name shows while browsing.
   /// </summary>
   [System.Serializable]
   public struct CharacterInfo
    {
        public AudioClip clip1;
        public AudioClip clip2;
        public GameObject prefab;
        public string name;
    }
    public CharacterInfo[] characterInfoList;
    public Sprite emptySprite;
    public Sprite chickenSprite;
    public AudioClip selectClip;
    public AudioClip joinClip;
    /// <summary>
    /// Set in Awake, so other scripts can use it from their Start.
    /// </summary>
    public static colorinformation Instance;
    /// <summary>
    /// Replaced in Start by the AudioSource of winsoundplayer.Instance, which must already be set;
    /// join and select sounds play through it.
    /// </summary>
    public AudioSource audioSource;
    /// <summary>
    /// Confirmed entry per colour, -1 until that seat confirms or InitiateGame fills it in.
    /// </summary>
    public int redIndex = -1;
    public int blueIndex = -1;
    public int greenIndex = -1;
    public int yellowIndex = -1;
    /// <summary>
    /// Browsing cursor per seat: -1 until Register, then always an index inside characterInfoList.
    /// </summary>
    int redCurrentIndex = -1;
    int blueCurrentIndex = -1;
    int greenCurrentIndex = -1;
    int yellowCurrentIndex = -1;
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        audioSource = winsoundplayer.Instance.GetComponent<AudioSource>();
    }

    void Update()
    {
    }
    /// <summary>
    /// Same duplicate test as the Confirm methods, but with no state change; Com and NPC values
    /// fall through to false.
    /// </summary>
    public bool NotRepeatedSelection(Character.Player player)
    {
        if (player == Character.Player.Player1)
        {
            if (redCurrentIndex != blueIndex && redCurrentIndex != greenIndex && redCurrentIndex != yellowIndex)
            {
                return true;
            }
        }
        if (player == Character.Player.Player2)
        {
            if (blueCurrentIndex != redIndex && blueCurrentIndex != greenIndex && blueCurrentIndex != yellowIndex)
            {
                return true; 
            }
        }
        if (player == Character.Player.Player3)
        {
            if (greenCurrentIndex != blueIndex && greenCurrentIndex != redIndex && greenCurrentIndex != yellowIndex)
            {
                return true;
            }
        }
        if (player == Character.Player.Player4)
        {
            if (yellowCurrentIndex != blueIndex && yellowCurrentIndex != greenIndex && yellowCurrentIndex != redIndex)
            {
                return true; 
            }
        }
            return false;
    }

    /// <summary>
    /// True while a seat has registered but not yet confirmed, the only time its cursor can move.
    /// </summary>
    public bool IsSelectingMeme(Character.Player player)
    {
        if (player == Character.Player.Player1 && redCurrentIndex != -1 && redIndex == -1)
        {
            return true;
        }
        if (player == Character.Player.Player2 && blueCurrentIndex != -1 && blueIndex == -1)
        {
            return true;
        }
        if (player == Character.Player.Player3 && greenCurrentIndex != -1 && greenIndex == -1)
        {
            return true;
        }
        if (player == Character.Player.Player4 && yellowCurrentIndex != -1 && yellowIndex == -1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Registered only means the cursor has left -1; no confirmed choice is needed.
    /// </summary>
    public bool IsRegistered(Character.Player player)
    {
        if (player == Character.Player.Player1)
        {
            if (redCurrentIndex == -1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (player == Character.Player.Player2)
        {
            if (blueCurrentIndex == -1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (player == Character.Player.Player3)
        {
            if (greenCurrentIndex == -1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (player == Character.Player.Player4)
        {
            if (yellowCurrentIndex == -1)
            {
                return false;
            }
            else
            {
                return true; 
            }
        }
        return false;
    }

    /// <summary>
    /// The name follows the cursor, so it changes while the seat browses; unregistered seats and
    /// non-seat values get string.Empty.
    /// </summary>
    public string SelectedCharacterName(Character.Player player)
    {
        if (player == Character.Player.Player1 && redCurrentIndex != -1)
        {
            return characterInfoList[redCurrentIndex].name;
        }
        if (player == Character.Player.Player2 && blueCurrentIndex != -1)
        {
            return characterInfoList[blueCurrentIndex].name; 
        }
        if (player == Character.Player.Player3 && greenCurrentIndex != -1)
        {
            return characterInfoList[greenCurrentIndex].name; 
        }
        if (player == Character.Player.Player4 && yellowCurrentIndex != -1)
        {
            return characterInfoList[yellowCurrentIndex].name; 
        }
        return string.Empty;
    }

    public Sprite SelectedMemeSprite(Character.Player player)
    {
        if (player == Character.Player.Player1 && redCurrentIndex != -1)
        {
            // Cursor 4 gives chickenSprite instead of the prefab's sprite; other entries use the
            // first SpriteRenderer under their prefab.
            if(redCurrentIndex == 4)
            {
                return chickenSprite;
            }
            return characterInfoList[redCurrentIndex].prefab.GetComponentInChildren<SpriteRenderer>().sprite;
        }
        if (player == Character.Player.Player2 && blueCurrentIndex != -1)
        {
            if (blueCurrentIndex == 4)
            {
                return chickenSprite;
            }
            return characterInfoList[blueCurrentIndex].prefab.GetComponentInChildren<SpriteRenderer>().sprite;
        }
        if (player == Character.Player.Player3 && greenCurrentIndex != -1)
        {
            if (greenCurrentIndex == 4)
            {
                return chickenSprite;
            }
            return characterInfoList[greenCurrentIndex].prefab.GetComponentInChildren<SpriteRenderer>().sprite;
        }
        if (player == Character.Player.Player4 && yellowCurrentIndex != -1)
        {
            if (yellowCurrentIndex == 4)
            {
                return chickenSprite;
            }
            return characterInfoList[yellowCurrentIndex].prefab.GetComponentInChildren<SpriteRenderer>().sprite;
        }
        // Returned for unregistered seats and for Com and NPC values.
        return emptySprite;
    }

    /// <summary>
    /// Registering again puts the cursor back on 0 but leaves a confirmed redIndex as it is.
    /// </summary>
    public void RedRegister()
    {
        audioSource.PlayOneShot(joinClip);
        redCurrentIndex = 0;
    }
    public bool RedConfirm()
    {
        // A registered cursor is never -1, so unset colours never block it; only set indexes do.
        // Example: with blueIndex 2, a red cursor on 2 is refused and no sound plays.
        if (redCurrentIndex != blueIndex && redCurrentIndex != greenIndex && redCurrentIndex != yellowIndex)
        {
            audioSource.PlayOneShot(joinClip);
            redIndex = redCurrentIndex;
            return true;
        }

        return false;
    }
    public void RedSwitchRight()
    {
        // Moves only between Register and Confirm and wraps past the last entry: with five
        // entries, cursor 4 goes to 0.
        if (redCurrentIndex != -1 && redIndex == -1)
        {
            audioSource.PlayOneShot(selectClip);
            redCurrentIndex++;
            if (redCurrentIndex >= characterInfoList.Length)
            {
                redCurrentIndex = 0;
            }
        }
    }
    public void RedSwitchLeft()
    {
        // Wraps below 0 to the last entry: with five entries, cursor 0 goes to 4.
        if (redCurrentIndex != -1 && redIndex == -1)
        {
            audioSource.PlayOneShot(selectClip);
            redCurrentIndex--;
            if (redCurrentIndex < 0)
            {
                redCurrentIndex = characterInfoList.Length - 1;
            }
        }
    }
    /// <summary>
    /// The blue, green and yellow methods repeat the red ones for Player2, Player3 and Player4,
    /// each checking against the other three colours.
    /// </summary>
    public void BlueRegister()
    {
        audioSource.PlayOneShot(joinClip);
        blueCurrentIndex = 0;
    }
    public bool BlueConfirm()
    {
        if (blueCurrentIndex != redIndex && blueCurrentIndex != greenIndex && blueCurrentIndex != yellowIndex)
        {
            audioSource.PlayOneShot(joinClip);
            blueIndex = blueCurrentIndex;
            return true; 
        }

        return false;
    }
    public void BlueSwitchRight()
    {
        if (blueCurrentIndex != -1 && blueIndex == -1)
        {
            audioSource.PlayOneShot(selectClip);
            blueCurrentIndex++;
            if (blueCurrentIndex >= characterInfoList.Length)
            {
                blueCurrentIndex = 0;
            }
        }
    }
    public void BlueSwitchLeft()
    {
        if (blueCurrentIndex != -1 && blueIndex == -1)
        {
            audioSource.PlayOneShot(selectClip);
            blueCurrentIndex--;
            if (blueCurrentIndex < 0)
            {
                blueCurrentIndex = characterInfoList.Length - 1;
            }
        }
    }
    public void GreenRegister()
    {
        audioSource.PlayOneShot(joinClip);
        greenCurrentIndex = 0;
    }
    public bool GreenConfirm()
    {
        if (greenCurrentIndex != blueIndex && greenCurrentIndex != redIndex && greenCurrentIndex != yellowIndex)
        {
            audioSource.PlayOneShot(joinClip);
            greenIndex = greenCurrentIndex;
            return true;
        }

        return false;
    }
    public void GreenSwitchRight()
    {
        if (greenCurrentIndex != -1 && greenIndex == -1)
        {
            audioSource.PlayOneShot(selectClip);
            greenCurrentIndex++;
            if (greenCurrentIndex >= characterInfoList.Length)
            {
                greenCurrentIndex = 0;
            }
        }
    }
    public void GreenSwitchLeft()
    {
        if (greenCurrentIndex != -1 && greenIndex == -1)
        {
            audioSource.PlayOneShot(selectClip);
            greenCurrentIndex--;
            if (greenCurrentIndex < 0)
            {
                greenCurrentIndex = characterInfoList.Length - 1;
            }
        }
    }
    public void YellowRegister()
    {
        audioSource.PlayOneShot(joinClip);
        yellowCurrentIndex = 0;
    }
    public bool YellowConfirm()
    {
        if (yellowCurrentIndex != blueIndex && yellowCurrentIndex != greenIndex && yellowCurrentIndex != redIndex)
        {
            audioSource.PlayOneShot(joinClip);
            yellowIndex = yellowCurrentIndex;
            return true; 
        }
            return false;
    }
    public void YellowSwitchRight()
    {
        if (yellowCurrentIndex != -1 && yellowIndex == -1)
        {
            audioSource.PlayOneShot(selectClip);
            yellowCurrentIndex++;
            if (yellowCurrentIndex >= characterInfoList.Length)
            {
                yellowCurrentIndex = 0;
            }
        }
    }
    public void YellowSwitchLeft()
    {
        if (yellowCurrentIndex != -1 && yellowIndex == -1)
        {
            audioSource.PlayOneShot(selectClip);
            yellowCurrentIndex--;
            if (yellowCurrentIndex < 0)
            {
                yellowCurrentIndex = characterInfoList.Length - 1;
            }
        }
    }
}
