using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the highlighted character's name each frame, or nothing before joining.
/// </summary>
public class CharacterNameText : MonoBehaviour
{
    public Character.Player player;
    colorinformation ci;
    Text text;
    // Start is called before the first frame update
    void Start()
    {
        ci = colorinformation.Instance;
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        text.text = ci.SelectedCharacterName(player);
    }
}
