using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the arrows only while this seat has joined and is still choosing.
/// </summary>
public class ArrowImage : MonoBehaviour
{
    public Character.Player player;
    colorinformation ci;
    Image img;
    // Start is called before the first frame update
    void Start()
    {
        ci = colorinformation.Instance;
        img = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if (ci.IsSelectingMeme(player))
        {
            img.enabled = true;
        }
        else
        {
            img.enabled = false;
        }
    }
}
