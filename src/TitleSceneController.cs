using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Space starts the game by loading the Gameplay scene.
/// </summary>
public class TitleSceneController : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene("Gameplay");
        }
    }
}
