using UnityEngine;

/// <summary>
/// Keeps this object at zero world rotation every frame, whatever its parent's rotation.
/// </summary>
public class rotateback : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.eulerAngles = Vector3.zero;
    }
}
